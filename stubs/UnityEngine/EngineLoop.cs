// Stand-in for Unity's engine (UnityEngine): the frame loop that the host ticks (Start, Update,
// coroutines, Invoke, LateUpdate), Time, coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame advances the clock by this fixed step, whereas Unity's Time.deltaTime
        /// follows the real length of each frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Timer> timers = new List<Timer>();
        /// <summary>Plug-ins that move on the frame clock (tweens, animations) hook in here.</summary>
        public static event Action OnUpdate;
        public static event Action OnReset;
        /// <summary>While above 0, new GameObjects are prefabs: they get no messages until copied or made live.</summary>
        public static int BuildingPrefab;
        /// <summary>The last exception a message or callback threw (Unity logs it and goes on).</summary>
        public static Exception LastException;

        public class Timer { public float due; public Action action; public bool cancelled; public string name; }

        internal static void Register(Behaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }

        public static Timer After(float seconds, Action action)
        {
            var t = new Timer { due = Time.time + seconds, action = action };
            timers.Add(t);
            return t;
        }

        internal static void Reschedule(Timer t) { if (!timers.Contains(t)) timers.Add(t); }

        /// <summary>Builds a prefab: objects made inside get no messages.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            BuildingPrefab++;
            try { return build(); } finally { BuildingPrefab--; }
        }

        /// <summary>Makes a built tree live as a scene object: Awake and OnEnable run now, Start on the next frame.</summary>
        public static GameObject Live(GameObject built) { built.Activate(); return built; }

        internal static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                LastException = inner;
                Debug.LogException(inner);
            }
        }

        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Tick(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            Time.frameCount++;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && !b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; b.Message("Start"); }
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Message("Update");
            Call(() => OnUpdate?.Invoke()); // the plug-ins update as Update does (DOTween), before the coroutines resume
            foreach (var m in behaviours.OfType<MonoBehaviour>().ToList())
                foreach (var c in m.coroutines.ToList()) if (!c.done) c.Step();
            foreach (var t in timers.Where(t => t.due <= Time.time + 1e-5f).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (!t.cancelled) Call(t.action);
            }
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Message("LateUpdate");
        }

        /// <summary>A new scene: every object destroyed, the clock and the plug-ins' state set back.</summary>
        public static void Reset()
        {
            GameObject.DestroyAll();
            behaviours.Clear();
            timers.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            LastException = null;
            OnReset?.Invoke();
        }
    }

    public static class Time
    {
        /// <summary>
        /// All these values come from the frame clock that EngineLoop.Frame advances:
        /// maximumDeltaTime is never applied here, and fixedDeltaTime drives no fixed step.
        /// </summary>
        public static float time, unscaledTime, deltaTime = EngineLoop.FrameTime, unscaledDeltaTime = EngineLoop.FrameTime;
        public static float timeScale = 1f;
        public static int frameCount;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333f;
        /// <summary>
        /// Here realtimeSinceStartup is the unscaled frame clock, not wall-clock time as in Unity,
        /// and fixedTime and smoothDeltaTime only mirror time and deltaTime, with no fixed steps or
        /// smoothing.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedTime { get { return time; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        private readonly float seconds;
        private float due = -1;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override bool KeepWaiting
        {
            get { if (due < 0) due = Time.time + seconds; return Time.time + 1e-5f < due; }
        }
    }

    /// <summary>
    /// Neither of these ever waits here, so a coroutine that yields one goes on within the same
    /// step, while Unity resumes it at the end of the frame or after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float due = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { if (due < 0) due = Time.unscaledTime + waitTime; return Time.unscaledTime + 1e-5f < due; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>
    /// An operation here is always done, so progress is only ever 0 or 1. A completed handler runs
    /// as soon as it is added, and removing one does nothing.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed { add { value(this); } remove { } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waiting;
        private int startFrame;
        private bool begun;
        internal bool done;
        internal string MethodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            MethodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }
        internal override bool KeepWaiting { get { return !done; } }

        private bool Waiting()
        {
            switch (waiting)
            {
                case null: return Time.frameCount == startFrame;
                case YieldInstruction y: return y.KeepWaiting;
                case CustomYieldInstruction c: return c.keepWaiting;
                default: return Time.frameCount == startFrame;
            }
        }

        internal void Step()
        {
            if (done) return;
            if (begun && Waiting()) return;
            begun = true;
            waiting = null;
            while (stack.Count > 0)
            {
                if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Finish(); return; }
                var top = stack.Peek();
                bool more = false;
                EngineLoop.Call(() => more = top.MoveNext());
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waiting = current;
                startFrame = Time.frameCount;
                if (current != null && !Waiting()) { waiting = null; continue; }
                return;
            }
            Finish();
        }

        private void Finish() { done = true; owner.coroutines.Remove(this); }
    }
}
