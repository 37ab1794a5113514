// Stand-in for Unity's physics, rendering, animation and audio components and assets. Art and
// sounds are blank placeholders with a name; nothing is drawn or heard.
namespace UnityEngine
{
    /// <summary>
    /// A kinematic body is held still: its velocity reads zero.
    /// </summary>
    public class Rigidbody : Component
    {
        Vector3 moving;
        public bool isKinematic;

        public Vector3 velocity
        {
            get { return isKinematic ? Vector3.zero : moving; }
            set { moving = value; }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform { get { return gameObject.transform; } }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// The clip last played.
        /// </summary>
        public string playing;

        public void Play(string animation)
        {
            playing = animation;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        /// <summary>
        /// The clip last played once.
        /// </summary>
        public AudioClip last_played;

        public void PlayOneShot(AudioClip clip)
        {
            last_played = clip;
        }
    }
}

namespace UnityEngine.SceneManagement
{
}
