using System.Collections.Generic;
using UGui;

namespace ManagerSave
{
    public static partial class Flags
    {
        /// <summary>
        /// The tutorials finished.
        /// </summary>
        public static List<E_TutorialFlag> TutorialFlags = new List<E_TutorialFlag>();

        /// <summary>
        /// The features open.
        /// </summary>
        public static List<eSystemSwitchType> SystemSwitches = new List<eSystemSwitchType>();
    }
}
