using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    /// <summary>
    /// The game's tables, shipped under Resources/Tables and read by the readers their rows have. Each table's
    /// localized texts are in its own `Key;Text` file. The other parts of this class hold a table or a few each,
    /// read through ReadText, ReadJson and ReadCsv.
    /// </summary>
    public static partial class GameData
    {
        public static bool IsLoaded { get; private set; }

        private static Dictionary<int, baseCharacter> Characters = new Dictionary<int, baseCharacter>();
        private static Dictionary<int, unitBattle> NewBattles = new Dictionary<int, unitBattle>();
        private static Dictionary<int, baseMaterial> Materials = new Dictionary<int, baseMaterial>();
        private static JSONObject Parameters = new JSONObject(JSONObject.Type.OBJECT);

        public static void Load()
        {
            EditorLocalizeData characterTexts = new EditorLocalizeData(ReadText("Tables/CharacterLocalize"));
            foreach (baseCharacter row in ReadRows("Tables/Character", () => { baseCharacter first = new baseCharacter(); first.Init(); return first; }))
            {
                baseCharacter character = row;
                character.LocalizeName = characterTexts.GetMessage(character.KeyName);
                character.LocalizeArtTitle = characterTexts.GetMessage(character.KeyArtTitle);
                character.LocalizeDescription = characterTexts.GetMessage(character.KeyDescription);
                character.LocalizeBreed = characterTexts.GetMessage(character.KeyBreed);
                character.LocalizeLeaderTitle = characterTexts.GetMessage(character.KeyLeaderTitle);
                for (int i = 0; i < baseCharacter.ConversationCount; ++i)
                    character.LocalizeConversations[i] = characterTexts.GetMessage(character.GetKeyConveration(i));
                for (int i = 0; i < baseCharacter.ChatCount; ++i)
                    character.LocalizeChats[i] = characterTexts.GetMessage(character.GetKeyChat(i));
                Characters[character.ID] = character;
            }

            foreach (unitBattle battle in ReadCsv<unitBattle>("Tables/Battle", new EditorLocalizeData(ReadText("Tables/BattleLocalize"))))
                NewBattles[battle.Id] = battle;

            foreach (JSONObject row in ReadJson("Tables/Material").list)
            {
                baseMaterial material = new baseMaterial();
                material.Init();
                material.Init(row);
                Materials[material.ID] = material;
            }

            Parameters = ReadJson("Tables/Parameter");
            LoadTickets();
            LoadAlbum();
            LoadEvents();
            LoadStages();
            LoadItems();
            LoadShopItems();
            LoadLotteries();
            LoadShop();
            LoadAnnounces();
            IsLoaded = true;
        }

        public static string ReadText(string inPath)
        {
            return Resources.Load<TextAsset>(inPath).text;
        }

        public static JSONObject ReadJson(string inPath)
        {
            return new JSONObject(ReadText(inPath));
        }

        /// <summary>
        /// The rows of a JSON table, each read with JsonUtility.
        /// </summary>
        public static List<T> ReadRows<T>(string inPath)
        {
            List<T> rows = new List<T>();
            foreach (JSONObject row in ReadJson(inPath).list)
                rows.Add(JsonUtility.FromJson<T>(row.ToString()));
            return rows;
        }

        /// <summary>
        /// The rows, each read over the value inFirst gives (a row's Init defaults). The value is boxed, so a
        /// struct row is overwritten and not a copy of it.
        /// </summary>
        public static List<T> ReadRows<T>(string inPath, System.Func<T> inFirst)
        {
            List<T> rows = new List<T>();
            foreach (JSONObject row in ReadJson(inPath).list)
            {
                object boxed = inFirst();
                JsonUtility.FromJsonOverwrite(row.ToString(), boxed);
                rows.Add((T)boxed);
            }
            return rows;
        }

        /// <summary>
        /// Reads the rows after the title row, then their localized texts.
        /// </summary>
        public static List<T> ReadCsv<T>(string inPath, EditorLocalizeData inLocalizeDatas) where T : IEditorData, new()
        {
            List<T> rows = new List<T>();
            string[] lines = ReadText(inPath).Replace("\r", string.Empty).Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                    continue;
                T row = new T();
                row.ReadCsvLine(lines[i]);
                row.ReadCsvLineLocalize(inLocalizeDatas);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// An unknown id gives an empty row.
        /// </summary>
        public static baseCharacter GetCharacter(int inId)
        {
            baseCharacter character;
            if (!Characters.TryGetValue(inId, out character))
                character.Init();
            return character;
        }

        /// <summary>
        /// An unknown id gives an empty battle (Id 0).
        /// </summary>
        public static unitBattle GetNewBattleData(int inId)
        {
            unitBattle battle;
            return NewBattles.TryGetValue(inId, out battle) ? battle : new unitBattle();
        }

        /// <summary>
        /// An unknown id gives an empty row.
        /// </summary>
        public static baseMaterial GetMaterial(int inId)
        {
            baseMaterial material;
            if (!Materials.TryGetValue(inId, out material))
                material.Init();
            return material;
        }

        public static int GetParameterInt(string inKey, int inDefault)
        {
            return Parameters.HasField(inKey) ? Parameters.GetIntValue(inKey) : inDefault;
        }
    }
}
