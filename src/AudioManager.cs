/*
 * Plays the game's audio on four channels kept on an "AudioManager" object that survives scene
 * loads: looping music (BGM), one-shot effects (Sound), dialogue voices (Speak) and CG voices (CG).
 * Music and effects come from the Sounds bundle, dialogue voices from the Voices bundle, and a CG's
 * voices from the Voices folder named after the CG. An empty or unknown name plays nothing. Volumes
 * follow OptionManager's CurrentOption: BGMVolume for music, SoundPoint for effects and SpeakPoint
 * for dialogue and CG voices. Update, called each frame by TimeManager, stops a non-looping clip
 * once its length has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : Singletone<AudioManager>
{
    private GameObject m_Root;
    private AudioSource m_BGMSource;
    private AudioSource m_SpeakSource;
    private AudioSource m_CGSource;
    // Effects may overlap, so each one takes the first effect source that is free.
    private List<AudioSource> m_SoundSources = new List<AudioSource>();

    // Seconds left for each non-looping clip that is playing.
    private Dictionary<AudioSource, float> m_Remaining = new Dictionary<AudioSource, float>();

    // The CG and sound name last played on the CG channel.
    private string m_CGName;
    private string m_CGSound;

    /// <summary>
    /// Makes the channel objects on first use, and again after the old ones were destroyed.
    /// </summary>
    private void CheckRoot()
    {
        if (m_Root != null)
        {
            return;
        }
        m_Root = new GameObject("AudioManager");
        Object.DontDestroyOnLoad(m_Root);
        m_SoundSources.Clear();
        m_Remaining.Clear();
        m_BGMSource = NewSource("BGM");
        m_SpeakSource = NewSource("Speak");
        m_CGSource = NewSource("CG");
        m_CGName = null;
        m_CGSound = null;
    }

    private AudioSource NewSource(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(m_Root.transform);
        return go.AddComponent<AudioSource>();
    }

    private float BGMVolume { get { return Option.BGMVolume; } }
    private float SoundVolume { get { return Option.SoundPoint; } }
    private float SpeakVolume { get { return Option.SpeakPoint; } }

    private GameOption Option
    {
        get { return Singletone<OptionManager>.Instance.CurrentOption; }
    }

    private void Play(AudioSource source, AudioClip clip, bool loop, float volume)
    {
        source.Stop();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
        if (loop)
        {
            m_Remaining.Remove(source);
        }
        else
        {
            m_Remaining[source] = clip.length;
        }
    }

    private void Stop(AudioSource source)
    {
        if (source == null)
        {
            return;
        }
        source.Stop();
        source.clip = null;
        m_Remaining.Remove(source);
    }

    private AudioClip LoadSound(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        return Singletone<ResourceLoadManager>.Instance.ResourceLoadSound(ResourcePath.AudioBundleName, name);
    }

    private AudioClip LoadVoice(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        return Singletone<ResourceLoadManager>.Instance.ResourceLoadSound("Voices", name);
    }

    private AudioClip LoadCGVoice(string CGName, string sound)
    {
        if (string.IsNullOrEmpty(CGName) || string.IsNullOrEmpty(sound))
        {
            return null;
        }
        return Singletone<ResourceLoadManager>.Instance.ResourceLoadVoice(CGName, sound);
    }

    /// <summary>
    /// Plays an effect once.
    /// </summary>
    public void PlaySound(string name)
    {
        AudioClip clip = LoadSound(name);
        if (clip == null)
        {
            return;
        }
        CheckRoot();
        AudioSource source = m_SoundSources.Find(p => !m_Remaining.ContainsKey(p));
        if (source == null)
        {
            source = NewSource("Sound");
            m_SoundSources.Add(source);
        }
        Play(source, clip, false, SoundVolume);
    }

    /// <summary>
    /// Plays the named music in a loop in place of the last one; the same music already
    /// playing goes on.
    /// </summary>
    public void PlayBGM(string name)
    {
        AudioClip clip = LoadSound(name);
        if (clip == null)
        {
            return;
        }
        CheckRoot();
        if (m_BGMSource.isPlaying && m_BGMSource.clip != null && m_BGMSource.clip.name == clip.name)
        {
            return;
        }
        Play(m_BGMSource, clip, true, BGMVolume);
    }

    /// <summary>
    /// Plays a dialogue voice in place of the last one.
    /// </summary>
    public void PlaySpeak(string name, bool loop)
    {
        AudioClip clip = LoadVoice(name);
        if (clip == null)
        {
            return;
        }
        CheckRoot();
        Play(m_SpeakSource, clip, loop, SpeakVolume);
    }

    /// <summary>
    /// Plays one of a CG's voices in place of the last CG voice.
    /// </summary>
    public void PlayCGSound(string CGName, string sound, bool loop = false)
    {
        AudioClip clip = LoadCGVoice(CGName, sound);
        if (clip == null)
        {
            return;
        }
        CheckRoot();
        m_CGName = CGName;
        m_CGSound = sound;
        Play(m_CGSource, clip, loop, SpeakVolume);
    }

    /// <summary>
    /// Plays a CG's intro voice once and returns its length in seconds, the wait before the
    /// loop voice; 0 when nothing plays.
    /// </summary>
    public float PlayCGSoundForOrder(string CGName, string sound)
    {
        AudioClip clip = LoadCGVoice(CGName, sound);
        if (clip == null)
        {
            return 0;
        }
        CheckRoot();
        m_CGName = CGName;
        m_CGSound = sound;
        Play(m_CGSource, clip, false, SpeakVolume);
        return clip.length;
    }

    /// <summary>
    /// Keeps a CG voice in step with its animation. Called as an animation starts (IsStart) it
    /// leaves the voice just started alone; called as a pass of the animation ends, it plays
    /// that voice again when it was the last CG voice and has run out.
    /// </summary>
    public void EASound(string CGName, string sound, bool IsStart = true)
    {
        if (IsStart || m_CGSource == null || m_CGSource.isPlaying)
        {
            return;
        }
        if (m_CGSource.clip != null && m_CGName == CGName && m_CGSound == sound)
        {
            PlayCGSound(CGName, sound);
        }
    }

    public void InterruptSpeakSound()
    {
        Stop(m_SpeakSource);
    }

    /// <summary>
    /// Stops the CG voice; after a CG's voice, the current show's pending loop voices are
    /// cancelled too, so none starts once the CG was left.
    /// </summary>
    public void InterruptCGSound()
    {
        if (m_CGName != null)
        {
            Singletone<CGShowManager>.Instance.InterruptDalyLoopCGSound();
        }
        Stop(m_CGSource);
        m_CGName = null;
        m_CGSound = null;
    }

    public void InterruptBGMSound()
    {
        Stop(m_BGMSource);
    }

    /// <summary>
    /// Applies CurrentOption's volumes to the channels.
    /// </summary>
    public void SetVolume()
    {
        CheckRoot();
        m_BGMSource.volume = BGMVolume;
        m_SpeakSource.volume = SpeakVolume;
        m_CGSource.volume = SpeakVolume;
        for (int i = 0; i < m_SoundSources.Count; i++)
        {
            m_SoundSources[i].volume = SoundVolume;
        }
    }

    public void Update()
    {
        if (m_Root == null || m_Remaining.Count == 0)
        {
            return;
        }
        // Audio runs on while the game is paused, so the unscaled frame time counts.
        List<AudioSource> sources = new List<AudioSource>(m_Remaining.Keys);
        for (int i = 0; i < sources.Count; i++)
        {
            float left = m_Remaining[sources[i]] - Time.unscaledDeltaTime;
            if (left > 0)
            {
                m_Remaining[sources[i]] = left;
            }
            else
            {
                m_Remaining.Remove(sources[i]);
                sources[i].Stop();
            }
        }
    }
}

// SurvivalGame imports this namespace; AudioManager is in the global namespace like its callers.
namespace AudioDefine
{
}
