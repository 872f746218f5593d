/*
 * Describes an axis-aligned rectangle on the XZ plane by its center and widths, at a fixed Y
 * height. Bounds, a Rect view, a containment test and random points inside all derive from those
 * fields; the Rect setter converts corner-based input back to center form.
 */
using UnityEngine;
using ProtoBuf;

[System.Serializable]
public class SpawnArea {
	public float centerX;
	public float centerZ;
	public float widthX;
	public float widthZ;
	
	public float height;
	
	public float MinX { get {
            return centerX - widthX * 0.5f;
        }
    }
	
	public float MaxX { get {
			return centerX + widthX * 0.5f;
		}
	}
	
	public float MinZ { get {
			return centerZ - widthZ * 0.5f;
		}
	}
	
	public float MaxZ { get {
			return centerZ + widthZ * 0.5f;
		}
	}
	
	public Rect AreaRect { 
		get {
          return new Rect (MinX, MinZ, widthX, widthZ);
        }
        set {
           	widthX = value.width;
			widthZ = value.height;
			centerX = value.x + widthX * 0.5f;
			centerZ = value.y + widthZ * 0.5f;
        }
    }
	
    public bool InArea (Vector3 position) {
        // Edges count as inside: a point exactly widthX/2 from centerX passes.
        if (Mathf.Abs(position.x - centerX) <= widthX * 0.5f && Mathf.Abs(position.z - centerZ) <= widthZ * 0.5f ) {
            return true;
        }
        return false;
    }
	
	public Vector3 RandomInPosition () {
		return new Vector3(Random.Range(MinX, MaxX), height, Random.Range(MinZ, MaxZ));
	}
}
