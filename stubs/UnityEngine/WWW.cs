// Stand-in for the Unity engine: WWW and WWWForm over file:// and http:// to this machine only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		public Dictionary<string, string> headers = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public void AddBinaryData(string name, byte[] data, string fileName = null, string mime = null) { files.Add(Tuple.Create(name, data, fileName ?? name + ".dat", mime ?? "application/octet-stream")); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(Body()); } }
		internal string Body() {
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> f in fields) b.Append(b.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
			return b.ToString();
		}
		internal HttpContent Content() {
			if (files.Count == 0) return new StringContent(Body(), Encoding.UTF8, "application/x-www-form-urlencoded");
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in fields) m.Add(new StringContent(f.Value), f.Key);
			foreach (Tuple<string, byte[], string, string> f in files) m.Add(new ByteArrayContent(f.Item2), f.Item1, f.Item3);
			return m;
		}
	}

	public class WWW : YieldInstruction, IDisposable {
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		byte[] data;
		volatile bool done;
		public readonly string url;
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) : this(url, form, null) { }
		public WWW(string url, byte[] post) : this(url, post, null) { }
		/// <summary>
		/// The headers argument is dropped in this stub, so none of the headers go out with the
		/// request, unlike Unity, which sends them as request headers.
		/// </summary>
		public WWW(string url, byte[] post, Dictionary<string, string> headers) : this(url, null, post ?? new byte[0]) { }
		WWW(string url, WWWForm form, byte[] post) {
			this.url = url;
			task = Task.Run(() => Fetch(form, post));
		}
		async Task Fetch(WWWForm form, byte[] post) {
			try {
				Uri u = new Uri(url);
				if (u.IsFile) data = await File.ReadAllBytesAsync(u.LocalPath);
				else if (u.Scheme != "http" && u.Scheme != "https") error = "Unsupported URL scheme: " + u.Scheme;
				else if (!u.IsLoopback) error = "Couldn't resolve host " + u.Host + ": only this machine is contacted";
				else {
					HttpRequestMessage req = new HttpRequestMessage(form == null && post == null ? HttpMethod.Get : HttpMethod.Post, u);
					if (form != null) { req.Content = form.Content(); foreach (KeyValuePair<string, string> h in form.headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value); }
					else if (post != null) req.Content = new ByteArrayContent(post);
					using (HttpResponseMessage r = await client.SendAsync(req)) {
						data = await r.Content.ReadAsByteArrayAsync();
						foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
			} catch (Exception e) { error = e.Message; }
			finally { done = true; }
		}
		public bool isDone { get { return done; } }
		/// <summary>
		/// progress and uploadProgress jump from 0 straight to 1 when the fetch ends, unlike Unity,
		/// which reports the fraction transferred so far.
		/// </summary>
		public float progress { get { return done ? 1 : 0; } }
		public float uploadProgress { get { return done ? 1 : 0; } }
		public int bytesDownloaded { get { return data == null ? 0 : data.Length; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }
		public Texture2D texture { get { Texture2D t = new Texture2D(); t.LoadImage(bytes); return t; } }
		/// <summary>
		/// A new empty AudioClip is returned whatever was downloaded, unlike Unity, which builds
		/// the clip from the downloaded bytes.
		/// </summary>
		public AudioClip audioClip { get { return new AudioClip(); } }
		public AssetBundle assetBundle { get { return done && data != null ? AssetBundle.CreateFromMemoryImmediate(data) : null; } }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}
}
