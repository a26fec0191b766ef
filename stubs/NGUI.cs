// Stand-in for NGUI (UI plug-in, not shipped): the widget state the game reads and writes; nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color { get; set; } = Color.white;
	public float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
}

public class UISprite : UIWidget {
	public string spriteName { get; set; }
}

public class UILabel : UIWidget {
	public string text { get; set; } = "";
	public int fontSize { get; set; } = 16;
}

public class UIInput : MonoBehaviour {
	public string value { get; set; } = "";
}

public class UIAnchor : MonoBehaviour {
	public Vector2 pixelOffset;
}

public class UICamera : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

// the label keeps its whole text; the effect takes the time the reveal would take, then raises onFinished once
public class TypewriterEffect : MonoBehaviour {
	public int charsPerSecond = 20;
	public Action onFinished;
	float left = -1f;

	public void ResetToBeginning() {
		UILabel label = GetComponent<UILabel>();
		left = (label != null ? label.text.Length : 0) / (float)charsPerSecond;
	}

	void Update() {
		if (left < 0f) return;
		left -= Time.deltaTime;
		if (left > 0f) return;
		left = -1f;
		if (onFinished != null) onFinished();
	}
}
