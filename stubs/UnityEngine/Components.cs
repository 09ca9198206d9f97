// Stand-in for the Unity engine's rendering, audio and physics components (Sprite, SpriteRenderer,
// AudioClip, AudioSource, BoxCollider): they hold what the game sets; nothing is drawn or heard,
// and a sound that plays is written to the log.
namespace UnityEngine {

    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;

        public void PlayOneShot(AudioClip clip) {
            Debug.Log("sound: " + clip.name + (volume > 0 ? "" : " (volume 0)"));
        }
    }

    public class BoxCollider : Component {
        public Vector3 size = Vector3.one;
    }
}
