namespace UGui
{
    using UnityEngine;

    // The screens the base's buttons open, with the members the base calls; their contents are not in these
    // files.

    public class RecipesPanel : BaseUiPanel
    {
    }

    public class MixItemPanel : BaseUiPanel
    {
        public void Refresh() { }
    }

    public class BaseEventPanel : BaseUiPanel
    {
        public void Refresh() { }
    }

    public class MapPanel : BaseUiPanel
    {
        public void Refresh() { }
    }

    /// <summary>
    /// The raid event's entry on the base.
    /// </summary>
    public class RaidEventEntryUI : MonoBehaviour
    {
    }

    /// <summary>
    /// A lock shown over an entry that is not open yet.
    /// </summary>
    public class EventLockerUI : MonoBehaviour
    {
    }
}
