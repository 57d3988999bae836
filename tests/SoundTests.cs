/*
 * Tests exercise SoundMgr against the AudioSource found under Client/Sound. Music is looked up
 * again on every access, so it always reflects the current source. The tests check that replacing
 * a track releases the previous AssetFile and that music and clips obey the EnableMusic and
 * EnableSound PlayerPrefs flags. They also check that clips stop once their bundle is closed.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    public SoundTests()
    {
        GameHost.Start();
    }

    static AudioSource Music { get { return GameObject.Find("Client/Sound").GetComponent<AudioSource>(); } }

    [Fact]
    public void TypedPlayMp3PlaysTheTrack()
    {
        // PlayMp3 without a path must not start playback.
        CmdTable.Execute("PlayMp3");
        Assert.False(Music.isPlaying);
        CmdTable.Execute("PlayMp3 Audio/Music/Main");
        Assert.True(Music.isPlaying);
        Assert.Equal("Main", Music.clip.name);
    }

    [Fact]
    public void MusicReplacesUnloadsAndObeysTheSetting()
    {
        SoundMgr sound = SoundMgr.Instance;
        sound.Play("Audio/Music/Main");
        // The opened handle shows whether Main stays loaded: replaying the same track keeps it
        // ready, while switching to another track unloads it.
        AssetFile main = AssetFileMgr.Instance.Open("Audio/Music/Main", null);
        sound.Play("Audio/Music/Main");
        Assert.True(main.IsReady());
        sound.Play("Audio/UIClip/Click");
        Assert.False(main.IsReady());
        Assert.Equal("Click", Music.clip.name);

        // While music is playing, a call with false leaves the current clip in place; after Stop,
        // the same call loads Main without looping.
        sound.Play("Audio/Music/Main", false);
        Assert.Equal("Click", Music.clip.name);
        sound.Pause();
        Assert.False(Music.isPlaying);
        sound.UnPause();
        Assert.True(Music.isPlaying);
        sound.SetVolume(0.5f);
        Assert.Equal(0.5f, Music.volume);
        sound.Stop();

        // With music disabled, Play still sets the clip and loop flag but does not start the
        // source.
        PlayerPrefs.SetString("EnableMusic", "0");
        sound.Play("Audio/UIClip/Click");
        Assert.False(Music.isPlaying);
        sound.Play("Audio/Music/Main", false);
        Assert.Equal("Main", Music.clip.name);
        Assert.False(Music.loop);
        Assert.False(Music.isPlaying);
        PlayerPrefs.SetString("EnableMusic", "1");
        sound.Play("Audio/Music/Main", true);
        Assert.True(Music.isPlaying && Music.loop);
    }

    [Fact]
    public void ClipsPlayOnceFromTheirBundle()
    {
        SoundMgr sound = SoundMgr.Instance;
        sound.PlayClip("Click");
        Assert.Equal("Click", Music.lastOneShot.name);

        // Clearing lastOneShot first lets the single null check cover both the call with an id
        // other than UIClickID and the call made while sound is disabled.
        Music.lastOneShot = null;
        sound.PlayClip(sound.UIClickID + 1, "Click");
        PlayerPrefs.SetString("EnableSound", "0");
        sound.PlayClip("Click");
        Assert.Null(Music.lastOneShot);
        PlayerPrefs.SetString("EnableSound", "1");

        // Closing the bundle twice is tolerated, and once it is closed Click no longer plays.
        sound.CloseClipBundle(sound.UIClickID);
        sound.CloseClipBundle(sound.UIClickID);
        sound.PlayClip("Click");
        Assert.Null(Music.lastOneShot);
    }

    [Fact]
    public void GuideClipPlaysOnTheOverlay()
    {
        // Before the guide overlay exists this call has no effect on Music; once step 12 shows the
        // overlay, the clip plays on the overlay's own AudioSource.
        SoundMgr.Instance.PlayGuideClip("Click");
        GuideRecordMgr.Instance.SetGuideStep(12);
        GuideMgr.Instance.DoInstruction();
        SoundMgr.Instance.PlayGuideClip("Click");
        Assert.Equal("Click", GuideMgr.Instance.uiGuide.GetComponent<AudioSource>().lastOneShot.name);
        Assert.Null(Music.lastOneShot);
    }
}
