/*
 * Plays music and effects through four inspector-set AudioSources. Clips are found by reflection:
 * an enum member's name is looked up as a public field of this class, so each clip field has to be
 * named exactly like its BackMusicType or EffectMusicType member. Awake applies the saved switches
 * as mute flags, the turn on/off methods apply them again, and each play call also checks the
 * switch.
 */
using System.Reflection;
using UnityEngine;

// Background music and sound effects; the on/off switches are kept in "MusicOn" and "SoundOn" (1 = on), as Setting reads them.
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource MusicSource, EffectSource, CaiHongSource, LaughSource;

    // One clip per BackMusicType and EffectMusicType member, found by its name (Crash1: the second crash sound)
    public AudioClip GameLaunch, SceneSelected, ChineseStyle, WesternTown, DeadlyDesert, Iceland, Default;
    public AudioClip BombEffect, BombZombie, CarExos, Coins, Crash, Crash1, Infect, Jump, PlayerDie, Reduceheart, Reward,
        ShotLaser, ShotMissile, ShotWang, Smile, Smook, StarOccur, TimeDi, TimeGo, bigBang, feibiao, health, land;
    public AudioClip CaiHong, BigBangLaugh, CgSuccess, CgFailed;

    bool MusicOn { get { return SPPrefs.GetInt("MusicOn", 1) == 1; } }
    bool SoundOn { get { return SPPrefs.GetInt("SoundOn", 1) == 1; } }

    void Awake()
    {
        Instance = this;
        // Music and the rainbow and laugh sources loop; EffectSource plays single shots.
        MusicSource.loop = CaiHongSource.loop = LaughSource.loop = true;
        MusicSource.mute = !MusicOn;
        EffectSource.mute = CaiHongSource.mute = LaughSource.mute = !SoundOn;
    }

    AudioClip Clip(string name)
    {
        // GetField finds only public fields, so a misnamed or missing clip yields null; Shot then
        // plays nothing.
        FieldInfo field = GetType().GetField(name);
        return field == null ? null : field.GetValue(this) as AudioClip;
    }

    public void PlayBackMusic(BackMusicType type)
    {
        MusicSource.clip = Clip(type.ToString());
        if (MusicOn)
        {
            MusicSource.Play();
        }
    }

    public void StopBackMusic()
    {
        MusicSource.Stop();
    }

    public void PlayOneShot(EffectMusicType type, int index = 0)
    {
        // A positive index tries the numbered variant first, so Crash with index 1 plays Crash1;
        // an index with no matching field falls back to the plain clip.
        AudioClip clip = index > 0 ? Clip(type.ToString() + index) : null;
        Shot(clip != null ? clip : Clip(type.ToString()));
    }

    public void StopOneShot(EffectMusicType type)
    {
        // Compares against the plain clip name only, so a numbered variant such as Crash1 is never
        // matched here.
        if (EffectSource.clip == Clip(type.ToString()))
        {
            EffectSource.Stop();
        }
    }

    public void PlayCgSuccesSound() { Shot(CgSuccess); }
    public void PlayCgFailedSound() { Shot(CgFailed); }
    public void PlayCaiHongSound() { Loop(CaiHongSource, CaiHong); }
    public void StopCaiHongSound() { CaiHongSource.Stop(); }
    public void PlayBigBangLaugh() { Loop(LaughSource, BigBangLaugh); }
    public void StopBigBangLaugh() { LaughSource.Stop(); }

    void Shot(AudioClip clip)
    {
        if (!SoundOn || clip == null)
        {
            return;
        }
        // Stores the clip so StopOneShot can tell which effect was set last.
        EffectSource.clip = clip;
        EffectSource.PlayOneShot(clip);
    }

    void Loop(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        if (SoundOn)
        {
            source.Play();
        }
    }

    // Stops the effects and loops of a run
    public void ResetSounMgr()
    {
        EffectSource.Stop();
        CaiHongSource.Stop();
        LaughSource.Stop();
    }

    public void TurnSoundOn() { SetSound(true); }
    public void TurnSoundOff() { SetSound(false); }

    /// <summary>
    /// Turning sound off also stops any effects and loops now playing.
    /// </summary>
    void SetSound(bool on)
    {
        SPPrefs.SetInt("SoundOn", on ? 1 : 0);
        EffectSource.mute = CaiHongSource.mute = LaughSource.mute = !on;
        if (!on)
        {
            ResetSounMgr();
        }
    }

    public void TurnMusicOn()
    {
        SPPrefs.SetInt("MusicOn", 1);
        MusicSource.mute = false;
        // Resumes the last chosen track only if one was set and it is not already playing.
        if (MusicSource.clip != null && !MusicSource.isPlaying)
        {
            MusicSource.Play();
        }
    }

    public void TurnMusicOff()
    {
        SPPrefs.SetInt("MusicOn", 0);
        MusicSource.mute = true;
        MusicSource.Stop();
    }
}
