// Stand-in for the Unity engine (not Unity's code): 2D bodies that fall under gravity, and box
// colliders found by a line cast. There is no collision response.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		internal float velocityY;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector3 size = new Vector3(1, 1, 0);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform;
	}

	public static class Physics2D
	{
		public const float gravity = -9.81f;

		internal static void Simulate(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
				if (body != null && !body.isKinematic) {
					body.velocityY += gravity * dt;
					go.transform.position += new Vector3(0, body.velocityY * dt, 0);
				}
			}
		}

		/// <summary>The first box on the mask's layers that the segment from start to end crosses.</summary>
		public static RaycastHit2D Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects) {
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) {
					continue;
				}
				Vector3 c = go.transform.position;
				float t0 = 0, t1 = 1;
				if (Clip(start.x, end.x - start.x, c.x - box.size.x / 2, c.x + box.size.x / 2, ref t0, ref t1)
					&& Clip(start.y, end.y - start.y, c.y - box.size.y / 2, c.y + box.size.y / 2, ref t0, ref t1)
					&& t0 < best) {
					best = t0;
					hit.collider = box;
					hit.transform = go.transform;
				}
			}
			return hit;
		}

		// Narrows [t0, t1] to where p + t * d lies within [min, max] on one axis.
		static bool Clip(float p, float d, float min, float max, ref float t0, ref float t1)
		{
			if (d == 0) {
				return p >= min && p <= max;
			}
			float a = (min - p) / d, b = (max - p) / d;
			if (a > b) {
				float s = a; a = b; b = s;
			}
			t0 = System.Math.Max(t0, a);
			t1 = System.Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}
