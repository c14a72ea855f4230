namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A ticket the player holds.
    /// </summary>
    public class TicketUI : MonoBehaviour
    {
        public Image ImageIcon;

        public baseTicket Data { get; protected set; }

        /// <summary>
        /// Shows the ticket's icon.
        /// </summary>
        public void Refresh(int inTicketId)
        {
            Data = ManagerData.GameData.GetTicket(inTicketId);
            ManagerBundle.GameBundle.GetSpriteAsync(Data.IconId, E_BundleKind.Icon_Tickets, ImageIcon, true);
        }

        /// <summary>
        /// How many of the ticket the player holds.
        /// </summary>
        public static int ClientTicketCount(int inTicketId)
        {
            unitTicket ticket = ManagerSave.Player.FindTicket(inTicketId);
            return ticket == null ? 0 : ticket.Count;
        }
    }
}
