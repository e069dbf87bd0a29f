/*
 * Plays sound effects through one AudioSource, each method choosing a slot in the parallel clip
 * and volume arrays, which need at least eight entries. The correct and wrong sounds queue a
 * follow-up voice by method name through Invoke after a short delay.
 */
using UnityEngine;

public class Se : MonoBehaviour {
    

    public int a;
    public AudioSource aud;
    public AudioClip[] clip;
    public float[] vol;

    void Start()
    {
        aud = GetComponent<AudioSource>();
        // This runs after the lookup because Hallo uses aud.
        Hallo();
    }

    void Update()
    {
        
    }

    public void Hallo()//ボタンがオンになったときのSE
    {
        a = 0;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
    }
    public void Kettei()//決定時のSE
    {
        a = 4;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
    }
    public void Cancel()//キャンセル時のSE
    {
        a = 5;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
    }

    public void Seikai()//正解SE
    {
        a = 6;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
        // The string must match the method name, since Invoke finds the method by name.
        Invoke("Gu", 0.2f);
    }
    public void Huseikai()//不正解SE
    {
        a = 7;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
        Invoke("Oh", 0.3f);
    }

    public void Gu()//正解(グー)
    {
        // The integer Random.Range excludes its upper bound, so this picks slot 1 or 2.
        a = Random.Range(1, 3);
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
    }

    public void Oh()//不正解(オー)
    {
        a = 3;
        aud.volume = vol[a];
        aud.PlayOneShot(clip[a]);
    }
}
