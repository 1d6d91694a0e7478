// Stand-in for UnityEngine.Object: names, destruction at the end of the frame, Unity's fake null,
// DontDestroyOnLoad and Instantiate as a deep clone of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceId = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		internal void NewInstanceId() { m_InstanceId = ++s_NextId; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			if (!aliveA || !aliveB) return !aliveA && !aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }

		public override int GetHashCode() { return m_InstanceId; }

		/// <summary>
		/// Only the short type name is printed in this stub, while Unity prints the full one, as in
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0f); }

		public static void DestroyObject(Object obj, float t) { Engine.Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// <summary>
		/// Marks the root even when a child is given, while Unity expects a root object and logs a
		/// warning for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		/// <summary>
		/// Only MonoBehaviours are searched in this stub, so other component types are never found;
		/// Unity searches all loaded objects of type T.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (MonoBehaviour b in Engine.Behaviours())
				if (b is T t && b.gameObject.activeInHierarchy) return t;
			return null;
		}

		/// <summary>
		/// A null original reaches MemberwiseClone and throws NullReferenceException in this stub,
		/// while Unity throws ArgumentException.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Clone(go, null);
			if (original is Component c)
			{
				GameObject copy = Clone(c.gameObject, null);
				return copy.GetComponent(c.GetType());
			}
			Object clone = (Object)original.MemberwiseClone();
			clone.NewInstanceId();
			clone.m_Name = original.name + "(Clone)";
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		// Copies the hierarchy with inactive components first, remaps references inside it, then
		// activates so Awake/OnEnable see the copied fields, as Unity does.
		static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObjects(original, map);
			root.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component comp && !(comp is Transform)) RemapFields(comp, map);
			root.transform.SetParent(parent, false);
			root.m_ActiveSelf = original.activeSelf;
			Engine.Activate(root);
			return root;
		}

		static GameObject CopyObjects(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name);
			map[original] = copy;
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.m_ActiveSelf = original == null ? true : original.activeSelf;
			Transform ot = original.transform, ct = copy.transform;
			map[ot] = ct;
			ct.localPosition = ot.localPosition;
			ct.localRotation = ot.localRotation;
			ct.localScale = ot.localScale;
			foreach (Component c in original.m_Components)
			{
				if (c is Transform) continue;
				// Every field is copied in this stub, private non-serialized ones included, while
				// Unity's Instantiate copies only serialized fields.
				Component cc = (Component)c.MemberwiseClone();
				cc.ResetForClone(copy);
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			for (int i = 0; i < ot.childCount; i++)
			{
				GameObject child = CopyObjects(ot.GetChild(i).gameObject, map);
				child.m_ActiveSelf = ot.GetChild(i).gameObject.activeSelf;
				child.transform.SetParent(ct, false);
			}
			return copy;
		}

		static void RemapFields(Component target, Dictionary<object, object> map)
		{
			for (Type type = target.GetType(); type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
					object value = f.GetValue(target);
					if (value == null) continue;
					f.SetValue(target, Remap(value, map));
				}
			}
		}

		static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object)
				return map.TryGetValue(value, out object mapped) ? mapped : value;
			Type type = value.GetType();
			if (type.IsClass && type.IsSerializable && !(value is string) && !(value is Delegate) && !type.IsArray && !type.IsGenericType)
			{
				// Serializable plain classes are values in Unity: each clone gets its own copy.
				object copy = CloneMethod.Invoke(value, null);
				for (Type t = type; t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(copy) is object v && !(v is ValueType)) f.SetValue(copy, Remap(v, map));
				return copy;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					object v = copy.GetValue(i);
					if (v != null && !(v is ValueType)) copy.SetValue(Remap(v, map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && !(value is Delegate))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object v in list) copy.Add(v == null || v is ValueType ? v : Remap(v, map));
				return copy;
			}
			return value;
		}
	}
}
