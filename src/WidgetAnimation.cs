/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class WidgetAnimation : MonoBehaviour
{
    void Start()
    {
       
    }

    void Update()
    {

    }


}
