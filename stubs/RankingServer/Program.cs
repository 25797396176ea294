// Stand-in for the game's ranking server (not its code): a small HTTP program on 127.0.0.1 that
// keeps each posted score with its name and mode, prints the ranking so far, highest first, and
// answers 200. Usage: dotnet run --project stubs/RankingServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class RankingServer {

	public static void Main(string[] args){
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("ranking server on http://127.0.0.1:" + port + "/");
		var ranking = new List<(int score, string name, string mode)>();
		while(true){
			HttpListenerContext ctx = listener.GetContext();
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
				.Select(p => p.Split('=', 2))
				.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
			string reply = "ok";
			if(form.TryGetValue("score", out string score) && int.TryParse(score, out int points)){
				ranking.Add((points, form.GetValueOrDefault("name", ""), form.GetValueOrDefault("mode", "")));
				ranking = ranking.OrderByDescending(r => r.score).ToList();
				reply = string.Join("\n", ranking.Select((r, i) => (i + 1) + ". " + r.score + " " + r.name + " (mode " + r.mode + ")"));
				Console.WriteLine(reply);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = 200;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}
}
