using System;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One skill shown under a hero on the select screen: its text, its picture and the skill's id
	/// in the skill table.
	/// </summary>
	[Serializable]
	public class HeroSkillItem
	{
		public int SkillIDXML;
		public string SkillDes;
		public Texture SkillPic;
	}
}
