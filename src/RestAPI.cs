/*
 * Builds IRestRequest objects for GET, POST, PUT and DELETE. Each call picks Accept and
 * Content-Type from the format, merges any extra headers, and creates a DefaultRestRequest. It
 * then passes the request through the overridable CheckRequest, which by default adds the headers
 * and returns it. Typed Post and Put first serialize the body as XML or JSON, and static
 * Deserialize turns a request's UTF-8 response back into T the same way.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public class RestAPI : Controller<RestAPI>
{
	[Flags]
	public enum Format
	{
		Xml		= 1 << 0, // 1
		Json	= 1 << 1, // 2
	}

	[Flags]
	public enum Method
	{
		Get		= 1 << 0, // 1
		Post	= 1 << 1, // 2
		Put     = 1 << 2, // 4
		Delete  = 1 << 3, // 8
	}

	#region api request interface
	
	public IRestRequest Delete (Format format, string url, Dictionary<string, string> additionalHeaders = null)
	{
		Dictionary<string, string> headers = GetHeaders (format, Method.Delete, additionalHeaders);
		// new Uri throws UriFormatException when the string cannot be parsed as a URI.
		IRestRequest request = CreateRequest (new Uri (url), format, Method.Delete);
		
		return CheckRequest (request, headers);
	}
	
	public IRestRequest Get (Format format, string url, Dictionary<string, string> additionalHeaders = null)
	{
		Dictionary<string, string> headers = GetHeaders (format, Method.Get, additionalHeaders);
		IRestRequest request = CreateRequest (new Uri (url), format, Method.Get);
		
		return CheckRequest (request, headers);
	}

	public IRestRequest Post<T> (Format format, string url, T data, Dictionary<string, string> additionalHeaders = null) where T : class
	{
		string postData = Serialize (format, data);
		return Post (format, url, postData, additionalHeaders);
	}

	public IRestRequest Post (Format format, string url, string postData, Dictionary<string, string> additionalHeaders = null)
	{
		Dictionary<string, string> headers = GetHeaders (format, Method.Post, additionalHeaders);
		IRestRequest request = CreateRequest (new Uri (url), format, Method.Post);
		// The body is encoded as UTF-8 bytes, matching the decoding in ByteArrayToString.
		request.SendData = Encoding.UTF8.GetBytes (postData);

		return CheckRequest (request, headers);
	}

	public IRestRequest Put<T> (Format format, string url, T data, Dictionary<string, string> additionalHeaders = null) where T : class
	{
		string bodyData = Serialize (format, data);
		return Put (format, url, bodyData, additionalHeaders);
	}
	
	public IRestRequest Put (Format format, string url, string bodyData, Dictionary<string, string> additionalHeaders = null)
	{
		Dictionary<string, string> headers = GetHeaders (format, Method.Put, additionalHeaders);
		IRestRequest request = CreateRequest (new Uri (url), format, Method.Put);
		
		request.SendData = Encoding.UTF8.GetBytes (bodyData);
		
		return CheckRequest (request, headers);
	}
	#endregion
	#region implemented abstract members of Loader
	
	public override void Init ()
	{
		// Reports initialization complete right away, with no other work.
		InitCompleted ();
	}

	public override void Load ()
	{
		base.Load ();
		LoadCompleted();
	}
	#endregion

	#region dispatched api requests

	protected IRestRequest CreateRequest (Uri uri, Format format, Method method)
	{
		return new DefaultRestRequest (uri, format, method);
	}
	
	/// <summary>
	/// Override point between building the request and adding its headers; the base version
	/// forwards straight to DoRequest.
	/// </summary>
	protected virtual IRestRequest CheckRequest (IRestRequest request, Dictionary<string, string> headers)
	{			
		return DoRequest (request, headers);
	}
	
	private IRestRequest DoRequest (IRestRequest request, Dictionary<string, string> headers)
	{		
		// add headers
		headers.ForEach((kv) => request.AddHeader (kv.Key, kv.Value));
		
		return request;
	}
	#endregion
	
	
	#region private methods

	string Serialize<T> (Format format, T data) where T : class
	{
		// Any value other than exactly Xml goes to JSON: Xml | Json (3) hits default and is sent
		// as JSON.
		switch (format)
		{
			case Format.Xml :
				string postData;
				ObjectXMLSerializer<T>.SaveString (data, out postData);

				return postData;

			case Format.Json :
			default :
				return JsonUtility.ToJson (data);
		}
	}
	#endregion


	public static T Deserialize <T>(IRestRequest request) where T : class
	{
		return Deserialize <T>(request.Format, request.ResponseData);
	}

	static T Deserialize <T>(Format format, byte[] data) where T : class
	{
		return Deserialize <T>(format, ByteArrayToString (data));
	}

	static T Deserialize <T>(Format format, string data) where T : class
	{
		// Mirrors Serialize, so a request's Format must match how its response body is written.
		switch (format)
		{
			case Format.Xml :
				return ObjectXMLSerializer<T>.LoadString (data);

			case Format.Json :
			default :
				return JsonUtility.FromJson <T>(data);
		}
	}
	
	public static string ByteArrayToString (byte[] data)
	{
		return Encoding.UTF8.GetString (data);
	}
	
	protected virtual Dictionary <string, string> GetHeaders (Format format, Method method)
	{
		string contentType = null;
		
		// A combined value such as Xml | Json (3) matches no case, so both headers are set to
		// null.
		switch (format)
		{
			case Format.Xml :
			contentType = "application/xml";
				break;
				
			case Format.Json :
			contentType = "application/json";
				break;
		}
		
		Dictionary<string, string> dic = new Dictionary<string, string> ();
		// Accept and Content-Type share one value, so a request asks for the same format it sends.
		dic ["Accept"]			= contentType;
		dic ["Content-Type"]	= contentType;
		
		return dic;
	}
	
	private Dictionary<string, string> GetHeaders (Format format, Method method, Dictionary<string, string> additionalHeaders)
	{
		Dictionary<string, string> headers = GetHeaders (format, method);
		
		if (additionalHeaders != null)
		{
			// Caller headers are combined with the defaults from the virtual overload through
			// Merge; without additionalHeaders, the defaults are returned unchanged.
			headers = headers.Merge (additionalHeaders);
		}		
		
		return headers;
	}
}
