using System;

/// <summary>
/// The game's ways of playing a SkeletonAnimation.
/// </summary>
public static class SkeletonAnimationExtensions
{
    /// <summary>
    /// Sets the skeleton asset and skin, builds it and plays the animation.
    /// </summary>
    public static void Init(this SkeletonAnimation inAnim, SkeletonDataAsset inAsset, string inSkinName, string inAnimName, bool inLoop)
    {
        inAnim.Clear();
        inAnim.skeletonDataAsset = inAsset;
        inAnim.initialSkinName = inSkinName;
        inAnim.loop = inLoop;
        inAnim.AnimationName = inAnimName;
        inAnim.Initialize(true);
    }

    /// <summary>
    /// Plays the animation from its start at inSpeed.
    /// </summary>
    public static void PlayAnim(this SkeletonAnimation inAnim, string inAnimName, float inSpeed, bool inLoop)
    {
        PlayAnim(inAnim, inAnimName, inSpeed, null, inLoop);
    }

    /// <summary>
    /// Plays the animation from its start at inSpeed; inOnComplete runs at its end (at each loop's end when it loops).
    /// </summary>
    public static void PlayAnim(this SkeletonAnimation inAnim, string inAnimName, float inSpeed, Action inOnComplete, bool inLoop)
    {
        inAnim.loop = inLoop;
        Spine.TrackEntry entry = inAnim.state.SetAnimation(0, inAnimName, inLoop);
        entry.TimeScale = inSpeed;
        if (inOnComplete != null)
            entry.Complete += x => inOnComplete();
    }

    public static bool IsAnimationExist(this SkeletonAnimation inAnim, string inAnimName)
    {
        return inAnim.skeleton.Data.FindAnimation(inAnimName) != null;
    }

    /// <summary>
    /// Dresses the skeleton in the skin and puts it back to its setup pose.
    /// </summary>
    public static void ChangeSkin(this SkeletonAnimation inAnim, string inSkinName)
    {
        inAnim.skeleton.SetSkin(inSkinName);
        inAnim.skeleton.SetSlotsToSetupPose();
    }
}
