// Stand-in for Unity's UnityEditor.BuildTarget: the platforms the editor builds for.
// BuildAPKFunction imports UnityEditor but calls none of the editor's build pipeline; this type
// gives the namespace it imports.
namespace UnityEditor
{
	public enum BuildTarget
	{
		Android = 13
	}
}
