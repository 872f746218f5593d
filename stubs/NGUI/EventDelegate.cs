// Stand-in for NGUI's EventDelegate: a callback kept in NGUI's event lists (a tween's onFinished,
// a slider's onChange).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public bool Execute()
	{
		if (mCallback == null)
			return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		// A callback may change the list it is called from.
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; i++)
		{
			if (copy[i] != null)
				copy[i].Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
