// Stand-in for Unity's UnityEngine.WWW and WWWForm: real HTTP through System.Net.Http, run as a Task so the frame
// never blocks. The game's placeholder hosts (*.example) go to GAME_SERVER_URL when it is set; without it they fail
// as on a phone without network.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		readonly Task m_Task;
		string m_Text = "";
		string m_Error;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			List<KeyValuePair<string, string>> fields = form == null ? null : new List<KeyValuePair<string, string>>(form.m_Fields);
			string target = MapUrl(url);
			m_Task = Task.Run(() => Run(target, fields));
		}

		public bool isDone
		{
			get { return m_Task.IsCompleted; }
		}

		// The response body; "" until done and on error.
		public string text
		{
			get { return isDone && m_Error == null ? m_Text : ""; }
		}

		// null on success; the error text on network failure or a non-2xx answer.
		public string error
		{
			get { return isDone ? m_Error : null; }
		}

		async Task Run(string target, List<KeyValuePair<string, string>> fields)
		{
			try
			{
				if (target == null)
				{
					m_Error = "no network: GAME_SERVER_URL is not set";
					return;
				}
				HttpResponseMessage response = fields == null
					? await s_Client.GetAsync(target).ConfigureAwait(false)
					: await s_Client.PostAsync(target, new FormUrlEncodedContent(fields)).ConfigureAwait(false);
				byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
				{
					m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					return;
				}
				m_Text = Encoding.UTF8.GetString(body);
			}
			catch (Exception ex)
			{
				m_Error = ex is TaskCanceledException ? "no answer within 10 s" : ex.Message;
			}
		}

		// A host ending in ".example" gets GAME_SERVER_URL's scheme, host and port (path and query kept); null if unset.
		static string MapUrl(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
			{
				return url;
			}
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server))
			{
				return null;
			}
			return server.TrimEnd('/') + uri.PathAndQuery;
		}
	}
}
