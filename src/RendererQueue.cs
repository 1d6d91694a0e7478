/*
 * Applies m_RenderQueue to the shared material on load, then mirrors the material's queue back
 * every frame.
 */
using UnityEngine;

public class RendererQueue : MonoBehaviour {

	public int m_RenderQueue;
	public string m_name;
	
	void Awake ()
	{
		renderer.sharedMaterial.renderQueue = m_RenderQueue;
		m_name = renderer.sharedMaterial.name;
	}
	
	void Update()
	{
		m_RenderQueue = renderer.sharedMaterial.renderQueue;
	}
}
