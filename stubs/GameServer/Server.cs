// Stand-in for the game's own web server (server time, billing code, receipt check, coupons): the HTTP server itself,
// startable in-process for tests. Paths are matched by their last segment, whatever the host and folders before it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		public const string BillingCode = "stand-in-billing-code";
		readonly Dictionary<string, string> m_Coupons = new Dictionary<string, string>();	// CODE -> "type,count"
		readonly HashSet<string> m_Used = new HashSet<string>();	// "CODE\nuser_id" for once-only codes
		HttpListener m_Listener;
		Thread m_Thread;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		// port 0 picks a free port (see Port). couponFile null means no coupons; a missing file throws.
		public Server(int port, string couponFile)
		{
			if (couponFile != null)
				LoadCoupons(couponFile);
			m_Listener = new HttpListener();
			Port = port != 0 ? port : FreePort();
			m_Listener.Prefixes.Add(Url);
		}

		public Server Start()
		{
			m_Listener.Start();
			m_Thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			m_Thread.Start();
			return this;
		}

		public void Stop()
		{
			if (m_Listener.IsListening)
				m_Listener.Stop();
			m_Listener.Close();
			if (m_Thread != null)
				m_Thread.Join(2000);
		}

		public void Dispose()
		{
			Stop();
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		void LoadCoupons(string file)
		{
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				string[] cols = line.Split('\t');
				if (cols.Length != 3)
					throw new FormatException(file + ": expected code<TAB>type<TAB>count: " + line);
				m_Coupons[cols[0].Trim().ToUpperInvariant()] = int.Parse(cols[1].Trim(), CultureInfo.InvariantCulture) + "," + int.Parse(cols[2].Trim(), CultureInfo.InvariantCulture);
			}
		}

		// The coupon answer: "type,count"; "-1" for an unknown code; "-2" for a once-only (16-character) code this user already used.
		public string Redeem(string code, string userId)
		{
			code = (code ?? string.Empty).Trim().ToUpperInvariant();
			string answer;
			if (!m_Coupons.TryGetValue(code, out answer))
				return "-1";
			if (code.Length == 16)
			{
				lock (m_Used)
					if (!m_Used.Add(code + "\n" + (userId ?? string.Empty)))
						return "-2";
			}
			return answer;
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = m_Listener.GetContext();
				}
				catch (Exception)	// HttpListenerException or ObjectDisposedException once stopped
				{
					return;
				}
				try
				{
					Handle(context);
				}
				catch (Exception e)	// a bad request (e.g. a dropped connection) must not end the server
				{
					Console.Error.WriteLine("game server stand-in: " + e.Message);
					context.Response.Abort();
				}
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			string name = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
			Dictionary<string, string> form = ReadForm(request);
			string body;
			int status = 200;
			switch (name)
			{
				case "gettickcount.php": body = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture); break;
				case "billingcode.php": body = BillingCode; break;
				case "billingcheck.php": body = "0"; break;	// the billing stand-in answers unpaid: no receipt is ever valid
				case "coupon_list.php":
				case "coupon_once_list.php": body = Redeem(form.GetValueOrDefault("check_code"), form.GetValueOrDefault("user_id")); break;
				default: status = 404; body = "not found"; break;
			}
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.Close(Encoding.UTF8.GetBytes(body), false);
		}

		// Fields of the query string and of a url-encoded body (what WWWForm sends), the body winning.
		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			string text = request.Url.Query.TrimStart('?');
			if (request.HasEntityBody)
			{
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					text += "&" + reader.ReadToEnd();
			}
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}
	}
}
