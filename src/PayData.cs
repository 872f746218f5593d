/*
 * Shared static settings for reel rolls: symbol count, sprite names, roll direction and tiles per
 * reel.
 */
using UnityEngine;

public class PayData
{
	public static int totalSymbols = 7;
	public static string[] itemName = {"buff_icon_1",
		"buff_icon_2",
		"buff_icon_4",
		"buff_icon_6",
		"bg_2003_100",
		"bg_2002_100",
		"bg_2012_100"};
	public static bool down = true;
	public static int totalCell = 7;
	public static int  num = 0;
}
