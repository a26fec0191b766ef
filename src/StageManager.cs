/*
 * Manages stage progress. On entering a numbered stage it records the stage and posts it to a
 * server once. On clearing a stage it saves and posts the clear, then either re-enables the Joint
 * object one frame later or fades in the fade sprite and loads "ED" after stage 10. Named menu,
 * opening, result and ending scenes skip the stage setup.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
 
public class StageManager : MonoBehaviour {
	private string AllClear = "";
	private AdManager AM;
	public tk2dSprite FadeAnime;
	private int NowStage;
	private GameObject Rectangle;
	private GameObject JointObj;
	
	void Start () 
	{
		AM = GameObject.Find("Ad").GetComponent<AdManager>();
		
		if(GameObject.Find("Rectangle")){
			GameObject.Find("Rectangle").SetActive(false);
		}
		
		switch ( Application.loadedLevelName )
		{
			case "TrueEnd":
				break;
			case "StageSelect":
				break;
			case "Ending1":
				break;
			case "Ending2":
				break;
			case "Op":
				break;
			case "Result1":
				break;
			case "Result2":
				break;
			default:
				// Drops the first two characters of the scene name and parses the rest, so "xx3"
				// gives 3; a remainder that is not a number throws.
				NowStage = int.Parse(Application.loadedLevelName.Substring(2));
				
				// The "End" marker means the challenge post is sent only on the first visit to
				// each stage.
				if(PlayerPrefs.GetString("CharengeStage"+NowStage.ToString(), "") == "")
				{
                                    PlayerPrefs.SetString("CharengeStage"+NowStage.ToString(), "End");
                                    StartCoroutine(logToCharengeServer());
				}
				FadeAnime = GameObject.Find("tk2dFade").GetComponent<tk2dSprite>();
				AM = GameObject.Find("Ad").GetComponent<AdManager>();
				JointObj = GameObject.Find("Joint");
				// Hidden on stage start; EnableJoint shows it again after a clear.
				JointObj.SetActive(false);
				break;
		}
	}
	
	public void Save()
	{
		AudioController.Play("StageClear");
		//クリア番号の保存
		if(PlayerPrefs.GetString("ClearStage"+NowStage.ToString(), "") == ""){
			// Written only once; a repeated clear keeps the existing value.
			PlayerPrefs.SetString("ClearStage"+NowStage.ToString(), "Clear");
		}
		
		//サーバーにクリアを記録
		print("log save");
		StartCoroutine("logToServer");
		
		// Stage 10 ends the run with a fade into the "ED" scene.
		if(NowStage != 10)
			StartCoroutine("EnableJoint");
		else
			StartCoroutine(GoAlpha255(FadeAnime, 2.0f, () => {
				Application.LoadLevel("ED");
			}));
	}
	
	
	IEnumerator logToCharengeServer() {
	        WWWForm form = new WWWForm();
	        form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
	        form.AddField("os", PlayerPrefs.GetInt("os"));
	        form.AddField("charengestage", NowStage);

	        WWW www = new WWW("http://game-server.example/yandere/charenge_update.php", form);

	        yield return www;

	}
	//サーバーにクリアを記録
	IEnumerator logToServer() {
        // The stage number is added only while AllClear is empty.
        WWWForm form = new WWWForm();
        form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
        form.AddField("os", PlayerPrefs.GetInt("os"));

        if(AllClear == "")
        	form.AddField("clearstage", NowStage);

        WWW www = new WWW("http://game-server.example/yandere/clear_update.php", form);

        yield return www;

	}
	
	//保存前、終わった後に、とりあえず戻す
	IEnumerator EnableJoint() {
		// Waits one frame before showing Joint.
		yield return null;
		
		JointObj.SetActive(true);
	}

	
	// だんだん見えるようになる
	public IEnumerator GoAlpha255 ( tk2dSprite sprite, float sec, System.Action cb ) 
	{
		float aTime = 0;
		
		while ( aTime < sec )
		{
			// Halving deltaTime makes the fade take about twice sec, so 2.0 takes roughly four
			// seconds; alpha runs from 0 up to 1.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color ( sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec );
			
			yield return 0;
		}
		if ( cb != null )
			cb ();
		
		yield return 0;
	}
}
