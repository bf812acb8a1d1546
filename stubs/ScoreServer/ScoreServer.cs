// Stand-in for the game's high-score server (the PHP page scores/highnoon.php): on 127.0.0.1,
// method=add keeps a row, method=retrieve answers the best rows, best first, one a line as
// name<TAB>score<TAB>level<TAB>date (only that device's rows when id is given). Kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class ScoreServer {
	record Row(string name, int score, int level, string id, string date);

	const int best = 10;
	readonly HttpListener listener = new HttpListener();
	readonly List<Row> rows = new List<Row>();

	public ScoreServer(int port) {
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
		new ScoreServer(port);
		Console.WriteLine($"score server on http://127.0.0.1:{port}/scores/highnoon.php");
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve() {
		while (listener.IsListening) {
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; }
			int status = 200;
			string body;
			if (c.Request.Url.AbsolutePath != "/scores/highnoon.php") { status = 404; body = "not found"; }
			else body = Answer(c.Request.QueryString, ref status);
			byte[] b = Encoding.UTF8.GetBytes(body);
			c.Response.StatusCode = status;
			c.Response.OutputStream.Write(b, 0, b.Length);
			c.Response.Close();
		}
	}

	string Answer(NameValueCollection q, ref int status) {
		lock (rows) {
			switch (q["method"]) {
			case "add":
				if (!int.TryParse(q["score"], out int score) || !int.TryParse(q["lvl"], out int level) || string.IsNullOrEmpty(q["name"])) {
					status = 400;
					return "bad score, level or name";
				}
				rows.Add(new Row(q["name"], score, level, q["id"] ?? "", DateTime.Now.ToString("yyyy-MM-dd")));
				return "ok";
			case "retrieve":
				string id = q["id"];
				return string.Concat(rows.Where(r => id == null || r.id == id).OrderByDescending(r => r.score).Take(best)
					.Select(r => $"{r.name}\t{r.score}\t{r.level}\t{r.date}\n"));
			default:
				status = 400;
				return "unknown method";
			}
		}
	}
}
