/*
 * Saved flags for which album prizes were claimed and which events were cleared or seen. They are
 * kept in public lists and checked by linear search; nothing prevents duplicate entries.
 */
using System.Collections.Generic;

namespace ManagerSave
{
    public static partial class Flags
    {
        /// <summary>
        /// The album's prizes claimed.
        /// </summary>
        public static List<AlbumFlag> AlbumFlags = new List<AlbumFlag>();

        /// <summary>
        /// The events cleared or seen.
        /// </summary>
        public static List<int> EventFlags = new List<int>();

        public static bool HasAlbumFlag(eAlbumType inKind, int inDataID)
        {
            return AlbumFlags.Exists(x => x.Kind == inKind && x.DataID == inDataID);
        }

        public static int GetAlbumFlagCount(eAlbumType inKind)
        {
            // Counts every entry of the kind, duplicates included, by building a new filtered
            // list.
            return AlbumFlags.FindAll(x => x.Kind == inKind).Count;
        }

        public static bool ChcekEvent(int inEventId)
        {
            return EventFlags.Contains(inEventId);
        }
    }
}
