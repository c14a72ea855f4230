/*
 * Ticket rows from Tables/Ticket, keyed by ID. GameSave.SetTicket takes a new player ticket's row
 * from here, so the table has to be loaded before that for the ticket to get its row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static Dictionary<int, baseTicket> Tickets = new Dictionary<int, baseTicket>();

        private static void LoadTickets()
        {
            foreach (baseTicket ticket in ReadRows<baseTicket>("Tables/Ticket"))
            {
                Tickets[ticket.ID] = ticket;
            }
        }

        /// <summary>
        /// An unknown id gives null.
        /// </summary>
        public static baseTicket GetTicket(int inId)
        {
            baseTicket ticket;
            Tickets.TryGetValue(inId, out ticket);
            return ticket;
        }
    }
}
