// Stands in for the phone's Java activity (UnityPlayer.currentActivity): carrier billing "pay", carrier
// analytics "koodata", system sound state and exit. The host sets it as EngineHost.AndroidActivity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Device
{
	public class PhoneActivity
	{
		// Carrier answer to pay: unpaid unless a test sets it.
		public bool AnswerPaid { get; set; }

		// The phone's system sound setting.
		public bool MusicOn { get; set; } = true;

		// Every koodata "onevent" argument (JSON) the game sent.
		public List<string> Events { get; } = new List<string>();

		// Every product code the game asked to pay for.
		public List<string> Payments { get; } = new List<string>();

		public void pay(string id, string arg)
		{
			Payments.Add(id);
			string json = JsonSerializer.Serialize(new Dictionary<string, object> { { "id", id }, { "isSucess", AnswerPaid }, { "args", arg } });
			UnitySendMessage("payCallback", json);
		}

		public string getMusicState()
		{
			return MusicOn ? "true" : "false";
		}

		public string Operator(string sdk, string method, string args, string extra)
		{
			if (sdk == "koodata" && method == "onevent")
				Events.Add(args);
			return string.Empty;
		}

		public void exitGame()
		{
			Application.Quit();
		}

		// Like UnitySendMessage: delivered to the PluginsManager's GameObject on a later frame.
		static void UnitySendMessage(string methodName, string message)
		{
			MonoBehaviour plugins = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType("PluginsManager");
				if (t != null)
					plugins = t.GetField("instance", BindingFlags.Public | BindingFlags.Static).GetValue(null) as MonoBehaviour;
			}
			if (plugins == null)
			{
				Debug.LogWarning("UnitySendMessage: no PluginsManager to receive " + methodName);
				return;
			}
			plugins.StartCoroutine(Deliver(plugins.gameObject, methodName, message));
		}

		static IEnumerator Deliver(GameObject target, string methodName, string message)
		{
			yield return null;
			target.SendMessage(methodName, message);
		}
	}
}
