// Stand-in for Unity's Mesh: vertices and triangles by sub-mesh; CombineMeshes joins meshes for real.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a vertex array and one triangle-index array per sub-mesh, and hands out copies of
	/// them; CombineMeshes appends each instance's vertices, moved by its matrix, and shifts that
	/// instance's indices by the vertices already added.
	/// </summary>
	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		List<int[]> _subMeshes = new List<int[]> { new int[0] };

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set { _vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		public int subMeshCount
		{
			get { return _subMeshes.Count; }
			set
			{
				while (_subMeshes.Count < value)
					_subMeshes.Add(new int[0]);
				if (value >= 1 && _subMeshes.Count > value)
					_subMeshes.RemoveRange(value, _subMeshes.Count - value);
			}
		}

		public Bounds bounds
		{
			get
			{
				if (_vertices.Length == 0)
					return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(_vertices[0], Vector3.zero);
				foreach (Vector3 v in _vertices)
					b.Encapsulate(v);
				return b;
			}
		}

		public void Clear()
		{
			_vertices = new Vector3[0];
			_subMeshes = new List<int[]> { new int[0] };
		}

		public int[] GetTriangles(int submesh)
		{
			return (int[])_subMeshes[submesh].Clone();
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			_subMeshes[submesh] = (int[])triangles.Clone();
		}

		public void CombineMeshes(CombineInstance[] combine)
		{
			CombineMeshes(combine, true, true);
		}

		// Puts the instances' sub-meshes (moved by their matrices) into this mesh, as one sub-mesh
		// or one sub-mesh each.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> verts = new List<Vector3>();
			List<int[]> subs = new List<int[]>();
			List<int> merged = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null)
					continue;
				int offset = verts.Count;
				foreach (Vector3 v in ci.mesh._vertices)
					verts.Add(useMatrices ? ci.transform.MultiplyPoint(v) : v);
				int[] tris = ci.subMeshIndex < ci.mesh._subMeshes.Count ? ci.mesh._subMeshes[ci.subMeshIndex] : new int[0];
				int[] moved = new int[tris.Length];
				for (int i = 0; i < tris.Length; i++)
					moved[i] = tris[i] + offset;
				if (mergeSubMeshes)
					merged.AddRange(moved);
				else
					subs.Add(moved);
			}
			_vertices = verts.ToArray();
			if (mergeSubMeshes)
				subs.Add(merged.ToArray());
			if (subs.Count == 0)
				subs.Add(new int[0]);
			_subMeshes = subs;
		}
	}
}
