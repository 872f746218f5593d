/*
 * Reads the prize table from the SlotMachine text resource and turns the entries for one IsFree
 * value into SlotMachineItem objects. SlotMachineItem plainly holds one prize's fields, and each
 * call reloads and reparses the resource.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class SlotMachineData : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
	
	public List<SlotMachineItem> GetSlotMachineItemList (int isFree)
	{
		List<SlotMachineItem> list = new List<SlotMachineItem> ();
		
		TextAsset Document = SceneTools.LoadResources ("SlotMachine") as TextAsset;
		MemoryStream sm = new MemoryStream (System.Text.Encoding.UTF8.GetBytes (Document.text));
		XmlDocument xmlDoc = new XmlDocument ();
		// Clearing the resolver stops the parser from fetching external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		
		xmlDoc.Load (sm);
		XmlNodeList nodes = xmlDoc.SelectNodes ("//ArrayOfBoutique/SlotMachine[@IsFree=" + isFree + "]");
		
		// Only the first SlotMachine element with a matching IsFree attribute is read. Each of its
		// children must carry ID, Type, Number, PropID and Probability attributes.
		foreach (XmlNode node in nodes[0].ChildNodes) {
			SlotMachineItem it = new SlotMachineItem ();
			it.IsFree = isFree;
			it.ID = int.Parse (node.Attributes ["ID"].Value);
			it.Type = int.Parse (node.Attributes ["Type"].Value);
			it.ValueNumber = int.Parse (node.Attributes ["Number"].Value);
			it.PropID = node.Attributes ["PropID"].Value;
			// Invariant culture makes "0.25" parse the same way on devices whose locale uses a
			// decimal comma.
			it.Odds = float.Parse (node.Attributes ["Probability"].Value, System.Globalization.CultureInfo.InvariantCulture);
			
			list.Add (it);
		}
		
		return list;
	}
}

public class SlotMachineItem
{
	private int isFree;
	public int IsFree {
		
		get {
			return isFree;
		}
		set {
			isFree = value;
		}
	}
	
	private int id;
	public int ID {
		
		get {
			return id;
		}
		set {
			id = value;
		}
	}
	
	private int _type;
	public int Type {
		
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}
	
	private float _odds;
	public float Odds {
		
		get {
			return _odds;
		}
		set {
			_odds = value;
		}
	}
	
	private int valueNumber;
	public int ValueNumber {
		
		get {
			return valueNumber;
		}
		set {
			valueNumber = value;
		}
	}
	
	private string propID;
	public string PropID {
		
		get {
			return propID;
		}
		set {
			propID = value;
		}
	}
}
