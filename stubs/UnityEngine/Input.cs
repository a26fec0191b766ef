// Stand-in for Unity 4's UnityEngine (engine not rebuilt): Input, Touch and Physics, fed by Engine.Tap/Swipe with a named target instead of screen geometry.
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// what the input is during one frame
	internal sealed class InputFrame {
		public bool down, held, up;
		public Vector3 mouse;
		public Touch[] touches = new Touch[0];
		public GameObject target;
	}

	public static class Input {
		internal static InputFrame now = new InputFrame();
		public static Vector3 mousePosition => now.mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && now.down;
		public static bool GetMouseButton(int button) => button == 0 && now.held;
		public static bool GetMouseButtonUp(int button) => button == 0 && now.up;
		public static int touchCount => now.touches.Length;
		public static Touch GetTouch(int index) => now.touches[index];
		public static Touch[] touches => (Touch[])now.touches.Clone();
	}

	public static class Physics {
		// hits the tapped target when it is active and has an enabled Collider
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity) {
			GameObject t = Input.now.target;
			Collider c = t != null && t.activeInHierarchy ? t.collider : null;
			hitInfo = new RaycastHit { collider = c != null && c.enabled ? c : null };
			return hitInfo.collider != null;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			GameObject t = Input.now.target;
			Collider2D c = t != null && t.activeInHierarchy ? t.collider2D : null;
			return c != null && c.enabled ? c : null;
		}
	}
}
