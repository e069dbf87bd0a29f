// Unity エンジンの代役(stand-in)。本物のエンジンではない。
// 音と絵。音は鳴らしたことを Engine.played に記録し、クリップの長さの間だけ isPlaying になる。絵は名前だけ。
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Settable here; Unity's AudioClip.length is read-only.
        /// </summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        float until;
        public bool isPlaying => Time.time < until;

        public void PlayOneShot(AudioClip clip)
        {
            until = System.Math.Max(until, Time.time + clip.length);
            Engine.played.Add(clip.name + " " + volume);
        }

        public void Stop() => until = 0;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}
