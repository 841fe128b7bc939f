/*
 * Sound front end for the gameplay scene. It starts the gameplay music on the persistent
 * SoundManager and routes button click sounds to its effect sources. PlayAllEnvironmentSounds
 * starts or stops this scene's ambient sources for pausing and level end.
 */
using UnityEngine;

public class SoundHandlerGameplay : MonoBehaviour
{
    public static SoundHandlerGameplay instance;
    SoundManager soundManager;
    public AudioClip gameplayBGM;

    public AudioSource[] environmentAudioSources;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    void Start ()
    {
        // The button methods use this cached reference, while PlayBGM reads SoundManager.instance
        // directly.
        if(SoundManager.instance != null)
        {
            soundManager = SoundManager.instance;
        }
        PlayBGM();
	}

    public void PlayButtonClickSound(AudioClip singleClickSound)
    {
        soundManager.PlaySingle(singleClickSound);
    }
    public void PlayButtonClickContinuously (AudioClip loopingClickSound)
    {
        soundManager.efxLoopingSource.Play();
        soundManager.PlayButtonLoop(loopingClickSound);
    }
    public void StopContinuousClick()
    {
        soundManager.efxLoopingSource.clip = null;
        soundManager.efxLoopingSource.Stop(); 
    }

    void PlayBGM()
    {
        // Volume drops to 0 while the clip is swapped and started, then settles at 0.2.
        SoundManager.instance.musicSource.volume = 0;
        SoundManager.instance.musicSource.clip = gameplayBGM;
        SoundManager.instance.musicSource.Play();
        SoundManager.instance.musicSource.volume = 0.2f;
    }

    public void PlayAllEnvironmentSounds(bool play)
    {
        foreach(AudioSource audioSource in environmentAudioSources)
        {
            if(play)
            audioSource.Play();
            else
            audioSource.Stop();
        }
    }

}
