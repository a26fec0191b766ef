// Stand-in for Unity 4's UnityEngine (engine not rebuilt): colliders, renderers, camera, animation and audio, holding state only.
using StandIn;

namespace UnityEngine {
	public class Collider : Component { public bool enabled { get; set; } = true; }
	public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = new Vector2(1, 1); }
	public class Renderer : Component { public bool enabled { get; set; } = true; }
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour {
		// the first enabled camera on an active object tagged "MainCamera"
		public static Camera main {
			get {
				foreach (GameObject go in Engine.Objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera is Camera c && c.enabled) return c;
				return null;
			}
		}
		// a screen pixel is a world unit: the camera looks along +z from the origin
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
	}

	public class Animation : Behaviour {
		public bool Play(string animation) { Engine.Say("anim", name + " " + animation); return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; if (clip != null) Engine.Say(loop ? "bgm" : "sound", clip.name); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
}
