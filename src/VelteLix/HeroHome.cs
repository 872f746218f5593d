using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Sits on the hero select window and builds the heroes it shows. Each call builds a new model
	/// of the hero holding its current gun; the caller places it and owns it.
	/// </summary>
	public class HeroHome : MonoBehaviour
	{
		//每个英雄的介绍，按HeroId
		public List<HeroMan> heroList = new List<HeroMan>();

		public int HeroId = 1;

		/// <summary>
		/// The hero chosen by HeroId.
		/// </summary>
		public HeroMan AllHero
		{
			get { return getAllHero(HeroId); }
		}

		/// <summary>
		/// Returns null for an id that has no entry, no save slot or no model.
		/// </summary>
		public HeroMan getAllHero(int heroId)
		{
			HeroMan info = null;
			foreach (HeroMan item in heroList)
			{
				if (item != null && item.HeroId == heroId)
				{
					info = item;
					break;
				}
			}
			if (info == null || heroId < 1 || heroId > PlayerStoreData.Instance.charData.Length)
			{
				Debug.Log("HeroHome: no hero " + heroId);
				return null;
			}
			// The model is built as in battle: the save name of the hero, then the type of the gun
			// the hero holds.
			CharacterStoreData charData = PlayerStoreData.Instance.charData[heroId - 1];
			WeaponData gun = StaticGameData.GetWeaponData(charData.outfit.currentGunID);
			if (gun == null)
			{
				Debug.Log("HeroHome: gun is null, heroId:" + heroId);
				return null;
			}
			GameObject model = CharacterModelManager.CreateNewCharacter(charData.charName + "-" + gun.weaponType, gun);
			if (model == null)
			{
				Debug.Log("HeroHome: model is null, heroId:" + heroId);
				return null;
			}
			HeroMan hero = new HeroMan();
			hero.HeroId = heroId;
			hero.Name = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName" + heroId);
			hero.Des = info.Des;
			hero.SkillItems = info.SkillItems;
			hero.HeroModel = model;
			hero.IsLock = charData.isLocked;
			return hero;
		}
	}
}
