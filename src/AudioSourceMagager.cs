/*
 * Adds two AudioSources to its own object in Awake and publishes the latest instance as Instance.
 * Source 0 loops background music loaded from Resources/AudioClips, and source 1 plays one-shot
 * effects; each volume setter changes only its own source.
 */
using UnityEngine;

/// <summary>
/// 音效管理：audioSources[0]播放背景音乐，audioSources[1]播放音效与点击音。
/// </summary>
public class AudioSourceMagager : MonoBehaviour
{
    public static AudioSourceMagager Instance;
    public AudioSource[] audioSources;

    private void Awake()
    {
        Instance = this;
        audioSources = new AudioSource[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
    }

    public void PlayBGMusic(string name)
    {
        audioSources[0].clip = Resources.Load<AudioClip>("AudioClips/" + name);
        audioSources[0].loop = true;
        audioSources[0].Play();
    }

    public void PlayEffectMusic(string name)
    {
        // PlayOneShot lets effects overlap without replacing the clip of source 1.
        audioSources[1].PlayOneShot(Resources.Load<AudioClip>("AudioClips/" + name));
    }

    public void ChangeBGMVoice(float volume)
    {
        audioSources[0].volume = volume;
    }

    public void ChangeClickVoice(float volume)
    {
        audioSources[1].volume = volume;
    }
}
