using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Lets the selected hero say its own line at set moments, as a chat cloud over the hero. The
	/// lines are the RoleTalk text script, keyed {kind}{charID}, e.g. GameWin2.
	/// </summary>
	public class RoleTalkManager
	{
		public static RoleTalkManager instance = new RoleTalkManager();

		//一句台词显示的秒数
		public float talkTime = 2.0f;

		/// <summary>
		/// Returns how long the line shows, or 0 when there is no hero to speak or no line.
		/// </summary>
		public float play(RoleTalkKind kind)
		{
			TextScript script = StaticGameScripts.GetSceneScript("RoleTalk");
			if (script == null)
			{
				return 0;
			}
			string message = script.GetScript(kind.ToString() + PlayerStoreData.Instance.selectedCharID);
			if (message == null || message == string.Empty)
			{
				return 0;
			}
			GameObject roleGo = SceneTalkManager.instance.findRoleByID("MainRole");
			if (roleGo == null)
			{
				roleGo = CommonFunction.getMainPlayer();
			}
			if (SceneTalkUtils.playChatCloud(roleGo, message) == null)
			{
				return 0;
			}
			return talkTime;
		}
	}
}
