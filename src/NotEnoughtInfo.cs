/*
 * Data handed to NotEnoughWarn.ShowSelf: warning kind, amount, icon, index and conversion type.
 */
using UnityEngine;


public class NotEnoughtInfo {
	
	public WarnType WarnType {get;set;}
	
	public int CurrValue{get;set;}
	
	public Texture TokenIcon{get;set;}
	
	public int ArrayId{get;set;}
	
	public ConversionItemType ConversionType {get;set;}
}
