using UnityEngine;
using System.Collections;

/// <summary>
/// Whether the network can be used: Check asks CsConst.CHECK_URL and waits up to
/// CsConst.CHECK_TIMEOUT seconds; Available holds the answer of the last check.
/// </summary>
public class CheckNetwork
{
	private static CheckNetwork _instance;
	public static CheckNetwork Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CheckNetwork();
			}
			return _instance;
		}
	}

	private bool _available = false;

	public bool Available
	{
		get { return _available; }
	}

	public IEnumerator Check()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			_available = false;
			yield break;
		}
		WWW web = new WWW("http://" + CsConst.CHECK_URL);
		float endTime = Time.realtimeSinceStartup + CsConst.CHECK_TIMEOUT;
		while (!web.isDone && Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
		_available = web.isDone && string.IsNullOrEmpty(web.error);
	}
}
