// Stand-in for the Unity engine's sprites, texts, sound and animation: each change a player would see or hear is printed.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        Sprite shown;

        public Color color;

        public Sprite sprite
        {
            get { return shown; }
            set { shown = value; Debug.Log(name + ": sprite " + value?.name); }
        }
    }

    public class GUIText : Behaviour
    {
        string shown = string.Empty;

        public Color color;
        public int fontSize;

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                    Debug.Log(name + ": \"" + value.Replace("\n", "\\n") + "\"");
                shown = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume;

        /// <summary>
        /// Prints the clip's name instead of playing sound, and volume changes nothing.
        /// </summary>
        public void Play() { Debug.Log(name + ": plays " + clip.name); }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) { Debug.Log(name + ": " + trigger); }
    }
}
