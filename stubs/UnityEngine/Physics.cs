// Stand-in for the Unity engine's physics (UnityEngine): colliders as world-space boxes, Physics.Raycast and OverlapSphere over the
// active colliders' bounds, trigger and collision messages when bounds meet; Rigidbody and joints keep state only; NavMeshAgent moves straight.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Vector3 c = transform.TransformPoint(local.center), s = transform.lossyScale, e = Vector3.Scale(local.extents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(c, ext * 2);
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			float d;
			hit = new RaycastHit();
			if (!bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			// The hit normal always points back along the ray, not the surface normal that Unity
			// reports.
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			return true;
		}
		public Vector3 ClosestPointOnBounds(Vector3 p) { return bounds.ClosestPoint(p); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// A sphere is treated as its bounding cube, so rays and overlaps near the cube's corners
		/// hit here but miss in Unity.
		/// </summary>
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds LocalBox()
		{
			Vector3 s = Vector3.one * radius * 2;
			s[direction] = Math.Max(height, radius * 2);
			return new Bounds(center, s);
		}
	}

	/// <summary>
	/// Without a LocalBox override, every mesh collider is a unit box whatever its sharedMesh,
	/// unlike Unity, which uses the mesh shape.
	/// </summary>
	public class MeshCollider : Collider
	{
		public bool convex;
		public Mesh sharedMesh;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, height, radius * 2)); }
	}

	public class PhysicMaterial : Object { }

	public enum ForceMode { Force, Acceleration, VelocityChange = 3 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// Velocity changes at once, with Force divided by mass and Acceleration added as the raw
		/// vector, while Unity applies both over the physics time step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass; }
	}

	public class Joint : Component
	{
	}
	public class CharacterJoint : Joint { }

	public class Collision
	{
		public Collider collider;
	}

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public static bool queriesHitTriggers = true;
		static HashSet<Pair> touching = new HashSet<Pair>();

		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
			public override int GetHashCode() { return a.GetInstanceID() * 31 + b.GetInstanceID(); }
		}

		static IEnumerable<Collider> Active(int layerMask)
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy && ((1 << g.layer) & layerMask) != 0)
				.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Active(layerMask))
			{
				if (c.isTrigger && !queriesHitTriggers) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		/// <summary>
		/// The QueryTriggerInteraction argument is ignored, so only queriesHitTriggers decides
		/// whether triggers are hit, unlike Unity, which honours it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction q) { return Raycast(ray, out hit, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(new Ray(origin, direction), maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction), Mathf.Infinity); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Active(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		// Trigger and collision messages for colliders whose bounds meet this frame.
		internal static void Step()
		{
			Collider[] all = Active(AllLayers).ToArray();
			var now = new HashSet<Pair>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger || a.attachedRigidbody != null || b.attachedRigidbody != null)) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? new Pair { a = a, b = b } : new Pair { a = b, b = a });
				}
			foreach (Pair p in now) Send(p, touching.Contains(p) ? "Stay" : "Enter");
			foreach (Pair p in touching.Where(p => !now.Contains(p)).ToArray()) if (p.a && p.b) Send(p, "Exit");
			touching = now;
		}

		static void Send(Pair p, string phase)
		{
			if (!p.a || !p.b) return;
			if (p.a.isTrigger || p.b.isTrigger)
			{
				Engine.SendMessage(p.a.gameObject, "OnTrigger" + phase, p.b, false);
				if (p.b) Engine.SendMessage(p.b.gameObject, "OnTrigger" + phase, p.a, false);
			}
			else
			{
				Engine.SendMessage(p.a.gameObject, "OnCollision" + phase, new Collision { collider = p.b }, false);
				if (p.b) Engine.SendMessage(p.b.gameObject, "OnCollision" + phase, new Collision { collider = p.a }, false);
			}
		}

		internal static void Reset() { touching.Clear(); }
	}

	/// Moves its object straight towards the destination at its speed each frame.
	public class NavMeshAgent : Behaviour, IEngineUpdate
	{
		public float speed = 3.5f, angularSpeed = 120, stoppingDistance;
		public bool updateRotation = true, updatePosition = true;
		public bool isStopped;
		public Vector3 velocity;
		bool hasDestination;
		Vector3 target;
		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 p) { target = p; hasDestination = true; return true; }

		void IEngineUpdate.EngineUpdate()
		{
			velocity = Vector3.zero;
			if (!hasDestination || isStopped || !updatePosition) return;
			Vector3 pos = transform.position, to = target - pos;
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) return;
			float step = Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
			transform.position = pos + to / dist * step;
			velocity = Time.deltaTime > 0 ? to / dist * speed : Vector3.zero;
			if (updateRotation && (to.x != 0 || to.z != 0)) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
		}
	}
}
