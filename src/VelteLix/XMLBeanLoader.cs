using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Fills GameData's table maps from their resources. Each row keeps its columns as
	/// attributes, handed to the bean's init in its parameter order; a missing column reads as
	/// empty.
	/// </summary>
	public class XMLBeanLoader
	{
		public static void loadAll()
		{
			loadKillZombie();
		}

		/// <summary>
		/// Kill streak rewards, keyed by the streak count as text.
		/// </summary>
		public static void loadKillZombie()
		{
			GameData.killZombieXMLLMap.clear();
			foreach (XmlNode node in loadRows("KillZombie"))
			{
				KillZombieXMLBean bean = new KillZombieXMLBean();
				bean.init(column(node, "KillCount"), column(node, "GoldCount"), column(node, "Wordtips"), column(node, "Gaingold"));
				GameData.killZombieXMLLMap.put(bean.KillCount + "", bean);
			}
		}

		/// <summary>
		/// The scripted talk steps of every battle map; SceneTalkManager keeps those of its map.
		/// </summary>
		public static List<SceneTalkXMLBean> loadSceneTalks()
		{
			List<SceneTalkXMLBean> talks = new List<SceneTalkXMLBean>();
			foreach (XmlNode node in loadRows("SceneTalk"))
			{
				SceneTalkXMLBean bean = new SceneTalkXMLBean();
				bean.init(column(node, "Index"), column(node, "sceneID"), column(node, "talkStep"), column(node, "touchOffCondition"), column(node, "operationKind"), column(node, "roleID"), column(node, "waitTime"), column(node, "followID"), column(node, "followNearID"), column(node, "followSkill"), column(node, "followSkillCDTime"), column(node, "followSkillLevel"), column(node, "FindZombieNewID"), column(node, "FindZombieTargetID"), column(node, "changeTag"), column(node, "setPosTargetID"), column(node, "moveTargetID"), column(node, "createRoleID"), column(node, "createRoleXMLCharID"), column(node, "createRoleHP"), column(node, "createRoleLibPath"), column(node, "createRolePosTargetID"), column(node, "turnToRoleID"), column(node, "aniName"), column(node, "aniLoop"), column(node, "effectLibPath"), column(node, "effectPlayTime"), column(node, "soundLibPath"), column(node, "chatMessage"), column(node, "chatAniName"));
				talks.Add(bean);
			}
			return talks;
		}

		private static XmlNodeList loadRows(string tableName)
		{
			TextAsset asset = SceneTools.LoadResources(tableName) as TextAsset;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset == null ? "<Rows/>" : asset.text);
			if (asset == null)
			{
				Debug.Log("Table is missing: " + tableName);
			}
			return doc.DocumentElement.SelectNodes("*");
		}

		private static string column(XmlNode node, string name)
		{
			XmlAttribute attr = node.Attributes[name];
			return attr == null ? string.Empty : attr.Value;
		}
	}
}
