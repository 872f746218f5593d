// Stand-in for Unity's AndroidJavaObject: a Java object on the phone. The stand-in phone records
// every call (Calls) and answers as its SDKs do, on the next frame, to the game's own listener:
// a payment comes back unpaid (the game's failure code) unless a test has set
// AndroidJavaClass.AnswerPaid, and a login comes back not logged in where the game listens for that.
// Getters answer with Java's null/zero.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Every call made, in order.
		public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

		// The SDKs' payment result codes the game's agents check.
		const string PaySuccess = "2000";
		const string PayFailure = "4000";
		const string LoginFailure = "3000";

		sealed class Reply
		{
			public int Frame;
			public string Method;
			public string Message;
		}

		static readonly List<Reply> _replies = new List<Reply>();
		static bool _hooked;

		readonly string _className;
		bool _disposed;

		public AndroidJavaObject(string className)
		{
			_className = className;
			Hook();
		}

		public void Dispose()
		{
			_disposed = true;
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			Answer(methodName, args ?? new object[0]);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			Answer(methodName, args ?? new object[0]);
			return default(T);
		}

		// A static field; one holding a Java object (UnityPlayer.currentActivity) is a new handle on it.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(_className + "." + fieldName);
			return default(T);
		}

		void Record(string methodName, object[] args)
		{
			if (_disposed)
				throw new ObjectDisposedException(_className);
			Calls.Add(new AndroidJavaCall { ClassName = _className, Method = methodName, Args = args ?? new object[0] });
		}

		// The SDKs' answers. A payment's last argument names what it is for: "0" unlocks endless mode
		// and "1" the assigned scene (answered to the unlock agent with the bare code), anything else
		// is the channel agent's own purchase, answered to its PayResult as "code&product" with the
		// product code it was asked to charge (its first argument; 360's SDK is given a price in fen
		// and names the product by its price in yuan). Xiaomi's code carries the order number it was
		// given right after it.
		static void Answer(string method, object[] args)
		{
			string code = AndroidJavaClass.AnswerPaid ? PaySuccess : PayFailure;
			string last = args.Length > 0 && args[args.Length - 1] != null ? args[args.Length - 1].ToString() : "";
			switch (method)
			{
				case "payment":
				case "phonemePayment":
				case "unityCallSdkPayment":
				case "miPayment":
					if (method == "miPayment" && args.Length > 1)
						code += args[1];
					if (last == "0")
						Send("EndlessPayResult", code);
					else if (last == "1")
						Send("AssignPayResult", code);
					else if (method == "unityCallSdkPayment")
						Send("PayResult", code + "&" + int.Parse(args[0].ToString()) / 100);
					else
						Send("PayResult", code + "&" + args[0]);
					break;
				case "ndLogin":
					Send("PayResult", LoginFailure);
					break;
			}
		}

		static void Send(string method, string message)
		{
			_replies.Add(new Reply { Frame = Time.frameCount + 1, Method = method, Message = message });
		}

		static void Hook()
		{
			if (_hooked)
				return;
			_hooked = true;
			EngineHost.FrameHooks.Add(Deliver);
			EngineHost.ResetHooks.Add(delegate
			{
				_replies.Clear();
				Calls.Clear();
				AndroidJavaClass.AnswerPaid = false;
			});
		}

		// Sends the replies that are due to the active scripts that listen with that method.
		static void Deliver()
		{
			foreach (Reply r in _replies.ToArray())
			{
				if (r.Frame > Time.frameCount)
					continue;
				_replies.Remove(r);
				EngineHost.SendToAll(r.Method, r.Message);
			}
		}
	}
}
