// A plain stand-in for the Unity engine, not Unity itself: the bodies and colliders that the
// frame loop's physics step moves and tests.
namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Static }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public RigidbodyType2D bodyType;
		public float mass = 1, drag;
		internal Vector2 force;

		public void AddForce(Vector2 f) => force = force + f;
	}

	// Touching is tested on circles of this radius.
	public class CapsuleCollider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public CapsuleCollider2D collider;

		public Collision2D(CapsuleCollider2D other) { collider = other; }

		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
}
