// Stand-in for 2D Toolkit (sprite plug-in, not shipped): sprite name and colour; an animation played is said.
using StandIn;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color { get; set; } = Color.white;
	public string spriteName { get; private set; }
	public void SetSprite(string spriteName) { this.spriteName = spriteName; }
	public Bounds GetUntrimmedBounds() => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour {
	public void Play(string name) => Engine.Say("anim", gameObject.name + " " + name);
	public void Stop() { }
}
