// Stand-in for the Unity engine: the components the game's scripts read and write (sound, sprite,
// circle collider, UI text and image) and the UI pointer events.
namespace UnityEngine {
    public class AudioSource : Behaviour {
        public bool loop;
        /// <summary>Seconds a one-shot sound lasts; the stand-in has no clips.</summary>
        public float length = 1;
        private bool playing;
        private float startedAt;

        public bool isPlaying => playing && isActiveAndEnabled && (loop || Time.time - startedAt < length);

        public void Play() {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class SpriteRenderer : Component {
        public Color color = Color.white;
    }

    /// <summary>A circle trigger, scaled by the object's scale.</summary>
    public class Collider2D : Behaviour {
        public float radius = 0.5f;

        internal float worldRadius {
            get {
                var s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
        public Color color = new Color(0.196f, 0.196f, 0.196f);
    }

    public class Image : Behaviour {
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
