/*
 * Holds the names of the scene operations as public static strings, each value equal to its own
 * field name. SceneTalkUtils has a start method named after most of them, such as startMove for
 * Move and startFollowStart for FollowStart.
 */
using UnityEngine;

namespace VelteLix
{
	public class SceneOperationType
	{
		public static string SetPosition = "SetPosition";
		public static string Move = "Move";
		public static string CreateRole = "CreateRole";
		public static string Rotation = "Rotation";
		public static string PlayAnimation = "PlayAnimation";
		public static string PlayEffect = "PlayEffect";
		public static string Use3DTalk = "Use3DTalk";
		public static string Use2DTalk = "Use2DTalk";
		public static string Close2DTalkUI = "Close2DTalkUI";
		public static string Close3DTalkUI = "Close3DTalkUI";
		public static string ChangeRoleTag = "ChangeRoleTag";
		public static string OnCreateZombie = "OnCreateZombie";
		public static string FollowStart = "FollowStart";
		public static string FollowStop = "FollowStop";
		public static string DestoryRole = "DestoryRole";
	}
}
