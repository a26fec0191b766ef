/*
 * Runs the archive screen: on start it unlocks and marks each archive entry from flagManager's
 * flags, fades the scene in and shows a hint when the read check passes. A 3D touch on an entry
 * records it as read and fades its text in, and a 2D touch on the frame fades it out again.
 */
using UnityEngine;
using System;

public class ArchiveManager : MonoBehaviour {

    [SerializeField]
    FlagManager flagManager;
    [SerializeField]
    UIManager uimanager;
    [SerializeField]
    PlayerAction playerAction;
    [SerializeField]
    SerifManager serifManager;
    [SerializeField]
    UICamera uiCamera;
    [SerializeField]
    UISprite archiveHint;
    
    // 防御板．あらゆるコリジョンを無効化する．
    public GameObject defenceCollider;
    public GameObject[] folder;
    public tk2dSprite[] readedMark;
    public tk2dSprite[] rockMark;
    public GameObject[] archiveSerifCollider;
    public UISprite textFrame;
    public UILabel archiveText;

    /// <summary>
    /// Set true only when the fade-in finishes and false at the start of hiding, so HideArvhiveText
    /// ignores touches made while the text is still appearing.
    /// </summary>
    bool isShow;


    void Start() {

        StartSetMarks();
        
        // フェードイン
        uimanager.StartFadeEffect(uimanager.fadeAnime, 1.5f);
        ShowArchiveHint();

    }


    void ShowArchiveHint() {
        if (flagManager.ArchiveReadChecker()) {
            StartCoroutine(MyEffect.AlphaFade(archiveHint, 0.5f, 255, null));
           
        }
    }

    public void Touched3DAction(Transform _hit) {

        if (_hit.name.Contains("ArchiveSerif")) ShowArchivetext(_hit);
       
    }

    public void Touched2DAction(Transform _hit2D) {

        if (_hit2D.name == "ArchiveTextFrame") HideArvhiveText();

    }

    /// <summary>
    /// Uses each readedMark index for rockMark, folder and archiveSerifCollider as well, so those
    /// arrays must be at least as long as readedMark.
    /// </summary>
    void StartSetMarks() {
        for (int i = 0; i < readedMark.Length; i++) {
            print("moveCheck" + i);
            RemoveRockMark(i);
            SetReadedMark(i);

        }
    }

    void RemoveRockMark(int _archiveNo) {
         
        if (flagManager.ArchiveReleasedCheckOne(_archiveNo)) {
            MyException.Hide(rockMark[_archiveNo]);
            folder[_archiveNo].collider.enabled = false;
            // For a released entry, touches go to its text collider instead of the folder.
            archiveSerifCollider[_archiveNo].collider.enabled = true;
        }
    }

    void SetText(int _no) {

        archiveText.text = serifManager.Serif["アーカイブ" + _no];
        
    }

    void ShowArchivetext(Transform _hit) {
     
        if (isShow) return; 

        MyException.VailCollider(defenceCollider);
        // The entry number follows the 12-character "ArchiveSerif" prefix, e.g. "ArchiveSerif3"
        // gives 3 and picks the "アーカイブ3" text.
        int no = int.Parse(_hit.name.Substring(12));
        SetReadedFlag(no);
        SetText(no);
        StartCoroutine(MyEffect.AlphaFade(textFrame, 1, 180, (() => { })));
        // Only this text fade's callback completes the opening, making the frame touchable and
        // setting isShow.
        StartCoroutine(MyEffect.AlphaFade(archiveText, 1, 255, (() => {

            MyException.VailCollider(textFrame);
            isShow = true;
            SetReadedMark(no);
            ShowArchiveHint();

        })));
    }


    void HideArvhiveText() {

        if (!isShow) return;

        isShow = false;
        MyException.InVailCollider(textFrame);
       
        StartCoroutine(MyEffect.AlphaFade(archiveText, 1, 0, (() => { })));
        StartCoroutine(MyEffect.AlphaFade(textFrame, 1, 0, (() => {
            MyException.InVailCollider(defenceCollider);

        })));

    }


    void SetReadedMark(int _archiveNo) {
        if (flagManager.ArchiveReadCheckOne(_archiveNo)) {
            MyException.Show(readedMark[_archiveNo]);
        }
    }

    void SetReadedFlag(int _archiveNo) {

        MyException.Show(readedMark[_archiveNo]);
        flagManager.SetArchiveReadFlag(_archiveNo);
    }

}
