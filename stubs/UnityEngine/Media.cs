// Stand-in for UnityEngine's art and sound types (Unity 4 API shape): Shader, Material, Texture, Texture2D, TextAsset,
// AudioClip, AudioSource and AudioListener. Nothing is drawn or heard; each keeps the state the game gives it, and a
// sound that plays is logged.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        /// <summary>For the resource loader's plain {"type": "Material"} assets.</summary>
        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds (set by the resource loader from the sound prefab).</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>Plays when the source is enabled on an active object (a created sound prefab), as Unity's does.</summary>
        public bool playOnAwake = true;

        public void Play()
        {
            // Nothing is heard headless, so the log tells what plays.
            Debug.Log("Sound: " + name);
        }

        public void Stop()
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
