/*
 * Holds the text, price, picture and weapon id for the single recommended-item popup;
 * LevelTaskMission1Module fills one instance and copies its fields into the view widgets. Some
 * getters read localized text from StaticGameScripts instead of returning a stored value.
 */
using UnityEngine;

namespace VelteLix
{
	public class LevelTaskMission1Data{
		
		/// <summary>
		/// 标题1
		/// </summary>
		private string _bigTitle1;
		public string BigTitle1
		{
			set
			{
				_bigTitle1=value;
			}
			get
			{
				return _bigTitle1;
			}
		}
		/// <summary>
		/// 杀伤力
		/// </summary>
		private string _shaShangLi1;
		/// <summary>
		/// Reads the localized "GunPower" text from the "Shop" script again on every access; there
		/// is no setter.
		/// </summary>
		public string ShaShangLi1
		{
			
			get
			{
				_shaShangLi1=StaticGameScripts.GetSceneScript("Shop").GetScript("GunPower");
				return _shaShangLi1;
			}
		}
		/// <summary>
		///  枪支数值1
		/// </summary>
		public string ShaShangValue1{get;set;}
		/// <summary>
		/// 价格数值1
		/// </summary>
		public string TokenCount1{get;set;}
		/// <summary>
		/// 商品描述1各种图片1
		/// </summary>
		public string ItemDseName{get;set;}
		public string ItemDes1{get;set;}
		public string TuiGuangItemPic1{get;set;}
		/// <summary>
		/// 可点击确认1~
		/// </summary>
		private string btnSureStr1;
		/// <summary>
		/// Loads the localized "Start" text from the "Global" script only while the stored value is
		/// null or empty. A non-empty assigned value is returned as is.
		/// </summary>
		public string BtnSureStr1
		{
			get{
				if(string.IsNullOrEmpty(btnSureStr1)){
					btnSureStr1=StaticGameScripts.GetSceneScript("Global").GetScript("Start");
				}
				return btnSureStr1;
			}
			set{
				btnSureStr1=value;
			}
		}
		/// <summary>
		/// 立即购买
		/// </summary>
		private string btnImmBuyStr1;
		/// <summary>
		/// The getter always reloads and returns the localized "Buy" text, whatever was assigned
		/// before.
		/// </summary>
		public string BtnImmBuyStr1
		{
			get{
				btnImmBuyStr1=StaticGameScripts.GetSceneScript("Global").GetScript("Buy");
				return btnImmBuyStr1;
			}
			set{
				btnImmBuyStr1=value;
			}
		}
		/// <summary>
		/// 价格图片
		/// </summary>
		public Texture TokenPic1{get;set;}
		
		/// <summary>
		/// 推荐枪支id
		/// </summary>
		public int TuijianID{get;set;}
		public ShopCategory ShopCategory{get;set;}
		SelectLevelEventHandle _selectLevelEventHandle;
		public SelectLevelEventHandle selectLevelEventHandle
		{
			get
			{
				return _selectLevelEventHandle;
			}
			set
			{
				_selectLevelEventHandle = value;
			}
		}
	}

}
