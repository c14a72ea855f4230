using UnityEngine;

/// <summary>
/// Loads an object's art (its Spine asset).
/// </summary>
public class SourceLoader : MonoBehaviour
{
    public enum E_SourceType
    {
        SpineData,
    }

    /// <summary>
    /// Dresses the object's skeleton in the Spine asset inData (under ManagerInfo.SDataPath) with the skin inName.
    /// </summary>
    public void SetLoader(E_SourceType inType, string inData, string inName)
    {
        SkeletonAnimation skeleton = GetComponentInChildren<SkeletonAnimation>(true);
        skeleton.Init(Resources.Load<SkeletonDataAsset>(ManagerInfo.SDataPath + inData), inName, null, true);
    }
}
