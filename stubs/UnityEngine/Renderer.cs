// Stand-in for Unity's Renderer: keeps whether it shows and its materials; draws nothing.
// Reading `material` gives this renderer its own copy of the shared material, as Unity does.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// Set by StaticBatchingUtility.Combine.
		public bool isPartOfStaticBatch { get; internal set; }

		Material[] _sharedMaterials = new Material[0];
		bool[] _own = new bool[0];

		public Material[] sharedMaterials
		{
			get { return (Material[])_sharedMaterials.Clone(); }
			set
			{
				_sharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
				_own = new bool[_sharedMaterials.Length];
			}
		}

		public Material sharedMaterial
		{
			get { return _sharedMaterials.Length > 0 ? _sharedMaterials[0] : null; }
			set
			{
				if (_sharedMaterials.Length == 0)
				{
					_sharedMaterials = new Material[1];
					_own = new bool[1];
				}
				_sharedMaterials[0] = value;
				_own[0] = false;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < _sharedMaterials.Length; i++)
					MakeOwn(i);
				return (Material[])_sharedMaterials.Clone();
			}
			set
			{
				sharedMaterials = value;
				for (int i = 0; i < _own.Length; i++)
					_own[i] = true;
			}
		}

		public Material material
		{
			get
			{
				if (_sharedMaterials.Length == 0)
					return null;
				MakeOwn(0);
				return _sharedMaterials[0];
			}
			set
			{
				sharedMaterial = value;
				_own[0] = true;
			}
		}

		// A unit box at the transform, scaled by it.
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		void MakeOwn(int i)
		{
			if (_own[i] || _sharedMaterials[i] == null)
				return;
			Material copy = new Material(_sharedMaterials[i]);
			copy.name = _sharedMaterials[i].name + " (Instance)";
			_sharedMaterials[i] = copy;
			_own[i] = true;
		}
	}
}
