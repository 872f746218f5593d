// Stand-in for Unity's Physics: ray and overlap queries against colliders' world bounds (trigger
// colliders included, as in Unity 4), the
// trigger messages of overlapping colliders each frame, and the plain motion of rigid bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static bool _installed;
		// Trigger pairs that overlapped last frame, keyed by the two instance ids.
		static Dictionary<long, Collider[]> _touching = new Dictionary<long, Collider[]>();

		// Hooks physics into the frame loop once (the first collider or body made does it).
		internal static void Install()
		{
			if (_installed)
				return;
			_installed = true;
			EngineHost.FrameHooks.Add(Step);
			EngineHost.ResetHooks.Add(delegate { _touching = new Dictionary<long, Collider[]>(); });
		}

		// ---- queries ----

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				RaycastHit hit;
				if (!InMask(c, layerMask) || !RaycastCollider(c, ray, distance, out hit))
					continue;
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}

		// Every collider the ray meets, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in LiveColliders())
			{
				RaycastHit hit;
				if (InMask(c, layerMask) && RaycastCollider(c, ray, distance, out hit))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			return RaycastAll(ray, distance, DefaultRaycastLayers);
		}

		// Colliders whose bounds come within the radius of the position.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders())
				if (InMask(c, layerMask) && c.WorldBounds().SqrDistance(position) <= radius * radius)
					found.Add(c);
			return found.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return OverlapSphere(position, radius, AllLayers);
		}

		// A ray against one collider's bounds. A ray that starts inside the bounds does not meet them.
		internal static bool RaycastCollider(Collider c, Ray ray, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (!c.IsLive())
				return false;
			Bounds b = c.WorldBounds();
			float distance;
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance) || distance > maxDistance)
				return false;
			Vector3 point = ray.GetPoint(distance);
			hitInfo.point = point;
			hitInfo.distance = distance;
			hitInfo.normal = FaceNormal(b, point);
			hitInfo.collider = c;
			return true;
		}

		// The outward normal of the box face the point lies on.
		static Vector3 FaceNormal(Bounds b, Vector3 point)
		{
			Vector3 d = point - b.center;
			Vector3 e = b.extents;
			int axis = 0;
			float best = -1f;
			for (int i = 0; i < 3; i++)
			{
				float r = e[i] > 1E-06f ? Mathf.Abs(d[i]) / e[i] : 1f;
				if (r > best)
				{
					best = r;
					axis = i;
				}
			}
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] >= 0f ? 1f : -1f;
			return n;
		}

		static bool InMask(Collider c, int layerMask)
		{
			int layer = c.gameObject.layer;
			return layer >= 0 && layer < 32 && (layerMask & (1 << layer)) != 0;
		}

		// The enabled colliders on active objects of the scene.
		internal static List<Collider> LiveColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component comp in go._components)
				{
					Collider c = comp as Collider;
					if (!ReferenceEquals(c, null) && c.IsLive())
						all.Add(c);
				}
			}
			return all;
		}

		// ---- each frame ----

		// Unity steps physics in the next frame's fixed update, after the Start of what this frame
		// made or switched on.
		static void Step()
		{
			EngineHost.RunStarts();
			MoveBodies();
			SendTriggers();
		}

		// Bodies that are not kinematic move by their velocity; gravity pulls them only onto a solid
		// collider below (a scene without ground keeps them at their height); solid colliders stop them.
		static void MoveBodies()
		{
			float dt = Time.deltaTime;
			if (dt <= 0f)
				return;
			List<Collider> colliders = LiveColliders();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic || body._sleeping)
					continue;
				List<Collider> own = new List<Collider>();
				List<Collider> solid = new List<Collider>();
				foreach (Collider c in colliders)
				{
					if (c.attachedRigidbody == body)
						own.Add(c);
					else if (!c.isTrigger)
						solid.Add(c);
				}
				if (body.useGravity && GroundBelow(body, own, solid))
					body.velocity += gravity * dt;
				if (body.drag > 0f)
					body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				for (int axis = 0; axis < 3; axis++)
				{
					if (((int)body.constraints & (2 << axis)) != 0)
					{
						Vector3 v = body.velocity;
						v[axis] = 0f;
						body.velocity = v;
						continue;
					}
					float step = body.velocity[axis] * dt;
					if (step != 0f)
						MoveAxis(body, own, solid, axis, step);
				}
			}
		}

		static bool GroundBelow(Rigidbody body, List<Collider> own, List<Collider> solid)
		{
			Bounds b = OwnBounds(body, own);
			Ray down = new Ray(new Vector3(b.center.x, b.min.y, b.center.z), Vector3.down);
			foreach (Collider c in solid)
			{
				Bounds s = c.WorldBounds();
				float distance;
				if (s.max.y <= b.min.y + 1E-04f && s.IntersectRay(down, out distance))
					return true;
			}
			return false;
		}

		static Bounds OwnBounds(Rigidbody body, List<Collider> own)
		{
			if (own.Count == 0)
				return new Bounds(body.transform.position, Vector3.zero);
			Bounds b = own[0].WorldBounds();
			for (int i = 1; i < own.Count; i++)
				b.Encapsulate(own[i].WorldBounds());
			return b;
		}

		// Moves the body along one axis; a solid collider it did not already overlap stops it at the contact.
		static void MoveAxis(Rigidbody body, List<Collider> own, List<Collider> solid, int axis, float step)
		{
			Bounds before = OwnBounds(body, own);
			Bounds after = before;
			Vector3 shift = Vector3.zero;
			shift[axis] = step;
			after.center += shift;
			float allowed = step;
			bool blocked = false;
			if (own.Count > 0)
			{
				foreach (Collider c in solid)
				{
					Bounds s = c.WorldBounds();
					if (Overlap(s, before) || !Overlap(s, after))
						continue;
					float room = step > 0f ? s.min[axis] - before.max[axis] : s.max[axis] - before.min[axis];
					if (Mathf.Abs(room) < Mathf.Abs(allowed))
						allowed = room;
					blocked = true;
				}
			}
			Vector3 move = Vector3.zero;
			move[axis] = allowed;
			body.transform.position += move;
			if (blocked)
			{
				Vector3 v = body.velocity;
				v[axis] = 0f;
				body.velocity = v;
			}
		}

		// Boxes that share more than a touching face.
		static bool Overlap(Bounds a, Bounds b)
		{
			const float skin = 1E-04f;
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x - skin && a1.x > b0.x + skin && a0.y < b1.y - skin && a1.y > b0.y + skin && a0.z < b1.z - skin && a1.z > b0.z + skin;
		}

		// OnTriggerEnter/Stay/Exit for pairs where one collider is a trigger and one side moves
		// (has a Rigidbody or is a CharacterController), as Unity sends them.
		static void SendTriggers()
		{
			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Bounds[] bounds = new Bounds[n];
			bool[] moves = new bool[n];
			for (int i = 0; i < n; i++)
			{
				bounds[i] = colliders[i].WorldBounds();
				moves[i] = colliders[i] is CharacterController || colliders[i].attachedRigidbody != null;
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					if (!moves[i] && !moves[j])
						continue;
					if (a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j]))
						continue;
					Rigidbody ra = a.attachedRigidbody;
					if (ra != null && ra == b.attachedRigidbody)
						continue;
					now[Key(a, b)] = new Collider[] { a, b };
				}
			}
			Dictionary<long, Collider[]> before = _touching;
			_touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in now)
				Notify(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<long, Collider[]> pair in before)
				if (!now.ContainsKey(pair.Key) && pair.Value[0].IsLive() && pair.Value[1].IsLive())
					Notify(pair.Value, "OnTriggerExit");
		}

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		static void Notify(Collider[] pair, string message)
		{
			Collider a = pair[0], b = pair[1];
			if (a.IsLive() && b.IsLive())
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (a.IsLive() && b.IsLive())
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
