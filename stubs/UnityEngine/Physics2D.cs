// Stand-in for Unity's 2D physics, the plainest that lets the code run: circle colliders, bodies
// that move by their velocity and are pushed out of solid colliders, contact and trigger messages
// once per contact, the layer matrix, raycasts and circle overlaps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		internal static string[] names = new string[32];
		public int value;
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
		/// <summary>Host: names the project's layers.</summary>
		public static void SetLayerName(int layer, string name) { names[layer] = name; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		/// <summary>
		/// Every collider except a circle has radius zero and so acts as a point at its transform.
		/// Unity gives boxes and other shapes their real extent.
		/// </summary>
		internal virtual float Radius { get { return 0; } }
		internal Vector2 Center { get { return transform.position; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public void AddForce(Vector2 force) { velocity = velocity + force * (Time.frameStep * Time.timeScale / mass); }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
	}

	public static class Physics2D
	{
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static List<Collider2D> Colliders()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		static Rigidbody2D Body(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
				if (body != null) return body;
			}
			return null;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy).ToArray())
			{
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				// Bodies move only by their velocity and no gravity is applied, while Unity adds
				// gravityScale times the project's gravity on every step.
				if (body != null) g.transform.position = g.transform.position + (Vector3)(body.velocity * dt);
			}
			List<Collider2D> all = Colliders();
			Rigidbody2D[] bodies = all.Select(Body).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					Rigidbody2D ba = bodies[i], bb = bodies[j];
					if ((ba == null && bb == null) || ba == bb) continue;
					// Unity's default contact offset: bodies pushed apart stay in contact.
					if (Vector2.Distance(a.Center, b.Center) > a.Radius + b.Radius + 0.01f) continue;
					now.Add((a, b));
					if (!a.isTrigger && !b.isTrigger) Separate(a, b, ba, bb);
				}
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToArray())
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				Contact(pair.Item1, pair.Item2, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
				Contact(pair.Item2, pair.Item1, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
			}
			// Only trigger contacts get an exit message. Unity also sends OnCollisionExit2D and
			// the stay messages, which this stub never sends.
			foreach (var pair in contacts.Where(p => !now.Contains(p)).ToArray())
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
				{
					Contact(pair.Item1, pair.Item2, "OnTriggerExit2D", true);
					Contact(pair.Item2, pair.Item1, "OnTriggerExit2D", true);
				}
			contacts = now;
		}

		/// <summary>Pushes two overlapping solid colliders apart, each body by the other's share of the mass.</summary>
		static void Separate(Collider2D a, Collider2D b, Rigidbody2D ba, Rigidbody2D bb)
		{
			Vector2 d = b.Center - a.Center;
			Vector2 n = d.magnitude > 1e-5f ? d.normalized : new Vector2(1, 0);
			float depth = a.Radius + b.Radius - d.magnitude;
			if (depth <= 0) return;
			float ia = ba == null ? 0 : 1 / ba.mass, ib = bb == null ? 0 : 1 / bb.mass;
			if (ba != null) ba.transform.position = ba.transform.position - (Vector3)(n * (depth * ia / (ia + ib)));
			if (bb != null) bb.transform.position = bb.transform.position + (Vector3)(n * (depth * ib / (ia + ib)));
		}

		static void Contact(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (!self || !self.gameObject.activeInHierarchy) return;
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				var m = Engine.FindMethod(b.GetType(), message);
				// Disabled scripts are skipped, while Unity sends collision and trigger messages
				// to disabled MonoBehaviours too.
				if (m != null && b.enabled && !b.destroyed) Engine.Call(b, m, new[] { arg });
			}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			Vector2 d = direction.normalized;
			foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Vector2 to = c.Center - origin;
				float along = to.x * d.x + to.y * d.y;
				float side2 = to.x * to.x + to.y * to.y - along * along;
				float r2 = c.Radius * c.Radius;
				if (side2 > r2) continue;
				float t = to.magnitude <= c.Radius ? 0 : along - Mathf.Sqrt(r2 - side2);
				if (t < 0 || t > distance || (hit.collider != null && t >= hit.distance)) continue;
				hit = new RaycastHit2D { collider = c, distance = t, point = origin + d * t };
			}
			return hit;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Colliders().Where(c => Vector2.Distance(c.Center, point) <= radius + c.Radius).ToArray();
		}
	}
}
