/*
 * Opens a Twitter or LINE share link, or the platform share sheet, using text fetched by POST from
 * a game server. OnSNS dispatches on the serialized type. The Twitter and LINE paths start
 * IGetText, whose reply goes to SuccessFull; the All path and ShareInTexture post the same request
 * and pass the reply with an image path to SocialConnector.Share. The type field is state shared
 * across the wait: the int overloads set it before starting the coroutine because SuccessFull
 * reads it only after the download ends. Start must have run first, since Init sets the server
 * address every request uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class Social : MonoBehaviour
{
 
    public enum SNSType
    {
        Twitter,
        LINE,
        FaceBook,
        All,
        Texture,
    }
 
 
    /// <summary>
    /// Read by OnSNS when dispatching and again by SuccessFull once a reply arrives; the int
    /// overloads of Twitter and LINE overwrite it.
    /// </summary>
    public SNSType type;
 
 
    public struct URL
    {
        /// <summary>
        /// The {0} placeholder receives the URL-escaped server reply in SuccessFull.
        /// </summary>
        public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
        public const string LINE = "http://line.me/R/msg/text/?{0}";
        public const string FaceBook = "";
    }
 
    /// <summary>
    /// Server address for every request; it is unset until Init runs from Start.
    /// </summary>
    string shereURL;
 
    /// <summary>
    /// File name under Application.persistentDataPath whose image ShareInTexture attaches; com is
    /// the field value that call posts.
    /// </summary>
    [SerializeField]
    string path;
    [SerializeField]
    int com;
 
    void Start()
    {
        Init();
 
    }
    void Init()
    {
        shereURL = "http://game-server.example/yandere/twitter/str_a.php";
    }
    /// <summary>
    /// Posts field as "com" to downloadurl with an os query appended, waits for the response, then
    /// passes the text to SuccessFull; on an error it only logs, so no link opens.
    /// </summary>
    IEnumerator IGetText(string downloadurl,int field)
    {
        WWWForm form = new WWWForm ();
        Debug.Log("field------>" + field);
        form.AddField ("com", field);
        string texturl = MyStringBuild.StringBuild(downloadurl,"?os=os=android");
        using (WWW www = new WWW(texturl, form))
        {
            yield return www;
            try
            {
                if(www.isDone && string.IsNullOrEmpty(www.error))
                {
                    SuccessFull(www.text);
                }
                else
                {
                    Debug.Log(www.error);
                    yield break;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
                yield break;
            }
        }
    }
    /// <summary>
    /// UI entry point; the Texture value reaches the default branch and does nothing, and the
    /// Twitter and LINE branches here always post com 0.
    /// </summary>
    public void OnSNS()
    {
        switch (type)
        {
            case SNSType.Twitter:
                Twitter();
                break;
            case SNSType.LINE:
                LINE();
                break;
            case SNSType.FaceBook:
                FaceBook();
                break;
            case SNSType.All:
                Share();
                break;
            default:
                break;
        }
    }
    void Twitter()
    {
        StartCoroutine(IGetText(shereURL,0));
    }
    /// <summary>
    /// Setting type first makes SuccessFull build a Twitter link after the download; e.g.
    /// Twitter(3) posts com=3 and opens the tweet intent filled with the reply.
    /// </summary>
    public void Twitter(int field)
    {
        type = SNSType.Twitter;
        StartCoroutine(IGetText(shereURL,field));
    }
    void LINE()
    {
        StartCoroutine(IGetText(shereURL,0));
    }
    public void LINE(int field)
    {
        type = Social.SNSType.LINE;
        StartCoroutine(IGetText(shereURL,field));
    }
    void FaceBook()
    {
        if(!string.IsNullOrEmpty(URL.FaceBook))
            Application.OpenURL(URL.FaceBook);
    }
    /// <summary>
    /// The reply is URL-escaped before insertion so characters such as &amp; or spaces stay inside
    /// the text parameter instead of breaking the query.
    /// </summary>
    void SuccessFull(string download_text)
    {
        string url = string.Empty;
        if(type == SNSType.Twitter)
        {
            url = string.Format(URL.Twitter, WWW.EscapeURL(download_text));
        }
        else if(type == SNSType.LINE)
        {
            url = string.Format(URL.LINE, WWW.EscapeURL(download_text));
        }
        Application.OpenURL(url);
    }
    void Share()
    {
        StartCoroutine(IShareText());
    }
    public void ShareInTexture()
    {
        // With path "shot.png" this gives persistentDataPath followed by "/shot.png", which is
        // shared together with the com value.
        string tmp_path = MyStringBuild.StringBuild(Application.persistentDataPath,"/",path);
        StartCoroutine(IShareText(tmp_path,com));
    }
    /// <summary>
    /// Posts com 0 and attaches the image at ScreenShot.FilePath; otherwise it follows the same
    /// steps as the overload below.
    /// </summary>
    IEnumerator IShareText()
    {
        WWWForm form = new WWWForm ();
        form.AddField ("com",0);
        string texturl = MyStringBuild.StringBuild(shereURL,"?os=os=android");
        using (WWW www = new WWW(texturl, form))
        {
            yield return www;
            try
            {
                if(www.isDone && string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("www.text----------->" + www.text);
                    // An empty reply falls back to the fixed literal so the share sheet does not
                    // open blank; the second argument is always empty.
                    SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "拡散！":www.text,string.Empty,ScreenShot.FilePath);
                }
                else
                {
                    Debug.Log(www.error);
                    yield break;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                yield break;
            }
        }
 
    }
    /// <summary>
    /// Same flow as the parameterless form, but with a caller-supplied image path and com value;
    /// field defaults to 0.
    /// </summary>
    IEnumerator IShareText(string filepath,int field = 0)
    {
        WWWForm form = new WWWForm ();
        form.AddField ("com",field);
        string texturl = MyStringBuild.StringBuild(shereURL,"?os=os=android");
        using (WWW www = new WWW(texturl, form))
        {
            yield return www;
            try
            {
                if(www.isDone && string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("www.text----------->" + www.text);
                    SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "拡散！":www.text,string.Empty,filepath);
                }
                else
                {
                    Debug.Log(www.error);
                    yield break;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                yield break;
            }
        }
    }
}
