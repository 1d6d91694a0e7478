/*
 * Scrolls the main texture's vertical offset by speed units per second, negated when
 * changeDirection is set.
 */
using UnityEngine;

public class smoothUVAni : MonoBehaviour {

	
	public float speed;
	private Renderer _myRenderer;
	private int uvX = 1;
	private int uvY = 1;
	private float y_offset;
	public bool changeDirection;
	Vector2 size;
	// Use this for initialization
	void Start () {
		size = new Vector2 (1.0f /uvX,1.0f /uvY);
		
		_myRenderer = renderer;
		
		// Without a renderer the component disables itself, so Update never touches a missing
		// material.
		if(_myRenderer == null)
		{
			enabled = false;
			return;
		}
		_myRenderer.material.SetTextureScale ("_MainTex",size);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (changeDirection) 
		{
			// The offset grows without bound; at speed 0.5 it reaches 1, one full texture height,
			// after 2 seconds.
			y_offset += -speed * Time.deltaTime;
		}
		else if (!changeDirection)
		{
			y_offset += speed * Time.deltaTime;
		}
		
		_myRenderer.material.SetTextureOffset("_MainTex",new Vector2(0,y_offset));
	}
}
