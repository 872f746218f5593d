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
