using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One hero of the select screen. HeroId, Des and SkillItems are set on the HeroHome of the
	/// window's prefab; Name, HeroModel and IsLock are filled when HeroHome builds the hero.
	/// </summary>
	[Serializable]
	public class HeroMan
	{
		//英雄ID，1到4
		public int HeroId;
		public string Name;
		//英雄描述
		public string Des;
		//技能介绍
		public List<HeroSkillItem> SkillItems = new List<HeroSkillItem>();
		[NonSerialized]
		public GameObject HeroModel;
		[NonSerialized]
		public bool IsLock;
	}
}
