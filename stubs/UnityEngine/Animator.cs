// Stand-in for Unity's Animator: keeps the state it was told to play; animates nothing.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		string _stateName = "";

		// The state last played ("" before any).
		public string stateName
		{
			get { return _stateName; }
		}

		public void Play(string stateName)
		{
			_stateName = stateName;
		}
	}
}
