using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// Sends HTTP requests one at a time, in the order they were given, and hands each answer to its
/// callback on the main thread. A request with a body is a POST, one without a GET.
/// </summary>
public class NetworkQueue : Singleton<NetworkQueue>
{
	/// <summary>
	/// An HTTP request: its URL, its body (null for a GET) and its headers.
	/// </summary>
	public class Request
	{
		public string url;
		public byte[] body;
		public Dictionary<string, string> headers = new Dictionary<string, string>();
	}

	/// <summary>
	/// An HTTP answer. error is set when the request could not be made or the status was not a
	/// success; headers are matched without regard to case.
	/// </summary>
	public class Response
	{
		public Dictionary<string, string> headers;
		public HttpStatusCode httpStatusCode;
		public string error;
		public byte[] bodyBytes;
		public string bodyStr;
	}

	class Entry
	{
		public Request request;
		public Action<Response> callback;
	}

	readonly Queue<Entry> pending = new Queue<Entry>();
	bool sending;
	int generation;

	public void Send(Request request, Action<Response> callback)
	{
		pending.Enqueue(new Entry { request = request, callback = callback });
		if (!sending)
		{
			StartCoroutine(SendPending());
		}
	}

	/// <summary>
	/// Drops the requests not sent yet; the answer to the one being sent is not handed on.
	/// </summary>
	public void CancelAll()
	{
		pending.Clear();
		generation++;
	}

	IEnumerator SendPending()
	{
		sending = true;
		while (pending.Count > 0)
		{
			Entry entry = pending.Dequeue();
			int sentGeneration = generation;
			Response response = null;
			yield return StartCoroutine(Transfer(entry.request, delegate(Response r) { response = r; }));
			if (sentGeneration == generation && entry.callback != null)
			{
				entry.callback(response);
			}
		}
		sending = false;
	}

	/// <summary>
	/// Makes one request through WWW and reads its answer. Headers without a value are not sent.
	/// </summary>
	public static IEnumerator Transfer(Request request, Action<Response> callback)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> header in request.headers)
		{
			if (header.Value != null)
			{
				headers[header.Key] = header.Value;
			}
		}

		WWW www = new WWW(request.url, request.body, headers);
		yield return www;

		Response response = new Response();
		response.headers = new Dictionary<string, string>(www.responseHeaders, StringComparer.OrdinalIgnoreCase);
		response.httpStatusCode = (HttpStatusCode)www.statusCode;
		response.error = www.error;
		response.bodyBytes = www.bytes;
		response.bodyStr = Encoding.UTF8.GetString(response.bodyBytes);
		callback(response);
	}
}
