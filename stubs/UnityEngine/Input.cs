// Stand-in for Unity 4's UnityEngine (engine not rebuilt): Input, Touch and Physics, fed by Engine.Tap/Swipe at a place on the screen.
using StandIn;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// what the input is during one frame
	internal sealed class InputFrame {
		public bool down;
		public Vector3 mouse;
		public Touch[] touches = new Touch[0];
	}

	public static class Input {
		internal static InputFrame now = new InputFrame();
		public static Vector3 mousePosition => now.mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && now.down;
		public static int touchCount => now.touches.Length;
		public static Touch GetTouch(int index) => now.touches[index];
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity) {
			hitInfo = new RaycastHit { collider = Front<BoxCollider>(ray.origin, c => c.enabled, c => c.size) };
			return hitInfo.collider != null;
		}

		// what a tap at this place reaches: the front-most (lowest z) enabled box of an active object that covers it; nothing off screen
		internal static T Front<T>(Vector3 point, System.Func<T, bool> enabled, System.Func<T, Vector2> size) where T : Component {
			if (point.x < 0 || point.y < 0 || point.x > Screen.width || point.y > Screen.height) return null;
			T front = null;
			foreach (GameObject go in Engine.Objects) {
				T c = go.GetComponent<T>();
				if (c == null || !go.activeInHierarchy || !enabled(c)) continue;
				Vector3 at = go.transform.position;
				Vector2 s = size(c);
				if (System.Math.Abs(point.x - at.x) <= s.x / 2 && System.Math.Abs(point.y - at.y) <= s.y / 2
					&& (front == null || at.z < front.transform.position.z)) front = c;
			}
			return front;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) => Physics.Front<BoxCollider2D>(point, c => c.enabled, c => c.size);
	}
}
