/*
 * Exercises RestAPI's GET, POST, PUT, DELETE and connection check against an HttpListener on a
 * free loopback port. The server answers each request with an Echo of its method, Accept,
 * Content-Type, X-Token header and body, so assertions check what RestAPI actually sent. Send
 * starts a request as a coroutine on the RestAPI instance, plays frames until it completes or
 * fails, and reads the reply back as an Echo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RestTests : GameTest {
	/// <summary>The reply of the local server: what it was asked.</summary>
	public class Echo {
		public string method;
		public string accept;
		public string contentType;
		public string token;
		public string body;
	}

	public class Note {
		public string text;
	}

	/// <summary>
	/// Binding to port 0 lets the system pick an unused port. The port is read and the listener
	/// stopped, so the HttpListener can take it.
	/// </summary>
	static int FreePort() {
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>A server on this machine that answers every request with an Echo, in the format it accepts.</summary>
	static HttpListener Serve(string url) {
		var server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// GetContext blocks; once the server is stopped or disposed it throws, and the loop ends.
		Task.Run(() => {
			while (server.IsListening) {
				HttpListenerContext context;
				try {
					context = server.GetContext();
				} catch (Exception) {
					return;
				}
				var request = context.Request;
				var echo = new Echo {
					method = request.HttpMethod,
					accept = string.Join(",", request.AcceptTypes ?? new string[0]),
					contentType = request.ContentType,
					token = request.Headers["X-Token"],
					body = new StreamReader(request.InputStream).ReadToEnd()
				};
				string xml = null;
				// Only an Accept of exactly application/xml gets an XML reply written into xml;
				// any other request gets JSON.
				if (echo.accept == "application/xml") ObjectXMLSerializer<Echo>.SaveString(echo, out xml);
				var reply = Encoding.UTF8.GetBytes(xml ?? JsonUtility.ToJson(echo));
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		});
		return server;
	}

	/// <summary>Sends the request as the game does, in a coroutine, and plays frames until it ends.</summary>
	static Echo Send(IRestRequest request) {
		bool done = false;
		string error = null;
		request.OnCompleted += (sender, data) => done = true;
		request.OnError += (sender, message) => { error = message; done = true; };
		Controller<RestAPI>.GetInstance().StartCoroutine(request.Send());
		// Frames are played for at most 20 seconds of wall time; a request that never ends then
		// fails Assert.True(done).
		for (var start = DateTime.Now; !done && DateTime.Now - start < TimeSpan.FromSeconds(20);) Player.Frame();
		Assert.True(done);
		Assert.Null(error);
		return RestAPI.Deserialize<Echo>(request);
	}

	[Fact]
	public void GetPostPutAndDeleteReachTheServerWithTheirHeadersAndBody() {
		Program.Start();
		var api = Controller<RestAPI>.GetInstance();
		var url = "http://127.0.0.1:" + FreePort() + "/";
		var headers = new Dictionary<string, string> { { "X-Token", "abc" } };
		using (var server = Serve(url)) {
			var echo = Send(api.Get(RestAPI.Format.Json, url + "notes", headers));
			Assert.Equal("GET", echo.method);
			Assert.Equal("application/json", echo.accept);
			Assert.Equal("abc", echo.token);

			echo = Send(api.Post(RestAPI.Format.Json, url + "notes", new Note { text = "hola" }, headers));
			Assert.Equal("POST", echo.method);
			Assert.Equal("application/json", echo.contentType);
			Assert.Equal("hola", JsonUtility.FromJson<Note>(echo.body).text);

			echo = Send(api.Put(RestAPI.Format.Xml, url + "notes/1", new Note { text = "adiós" }));
			Assert.Equal("PUT", echo.method);
			Assert.Equal("application/xml", echo.contentType);
			// This PUT passes no headers, so no X-Token reaches the server.
			Assert.Null(echo.token);
			Assert.Contains("<text>adiós</text>", echo.body);

			echo = Send(api.Delete(RestAPI.Format.Json, url + "notes/1", headers));
			Assert.Equal("DELETE", echo.method);
			Assert.Equal("abc", echo.token);
		}
	}

	[Fact]
	public void CheckConnectionIsTrueAgainstALocalServerAndFalseAgainstAClosedPort() {
		Program.Start();
		// The endpoint is static, so it is saved here and restored in finally.
		var endpoint = Controller<RestAPI>.ConnectionCheckEndpoint;
		var results = new List<bool>();
		try {
			var url = "http://127.0.0.1:" + FreePort() + "/";
			using (var server = Serve(url)) {
				Controller<RestAPI>.ConnectionCheckEndpoint = url;
				Controller<RestAPI>.GetInstance().CheckConnection((connected) => results.Add(connected));
				// Each check gets up to 300 frames to call back.
				for (int frames = 0; results.Count < 1 && frames < 300; frames++) Player.Frame();
			}
			// By this point the using block has disposed the server, and a fresh free port has
			// nothing listening on it, so this check must report false.
			Controller<RestAPI>.ConnectionCheckEndpoint = "http://127.0.0.1:" + FreePort() + "/";
			Controller<RestAPI>.GetInstance().CheckConnection((connected) => results.Add(connected));
			for (int frames = 0; results.Count < 2 && frames < 300; frames++) Player.Frame();
		} finally {
			Controller<RestAPI>.ConnectionCheckEndpoint = endpoint;
		}
		Assert.Equal(new[] { true, false }, results);
	}
}
