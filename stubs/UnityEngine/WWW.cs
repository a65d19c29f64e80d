// Stand-in of the Unity engine's WWW and WWWForm. file:// reads the file; http(s)://host/path?query
// reads $UNITY_WWW_ROOT/host/path when that setting is set (a POST logs its fields), else it makes the
// real request. The answer is ready on the frame after the request, as downloads finish later in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value) { mFields.Add(new KeyValuePair<string, string>(name, value)); }
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly int mReadyFrame;
		private byte[] mBytes = new byte[0];
		private string mError;
		public readonly string url;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			mReadyFrame = Time.frameCount + 1;
			try { Fetch(form); }
			catch (Exception e) { mError = e.Message; }
		}

		private void Fetch(WWWForm form)
		{
			if (form != null)
			{
				List<string> fields = form.mFields.ConvertAll(f => f.Key + "=" + f.Value);
				Debug.Log("POST " + url + " " + string.Join("&", fields.ToArray()));
			}
			else if (!url.StartsWith("file://")) Debug.Log("GET " + url);
			if (url.StartsWith("file://"))
			{
				Read(url.Substring(7));
				return;
			}
			Uri uri = new Uri(url);
			string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
			if (!string.IsNullOrEmpty(root))
			{
				Read(Path.Combine(root, uri.Host + uri.AbsolutePath));
				return;
			}
			if (Application.internetReachability == NetworkReachability.NotReachable) throw new Exception("Could not resolve host: " + uri.Host);
			// The request blocks the constructor until the whole answer has arrived; Unity's WWW
			// downloads in the background.
			HttpResponseMessage answer = form == null ? sClient.GetAsync(uri).Result : sClient.PostAsync(uri, new FormUrlEncodedContent(form.mFields)).Result;
			mBytes = answer.Content.ReadAsByteArrayAsync().Result;
			if (!answer.IsSuccessStatusCode) mError = (int)answer.StatusCode + " " + answer.ReasonPhrase;
		}

		private void Read(string path)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable && !url.StartsWith("file://")) throw new Exception("Could not resolve host: " + new Uri(url).Host);
			if (!File.Exists(path)) throw new Exception("404 Not Found");
			mBytes = File.ReadAllBytes(path);
		}

		public bool isDone { get { return Time.frameCount >= mReadyFrame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? mError : null; } }
		public byte[] bytes { get { return isDone && mError == null ? mBytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return MakeTexture(bytes); } }

		/// <summary>
		/// The downloaded text is taken as a path to the bundle's main file, unlike Unity, which
		/// loads the bundle from the downloaded bytes.
		/// </summary>
		public AssetBundle assetBundle
		{
			get
			{
				string path = text.Trim();
				if (path.Length == 0 || path.Length > 200 || path.IndexOfAny(new char[] { '\0', '\n', '\r' }) >= 0) return null;
				return new AssetBundle { mMainPath = path, name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
			}
		}

		/// <summary>
		/// Only the bytes are dropped; Unity's Dispose also aborts a download that is still
		/// running.
		/// </summary>
		public void Dispose() { mBytes = new byte[0]; }

		// PNG and JPEG sizes are read from the bytes; anything else gives Unity's 8x8 error image.
		internal static Texture2D MakeTexture(byte[] b)
		{
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return new Texture2D(BigEndian(b, 16, 4), BigEndian(b, 20, 4));
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
				for (int i = 2; i + 9 < b.Length; i += 2 + BigEndian(b, i + 2, 2))
				{
					if (b[i] != 0xFF) break;
					if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) return new Texture2D(BigEndian(b, i + 7, 2), BigEndian(b, i + 5, 2));
				}
			return new Texture2D(8, 8);
		}

		// A WAV clip lasts its data size over its byte rate.
		internal static AudioClip MakeClip(byte[] b)
		{
			AudioClip clip = new AudioClip();
			if (b.Length >= 44 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF")
			{
				int rate = BitConverter.ToInt32(b, 28);
				clip.length = rate > 0 ? (float)BitConverter.ToInt32(b, 40) / rate : 0f;
			}
			return clip;
		}

		private static int BigEndian(byte[] b, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++) v = (v << 8) | b[at + i];
			return v;
		}
	}
}
