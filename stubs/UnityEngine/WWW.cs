// Stands in for Unity's WWW: a real HTTP request (GET, or POST with body and headers) run on a background task.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_Done;
		string m_Text;
		string m_Error;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					string key = h.Key.ToString(), value = h.Value.ToString();
					// Content-Length comes from the body itself.
					if (key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
						continue;
					if (!request.Headers.TryAddWithoutValidation(key, value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(key, value);
				}
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token))
				{
					m_Text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync(m_Cancel.Token));
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Text = "";
				m_Error = e.Message;
			}
			m_Done = true;
		}

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string text { get { return m_Done ? m_Text : ""; } }
		public string error { get { return m_Done ? m_Error : null; } }

		// Abandons the request if it is still running.
		public void Dispose()
		{
			m_Cancel.Cancel();
		}

		// Percent-encodes as a form value: UTF-8 bytes as %XX, space as '+'.
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
