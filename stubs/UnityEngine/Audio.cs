// Stand-in for Unity's audio. The speaker is a stand-in: playing a clip writes one line
// "sound: <clip name>" to standard output.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
            System.Console.WriteLine("sound: " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            System.Console.WriteLine("sound: " + oneShot.name);
        }
    }
}
