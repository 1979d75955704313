/*
 * The request RestAPI makes: an HttpWebRequest with the method, headers and body given. Send is a
 * coroutine: the request runs on a worker thread while Send yields each frame; then the response
 * bytes are stored and OnCompleted is raised, or OnError with the error text.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public class DefaultRestRequest : IRestRequest {
	public event RestErrorHandler OnError;
	public event RestCompleteHandler OnCompleted;

	private readonly HttpWebRequest request;

	public DefaultRestRequest(Uri uri, RestAPI.Format format, RestAPI.Method method) {
		request = (HttpWebRequest)WebRequest.Create(uri);
		request.Method = method.ToString().ToUpperInvariant();
		Format = format;
	}

	public object Request {
		get { return request; }
	}

	public RestAPI.Format Format { get; set; }

	public bool ProxySupported {
		get { return true; }
	}

	public byte[] SendData { get; set; }
	public byte[] ResponseData { get; set; }

	/// <summary>
	/// Accept and Content-Type go to their own properties, as HttpWebRequest requires.
	/// </summary>
	public void AddHeader(string name, string value) {
		switch (name) {
			case "Accept":
				request.Accept = value;
				break;
			case "Content-Type":
				request.ContentType = value;
				break;
			default:
				request.Headers[name] = value;
				break;
		}
	}

	public IEnumerator Send() {
		Task<byte[]> task = Task.Run(() => Perform());
		while (!task.IsCompleted) {
			yield return null;
		}

		if (task.IsFaulted) {
			string error = task.Exception.GetBaseException().Message;
			if (OnError != null) OnError(this, error);
		} else {
			ResponseData = task.Result;
			if (OnCompleted != null) OnCompleted(this, ResponseData);
		}
	}

	public void SetProxy(Uri uri) {
		request.Proxy = new WebProxy(uri);
	}

	private byte[] Perform() {
		if (SendData != null) {
			request.ContentLength = SendData.Length;
			using (Stream stream = request.GetRequestStream()) {
				stream.Write(SendData, 0, SendData.Length);
			}
		}

		using (WebResponse response = request.GetResponse())
		using (Stream stream = response.GetResponseStream())
		using (MemoryStream memory = new MemoryStream()) {
			stream.CopyTo(memory);
			return memory.ToArray();
		}
	}
}
