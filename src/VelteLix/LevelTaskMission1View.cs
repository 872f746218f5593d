/*
 * Holds the controls of a level task's recommended item window: two buttons, seven labels, a
 * sprite and a texture, each named in _nodeNames.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Recommended item window of a level task.
	/// </summary>
	public class LevelTaskMission1View : MonoUIInterface
	{
		public LevelTaskMission1View()
		{
			// Eleven names split by '&', one for each field below and in the order the fields are
			// declared; both strings are set before init() is called.
			_nodeNames = "btnClose&btnBuyItem&BigTitle1&btnSureStr1&ShaShangLi1&ShaShangValue1&TokenCount1&ItemDseName&ItemDes1&TuiGuangItemPic1&TokenPic1";
			_windowName = "LevelTaskMission1View";
			init();
		}

		public UIButton btnClose;
		public UIButton btnBuyItem;
		public UILabel BigTitle1;
		public UILabel btnSureStr1;
		public UILabel ShaShangLi1;
		public UILabel ShaShangValue1;
		public UILabel TokenCount1;
		public UILabel ItemDseName;
		public UILabel ItemDes1;
		public UISprite TuiGuangItemPic1;
		public UITexture TokenPic1;
	}
}
