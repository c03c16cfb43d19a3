// Stand-in for UnityEngine.WWW (Unity engine): real download of http(s) and file URLs with HttpClient when it is made, so the file
// is there at the game's next frame whatever the machine's load, and isDone is true once it is made; text and error as in Unity.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url)
		{
			Fetch(url);
		}

		public bool isDone { get { return true; } }
		public string error { get { return m_Error; } }

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		void Fetch(string address)
		{
			try
			{
				Uri uri = new Uri(address);
				if (uri.IsFile)
				{
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else if (uri.Scheme == "http" || uri.Scheme == "https")
				{
					using (HttpResponseMessage response = s_Client.GetAsync(uri).GetAwaiter().GetResult())
					{
						byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (response.IsSuccessStatusCode) m_Bytes = body;
						else m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				else m_Error = "Unsupported URL scheme: " + uri.Scheme;
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public void Dispose() { }
	}
}
