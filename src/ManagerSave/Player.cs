using System.Collections.Generic;

namespace ManagerSave
{
    /// <summary>
    /// The player's save, filled from the server's answers.
    /// </summary>
    public static partial class Player
    {
        public static List<unitItem> Items = new List<unitItem>();
        public static List<unitMaterial> Materials = new List<unitMaterial>();

        /// <summary>
        /// null when the player owns none.
        /// </summary>
        public static unitItem FindItem(int inDataID)
        {
            return Items.Find(x => x.DataID == inDataID);
        }

        /// <summary>
        /// null when the player owns none.
        /// </summary>
        public static unitMaterial FindMaterial(int inDataID)
        {
            return Materials.Find(x => x.DataID == inDataID);
        }
    }
}
