/*
 * Turns each mouse press into tap calls. It probes both the 3D scene and the 2D overlay at the
 * press point, then hands each hit to the managers. In the Archive scene, hits go to
 * ArchiveManager and UIManager instead. The same object also shakes the camera, and shakeLeft is
 * shared between the public trigger and the running coroutine.
 */
using UnityEngine;
using System.Collections;

//
// プレイヤーのタップ処理
// 3D: BtnManager.BtnAction → UIManager.UIAction → GameManager.TouchAction
// 2D: BtnManager.BtnAction2D → UIManager.UIAction2D → GameManager.TouchAction2D
// BtnManager が先 (部屋の移動後の stateNo をステージ側が読む)
// アーカイブ画面: ArchiveManager.Touched3DAction / Touched2DAction (と UIManager)
//
public class PlayerAction : Singleton<PlayerAction> {

	BtnManager btnManager;
	UIManager uiManager;
	ArchiveManager archiveManager;

	// カメラシェイク
	public float shakeTime = 0.4f;		// 秒
	public float shakePower = 8f;		// 揺れ幅
	float shakeLeft;
	bool isShaking;

	void Update(){
		if(!Input.GetMouseButtonDown(0)) return;

		Camera cam = Camera.main;
		Vector3 touchPos = Input.mousePosition;

		// 先に当たりを両方取ってから処理する
		RaycastHit hit;
		// Both hits are taken before any handler runs, so a handler that moves or hides objects
		// cannot change what the 2D probe finds for this tap.
		Ray ray = (cam != null) ? cam.ScreenPointToRay(touchPos) : new Ray(touchPos, Vector3.forward);
		// Only the nearest 3D collider along the ray counts.
		Transform hit3D = Physics.Raycast(ray, out hit, Mathf.Infinity) ? hit.transform : null;

		Vector3 worldPos = (cam != null) ? cam.ScreenToWorldPoint(touchPos) : touchPos;
		Collider2D col2D = Physics2D.OverlapPoint(new Vector2(worldPos.x, worldPos.y));
		Transform hit2D = (col2D != null) ? col2D.transform : null;

		FindReceivers();
		// A press over both a 3D and a 2D collider fires both paths, 3D first.
		if(hit3D != null) Touch3D(hit3D);
		if(hit2D != null) Touch2D(hit2D);
	}

	void FindReceivers(){
		// Each manager is cached after the first find. Destroyed Unity objects compare equal to
		// null, so after a scene load they are searched for again.
		if(btnManager == null) btnManager = FindObjectOfType(typeof(BtnManager)) as BtnManager;
		if(uiManager == null) uiManager = FindObjectOfType(typeof(UIManager)) as UIManager;
		if(archiveManager == null) archiveManager = FindObjectOfType(typeof(ArchiveManager)) as ArchiveManager;
	}

	bool IsArchive(){
		return Application.loadedLevelName == Scenes.ARCHIVE;
	}

	// ステージ("st1"～"st10")の GameManager
	GameObject StageGameManager(){
		string level = Application.loadedLevelName;
		int no;
		if(level.Length < 3 || level.Substring(0, 2) != "st" || !int.TryParse(level.Substring(2), out no)) return null;
		// Outside stage scenes this returns null and no TouchAction is sent. Inside one, it
		// prefers the GameManager that Stage.Common gave BtnManager.
		if(btnManager != null && btnManager.gameManager != null) return btnManager.gameManager;
		return GameObject.Find("GameManager");
	}

	void Touch3D(Transform _hit){
		if(IsArchive()){
			if(archiveManager != null) archiveManager.Touched3DAction(_hit);
			if(uiManager != null) uiManager.UIAction(_hit);
			return;
		}
		if(btnManager != null) btnManager.BtnAction(_hit);
		if(uiManager != null) uiManager.UIAction(_hit);
		GameObject gameManager = StageGameManager();
		if(gameManager != null) gameManager.SendMessage("TouchAction", _hit);
	}

	void Touch2D(Transform _hit2D){
		if(IsArchive()){
			if(archiveManager != null) archiveManager.Touched2DAction(_hit2D);
			if(uiManager != null) uiManager.UIAction2D(_hit2D);
			return;
		}
		if(btnManager != null) btnManager.BtnAction2D(_hit2D);
		if(uiManager != null) uiManager.UIAction2D(_hit2D);
		GameObject gameManager = StageGameManager();
		if(gameManager != null) gameManager.SendMessage("TouchAction2D", _hit2D);
	}

	// ===== カメラを揺らす =====
	public void tk2dCameraShakeEffect(){
		Transform cam = null;
		if(Camera.main != null){
			cam = Camera.main.transform;
		}else{
			GameObject tk2dCam = GameObject.Find("tk2dCamera");
			if(tk2dCam != null) cam = tk2dCam.transform;
		}
		if(cam == null) return;

		shakeLeft = shakeTime;
		// A second shake while one is running only resets the remaining time to shakeTime.
		if(isShaking) return;		// 揺れている最中は時間を延ばすだけ
		StartCoroutine(CameraShake(cam));
	}

	IEnumerator CameraShake(Transform _cam){
		isShaking = true;
		Vector3 basePos = _cam.localPosition;
		int frame = 0;
		while(shakeLeft > 0f && _cam != null){
			// With the defaults 8 and 0.4, at 0.2 s left the power is 4: x flips between +4 and -4
			// each frame, and y between +2 and -2 every two frames.
			float power = shakePower * (shakeLeft / shakeTime);		// だんだん弱く
			float x = (frame % 2 == 0) ? power : -power;
			float y = ((frame / 2) % 2 == 0) ? power * 0.5f : -power * 0.5f;
			_cam.localPosition = new Vector3(basePos.x + x, basePos.y + y, basePos.z);
			frame++;
			yield return null;
			shakeLeft -= Time.deltaTime;
		}
		// The starting position is put back once the time runs out.
		if(_cam != null) _cam.localPosition = basePos;
		isShaking = false;
	}
}
