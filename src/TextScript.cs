using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The texts of one scene, looked up by key. A language file holds every scene:
/// &lt;TextScripts&gt;&lt;TextScript name="MainMenu"&gt;&lt;Text index="Yes"&gt;&lt;str&gt;...&lt;/str&gt;&lt;/Text&gt;&lt;/TextScript&gt;&lt;/TextScripts&gt;
/// </summary>
public class TextScript
{
	[XmlAttribute("name")]
	public string name;

	[XmlElement("Text")]
	public List<Text> lines = new List<Text>();

	private Dictionary<string, string> _scriptMap;

	/// <summary>
	/// The text of key; an empty string, and a log line, when the scene has no such key.
	/// </summary>
	public string GetScript(string key)
	{
		if (_scriptMap == null)
		{
			_scriptMap = new Dictionary<string, string>();
			for (int i = 0; i < lines.Count; ++i)
			{
				_scriptMap[lines[i].index] = lines[i].str == null ? string.Empty : lines[i].str;
			}
		}
		string text;
		if (key != null && _scriptMap.TryGetValue(key, out text))
		{
			return text;
		}
		Debug.Log("TextScript " + name + " has no key: " + key);
		return string.Empty;
	}

	public static List<TextScript> LoadFromXml(string xml)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(List<TextScript>), new XmlRootAttribute("TextScripts"));
		using (StringReader reader = new StringReader(xml))
		{
			return (List<TextScript>)serializer.Deserialize(reader);
		}
	}
}
