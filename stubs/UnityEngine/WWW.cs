// Stand-in for Unity 4's WWW/WWWForm: real HTTP through System.Net.Http, sent only to the server override (WWW.ServerOverride / env YANDERE_SERVER).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
	}

	// the request is made at once (synchronously), so isDone is true when the constructor returns
	public class WWW : IDisposable {
		// "127.0.0.1:PORT": replaces the scheme, host and port of every request; unset: no request is made
		public static string ServerOverride { get; set; } = Environment.GetEnvironmentVariable("YANDERE_SERVER");
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false });	// no proxy: only the override is contacted

		public bool isDone { get; }
		public string error { get; }
		public byte[] bytes { get; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);

		public WWW(string url, WWWForm form = null) {
			isDone = true;
			if (string.IsNullOrEmpty(ServerOverride)) { error = "no server configured"; return; }
			var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, "http://" + ServerOverride + new Uri(url).PathAndQuery);
			if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
			try {
				using HttpResponseMessage response = client.Send(request);
				var body = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(body);
				bytes = body.ToArray();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
		public void Dispose() { }
	}
}
