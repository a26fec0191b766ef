// Stand-in for the game's web server (not shipped): an HttpListener on 127.0.0.1 answering clear_update.php, charenge_update.php and str_a.php.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn {
	public static class GameServer {
		// stages posted to clear_update.php ("clearstage") and charenge_update.php ("charengestage"), in order
		public static readonly List<int> Cleared = new List<int>(), Challenged = new List<int>();
		static string address;

		// starts once; returns "127.0.0.1:PORT" for WWW.ServerOverride
		public static string Start() {
			if (address != null) return address;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
			return address = "127.0.0.1:" + port;
		}

		static void Answer(HttpListenerContext context) {
			var fields = new Dictionary<string, string>();
			Read(context.Request.Url.Query.TrimStart('?'), fields);
			Read(new StreamReader(context.Request.InputStream).ReadToEnd(), fields);
			string page = context.Request.Url.AbsolutePath;
			page = page.Substring(page.LastIndexOf('/') + 1);
			string answer = null;
			if (page == "clear_update.php") answer = Record(Cleared, fields, "clearstage");
			else if (page == "charenge_update.php") answer = Record(Challenged, fields, "charengestage");
			else if (page == "str_a.php")
				answer = "Yandere com " + fields.GetValueOrDefault("com", "0") + (fields.TryGetValue("point", out string point) ? " point " + point : "");
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		static string Record(List<int> stages, Dictionary<string, string> fields, string field) {
			if (fields.TryGetValue(field, out string stage)) lock (stages) stages.Add(int.Parse(stage));
			return "OK";
		}

		// "a=1&b=x+y" (form or query) into fields
		static void Read(string encoded, Dictionary<string, string> fields) {
			foreach (string pair in encoded.Split('&', System.StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
				fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
			}
		}
	}
}
