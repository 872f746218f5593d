// Stand-in for Unity's AndroidJavaClass: a Java class on the phone, for its static fields and methods.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		// Whether the stand-in phone's payments succeed. Off: every payment comes back unpaid.
		// Only a test may switch it on; EngineHost.Reset switches it off.
		public static bool AnswerPaid;

		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}
