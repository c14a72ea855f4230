// Stand-in for spine-unity (old runtime, global namespace): SkeletonDataAsset, the Spine export a
// SkeletonAnimation plays, and SkeletonAnimation, whose animation state runs on the frame clock in Update.
// Resources.Load<SkeletonDataAsset>(path) reads the Spine JSON export found at that path.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }
}

public class SkeletonDataAsset : ScriptableObject
{
    public TextAsset skeletonJSON;
    [NonSerialized] private Spine.SkeletonData skeletonData;

    public Spine.SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonJSON == null)
        {
            if (!quiet) Debug.LogError("Skeleton JSON file not set for SkeletonData asset: " + name);
            return null;
        }
        return skeletonData ?? (skeletonData = Spine.SkeletonData.Read(name, skeletonJSON.text));
    }

    internal override void Read(TextAsset data) { skeletonJSON = data; }
}

public class SkeletonAnimation : MonoBehaviour, Spine.Unity.ISkeletonAnimation
{
    public SkeletonDataAsset skeletonDataAsset;
    public string initialSkinName = "default";
    [SerializeField] private string _animationName;
    public bool loop;
    public float timeScale = 1f;
    [NonSerialized] public bool valid;
    [NonSerialized] public Spine.Skeleton skeleton;
    [NonSerialized] public Spine.AnimationState state;

    public Spine.Skeleton Skeleton { get { return skeleton; } }
    public Spine.AnimationState AnimationState { get { return state; } }

    /// <summary>The animation on track 0; setting it starts that animation (with <see cref="loop"/>).</summary>
    public string AnimationName
    {
        get
        {
            if (!valid) return _animationName;
            var entry = state.GetCurrent(0);
            return entry == null ? null : entry.Animation.Name;
        }
        set
        {
            if (_animationName == value && valid && state.GetCurrent(0) != null) return;
            _animationName = value;
            if (!valid) return;
            if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
            else state.SetAnimation(0, value, loop);
        }
    }

    void Awake() { Initialize(false); }

    /// <summary>Drops the skeleton and its animation state.</summary>
    public virtual void Clear()
    {
        valid = false;
        skeleton = null;
        state = null;
    }

    /// <summary>Builds the skeleton (with initialSkinName) and its state from skeletonDataAsset, then starts the set animation.</summary>
    public virtual void Initialize(bool overwrite)
    {
        if (valid && !overwrite) return;
        Clear();
        var data = skeletonDataAsset == null ? null : skeletonDataAsset.GetSkeletonData(false);
        if (data == null) return;
        valid = true;
        skeleton = new Spine.Skeleton(data);
        if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
        state = new Spine.AnimationState(data);
        if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
    }

    void Update()
    {
        if (!valid) return;
        state.Update(Time.deltaTime * timeScale);
    }
}
