// Stand-in for the Unity engine's built-in components: camera, renderers, audio (a play prints a
// line), animation (keeps the clip that plays and sends the clip's declared events), 2D physics (a
// body falls under gravity; contacts are reported by the host), and the UI (Text, Image, Button,
// Scrollbar, Canvas) with its events and pointer handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float endsAt = -1;

        public bool isPlaying => endsAt >= 0 && clip != null && (loop || Time.realtimeSinceStartup < endsAt);

        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.realtimeSinceStartup + clip.length;
            EngineHost.Print("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() { endsAt = -1; }
    }

    /// <summary>Shared by Animation and Animator: the clip that plays, and the events declared for it in the prefab form.</summary>
    public class ClipPlayer : Behaviour
    {
        public string CurrentClip { get; private set; }
        int plays;

        protected void Start(string clip)
        {
            CurrentClip = clip;
            int play = ++plays;
            foreach (var e in gameObject.animationEvents ?? new List<string[]>())
                if (e[0] == clip)
                    Engine.Schedule(null, float.Parse(e[1], System.Globalization.CultureInfo.InvariantCulture), () =>
                    {
                        if (play == plays && enabled && gameObject.activeInHierarchy)
                            gameObject.SendMessage(e[2], e.Length > 3 ? (object)int.Parse(e[3]) : null);
                    }, null, this);
        }
    }

    public class Animation : ClipPlayer
    {
        public bool Play(string animation) { Start(animation); return true; }
    }

    public class Animator : ClipPlayer
    {
        /// <summary>
        /// speed is stored but never read here, so animation events fire at their set times
        /// whatever its value; in Unity it scales playback.
        /// </summary>
        public float speed = 1;
        /// <summary>
        /// layer and normalizedTime are ignored; Unity starts the state at the given normalized
        /// time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Start(stateName);
        /// <summary>
        /// Empty in this stub; Unity's Animator.Update advances the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1, angularVelocity;
        public bool simulated = true;
        bool awake = true;
        Vector2 _velocity;

        public Vector2 velocity { get => _velocity; set { _velocity = value; awake = true; } }
        public void AddTorque(float torque) { angularVelocity += torque; awake = true; }
        public void Sleep() { awake = false; _velocity = Vector2.zero; angularVelocity = 0; }
        public void WakeUp() { awake = true; }

        internal void Simulate(float dt)
        {
            if (!simulated || !awake || dt <= 0) return;
            _velocity.y -= 9.81f * gravityScale * dt;
            transform.position = transform.position + (Vector3)_velocity * dt;
            transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        internal Collision2D(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>
        /// Empty in this stub; Unity resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Scrollbar : Behaviour
    {
        public float size, value;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Named by UI_Relive's using directive only; the ads themselves go through admobdemo.</summary>
    public static class Advertisement { }
}
