// Plain stand-in for the game engine (UnityEngine), written for this project: camera, bodies, colliders, sound,
// animation and particles. No rendering, no gravity and no contact detection: a body moves by its velocity each frame.
namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.liveObjects)
					if (go.tag == "MainCamera" && go.active && go.camera != null)
						return go.camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float halfHeight { get { return orthographicSize; } }
		float halfWidth { get { return orthographicSize * (Screen.width * rect.width) / (Screen.height * rect.height); } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * halfWidth, p.y + (v.y * 2 - 1) * halfHeight, p.z + v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			float x = Screen.width * (rect.x + rect.width * ((w.x - p.x) / (2 * halfWidth) + 0.5f));
			float y = Screen.height * (rect.y + rect.height * ((w.y - p.y) / (2 * halfHeight) + 0.5f));
			return new Vector3(x, y, w.z - p.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		// Mass 1: a force acts over the frame's time, a velocity change at once.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			bool overTime = mode == ForceMode.Force || mode == ForceMode.Acceleration;
			velocity = velocity + force * (overTime ? Time.deltaTime : 1);
		}
	}

	public class Collider : Component { }

	public class CharacterController : Collider
	{
		public float height = 2;

		/// <summary>
		/// This stub moves by the full motion and always reports no contact, unlike Unity, which
		/// stops the controller at colliders and returns the sides it hit.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Component
	{
		public bool isPlaying { get; private set; }
		public bool Play() { return isPlaying = true; }
		/// <summary>
		/// The name is ignored here and this always returns true, unlike Unity, which returns false
		/// for a clip it cannot find.
		/// </summary>
		public bool Play(string name) { return isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
