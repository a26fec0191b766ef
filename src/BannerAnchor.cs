/*
 * Moves only the object's y so it sits a banner height below the screen top or above its bottom,
 * converting through the UI camera for NGUI objects.
 */
using UnityEngine;

public class BannerAnchor : MonoBehaviour {
	public enum Type { Sprite2D, NGUI }
	public Type type;
	public enum Point { TopCenter, BottomCenter }
	public Point point;
	
	public Camera main_camera;
	public Camera ui_camera;
	
	void Start() {
		float icon_size = PlayerPrefs.GetFloat("WebDpiRatio", 1.0f);
		// Ratios up to 0.5 give 100, larger ones 50 each, e.g. 2.0 gives 100; screens wider than
		// 1920 px use a fixed 100 and drop ToolPos.
		float icon_height = icon_size <= 0.5f ? 100 : 50 * icon_size;
		
		Vector3 offset = Vector3.zero;
		offset.y = icon_height + PlayerPrefs.GetInt("ToolPos", 0);
		Vector3 world = Vector3.zero;
		if (1920 < Mathf.Max(Screen.width, Screen.height)) offset.y = 100;
		if (point == Point.TopCenter) {
			offset.y = Screen.height - offset.y;
			world = main_camera.ScreenToWorldPoint(offset);
		} else {
			world = main_camera.ScreenToWorldPoint(offset);
		}

		Vector3 pos = transform.position;
		if (type == Type.NGUI) {
			Vector3 pos2 = main_camera.WorldToScreenPoint(world);
			pos.y = ui_camera.ScreenToWorldPoint(pos2).y;
		} else {
			pos.y = world.y;
		}
		transform.position = pos;
	}
}
