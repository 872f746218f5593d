/*
 * Settings window view: the constructor sets the window name and lists thirteen node names before
 * calling init, and the thirteen public fields below carry the same names.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Settings window: music and sound switches and sliders, channel, company and version texts.
	/// </summary>
	public class SettingMonoView : MonoUIInterface
	{
		public SettingMonoView()
		{
			// The names are joined by '&' and follow the order of the fields below, one name per
			// field.
			_nodeNames = "Label_mousic&Label_yinxiao&Music_Slider&Sound_Slider&ChannelLabel&companyNameLabel&VersionLabel&QieHuanLabel&Lab_info&btnAbout&btnClose&btnMusic&btnSound";
			_windowName = "SettingMonoView";
			// Called last, after _nodeNames and _windowName are both set.
			init();
		}

		public UILabel Label_mousic;
		public UILabel Label_yinxiao;
		public UISlider Music_Slider;
		public UISlider Sound_Slider;
		public UILabel ChannelLabel;
		public UILabel companyNameLabel;
		public UILabel VersionLabel;
		public UILabel QieHuanLabel;
		public UILabel Lab_info;
		public UIButton btnAbout;
		public UIButton btnClose;
		public UIButton btnMusic;
		public UIButton btnSound;
	}
}
