using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A message raw string send from WebView. Full message string is
/// [SCHEME_NAME]://[PATH]?[ARG_STRING here]
/// The [ARG_STRING here] is a URL encoded args string. Both key and value of each key-value pair is URL encoded using UTF8.
/// </summary>
public struct UniWebViewMessage {
	/// <summary>
	/// Gets the current raw message.
	/// </summary>
	/// <value>The current raw message.</value>
	public string rawMessage { get; private set; }
	
	/// <summary>
	/// Gets the current scheme.
	/// </summary>
	/// <value>The current scheme.</value>
	public string scheme { get; private set; }
	
	/// <summary>
	/// Gets the current path.
	/// </summary>
	/// <value>The current path.</value>
	public string path { get; private set; }

	/// <summary>
	/// Gets the current args.
	/// </summary>
	/// <value>The current args.</value>
	public Dictionary<string, string> args { get; private set; }

	/// <summary>
	/// Initializes a new instance of the <see cref="UniWebViewMessage"/> struct.
	/// </summary>
	/// <param name="rawMessage">Raw message. Should be in a URI style.</param>
	public UniWebViewMessage(string rawMessage) : this() {
		// The raw string is kept even when parsing fails below.
		this.rawMessage = rawMessage;

		var first_split = rawMessage.Split(new string[] {"://"}, StringSplitOptions.None);

		// Without "://", scheme, path and args keep their defaults from this(), which are all
		// null.
		if (first_split.Length >= 2) {
			scheme = first_split[0];
			var remain = string.Empty;
			for (int i = 1; i < first_split.Length; i++) {
				remain += first_split[i];
			}

			// Only the first '?' separates path from arguments; for "p?a=1?b=2" the arguments are
			// just "a=1".
			var second_split = remain.Split("?"[0]);
			path = second_split[0];

			args = new Dictionary<string, string>();

			if (second_split.Length > 1) {
				var third_split = second_split[1].Split("&"[0]);

				foreach (var arg in third_split) {
					// Pairs without '=' are skipped, text after a second '=' is dropped, and a
					// repeated key keeps its last value.
					var set = arg.Split("="[0]);
					if (set.Length > 1) {
						args[set[0]] = WWW.UnEscapeURL(set[1]);
					}
				}
			}
		} else {
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
			return;
		}
	}
}
