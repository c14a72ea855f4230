using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// A fighter on the battle field: the character it plays, and whether a friend lent it.
    /// </summary>
    public class FighterCommander : MonoBehaviour
    {
        public int CharacterID;
        public bool IsFriend;

        /// <summary>
        /// Shows or hides the fighter's renderers; the fighter stays in the battle.
        /// </summary>
        public void SetRendererVisable(bool inVisable)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
                renderer.enabled = inVisable;
        }
    }
}
