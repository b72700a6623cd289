/*
 * Downloads a URL with WWW and writes the bytes to a local path, passing an error string, or null
 * on success, to a callback.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;

using UnityEngine;

public static class UnbundleUtility {

	public delegate void UnbundleCallback(string error);

	public static IEnumerator UnbundleCoroutine(string from, string to, UnbundleCallback cb) {

		WWW download = new WWW(from);
		yield return download;

		if (download.error != null) {
			cb(download.error);
			yield break;
		}
	
		try {
			System.IO.File.WriteAllBytes(to, download.bytes);
		} catch (Exception e) {
			cb("Exception: " + e.ToString());
			yield break;
		}

		cb(null);
	}

	public static string UnbundleBlocking(string from, string to) {

		string error = null;
		IEnumerator enumerator = UnbundleCoroutine(from, to, (string err) => { error = err; });
		// The first step creates the download and yields it, and the loop polls it every
		// millisecond. The second step writes the file and sets error through the callback.
		enumerator.MoveNext();
		WWW www = (WWW)enumerator.Current;
		while (!www.isDone) {
			Thread.Sleep(1);
		}
		enumerator.MoveNext();

		return error;
	}
}
