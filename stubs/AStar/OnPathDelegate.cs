// Stand-in for the A* Pathfinding Project's OnPathDelegate: the callback a path calls when it is done.
namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);
}
