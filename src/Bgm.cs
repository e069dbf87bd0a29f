/*
 * Plays the intro clip once, waits about 0.2 seconds of silence, then replays the main clip each
 * time the source falls silent, all while the shared Main.bgm flag is on; the slider sets the
 * volume every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bgm : MonoBehaviour {

    public AudioSource aud;
    public AudioClip intro, bgm;
    /// <summary>
    /// 0 means the intro is not yet played, 1 means waiting out the gap after it, and 2 means
    /// repeating the main clip.
    /// </summary>
    private int state;
    private float wait;
    public Slider slider;

    void Start()
    {
        aud = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        aud.volume = slider.value;

        if (Main.bgm)
        {
            if(state == 0 && !aud.isPlaying)
            {
                aud.PlayOneShot(intro);
                state = 1;
            }

            if (state == 1 && !aud.isPlaying)
            {
                // The gap counts only frames where nothing is playing.
                wait = wait + Time.deltaTime;

                if (wait > 0.2f)
                {
                    wait = 0;
                    state = 2;
                }
            }

            if (state == 2 && !aud.isPlaying)
            {
                aud.PlayOneShot(bgm);
                state = 2;
            }
        }

        if (!Main.bgm)
        {
            // Stopping resets the state to 0, so the intro plays again when the flag comes back
            // on.
            aud.Stop();
            state = 0;
        }
    }
}
