// Stand-in for UnityEngine.WWW, WWWForm and Texture2D: real HTTP through HttpClient, settled at once; only
// an address on this machine is contacted, any other host fails as it does with no network.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(3) };
		byte[] bytes;

		/// <summary>GET, or POST of the form's fields; the request is done when the constructor returns.</summary>
		public WWW(string url) : this(url, null) {}
		public WWW(string url, WWWForm form)
		{
			try
			{
				var uri = new Uri(url);
				if (!uri.IsLoopback) { error = "Cannot resolve destination host"; return; }
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
			}
			catch (Exception e) { error = e.Message; }
		}

		public override bool keepWaiting => false;
		/// <summary>Null when the request succeeded.</summary>
		public string error { get; }
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
		/// <summary>A new texture of the downloaded image each time; null when nothing was downloaded.</summary>
		public Texture2D texture => bytes == null || bytes.Length == 0 ? null : new Texture2D(bytes);
		public void Dispose() => bytes = null;
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Texture
	{
		internal readonly int width, height;
		internal readonly byte[] data;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		// Size from a PNG header; anything else shows as Unity's 8x8 "?" image.
		internal Texture2D(byte[] image)
		{
			data = image;
			bool png = image.Length >= 24 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G';
			width = png ? image[16] << 24 | image[17] << 16 | image[18] << 8 | image[19] : 8;
			height = png ? image[20] << 24 | image[21] << 16 | image[22] << 8 | image[23] : 8;
		}
	}
}
