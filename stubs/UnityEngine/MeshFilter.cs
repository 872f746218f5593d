// Stand-in for Unity's MeshFilter: holds the mesh a MeshRenderer shows; `mesh` gives this filter its own copy.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh _mesh;
		bool _own;

		public Mesh sharedMesh
		{
			get { return _mesh; }
			set
			{
				_mesh = value;
				_own = false;
			}
		}

		public Mesh mesh
		{
			get
			{
				if (_mesh != null && !_own)
				{
					Mesh copy = new Mesh();
					copy.name = _mesh.name + " Instance";
					copy.vertices = _mesh.vertices;
					copy.subMeshCount = _mesh.subMeshCount;
					for (int i = 0; i < _mesh.subMeshCount; i++)
						copy.SetTriangles(_mesh.GetTriangles(i), i);
					_mesh = copy;
					_own = true;
				}
				return _mesh;
			}
			set
			{
				_mesh = value;
				_own = true;
			}
		}
	}
}
