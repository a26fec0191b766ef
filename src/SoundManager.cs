/*
 * Plays background music on one looping AudioSource and short effects on a fixed pool of
 * AudioSources, looking clips up by name in inspector lists. Awake keeps a single persistent
 * object: it destroys duplicates, survives scene loads and creates the sources, so every other
 * method depends on Awake having run. Update reapplies each loaded clip's configured volume every
 * frame, or zero when the matching mute flag is set. Any volume set on the sources elsewhere is
 * therefore overwritten.
 */
using System;
using UnityEngine;
 
 /// <summary>
 /// Inspector entry pairing a music clip with its volume; Update copies that volume onto the music
 /// source while this clip is loaded.
 /// </summary>
 [System.Serializable]
public class BGM{
    [SerializeField]private AudioClip clip = null;
    [Range(0f,1f)]
    public float volume = 1f;
    public AudioClip Clip
    {
        get
        {
            return (clip != null) ? clip : null;
        }
    }
}
 
/// <summary>
/// Inspector entry pairing an effect clip with the volume Update applies to any source holding it.
/// </summary>
[System.Serializable]
public class SE{
    [SerializeField] private AudioClip clip = null;
    [Range(0f,1f)]
    public float volume = 1f;
    public AudioClip Clip
    {
        get
        {
            return (clip != null) ? clip : null;
        }
    }
}
 
public class SoundManager : Singleton<SoundManager>
{
    public bool bgm_mute = false;
    public bool se_mute = false;
    [SerializeField] private BGM[] bgm_list = null;
    [SerializeField] private SE[] se_list = null;
    private AudioSource bgm_source;
    private AudioSource[] se_source;
    /// <summary>
    /// Pool size, read once in Awake; at most this many distinct effects can be loaded on sources
    /// at the same time.
    /// </summary>
    public int se_source_num = 5;
 
    void Awake ()
    {
        // Instance resolves to the first SoundManager found, so any other copy, such as one in a
        // newly loaded scene, removes its whole GameObject.
        if ( this != Instance )
        {
            Destroy ( this.gameObject );
            return;
        }
 
        DontDestroyOnLoad ( this.gameObject );
 
        // AudioSource
        bgm_source = this.gameObject.AddComponent<AudioSource> ();
        bgm_source.loop = true;
 
        se_source = new AudioSource[se_source_num];
        for ( int i = 0; i < se_source.Length; i++ )
        {
            se_source[i] = this.gameObject.AddComponent<AudioSource> ();
        }
    }
 
    void Update ()
    {
        // BGM
        if ( bgm_mute )
        {
            bgm_source.volume = 0f;
        }
        else
        {
            foreach ( BGM bgm in bgm_list )
            {
                // Volume follows the first entry whose clip is the loaded one; if none matches,
                // the source keeps its last volume.
                if ( bgm_source.clip == bgm.Clip ) { bgm_source.volume = bgm.volume; break; }
            }
        }
 
        // SE
        if ( se_mute )
        {
            foreach ( AudioSource se in se_source )
                se.volume = 0f;
        }
        else
        {
            foreach ( SE se in se_list )
            {
                foreach ( AudioSource source in se_source )
                {
                    // Every source holding the clip is updated, not only the first.
                    if ( source.clip == se.Clip ) { source.volume = se.volume; }
                }
            }
        }
    }
 
    // BGM------------------------
    public void PlayBGM ( string arg_name ,bool arg_loop = true)
    {
        // Avoids restarting a track that is already playing; a paused or stopped track with that
        // name is restarted from the beginning by the loop below.
        if ( bgm_source.clip != null && bgm_source.clip.name == arg_name && bgm_source.isPlaying )
        {
            return; //同じ曲なら再生しない
        }
 
        foreach ( BGM bgm in bgm_list )
        {
            if ( bgm.Clip.name == arg_name )
            {
                bgm_source.Stop ();
                bgm_source.loop = arg_loop;
                bgm_source.clip = bgm.Clip;
                bgm_source.Play ();
                return;
            }
        }
 
        Debug.LogWarning ( "BGMName \"" + arg_name + "\" Not Found" );
    }
 
    public void PauseBGM ()
    {
        bgm_source.Pause ();
    }
 
    public void StopBGM ()
    {
        bgm_source.Stop ();
    }
 
    // SE------------------------
    public void PlaySE ( string arg_name)
    {
        // An effect already loaded on some source is replayed there, restarting it if it is
        // mid-play, so one effect never overlaps itself.
        foreach ( AudioSource source in se_source )
        {
            if ( source.clip != null && source.clip.name == arg_name ) { source.Play (); return; }
        }
 
        //何も鳴ってないやつを探す
        foreach ( AudioSource source in se_source )
        {
            // Otherwise the first idle source takes the clip; if every source is busy or the name
            // is not in se_list, the warning below is logged.
            if ( !source.isPlaying )
            {
                foreach ( SE se in se_list )
                {
                    if ( se.Clip.name == arg_name )
                    {
                        source.clip = se.Clip;
                        source.Play ();
                        return;
                    }
                }
            }
        }
 
        Debug.LogWarning ( "SEName \"" + arg_name + "\" Not Found" );
    }
 
    public bool IsPlaySE ( string arg_name )
    {
        foreach ( AudioSource source in se_source )
        {
            // Only the first source holding the name is checked, which matches PlaySE loading each
            // effect onto at most one source.
            if ( source.clip != null && source.clip.name == arg_name ) return source.isPlaying;
        }
 
        return false;
    }
 
    public void StopSE ( string arg_name )
    {
        foreach ( AudioSource source in se_source )
        {
            if ( source.clip != null && source.clip.name == arg_name ) source.Stop ();
        }
    }
 
    public void StopAllSE ()
    {
        foreach ( AudioSource source in se_source )
        {
            source.Stop ();
        }
    }
}
