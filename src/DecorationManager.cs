using UnityEngine;

/// <summary>
/// A room's decorations: its children are the kinds (EDecoration: wall, floor), and theirs the parts, named by
/// their part id. Showing a part hides the other parts of its kind.
/// </summary>
public class DecorationManager : MonoBehaviour
{
    public void Show(int inPartId)
    {
        foreach (Transform kind in transform)
        {
            Transform part = kind.Find(inPartId.ToString());
            if (part == null)
                continue;
            foreach (Transform other in kind)
                other.gameObject.SetActive(other == part);
        }
    }
}
