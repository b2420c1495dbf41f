// Stand-in for the game server: answers each request from replies/<NetAction name>.json, keeping no state.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	public static class Server
	{
		// Listens on 127.0.0.1:port until the returned listener is stopped; reads the reply files per request.
		public static HttpListener Start(int port, string repliesDir)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(() => Serve(listener, repliesDir));
			return listener;
		}

		static async Task Serve(HttpListener listener, string repliesDir)
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				string reply;
				try { reply = Answer(new StreamReader(ctx.Request.InputStream).ReadToEnd(), repliesDir); }
				catch (Exception e) { reply = Error(e.Message); }
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				ctx.Response.ContentType = "application/json";
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		// {"action":<NetAction int>,"data":<object or null>} -> the action's reply file with data's fields added.
		static string Answer(string request, string repliesDir)
		{
			JsonData req = JsonMapper.ToObject(request);
			string name = Enum.GetName(typeof(NetAction), (int)req["action"]);
			string file = Path.Combine(repliesDir, name + ".json");
			if (name == null || !File.Exists(file))
			{
				return Error("没有这个请求的回复: " + (name ?? req["action"].ToString()));
			}
			JsonData reply = JsonMapper.ToObject(File.ReadAllText(file));
			JsonData data = req.ContainsKey("data") ? req["data"] : null;
			if (data != null && data.IsObject)
			{
				foreach (string key in data.Keys)
				{
					reply[key] = data[key];
				}
			}
			return reply.ToJson();
		}

		static string Error(string msg)
		{
			JsonData err = new JsonData();
			err["err"] = (int)NetErrResult.ERR_CODE_FAILED;
			err["msg"] = msg;
			return err.ToJson();
		}
	}
}
