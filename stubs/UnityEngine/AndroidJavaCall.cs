// Stand-in for Unity's Android bridge: one call the game made to the phone's Java side, as recorded.
namespace UnityEngine
{
	public sealed class AndroidJavaCall
	{
		public string ClassName;
		public string Method;
		public object[] Args;

		public override string ToString()
		{
			string[] shown = new string[Args.Length];
			for (int i = 0; i < Args.Length; i++)
				shown[i] = Args[i] == null ? "null" : Args[i].ToString();
			return ClassName + "." + Method + "(" + string.Join(", ", shown) + ")";
		}
	}
}
