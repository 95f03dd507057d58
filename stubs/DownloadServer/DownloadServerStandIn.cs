// Stand-in for the download and contact server: serves a folder over HTTP on 127.0.0.1 and answers taskquery and setqq from what clients posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// A GET answers the file at that path below the folder, or 404. A POST to setqq adds the posted
/// form as one line to setqq.txt in the folder, so the contact details survive a restart; a POST
/// to taskquery answers how many details are stored for the posted uid and mid ("0" for none).
/// </summary>
public class DownloadServerStandIn : IDisposable
{
	public const string FolderEnvName = "GAME_DOWNLOAD_DIR";
	const string ContactFile = "setqq.txt";

	readonly HttpListener listener = new HttpListener();
	readonly string folder;

	/// <summary>
	/// The folder to serve: GAME_DOWNLOAD_DIR, else ./download under the current directory.
	/// </summary>
	public static string Folder
	{
		get
		{
			string d = Environment.GetEnvironmentVariable(FolderEnvName);
			return Path.GetFullPath(string.IsNullOrEmpty(d) ? "download" : d);
		}
	}

	/// <summary>
	/// Serves folder on 127.0.0.1:port until disposed; null when another program already listens
	/// there, whose server is then used.
	/// </summary>
	public static DownloadServerStandIn Start(int port, string folder)
	{
		try
		{
			return new DownloadServerStandIn(port, folder);
		}
		catch (HttpListenerException)
		{
			return null;
		}
	}

	DownloadServerStandIn(int port, string folder)
	{
		this.folder = folder;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread serve = new Thread(Serve);
		serve.IsBackground = true;
		serve.Start();
	}

	public void Dispose()
	{
		listener.Close();
	}

	// One request at a time, so the contact file needs no lock.
	void Serve()
	{
		try
		{
			while (true)
			{
				Answer(listener.GetContext());
			}
		}
		catch (Exception)
		{
			// The listener was closed.
		}
	}

	void Answer(HttpListenerContext c)
	{
		string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath).Trim('/');
		byte[] answer = null;
		if (c.Request.HttpMethod == "POST" && (path == "taskquery" || path == "setqq"))
		{
			string body = new StreamReader(c.Request.InputStream).ReadToEnd();
			answer = Encoding.UTF8.GetBytes(path == "setqq" ? SetQQ(body) : TaskQuery(body));
		}
		else if (c.Request.HttpMethod == "GET")
		{
			string file = Path.Combine(folder, Path.Combine(path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)));
			if (File.Exists(file))
				answer = File.ReadAllBytes(file);
		}
		// Each answer closes its connection, so no client keeps one that outlives this server.
		c.Response.KeepAlive = false;
		if (answer == null)
			c.Response.StatusCode = 404;
		else
			c.Response.OutputStream.Write(answer, 0, answer.Length);
		c.Response.Close();
	}

	string SetQQ(string body)
	{
		Directory.CreateDirectory(folder);
		File.AppendAllText(Path.Combine(folder, ContactFile), body + "\n");
		return TaskQuery(body);
	}

	string TaskQuery(string body)
	{
		Dictionary<string, string> query = Fields(body);
		string file = Path.Combine(folder, ContactFile);
		if (!File.Exists(file))
			return "0";
		return File.ReadAllLines(file).Select(Fields).Count(f => Field(f, "uid") == Field(query, "uid") && Field(f, "mid") == Field(query, "mid")).ToString();
	}

	static Dictionary<string, string> Fields(string form)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split(new[] { '=' }, 2);
			fields[Unescape(kv[0])] = kv.Length > 1 ? Unescape(kv[1]) : "";
		}
		return fields;
	}

	static string Unescape(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}

	static string Field(Dictionary<string, string> fields, string name)
	{
		string value;
		return fields.TryGetValue(name, out value) ? value : "";
	}
}
