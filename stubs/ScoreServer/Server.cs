// Stands in for the game's score server (HttpConfigs: POST /score/upload, GET /score/tables): an
// HttpListener on 127.0.0.1 that keeps the posted scores and answers the percent tables computed from them.
// Run as a program it serves on the port of SCORE_SERVER_URL until stopped; the tests start it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace ScoreServer
{
	public class Server : IDisposable
	{
		public class Score
		{
			public string id { get; set; }
			public string name { get; set; }
			public int score { get; set; }
			public int difficulty { get; set; }
			public int level { get; set; }
		}

		readonly HttpListener m_Listener = new HttpListener();

		// Scores posted so far, in arrival order.
		public List<Score> Scores { get; } = new List<Score>();

		public int Port { get; }

		// The port of the SCORE_SERVER_URL setting (as HttpConfigs reads it), else 8765.
		public static int PortFromSetting()
		{
			string url = Environment.GetEnvironmentVariable("SCORE_SERVER_URL");
			return url == null ? 8765 : new Uri(url).Port;
		}

		public Server() : this(PortFromSetting()) { }

		public static void Main()
		{
			Server server = new Server();
			Console.WriteLine("score server on http://127.0.0.1:" + server.Port + " (Ctrl+C stops it)");
			Thread.Sleep(Timeout.Infinite);
		}

		public Server(int port)
		{
			Port = port;
			m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_Listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await m_Listener.GetContextAsync(); }
				catch (Exception) { return; }
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			int status = 200;
			string body = "";
			if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/score/upload")
			{
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					try
					{
						Score s = JsonSerializer.Deserialize<Score>(reader.ReadToEnd());
						lock (Scores) Scores.Add(s);
						body = "{\"status\":1}";
					}
					catch (JsonException) { status = 400; }
				}
			}
			else if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/score/tables")
				body = Tables();
			else
				status = 404;

			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// One table per level and difficulty: the scores reached at 20/40/60/80/100 percent of the players.
		public string Tables()
		{
			List<object> tables = new List<object>();
			lock (Scores)
			{
				foreach (var g in Scores.GroupBy(s => new { s.level, s.difficulty }).OrderBy(g => g.Key.difficulty).ThenBy(g => g.Key.level))
				{
					int[] sorted = g.Select(s => s.score).OrderBy(s => s).ToArray();
					int[] table = new int[5];
					for (int i = 0; i < 5; i++)
						table[i] = sorted[(int)Math.Ceiling(sorted.Length * (i + 1) / 5.0) - 1];
					tables.Add(new { scores = table, difficulty = g.Key.difficulty, level = g.Key.level });
				}
			}
			return JsonSerializer.Serialize(new { reslut = tables });
		}

		public void Dispose()
		{
			m_Listener.Close();
		}
	}
}
