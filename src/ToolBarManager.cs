/*
 * Positions toolbar UI against the screen edges once at startup, converting screen points to world
 * space through the main camera. It finds its objects by name in Awake, so they must already exist
 * in the scene; only TopToolbar and WordsText are null-checked. When the adEnable setting is on,
 * the bottom bar is raised above the footer banner, and both bars are shifted by the saved ToolPos
 * value.
 */
using UnityEngine;
 
public class ToolBarManager : MonoBehaviour
{
    GameObject FooterBannerBase;
    GameObject BottomToolbar;
    GameObject TopToolBar;//add
    GameObject WordsText;//add
 
    int BannerSize_x;
    int BannerSize_Y;
    Vector3 ToolBarPos;
 
    void Awake ()
    {
        BottomToolbar = GameObject.Find ( "BottomToolbar" );
        TopToolBar = GameObject.Find ( "TopToolbar" );//add
        FooterBannerBase = GameObject.Find ( "FooterBannerBase" );
        WordsText = GameObject.Find ( "WordsText" );//会話テキストアンカー分
 
        #region FooterBanner座標修正 --------------- ビューポートの設定を上手く調整する事で必要無くなったため、実験的処理
        // Centres the banner horizontally on the bottom screen edge while keeping its own depth.
        Vector3 BannerPos = Camera.main.ScreenToWorldPoint ( new Vector3 ( Screen.width * 0.5f, 0, 0 ) );
        FooterBannerBase.transform.position = new Vector3 ( BannerPos.x, BannerPos.y, FooterBannerBase.transform.position.z );
        #endregion
 
        #region ShareUI/Foot座標修正 --------------- バナー広告表示/非表示別に広告表示用の下部の表示位置の修正
        //Banner座標修正
        if(PlayerPrefs.GetInt("adEnable", 1) == 0)
        {
            // A stored adEnable of 0 anchors the bar at the screen bottom; a missing key reads as
            // 1 and takes the banner branch.
            ToolBarPos = Camera.main.ScreenToWorldPoint( new Vector3 ( Screen.width * 0.5f, 0, 0 ) );
        }
        else
        {
            // Raises the point by the banner sprite's untrimmed height scaled by WebDpiRatio; e.g.
            // a height of 100 with a ratio of 1.5 puts it 150 pixels above the bottom before
            // conversion.
            ToolBarPos = Camera.main.ScreenToWorldPoint ( new Vector3 ( Screen.width * 0.5f, FooterBannerBase.GetComponent<tk2dSprite> ().GetUntrimmedBounds ().size.y * PlayerPrefs.GetFloat ( "WebDpiRatio" ), 0 ) );
        }
 
        // Adds to the anchor's existing pixel offset rather than replacing it.
        BottomToolbar.GetComponent<UIAnchor>().pixelOffset += Vector2.up*(ToolBarPos.y+PlayerPrefs.GetInt("ToolPos"));
        #endregion
 
        #region 上部UI -------------------- 上部UIアンカー修正分
        Vector3 EndToolBarPos = Camera.main.ScreenToWorldPoint ( new Vector3 ( Screen.width * 0.5f, Screen.height, 0 ) );
        if(TopToolBar != null)TopToolBar.transform.position = new Vector3 ( 0, EndToolBarPos.y + PlayerPrefs.GetInt("ToolPos"), TopToolBar.transform.position .z);
        #endregion
    }
 
    /// <summary>
    /// Uses the ToolBarPos computed in Awake, so it must run after Awake; WordsText is lifted by
    /// the screen height of WordsCharaFrame as seen through tk2dCamera.
    /// </summary>
    void BottomToolBarAnchor()
    {
        BottomToolbar.transform.position = new Vector3 (BottomToolbar.transform.position.x, ToolBarPos.y + PlayerPrefs.GetInt("ToolPos"), BottomToolbar.transform.position.z);
        if(WordsText != null)
        {
            Camera camera2D = GameObject.Find ( "tk2dCamera" ).camera;
            Vector3 WordsTextPos = camera2D.WorldToScreenPoint ( GameObject.Find ( "WordsCharaFrame" ).transform.position );
            WordsText.GetComponent<UIAnchor>().pixelOffset += Vector2.up*WordsTextPos.y;
        }
    }
}
