// Stand-in for Unity's WWW: a real HTTP GET of the address given, started when it is made and
// read in the background; isDone, progress, text, bytes and error follow it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly string _url;
		readonly object _lock = new object();
		volatile bool _done;
		long _received;
		long _length = -1;
		byte[] _bytes;
		string _error;
		bool _disposed;

		public WWW(string url)
		{
			_url = url;
			Task.Run(Fetch);
		}

		public string url
		{
			get { return _url; }
		}

		public bool isDone
		{
			get { return _done; }
		}

		// 0 to 1: the share of the body received (0 until the size is known, 1 when done).
		public float progress
		{
			get
			{
				if (_done)
					return 1f;
				lock (_lock)
					return _length > 0 ? (float)_received / _length : 0f;
			}
		}

		// Null while loading or on success; the reason when the request failed.
		public string error
		{
			get { return _done ? _error : null; }
		}

		public byte[] bytes
		{
			get
			{
				if (!_done)
					throw new InvalidOperationException("WWW is not ready downloading yet");
				return _bytes ?? new byte[0];
			}
		}

		public string text
		{
			get
			{
				if (!_done)
					throw new InvalidOperationException("WWW is not ready downloading yet");
				return _bytes != null ? Encoding.UTF8.GetString(_bytes) : string.Empty;
			}
		}

		public void Dispose()
		{
			_disposed = true;
		}

		async Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await _client.GetAsync(_url, HttpCompletionOption.ResponseHeadersRead))
				{
					if (!response.IsSuccessStatusCode)
					{
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
						return;
					}
					lock (_lock)
						_length = response.Content.Headers.ContentLength ?? -1;
					using (Stream body = await response.Content.ReadAsStreamAsync())
					{
						MemoryStream all = new MemoryStream();
						byte[] buffer = new byte[16384];
						int n;
						while (!_disposed && (n = await body.ReadAsync(buffer, 0, buffer.Length)) > 0)
						{
							all.Write(buffer, 0, n);
							lock (_lock)
								_received += n;
						}
						if (_disposed)
							_error = "Aborted";
						else
							_bytes = all.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				_error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
			}
			finally
			{
				_done = true;
			}
		}
	}
}
