// Stand-in for UnityEngine.WWW (Unity engine API): a real HTTP request or file:// read, done off the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient( new HttpClientHandler { UseCookies = false } );

		readonly Task task;
		byte[] body = new byte[0];
		Texture2D loadedTexture;

		public string url { get; private set; }
		public string error { get; private set; }
		public int statusCode { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW( string url ) : this( url, null, null )
		{
		}

		public WWW( string url, byte[] postData, Dictionary<string, string> headers )
		{
			this.url = url;
			task = Task.Run( () => Fetch( postData, headers ) );
		}

		async Task Fetch( byte[] postData, Dictionary<string, string> headers )
		{
			try
			{
				Uri uri = new Uri( url );
				if( uri.IsFile )
				{
					body = File.ReadAllBytes( uri.LocalPath );
					statusCode = 200;
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage( postData == null ? HttpMethod.Get : HttpMethod.Post, uri );
				if( postData != null )
					request.Content = new ByteArrayContent( postData );
				if( headers != null )
				{
					foreach( KeyValuePair<string, string> h in headers )
					{
						if( !request.Headers.TryAddWithoutValidation( h.Key, h.Value ) && request.Content != null )
							request.Content.Headers.TryAddWithoutValidation( h.Key, h.Value );
					}
				}
				using( HttpResponseMessage response = await client.SendAsync( request ) )
				{
					statusCode = (int)response.StatusCode;
					Dictionary<string, string> read = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
					read["STATUS"] = "HTTP/1.1 " + statusCode + " " + response.ReasonPhrase;
					foreach( KeyValuePair<string, IEnumerable<string>> h in response.Headers )
						read[h.Key] = string.Join( ", ", h.Value );
					foreach( KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers )
						read[h.Key] = string.Join( ", ", h.Value );
					responseHeaders = read;
					body = await response.Content.ReadAsByteArrayAsync();
					if( !response.IsSuccessStatusCode )
						error = statusCode + " " + response.ReasonPhrase;
				}
			}
			catch( Exception e )
			{
				error = e.Message;
			}
		}

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		public byte[] bytes
		{
			get { return isDone ? body : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString( bytes ); }
		}

		public Texture2D texture
		{
			get
			{
				if( loadedTexture == null )
				{
					loadedTexture = new Texture2D( 8, 8 );
					loadedTexture.LoadImage( bytes );
				}
				return loadedTexture;
			}
		}

		/// <summary>
		/// The downloaded image as a texture the CPU no longer reads: a texture of its own, apart from texture.
		/// </summary>
		public Texture2D textureNonReadable
		{
			get
			{
				Texture2D nonReadable = new Texture2D( 8, 8 );
				nonReadable.LoadImage( bytes );
				return nonReadable;
			}
		}

		public static string UnEscapeURL( string s )
		{
			return Uri.UnescapeDataString( s.Replace( '+', ' ' ) );
		}

		/// <summary>
		/// Empty, so the request runs on to its end, where Unity's Dispose aborts the download.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
