using System;
using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static List<baseAlbumTeam> AlbumTeams = new List<baseAlbumTeam>();
        private static Dictionary<int, baseConversation> Conversations = new Dictionary<int, baseConversation>();

        /// <summary>
        /// The album's other tables (Resources/Tables/Album): its pets, its enemies and its story chapters.
        /// </summary>
        [Serializable]
        private class AlbumTables
        {
            public List<int> Pets;
            public List<int> Enemies;
            public List<AlbumStoryTableData> Stories;
        }

        private static void LoadAlbum()
        {
            AlbumTeams.Clear();
            AlbumTeams.AddRange(ReadRows<baseAlbumTeam>("Tables/AlbumTeam"));

            AlbumTables tables = JsonUtility.FromJson<AlbumTables>(ReadText("Tables/Album"));
            AlbumPetTableData.IdList = tables.Pets;
            AlbumEnemyTableData.IdList = tables.Enemies;
            AlbumStoryTableData.DataSource.Datas = tables.Stories;

            EditorLocalizeData texts = new EditorLocalizeData(ReadText("Tables/ConversationLocalize"));
            foreach (baseConversation conversation in ReadRows<baseConversation>("Tables/Conversation"))
            {
                for (int i = 0; i < conversation.LineCount; i++)
                    conversation.Lines.Add(texts.GetMessage(string.Format(baseConversation.LocalizeKeyTalk, conversation.ID, i)).GetMessage());
                Conversations[conversation.ID] = conversation;
            }
        }

        /// <summary>
        /// The album's teams, in table order, with the planners' dummy row (ID 0) first.
        /// </summary>
        public static List<baseAlbumTeam> GetAlbumList()
        {
            return AlbumTeams;
        }

        /// <summary>
        /// An unknown id (0 among them) gives an empty talk.
        /// </summary>
        public static baseConversation GetConversation(int inId)
        {
            baseConversation conversation;
            return Conversations.TryGetValue(inId, out conversation) ? conversation : new baseConversation();
        }
    }
}
