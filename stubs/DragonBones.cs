// Stand-in for the DragonBones Unity runtime (UnityArmatureComponent, Armature, Slot, Animation,
// EventObject): plays placeholder skeleton data (per animation a length, loop or once, and frame
// events at given times) and dispatches its frame events. Not DragonBones' code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public enum AnimationFadeOutMode { SameLayerAndGroup }

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        public string name;
    }

    /// <summary>Placeholder skeleton data: the art is missing, its timing is not.</summary>
    public class SkeletonData
    {
        public readonly Dictionary<string, (float length, bool loop, (float time, string name)[] events)> animations =
            new Dictionary<string, (float, bool, (float, string)[])>();
        public readonly List<string> slots = new List<string>();
    }

    public class Slot
    {
        public string name;
        /// <summary>
        /// Setting displayIndex in this stub only stores the number. In DragonBones it switches
        /// which display the slot shows.
        /// </summary>
        public int displayIndex;
    }

    public class Armature
    {
        internal readonly List<Slot> slots = new List<Slot>();
        public Slot GetSlot(string name) => slots.FirstOrDefault(s => s.name == name);
        public IEnumerable<Slot> Slots => slots;
    }

    public class Animation
    {
        internal SkeletonData data;
        internal string current;
        internal float time;
        internal int version;
        bool first, playing;
        public float timeScale = 1;
        public string lastAnimationName => current;

        /// <summary>
        /// This stub ignores playTimes and loops only when the placeholder data says so, and FadeIn
        /// below ignores its fade time, layer and group and cuts straight over. DragonBones honours
        /// the play count, where -1 takes the animation's default, cross-fades in FadeIn, and
        /// returns an AnimationState from both calls rather than the Animation.
        /// </summary>
        public Animation Play(string animationName, int playTimes = -1)
        {
            if (data == null || !data.animations.ContainsKey(animationName)) return null;
            current = animationName;
            time = 0;
            first = true;
            playing = true;
            version++;
            return this;
        }

        public Animation FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0,
            string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) =>
            Play(animationName, playTimes);

        internal void Advance(float dt, System.Action<string> dispatch)
        {
            if (!playing || dt <= 0) return;
            var (length, loop, events) = data.animations[current];
            int v = version;
            float from = time, to = time + dt;
            while (true)
            {
                float end = loop ? System.Math.Min(to, length) : to;
                foreach (var e in events)
                    if ((e.time > from || (first && e.time == from)) && e.time <= end)
                    {
                        dispatch(e.name);
                        if (version != v) return;
                    }
                first = false;
                if (!loop)
                {
                    time = System.Math.Min(to, length);
                    if (to >= length) playing = false;
                    return;
                }
                if (to < length || length <= 0) { time = to; return; }
                to -= length;
                from = 0;
                first = true;
            }
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public Armature armature = new Armature();
        public Animation animation = new Animation();
        List<ListenerDelegate<EventObject>> listeners = new List<ListenerDelegate<EventObject>>();

        /// <summary>What the runtime does when it loads skeleton data: one child with a MeshRenderer per slot.</summary>
        public void Build(SkeletonData data)
        {
            animation.data = data;
            foreach (string s in data.slots)
            {
                armature.slots.Add(new Slot { name = s });
                var g = new GameObject(s);
                g.transform.SetParent(transform, false);
                g.AddComponent<MeshRenderer>();
            }
        }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener) => listeners.Add(listener);

        internal override void Cloned(Component source)
        {
            var a = new Armature();
            foreach (Slot s in armature.slots) a.slots.Add(new Slot { name = s.name, displayIndex = s.displayIndex });
            armature = a;
            animation = new Animation { data = animation.data, timeScale = animation.timeScale };
            listeners = new List<ListenerDelegate<EventObject>>();
        }

        void Update()
        {
            animation.Advance(Time.deltaTime * animation.timeScale, name =>
            {
                foreach (var l in listeners.ToList()) l(EventObject.FRAME_EVENT, new EventObject { name = name });
            });
        }
    }
}
