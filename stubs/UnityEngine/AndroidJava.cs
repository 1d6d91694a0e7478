// Stands in for Unity's Android Java bridge: UnityPlayer.currentActivity is the host's EngineHost.AndroidActivity, called by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly object m_Target;

		internal AndroidJavaObject(object target)
		{
			m_Target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Invoke(methodName, args);
		}

		// The wrapped object's public method of that name taking that many arguments.
		object Invoke(string methodName, object[] args)
		{
			foreach (MethodInfo m in m_Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
					return m.Invoke(m_Target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "'");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		// Only the Unity player class exists, and only while the host supplies an activity.
		public AndroidJavaClass(string className) : base(null)
		{
			if (className != "com.unity3d.player.UnityPlayer" || EngineHost.AndroidActivity == null)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName != "currentActivity")
				throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + fieldName + "' in class com.unity3d.player.UnityPlayer");
			return (FieldType)(object)new AndroidJavaObject(EngineHost.AndroidActivity);
		}
	}
}
