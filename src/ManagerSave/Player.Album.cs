/*
 * Answers album queries: a character counts as owned when FindCharacter finds it, and it counts as
 * new while its id is still in NewCharacters.
 */
using System.Collections.Generic;

namespace ManagerSave
{
    public static partial class Player
    {
        /// <summary>
        /// The characters got and not seen yet.
        /// </summary>
        public static List<int> NewCharacters = new List<int>();

        public static bool CheckCharacter(int inDataID)
        {
            return FindCharacter(inDataID) != null;
        }

        public static bool IsNewCharacter(int inDataID)
        {
            return NewCharacters.Contains(inDataID);
        }
    }
}
