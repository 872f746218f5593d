using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 网络下载器: loads a URL with WWW. While loading it sends PROCESS every frame, then
	/// COMPLETE, or ERROR when the request failed. Each event's data holds "url", "web" (the WWW),
	/// "response" (its text once done), "process" (0-100, a float), "cookie" and "error".
	/// </summary>
	public class WebLoader : EventDispatcher
	{
		private WWW _web;
		private string _url = string.Empty;
		private Events _evt = new Events();

		public void load(string url)
		{
			_url = url;
			_web = new WWW(url);
			addEventListener(Events.ENTER_FRAME, loadTick);
		}

		private void loadTick(Events frameEvt)
		{
			if (_web == null)
			{
				return;
			}
			_evt.data.put("url", _url);
			_evt.data.put("web", _web);
			_evt.data.put("cookie", string.Empty);
			if (!_web.isDone)
			{
				_evt.type = Events.PROCESS;
				_evt.data.put("response", string.Empty);
				_evt.data.put("process", _web.progress * 100f);
				_evt.data.put("error", null);
				dispatch(_evt);
				return;
			}
			removeEventListener(Events.ENTER_FRAME, loadTick);
			bool failed = !string.IsNullOrEmpty(_web.error);
			_evt.type = failed ? Events.ERROR : Events.COMPLETE;
			_evt.data.put("response", failed ? string.Empty : _web.text);
			_evt.data.put("process", failed ? 0f : 100f);
			_evt.data.put("error", _web.error);
			_web = null;
			dispatch(_evt);
		}
	}
}
