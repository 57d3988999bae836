/*
 * Plays background music and short sound effects through one AudioSource found under the root's
 * Sound child, and guide voice through a separately found AudioSource. Music comes from an asset
 * file loaded asynchronously, kept in file, and unloaded when replaced or on Dispose. Effects come
 * from clip bundles opened by OpenClipBundle and looked up by id. The EnableMusic and EnableSound
 * console variables gate music and effects, and Init must run before any playback call.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

public class SoundMgr
{
    AudioSource audio;
    AssetFile file;
    public int UIClickID;//=0
    /// <summary>
    /// Clip bundles keyed by asset file id; an effect plays only once its bundle reports ready.
    /// </summary>
    Dictionary<int, AssetFile> dict = new Dictionary<int, AssetFile>();
    CVar enableMusic;
    CVar enableSound;
    //放救命时再获取，因为这时候UI还有，而proto中有检查
    AudioSource guideAudio = null;
    public SoundMgr()
    {
        Instance = this;
        CmdTable.RegisterCommand("PlayMp3", CmdPlayMp3);
        enableMusic = CVar.GetSafeCvar("EnableMusic", true);
        enableSound = CVar.GetSafeCvar("EnableSound", true);
    }
    public static SoundMgr Instance { get; private set; }

    private void CmdPlayMp3(params string[] args)
    {
        if (args.Length < 2)
            return;
        // The second argument is the asset name, and a command with fewer arguments is ignored.
        Play(args[1]);
    }
    [NoToLua]
    public void Init(Transform root)
    {
        var snd = root.FindChild("Sound");
        GameObject obj = snd.gameObject;
        audio = obj.GetComponent<AudioSource>();
        // Music loops unless Play(name, isLoop) sets otherwise, and that setting then stays on the
        // source for later tracks.
        audio.loop = true;
        Debugger.Log("SoundMgr start");
    }
    public void ClipInit()
    {
        UIClickID = OpenClipBundle("Audio/UIClip");
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void Play(string name)
    {
        AssetFileMgr.Instance.Open(name, OnMusicLoaded);
    }
    public void Play(string name, bool isLoop)
    {
        // Ignored while the source is playing, so it cannot replace a running track.
        if (audio.isPlaying) return;
        AudioClip clip = null;

        System.Action<AssetFile> GetClip = delegate (AssetFile file)
        {
            // Kept like OnMusicLoaded's track, so that it is unloaded when replaced or at Dispose.
            if (this.file != null && this.file != file)
            {
                this.file.UnLoad(true);
            }
            this.file = file;
            clip = file.mainAsset as AudioClip;
            audio.clip = clip;
            audio.loop = isLoop;
            if (enableMusic.Boolean)
            {
                audio.Play();
            }
            else
            {
                audio.Stop();
            }
        };
        AssetFileMgr.Instance.Open(name, GetClip);
    }
    public void Stop()
    {
        audio.Stop();
    }
    public void Pause()
    {
        audio.Pause();
    }
    public void UnPause()
    {
        audio.UnPause();
    }
    public int OpenClipBundle(string name)
    {
        AssetFile file = AssetFileMgr.Instance.Open(name, null);
        // Dictionary.Add throws if a bundle with the same id is already open.
        dict.Add(file.id, file);
        return file.id;
    }
    public void CloseClipBundle(int id)
    {
        AssetFile file;
        if (dict.TryGetValue(id, out file))
        {
            dict.Remove(file.id);
            file.UnLoad(true);
        }
    }
    public void PlayClip(string clipName)
    {
        PlayClip(UIClickID, clipName);
    }
    public void PlayClip(AudioClip clip)
    {
        audio.PlayOneShot(clip);
    }
    public void PlayClip(int id, string name)
    {
        if (!enableSound.Boolean) return;

        AssetFile file;


        // Nothing plays if the id is unknown or the bundle is still loading; the named clip is
        // loaded from the bundle on each call.
        if (dict.TryGetValue(id, out file) && file.IsReady())
        {
            AudioClip clip = file.Load<AudioClip>(name);
            audio.PlayOneShot(clip);
        }
    }
    public void SetVolume(float volume)
    {
        audio.volume = volume;
    }
    [NoToLua]
    public void Dispose()
    {
        Instance = null;
        if (file != null)
        {
            file.UnLoad(true);
        }
        // Closes only the UI click bundle; other bundles opened by OpenClipBundle stay in dict.
        CloseClipBundle(UIClickID);
        Debugger.Log("SoundMgr destroy");
    }
    void OnMusicLoaded(AssetFile asset)
    {
        if (file != null && file != asset)
        {
            file.UnLoad(true);
        }

        file = asset;
        AudioClip clip = file.mainAsset as AudioClip;
        audio.clip = clip;
        // With music disabled, the new clip is still assigned but the source is stopped.
        if (enableMusic.Boolean)
        {
            audio.Play();
        }
        else
        {
            audio.Stop();
        }
    }
    public void PlayGuideClip(string clipName)
    {
        PlayGuideClip(UIClickID, clipName);
    }
    public void PlayGuideClip(int id, string name)
    {
        // The guide AudioSource is looked up only while the guide UI exists, and once found it is
        // cached.
        if (guideAudio == null && GuideMgr.Instance.uiGuide != null)
        {
            guideAudio = GuideMgr.Instance.uiGuide.gameObject.GetComponent<AudioSource>();
        }
        if (guideAudio != null)
        {
            if (!enableSound.Boolean) return;

            AssetFile file;

            if (dict.TryGetValue(id, out file) && file.IsReady())
            {
                AudioClip clip = file.Load<AudioClip>(name);
                guideAudio.PlayOneShot(clip);
            }

        }
    }
    public void StopGuideVoice()
    {
        if (guideAudio != null)
        {
            guideAudio.Stop();
        }
    }
}
