// Stand-in for the A* Pathfinding Project's PathLog: how much AstarPath logs about finished paths.
namespace Pathfinding
{
	public enum PathLog
	{
		None,
		Normal
	}
}
