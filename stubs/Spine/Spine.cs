// Stand-in for the Spine runtime (spine-csharp, namespace Spine): skeleton data read from a Spine JSON
// export (its skin and animation names), a skeleton with a skin, and an animation state whose tracks run
// on the time given to Update and raise Complete at the end of each loop. No bones, slots or meshes.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Spine
{
    public class Skin
    {
        public string Name { get; private set; }
        public Skin(string name) { Name = name; }
    }

    public class Animation
    {
        public string Name { get; private set; }
        public float Duration { get; private set; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class SkeletonData
    {
        public string Name { get; internal set; }
        public readonly List<Skin> Skins = new List<Skin>();
        public readonly List<Animation> Animations = new List<Animation>();

        public Skin FindSkin(string skinName) { return Skins.Find(s => s.Name == skinName); }
        public Animation FindAnimation(string animationName) { return Animations.Find(a => a.Name == animationName); }

        /// <summary>Reads a Spine JSON export: "skins" (an object by name, or an array of {name}) and "animations"
        /// by name, each lasting until its last key's "time" (1 s when it has no timed keys).</summary>
        internal static SkeletonData Read(string name, string json)
        {
            var data = new SkeletonData { Name = name };
            using (var doc = JsonDocument.Parse(json))
            {
                var root = doc.RootElement;
                if (root.TryGetProperty("skins", out var skins))
                {
                    if (skins.ValueKind == JsonValueKind.Object)
                        foreach (var p in skins.EnumerateObject()) data.Skins.Add(new Skin(p.Name));
                    else if (skins.ValueKind == JsonValueKind.Array)
                        foreach (var s in skins.EnumerateArray()) data.Skins.Add(new Skin(s.GetProperty("name").GetString()));
                }
                if (root.TryGetProperty("animations", out var animations))
                    foreach (var p in animations.EnumerateObject())
                    {
                        float end = LastKey(p.Value);
                        data.Animations.Add(new Animation(p.Name, end > 0 ? end : 1f));
                    }
            }
            return data;
        }

        private static float LastKey(JsonElement e)
        {
            float last = 0;
            if (e.ValueKind == JsonValueKind.Object)
                foreach (var p in e.EnumerateObject())
                    last = Math.Max(last, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastKey(p.Value));
            else if (e.ValueKind == JsonValueKind.Array)
                foreach (var v in e.EnumerateArray()) last = Math.Max(last, LastKey(v));
            return last;
        }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public Skin Skin { get; private set; }

        public Skeleton(SkeletonData data) { Data = data; Skin = data.FindSkin("default"); }

        public void SetSkin(string skinName)
        {
            Skin = Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        /// <summary>Puts the slots back to their setup attachments (no slots are modelled, so nothing changes).</summary>
        public void SetSlotsToSetupPose() { }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        public event AnimationState.TrackEntryDelegate Complete;

        internal void OnComplete() { Complete?.Invoke(this); }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        public float TimeScale { get; set; } = 1f;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            while (tracks.Count <= trackIndex) tracks.Add(null);
            return tracks[trackIndex] = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public void ClearTrack(int trackIndex) { if (trackIndex < tracks.Count) tracks[trackIndex] = null; }

        public void ClearTracks() { tracks.Clear(); }

        /// <summary>Moves every track on; an entry completes at the end of each loop, or once at its end when it does not loop
        /// (it then holds its last frame).</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                float before = entry.TrackTime, end = entry.Animation.Duration;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                bool complete = entry.Loop ? (int)(entry.TrackTime / end) > (int)(before / end) : before < end && entry.TrackTime >= end;
                if (!complete) continue;
                entry.OnComplete();
                Complete?.Invoke(entry);
            }
        }
    }
}
