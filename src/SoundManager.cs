/*
 * Audio hub that survives scene loads, with separate sources for music, one-shot effects and
 * looping effects, reached through a static instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioSource              efxLoopingSource;
    public AudioSource              efxSource;
    public AudioSource              musicSource;
    public static SoundManager      instance = null;
    public float                    lowPitchRange = .95f;
    public float                    highPitchRange = 1.05f;


    /// <summary>
    /// The first instance is kept and carried across scene loads; any later copy destroys its own
    /// game object.
    /// </summary>
    void Awake ()
	{
        if (instance == null)
		{
            instance = this;
		}
        else if (instance != this)
		{
            Destroy (gameObject);
		}

        DontDestroyOnLoad(gameObject);
	}

    void Start()
    {
        musicSource.volume = 0.2f;
    }
    
 
    public void PlaySingle(AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play ();
    }
    public void PlayButtonLoop(AudioClip clip)
    {
        efxLoopingSource.clip = clip;
        efxLoopingSource.Play();
    }
    /// <summary>
    /// Needs at least one clip; picks one at random and a pitch between lowPitchRange and
    /// highPitchRange, 0.95 to 1.05 by default.
    /// </summary>
    public void RandomizeSfx (params AudioClip[] clips)
    {
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);
        efxSource.pitch = randomPitch;
        efxSource.clip = clips[randomIndex];
        efxSource.Play();
    }
    public void StopContinuousClick()
    {
        efxLoopingSource.clip = null;
        efxLoopingSource.Stop();
    }
	

}
