// Stand-in for 2D Toolkit (sprite plug-in, not shipped): sprite name, colour and animation clip state only.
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
	string clip;
	public void Play(string name) { clip = name; Engine.Say("anim", gameObject.name + " " + name); }
	public void Stop() { clip = null; }
}
