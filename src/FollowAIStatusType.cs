/*
 * String constants naming the two follower states, Move and Idle.
 */
using VelteLix;

public class FollowAIStatusType
{
	public static string Move = "Move";
	public static string Idle = "Idle";
	
	public FollowAIStatusType()
	{
	}
}
