using UnityEngine;

public class TestHttp : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
		// Prints "acdef g" letters joined with no separator, as a string-construction check.
		char[] charArry = new char[]{'a', 'c', 'd', 'e', 'f', 'g'};
		
		print(new string(charArry));
	}
}
