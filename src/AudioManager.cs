/*
 * Plays background music and sound effects through one AudioSource that lasts across scene loads,
 * with a single shared instance. Awake keeps the first instance and destroys later duplicates.
 * Start binds the static audioSource and starts the default track. Other code must therefore wait
 * until that first Start has run before calling in. ChangeBGM swaps the track by name and records
 * the name in loadingBGM, and SoundSE plays one-shot effects from three clip arrays. SoundPause
 * stops and mutes the source and sets the static pause flag, which SoundSE checks before playing
 * anything.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public static AudioSource audioSource;
    public static bool pause;
    /// <summary>
    /// Starts as "normal", which is the name ChangeBGM uses for the BGM clip that Start plays.
    /// </summary>
    public static string loadingBGM = "normal";

    public AudioClip BGM;
    public AudioClip BGM_no;
    public AudioClip BGM_st0;
    public AudioClip BGM_st24;
    public AudioClip BGM_end;

    /// <summary>
    /// These are indexed by soundNo in SoundSE, and an index outside an array's length throws.
    /// </summary>
    public AudioClip[] systemSE;
    public AudioClip[] stageSE;
    public AudioClip[] resultSE;

    private void Awake()
    {
        // A manager that arrives with a later scene destroys its own GameObject, so the first
        // instance keeps playing without a restart.
        if (instance != null) { Destroy(gameObject); }
        else if (instance == null){ instance = this; }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = BGM;
        audioSource.Play();
    }

    /// <summary>
    /// Each matching branch calls Play on the new clip. An unrecognised name falls through every
    /// check and leaves both the clip and loadingBGM unchanged.
    /// </summary>
    public void ChangeBGM(string BGMname)
    {
        if (BGMname == "no")
        {
            audioSource.clip = BGM_no;
            audioSource.Play();
            loadingBGM = "no";
            return;
        }
        if (BGMname == "st0")
        {
            audioSource.clip = BGM_st0;
            audioSource.Play();
            loadingBGM = "st0";
            return;
        }
        if (BGMname == "st24")
        {
            audioSource.clip = BGM_st24;
            audioSource.Play();
            loadingBGM = "st24";
            return;
        }
        if (BGMname == "normal")
        {
            audioSource.clip = BGM;
            audioSource.Play();
            loadingBGM = "normal";
            return;
        }
        if (BGMname == "end")
        {
            audioSource.clip = BGM_end;
            audioSource.Play();
            loadingBGM = "end";
            return;
        }
    }
    /// <summary>
    /// The type match is case-sensitive: "SYSTEM", "STAGE" or "RESULT". Any other value plays
    /// nothing, and while pause is true no effect plays at all.
    /// </summary>
    public void SoundSE(string type, int soundNo)
    {
        if(!pause)
        {
            if(type == "SYSTEM")
            {
            audioSource.PlayOneShot(systemSE[soundNo]);
            return;
            }
            if (type == "STAGE")
            {
                audioSource.PlayOneShot(stageSE[soundNo]);
                return;
            }
            if (type == "RESULT")
            {
                audioSource.PlayOneShot(resultSE[soundNo]);
                return;
            }
        }
    }

    /// <summary>
    /// 1 stops playback, sets volume to 0 and raises pause. 0 restores volume 1, calls Play on the
    /// current clip and clears pause. Any other number does nothing.
    /// </summary>
    public void SoundPause(int no)
    {
        if(no == 1)
        {
            audioSource.Stop();
            audioSource.volume = 0;
            pause = true;
        }
        else if(no == 0)
        {
            audioSource.Play();
            audioSource.volume = 1;
            pause = false;
        }
    }
}
