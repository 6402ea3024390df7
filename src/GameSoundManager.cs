/*
 * Plays background music and sound effects from clips loaded out of the Resources folder "sounds",
 * looked up by clip name. Start sets the static instance and builds the clip dictionary and the
 * player list from the child objects SoundList and BGM, so every play method depends on Start
 * having run first. Background music fades in and out through one shared DOTween sequence, which
 * is killed before a new one starts. The last AudioSource in SoundList is kept for single-channel,
 * looping and scale sounds, and PlaySound only uses the others. A GameData.IsOpenMusic value of 0
 * turns off the music and sound methods here, except StopScaleSound.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameSoundManager : MonoBehaviour
{
    public static GameSoundManager _Ins;
    //BGM播放器
    private AudioSource BGMPlayer;
    //游戏背景音乐
    private AudioSource GameBGM;
    //音效播放器列表
    List<AudioSource> m_SoundList;
    //音频文件列表
    Dictionary<string, AudioClip> m_AudioClip_Dc;
    //动画队列
    private Sequence mySequence;
    // Use this for initialization
    void Start ()
	{

	    _Ins = this;
	    InitSound();
    }
    //初始化声音
    void InitSound()
    {
        ///////////音频管理///////////
        /////////////////////加载声音///////////////
        m_AudioClip_Dc = new Dictionary<string, AudioClip>();
        object[] temp = Resources.LoadAll("sounds");
        for (int i = 0; i < temp.Length; ++i)
        {
            AudioClip aud = temp[i] as AudioClip;
            // Dictionary.Add throws on a duplicate clip name, and a loaded object that is not an
            // AudioClip makes aud null, so aud.name throws; either case stops the rest of the
            // loading.
            m_AudioClip_Dc.Add(aud.name, aud);
        }
        m_SoundList = new List<AudioSource>();
        foreach (Transform va in transform.Find("SoundList"))
        {
            m_SoundList.Add(va.GetComponent<AudioSource>());
        }
        BGMPlayer = transform.Find("BGM").GetComponent<AudioSource>();
        BGMPlayer.Stop();
    }
	// Update is called once per frame
	void Update ()
	{
	   
	}
    //震动设备
    public void HandVibrate()
    {
        // A value of 0 turns vibration off; any other value vibrates.
        if (GameData.IsOpenVibrate==0)
        {
            return; 
        }
            
        Handheld.Vibrate();
    } 


    /////////////播放背景音乐///////////////
    public void PlayBGM(string SoundName)
    {
        if (GameData.IsOpenMusic == 0)
        {
            return;
        }
        // An unknown SoundName throws KeyNotFoundException here, before the sequence or the player
        // is touched.
        BGMPlayer.clip = m_AudioClip_Dc[SoundName];
        // Killing the old sequence stops a fade-out that is still running, so its onComplete
        // cannot stop the new track.
        if (mySequence != null)
        {
            mySequence.Kill();
            mySequence = null;
        }
        mySequence = DOTween.Sequence();
        BGMPlayer.Play();
        // The getter sets volume to 0 before returning it, so the fade always runs from silence to
        // full volume over one second.
        Tween t1 =DOTween.To(()=> BGMPlayer.volume = 0, x => BGMPlayer.volume = x, 1,1f);
        mySequence.Append(t1);
    }
    //关闭背景音乐
    public void StopBGM()
    {
        if (GameData.IsOpenMusic == 0)
        {
            return;
        }
        if (mySequence!=null)
        {
            mySequence.Kill();
            mySequence=null;
        }
        mySequence = DOTween.Sequence();
        // As in PlayBGM, the getter forces volume to 1 first; the track is stopped only when the
        // one-second fade to 0 completes.
        Tween t1 = DOTween.To(() => BGMPlayer.volume = 1, x => BGMPlayer.volume = x, 0, 1);
        t1.onComplete = () =>
        {
            BGMPlayer.Stop();
        };
        mySequence.Append(t1);
    }
    /////////////播放音效///////////////
    public void PlaySound(string SoundName)
    {
        if (GameData.IsOpenMusic==0)
        {
            return;
        }
        // Count - 1 leaves out the last source, so with four sources only indices 0 to 2 are
        // tried; if all of them are playing, the sound is dropped.
        for (int i = 0; i < m_SoundList.Count -1 ; i++)
        {
            if (m_SoundList[i].isPlaying==false)
            {
                m_SoundList[i].loop = false;
                m_SoundList[i].clip = m_AudioClip_Dc[SoundName];
                m_SoundList[i].Play();
                break;
            }
        }
    }
    //单独定义一个为了让这个声音的线程独立出来
    public void PlaySoundType2(string SoundName)
    {
        if (GameData.IsOpenMusic == 0)
        {
            return;
        }
        // Returns whenever this clip is already assigned, even if it has finished, so asking for
        // the same name again does not restart it.
        if (m_SoundList[m_SoundList.Count - 1].clip == m_AudioClip_Dc[SoundName])
        {
            return;
        }
        m_SoundList[m_SoundList.Count - 1].clip = m_AudioClip_Dc[SoundName];
        m_SoundList[m_SoundList.Count - 1].Play();
    }

    public void PlaySoundLoop(string SoundName,bool ISLoop)
    {
        if (GameData.IsOpenMusic == 0)
        {
            return;
        }
        AudioSource temp = m_SoundList[m_SoundList.Count - 1];
        if (ISLoop)
        {

            temp.clip = m_AudioClip_Dc[SoundName];
            temp.loop = true;
            temp.Play();
        }
        else
        {
            // Turning looping off only clears the flag, so the current clip plays on to its end.
            temp.loop = false;
        }
    }

    //播放音效
    public void PlayScaleSound(int playerID)
    {
        if (GameData.IsOpenMusic == 0)
        {
            return;
        }
        AudioSource temp = m_SoundList[ m_SoundList.Count - 1];
        if (temp==null)
        {
            return;
        }
        // Runs a two-stage sound on the last source: scale_intro plays once, and on a later call
        // after it has finished, scale_loop replaces it and loops until StopScaleSound.
        if (temp.clip!=m_AudioClip_Dc["scale_intro"]
            &&temp.clip != m_AudioClip_Dc["scale_loop"])
        {
            temp.clip = m_AudioClip_Dc["scale_intro"];
            temp.loop = false;
            temp.Play();

        }
        if (temp.clip == m_AudioClip_Dc["scale_loop"])
        {
            return;
        }
        if (temp.clip == m_AudioClip_Dc["scale_intro"])
        {
            // Right after being started above, the intro is playing, so that same call returns
            // here and the loop can only begin on a later call.
            if (temp.isPlaying)
            {
                return;
            }
            temp.clip = m_AudioClip_Dc["scale_loop"];
            temp.loop = true;
            temp.Play();
        }
        
    }
    //关闭音效
    public void StopScaleSound(int playerID)
    {
        AudioSource temp = m_SoundList[m_SoundList.Count - 1];
        // Clearing the clip lets the next PlayScaleSound start again from scale_intro.
        temp.clip = null;
        temp.Stop();
    }

}
