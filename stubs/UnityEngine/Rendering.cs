// Stands in for Unity's renderers, materials, textures and meshes: state only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public int renderQueue = 2000;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		// A blank material, in place of missing art.
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		// A colour never set reads white, the default shaders' tint.
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }

		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = new Material[0];
		bool m_Instanced;	// m_Materials holds this renderer's own instances

		// A clone shares the materials, and makes its own instances on first use.
		internal override void ResetForClone(GameObject owner)
		{
			base.ResetForClone(owner);
			m_Instanced = false;
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				Material[] slots = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				slots[0] = value;
				m_Materials = slots;
				m_Instanced = false;
			}
		}

		// This renderer's own copy of its first material, made on first use (a blank one if none is set).
		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					Material[] own = new Material[Math.Max(m_Materials.Length, 1)];
					for (int i = 0; i < own.Length; i++)
					{
						Material shared = i < m_Materials.Length ? m_Materials[i] : null;
						own[i] = shared != null ? new Material(shared) : new Material();
						own[i].name = own[i].name + " (Instance)";
					}
					m_Materials = own;
					m_Instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_Materials = (Material[])value.Clone();
				m_Instanced = false;
			}
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		// A new empty mesh if none is set, as in Unity.
		public Mesh mesh
		{
			get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; }
			set { m_Mesh = value; }
		}
	}
}
