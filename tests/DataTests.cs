/*
 * Checks the game's data types against the shipped tables and the login save: battles with their
 * three difficulties, the current and older CSV layouts, characters and their chat blocks,
 * training caps, materials, gifts, missions, enemies, avatars and PvP opponents. The constructor
 * starts GameMain only when none exists, then resets the server and logs in again before every
 * test, so each test reads the same starting save. Many tests also pin down which objects are
 * shared by reference and which are copied, because later writes depend on that difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ManagerData;
using ManagerSave;
using UnityEngine;
using Xunit;
using ZalviMex;
using ZalviMex.NetworkData;

namespace Tests
{
    /// <summary>
    /// The data core as the game joins it: GameMain loads the shipped tables and logs in to the server stand-in,
    /// whose starting save fills ManagerSave.
    /// </summary>
    [Collection("Game")]
    public class DataTests
    {
        public DataTests()
        {
            // GameMain is static and outlives a test, so Begin runs only for the first test. The
            // reset and login run every time, so changes one test makes to the save don't reach
            // the next.
            if (ManagerMain.GameMain == null)
                ManagerMain.Begin();
            Server.GameServer.Reset();
            ManagerMain.GameMain.Login();
        }

        // ---- Battle table ----

        [Fact]
        public void BattleTable_GivesNameAndEachDifficulty()
        {
            unitBattle battle = GameData.GetNewBattleData(101);

            Assert.Equal("Forest Road", battle.Name);
            // Battle 101 enables Easy but not Hard, and an int past the three difficulties gives
            // false.
            Assert.True(battle.Enable(eBattleDifficulty.Easy));
            Assert.False(battle.Enable(eBattleDifficulty.Hard));
            Assert.False(battle.Enable(3));
            Assert.Equal(E_BattleEndCondition.RoundCount, battle.StarCondition(eBattleDifficulty.Easy)[2].EndType);
            // The third star goal is a round limit that tightens with difficulty: 5, then 4, then
            // 3 rounds.
            Assert.Equal(new[] { 5, 4, 3 }, Enumerable.Range(0, 3).Select(d => battle.StarCondition(d)[2].ConditionValue));
            // Easy drops one gift, and Normal drops a material then an item, in table order.
            Assert.Single(battle.Drops(eBattleDifficulty.Easy));
            Assert.Equal(new[] { E_OwnerKind.Material, E_OwnerKind.Item }, battle.Drops(eBattleDifficulty.Normal).Select(g => g.GiftKind));
            unitBattleInfo hard = battle.GetLevelInfo(eBattleDifficulty.Hard);
            Assert.Equal(30, hard.Exp);
            Assert.Equal("Only the bravest pass.", hard.LocalizeDescription.GetMessage());
            Assert.Equal(2, hard.Waves.Count);
            // The second wave on Hard holds enemies 2 then 1, and its text is read through the
            // localize table.
            Assert.Equal(new[] { 2, 1 }, hard.Waves[1].Enemys.Select(e => e.ID));
            Assert.Equal("The leader of the pack appears!", hard.Waves[1].LocalizeText.GetMessage());
            Assert.Equal("Old Bridge", GameData.GetNewBattleData(102).Name);
            // An unknown id gives a battle whose Id is 0 rather than null.
            Assert.Equal(0, GameData.GetNewBattleData(999).Id);
        }

        [Fact]
        public void BattleRow_WrittenReadsBackTheSame()
        {
            unitBattle battle = GameData.GetNewBattleData(101);
            // A row has three columns, Id, Kind and Level, with every difficulty serialized as
            // JSON in the last. Reading it into a new object and writing it again must give the
            // same text, and enemy level and scale survive the trip.
            string row = battle.WriteCsvLine();

            unitBattle copy = new unitBattle();
            copy.ReadCsvLine(row);

            Assert.Equal("Id;Kind;Level;", battle.WriteCsvTitle());
            Assert.StartsWith("101;0;{\"Datas\":[", row);
            Assert.Equal(row, copy.WriteCsvLine());
            Assert.Equal(101, copy.Id);
            Assert.Equal(7, copy.GetLevelInfo(eBattleDifficulty.Normal).Waves[1].Enemys[0].Level);
            Assert.Equal(1.2f, copy.GetLevelInfo(eBattleDifficulty.Normal).Waves[1].Enemys[0].CharScale);

            Dictionary<string, baseLocalMessage> texts = new Dictionary<string, baseLocalMessage>();
            // Localized texts are collected into a dictionary under keys built from the battle id
            // and field, covering the name, the per-difficulty descriptions and the wave texts.
            battle.WriteCsvLineLocalize(ref texts);
            Assert.Equal("Forest Road", texts["101_Name"].Msg0);
            Assert.Equal("The woods are busier now.", texts["101_1_Description"].Msg0);
            Assert.Equal("Something rustles in the bushes...", texts["101_00_Text"].Msg0);
        }

        [Fact]
        public void BattleClone_HasItsOwnLevels()
        {
            unitBattle battle = GameData.GetNewBattleData(102);
            // Clone copies the level infos, star lists and drop lists, so edits to the clone leave
            // battle 102 at exp 30, a first star value of 0 and one drop.
            unitBattle clone = battle.Clone();
            clone.GetLevelInfo(0).Exp = 999;
            clone.StarCondition(0)[0].ConditionValue = 9;
            clone.Drops(0).Clear();

            Assert.Equal(30, battle.GetLevelInfo(0).Exp);
            Assert.Equal(0, battle.StarCondition(0)[0].ConditionValue);
            Assert.Single(battle.Drops(0));
            // DataEditorName reports the battle name.
            Assert.Equal(battle.Name, clone.DataEditorName());
        }

        // Columns as ReadOldCsv reads them: id, texture, kind, scenery, biscuit, ticket, exp, coin, creative,
        // 3 x star (type, value), 4 x drop (kind, id, count, chance), 4 lotteries, wave, run, talk, boss, two
        // skipped texts, enemy (id, level, class, ai, equip, scale), enable, pre chat, after chat, then the
        // optional score max, score min, score power, background, advice level, 5 advice kinds and BGM.
        private static string OldRow(int wave, int enemyId, string enable = "1", string background = "", string preChat = "")
        {
            // The drop slots here are (2, 1, 3, 60) and (1, 4, 1, 40), followed by two all-zero
            // slots. The required exp 20 and coin 200 sit side by side, which the FormatException
            // test relies on. Score min is "abc", so a bad optional value must read as 0.
            return string.Join(";", "201", "tex", "0", "Scene_201", "6", "0", "20", "200", "10",
                "1", "0", "2", "0", "3", "8",
                "2", "1", "3", "60", "1", "4", "1", "40", "0", "0", "0", "0", "0", "0", "0", "0",
                "60", "40", "0", "0",
                wave.ToString(), "0", "1", "-1", "monster", "note",
                enemyId.ToString(), "7", "1", "2", "5", "1.5",
                enable, preChat, "",
                "", "abc", "", background, "3", "2", "", "", "", "1", "BGM_Old");
        }

        [Fact]
        public void ReadOldCsv_FillsTheThreeDifficultiesAndMergesWaves()
        {
            unitBattle battle = new unitBattle();
            // Three rows of battle 201 build one battle. The first two share wave 0 and add
            // enemies 11 and 12 to it, and the third opens wave 1 with enemy 0 and enable 0.
            battle.ReadOldCsv(OldRow(0, 11, background: "BG_Old", preChat: "4"));
            battle.ReadOldCsv(OldRow(0, 12));
            battle.ReadOldCsv(OldRow(1, 0, enable: "0"));

            Assert.Equal(201, battle.Id);
            for (int d = 0; d < unitBattle.DifficultyCount; d++)
            {
                unitBattleInfo info = battle.GetLevelInfo(d);
                Assert.Equal(201, info.ID);
                Assert.Equal("Scene_201", info.SceneryID);
                Assert.Equal(new[] { 6, 20, 200, 10 }, new[] { info.Biscuit, info.Exp, info.Coin, info.CreativePoint });
                Assert.Equal(new[] { E_BattleEndCondition.BattleWin, E_BattleEndCondition.AllSurvive, E_BattleEndCondition.RoundCount }, info.Stars.Select(s => s.EndType));
                Assert.Equal(8, info.Stars[2].ConditionValue);
                // Two real drops, read once although three rows carry them; the empty slots are not stored.
                Assert.Equal(new[] { 1, 4 }, info.Drops.Select(g => g.GiftID));
                Assert.Equal(new[] { 60, 40, 0, 0 }, info.Lotterys);
                // The last row's enable 0 leaves every difficulty off, while the first row's
                // background survives the later empty ones.
                Assert.False(info.Enable);
                Assert.Equal("BG_Old", info.Background);
                Assert.Equal(3, info.AdviceLevel);
                // Advice level 3 and the first and fifth advice kinds come from the optional tail,
                // and the bad score min reads as 0.
                Assert.Equal(E_SkillKind_Target.Imprison, info.AdviceItemsKind[0]);
                Assert.Equal(E_SkillKind_Target.Damage, info.AdviceItemsKind[4]);
                Assert.Equal(0, info.ActivityBattleWinScoreMin);
                Assert.Equal("BGM_Old", info.BGM);
                Assert.Equal(2, info.Waves.Count);
            }
            unitWave first = battle.GetLevelInfo(0).Waves[0];
            // The three difficulties hold the same wave objects rather than copies, so a change to
            // a wave through one difficulty is seen through all of them.
            Assert.Same(first, battle.GetLevelInfo(2).Waves[0]);
            Assert.Equal(new[] { 11, 12 }, first.Enemys.Select(e => e.ID));
            Assert.Equal(1.5f, first.Enemys[0].CharScale);
            // Class column 1 reads as Normal. Talk 1 and run 0 set the two flags, pre chat 4 comes
            // from the first row, and the after chat id is -1.
            Assert.Equal(E_GrowClass.Normal, first.Enemys[0].GrowClass);
            Assert.True(first.IsTalk);
            Assert.False(first.IsRun);
            Assert.Equal(4, first.PreChatID);
            Assert.Equal(-1, first.AftChatID);
            // Enemy id 0 adds no enemy, yet wave 1 still exists and has its text key.
            Assert.Empty(battle.GetLevelInfo(0).Waves[1].Enemys);
            Assert.Equal("201_01_Text", battle.GetLevelInfo(0).Waves[1].KeyText);
        }

        [Fact]
        public void ReadOldCsv_ThrowsOnANonNumberInARequiredColumn()
        {
            unitBattle battle = new unitBattle();
            // Replacing the exp value with "x" must throw, unlike the bad value in the optional
            // score column.
            Assert.Throws<FormatException>(() => battle.ReadOldCsv(OldRow(0, 11).Replace(";20;200;", ";x;200;")));
        }

        // ---- Character rows and chat lines ----

        [Fact]
        public void Character_FromTableWithItsLocalizedTexts()
        {
            baseCharacter mochi = GameData.GetCharacter(1);

            Assert.Equal("Mochi", mochi.Name);
            Assert.Equal("The Sleepy Guard", mochi.ArtTitle);
            Assert.Equal("A round cat who guards the pantry.", mochi.Description);
            Assert.Equal("Scottish Fold", mochi.Breed);
            Assert.Equal("Pantry Keeper", mochi.LeaderTitle);
            Assert.Equal("Mochi talk 2", mochi.GetConversation(2));
            // A conversation index without text gives an empty string.
            Assert.Equal(string.Empty, mochi.GetConversation(3));
            Assert.Equal("Icon_Char_1", mochi.IconID);
            Assert.Equal(E_GrowClass.Normal, mochi.GrowClass);
            Assert.Equal(eCreatureType.Cat, mochi.CreatureType);
            Assert.Equal("Spine_Cat_1", mochi.BattleMold.sData);
            // What the row leaves out keeps Init's defaults.
            Assert.Equal(new Vector2(0, 333), mochi.MoodOffsetPos[9]);
            Assert.Equal(1f, mochi.TalkScale);
            Assert.Equal(90, GameData.GetCharacter(2).AlbumScaleSize);
            // The unknown id 99 yields a character with ID 0.
            Assert.Equal(0, GameData.GetCharacter(99).ID);
        }

        [Fact]
        public void Chats_PickTheLinesOfAMoodAndAppetite()
        {
            baseCharacter mochi = GameData.GetCharacter(1);

            // These mood and appetite pairs start their blocks at 0, 9 and 15, and mood 4 with
            // appetite 3 lands on the same block as 1, 1.
            Assert.Equal(0, baseCharacter.GetChatsId(0, 0));
            Assert.Equal(9, baseCharacter.GetChatsId(1, 1));
            Assert.Equal(15, baseCharacter.GetChatsId(2, 1));
            Assert.Equal(baseCharacter.GetChatsId(1, 1), baseCharacter.GetChatsId(4, 3));
            // With three lines per block, index 7 gives 15 + 1 = 16, and index 5 picks the third
            // line of block 9.
            Assert.Equal(16, baseCharacter.GetChatId(2, 1, 7));
            Assert.Equal("Mochi is calm and full (3)", mochi.GetChat(1, 1, 5));
            string[] block = mochi.GetChats((int)ECharMood.Great, (int)ECharAppetite.Worse);
            Assert.Equal(new[] { "Mochi is cheerful and hungry (1)", "Mochi is cheerful and hungry (2)", "Mochi is cheerful and hungry (3)" }, block);

            // Seeding Unity's random generator makes the 60 draws repeat from run to run. Together
            // they must cover every line of the block and nothing else.
            UnityEngine.Random.InitState(7);
            HashSet<string> seen = new HashSet<string>();
            for (int i = 0; i < 60; i++)
                seen.Add(mochi.RandomChat(2, 0));
            Assert.Equal(block.OrderBy(x => x), seen.OrderBy(x => x));

            // A character without chat lines gives empty ones.
            Assert.Equal(string.Empty, GameData.GetCharacter(2).RandomChat(0, 0));
        }

        // ---- Level caps ----

        [Fact]
        public void TrainingFromJson_GivesLevelCapAndSkillLevels()
        {
            TrainingData training = new TrainingData();
            // Slot 2 is pre-set to 4 to show that the JSON overwrites it. The fourth rank in the
            // array has no slot and is left out.
            training.SkillTraining[2] = 4;
            training.SetData(new JSONObject("{\"character_rank_lv\":2,\"character_rank_skill\":[1,3,5,6]}"));

            // CharacterMaxLevel_0 40 + rank 2 x TrainingCharacterLevel 5.
            Assert.Equal(50, training.GetMaxLevel(eJoinType.Bronze));
            // 1 + rank x TrainingSkillLevel 2.
            Assert.Equal(new[] { 3, 7, 11 }, Enumerable.Range(0, 3).Select(training.GetSkillLevel));

            training.SetData(new JSONObject("{\"character_rank_lv\":5,\"character_rank_skill\":[2]}"));
            // 65 is capped by CharacterMaxLevel 60; skill ranks the JSON leaves out stay as they were.
            Assert.Equal(60, training.GetMaxLevel(eJoinType.Bronze));
            Assert.Equal(new[] { 2, 3, 5 }, training.SkillTraining);

            training.SetData(new JSONObject("{}"));
            // An empty object resets the character rank to 0.
            Assert.Equal(0, training.CharacterTraining);
            // A join type with no parameter has a base of 0.
            Assert.Equal(0, training.GetMaxLevel((eJoinType)3));
            // A fresh SkillTrainingData starts with MaxLevel 10.
            Assert.Equal(10, new SkillTrainingData().MaxLevel);
        }

        [Fact]
        public void TrainingFromCharacterDataOrAnother_IsItsOwnCopy()
        {
            TrainingData training = new TrainingData();
            // Rank 1 gives 40 + 5 = 45. From CharacterData, ranks the list leaves out become 0,
            // unlike the JSON path, which keeps them.
            training.SetData(new CharacterData { character_rank_lv = 1, character_rank_skill = new List<int> { 2 } });
            Assert.Equal(45, training.GetMaxLevel(eJoinType.Bronze));
            Assert.Equal(new[] { 2, 0, 0 }, training.SkillTraining);

            // With no skill list, every rank is cleared.
            training.SetData(new CharacterData { character_rank_lv = 3 });
            Assert.Equal(new[] { 0, 0, 0 }, training.SkillTraining);

            TrainingData source = new TrainingData { CharacterTraining = 2, SkillTraining = new[] { 1, 2 } };
            TrainingData copy = new TrainingData();
            // Copying from another TrainingData copies the array: the later 9 written to the
            // source doesn't show, and the two-entry source is padded to three with 0. Rank 2 then
            // gives 50, and skill level 1 + 2 x 2 = 5.
            copy.SetData(source);
            source.SkillTraining[0] = 9;
            Assert.Equal(50, copy.GetMaxLevel(eJoinType.Bronze));
            Assert.Equal(new[] { 1, 2, 0 }, copy.SkillTraining);
            Assert.Equal(5, copy.GetSkillLevel(1));

            // A null source resets both the character rank and the skill ranks to 0.
            copy.SetData((TrainingData)null);
            Assert.Equal(0, copy.CharacterTraining);
            Assert.Equal(new[] { 0, 0, 0 }, copy.SkillTraining);
        }

        // ---- Materials and missions ----

        [Fact]
        public void Material_FromTableAndServerPacket()
        {
            baseMaterial ribbon = GameData.GetMaterial(2);
            Assert.Equal("Silk Ribbon", ribbon.Name);
            Assert.Equal("A shiny ribbon for fine work.", ribbon.Description);
            Assert.Equal(new[] { 3, 300 }, new[] { ribbon.Star, ribbon.Price });
            Assert.Equal("Icon_Mat_2", ribbon.IconID);
            Assert.True(ribbon.Enable);
            // A material can be in the table yet disabled, and an unknown id gives an empty name.
            Assert.False(GameData.GetMaterial(3).Enable);
            Assert.Equal("", GameData.GetMaterial(99).Name);

            unitMaterial material = new unitMaterial();
            MaterialData packet = new MaterialData { material_id = 1, material_uuid = "u1", material_count = 3 };
            // SetData writes the change in count back onto the packet: 0 to 3 gives 3, then 3 to 5
            // gives 2.
            material.SetData(packet);
            Assert.Equal(3, packet.CountDiff);
            packet = new MaterialData { material_id = 1, material_uuid = "u1", material_count = 5 };
            material.SetData(packet);
            Assert.Equal(2, packet.CountDiff);
            Assert.Equal(5, material.Count);
            Assert.Equal("Fish Bone", material.Name);
            Assert.Equal("u1", material.UUID);
        }

        [Fact]
        public void GiftOwnerCount_ComesFromTheSave()
        {
            // OwnerCount looks the gift up in the save by kind and id. The save holds 12 of
            // material 2, 3 of item 1 and none of item 9, and the crystal kind gives 0.
            baseGift gift = new baseGift();
            gift.Init();
            gift.GiftKind = E_OwnerKind.Material;
            gift.GiftID = 2;
            Assert.Equal(12, gift.OwnerCount);
            Assert.Equal("Silk Ribbon", Player.FindMaterial(2).Name);

            gift.GiftKind = E_OwnerKind.Item;
            gift.GiftID = 1;
            Assert.Equal(3, gift.OwnerCount);
            gift.GiftID = 9;
            Assert.Equal(0, gift.OwnerCount);
            gift.GiftKind = E_OwnerKind.Crystal;
            gift.GiftID = 1;
            Assert.Equal(0, gift.OwnerCount);

            // Init from JSON sets kind, id, count and chances, and the owned count then follows
            // the new kind and id.
            gift.Init(new JSONObject("{\"GiftKind\":2,\"GiftID\":1,\"GiftCount\":4,\"Chances\":30}"));
            Assert.Equal(5, gift.OwnerCount);
            Assert.Equal(1, gift.Quality);
        }

        [Fact]
        public void Missions_FromTheLoginAnswer()
        {
            // The player id and the missions come from the login answer the constructor fetched.
            Assert.Equal("10001", ManagerMain.GameMain.PlayerID);
            Assert.Equal(new[] { 1, 2, 3 }, Flags.MissionFlags.Select(m => m.ID));
            // Server step 0/1/2 (in progress, done, impossible) shows as 1/2/0.
            Assert.Equal(new[] { 1, 2, 0 }, Flags.MissionFlags.Select(m => m.Finished));
            Assert.Equal(new[] { 2, 0, 0 }, Flags.MissionFlags.Select(m => m.MissionCount));

            unitMission mission = Flags.MissionFlags[0];
            // Moving mission 1 to step 1 marks it done (2) and clears its count.
            mission.SetInfo(new JSONObject("{\"flags_mission_id\":1,\"flags_mission_step\":1}"));
            Assert.Equal(0, mission.MissionCount);
            Assert.Equal(2, mission.Finished);
        }

        // ---- Enemies and PvP opponents ----

        [Fact]
        public void Enemy_BuildsCharacterEquipAndAI()
        {
            // Wave 1 of Normal on battle 101 holds a level-7 Rex.
            baseEnemy enemy = GameData.GetNewBattleData(101).GetLevelInfo(eBattleDifficulty.Normal).Waves[1].Enemys[0];

            unitCharacter character = enemy.Character;
            Assert.Equal(2, character.DataID);
            Assert.Equal("Rex", character.Info.Name);
            Assert.Equal(7, character.Level);
            // The wave's class wins over the table's.
            Assert.Equal(E_GrowClass.Normal, character.Info.GrowClass);
            Assert.Equal(E_GrowClass.Soldier, GameData.GetCharacter(2).GrowClass);
            // The enemy's skill rank array is the same object the built character's training uses,
            // not a copy.
            Assert.Same(enemy.SkillLv, character.Training.SkillTraining);
            Assert.Equal(3, character.Training.GetSkillLevel(0));
            Assert.Equal(new[] { 3, 2 }, new[] { enemy.NewEquip.DataID, enemy.NewEquip.Level });
            Assert.Equal(2, enemy.NewAI.Mold);
            // Character builds a new unitCharacter on every read, so two reads give different
            // objects.
            Assert.NotSame(enemy.Character, enemy.Character);

            // An enemy with no id has no character and no AI, though its equip exists with id 0.
            baseEnemy empty = new baseEnemy();
            empty.Init();
            Assert.Null(empty.Character);
            Assert.Null(empty.NewAI);
            Assert.Equal(0, empty.NewEquip.DataID);
        }

        [Fact]
        public void Avatar_SnapshotsACharacterAndBecomesAnEnemy()
        {
            unitCharacter character = new unitCharacter();
            character.SetData(1);
            character.Level = 12;
            character.Equip.Equip_SetInfo(5);
            character.Equip.Level = 3;
            character.Training.SkillTraining = new[] { 1, 2, 3 };

            AvatarSetting avatar = new AvatarSetting();
            // Set copies the skill ranks, so the 9 written into the character afterwards is not
            // seen.
            avatar.Set(character);
            character.Training.SkillTraining[0] = 9;
            Assert.Equal(new[] { 1, 12, 5, 3 }, new[] { avatar.ID, avatar.Level, avatar.EquipID, avatar.EquipLevel });
            Assert.Equal(new[] { 1, 2, 3 }, avatar.SkillLv);
            Assert.Equal("Mochi", avatar.CharacterData.Name);

            // NewUnitCharacter rebuilds only the id and level; equip and skill ranks are not
            // carried over.
            unitCharacter rebuilt = avatar.NewUnitCharacter;
            Assert.Equal(new[] { 1, 12, 0 }, new[] { rebuilt.DataID, rebuilt.Level, rebuilt.Equip.DataID });
            Assert.Equal(new[] { 0, 0, 0 }, rebuilt.Training.SkillTraining);

            baseEnemy enemy = new baseEnemy();
            enemy.Init();
            // Init from an avatar also copies its skill ranks, so the 7 written afterwards is not
            // seen. The grow class becomes Normal, and the scale is taken as given.
            enemy.Init(avatar, 0.8f);
            avatar.SkillLv[1] = 7;
            Assert.Equal(E_GrowClass.Normal, enemy.GrowClass);
            Assert.Equal(new[] { 1, 2, 3 }, enemy.SkillLv);
            Assert.Equal(0.8f, enemy.CharScale);
            Assert.Equal(12, enemy.Character.Level);

            // With avatar id 0, Init keeps the enemy's own grow class and leaves it without a
            // character.
            avatar.ID = 0;
            enemy.GrowClass = E_GrowClass.Soldier;
            enemy.Init(avatar, 1f);
            Assert.Equal(E_GrowClass.Soldier, enemy.GrowClass);
            Assert.Null(enemy.Character);
        }

        [Fact]
        public void PvpOpponent_LeaderTeamAndClone()
        {
            PvpOpponent opponent = new PvpOpponent { EnemyName = "Rival", EnemyLeaderIdx = 1, Rank = 4 };
            opponent.AvatarList.Add(new AvatarSetting { ID = 2 });
            opponent.AvatarList.Add(new AvatarSetting { ID = 1 });

            // The leader is the avatar at EnemyLeaderIdx, and index 1 holds id 1.
            Assert.Equal(1, opponent.LeaderAvatarId);
            Assert.Equal(new List<int> { 2, 1 }, opponent.TeamIdList);
            // TeamIdList is built fresh on each read, so adding to it leaves the avatar list
            // alone.
            opponent.TeamIdList.Add(5);
            Assert.Equal(2, opponent.AvatarList.Count);

            // Clone copies Rank but shares the avatar list, so the avatar added to the clone shows
            // up in the original, making three.
            PvpOpponent clone = opponent.Clone();
            clone.Rank = 9;
            clone.AvatarList.Add(new AvatarSetting { ID = 3 });
            Assert.Equal(4, opponent.Rank);
            Assert.Equal(3, opponent.AvatarList.Count);

            // An index past the three avatars throws ArgumentOutOfRangeException, and with
            // AvatarSetting null the team list is empty.
            opponent.EnemyLeaderIdx = 5;
            Assert.Throws<ArgumentOutOfRangeException>(() => opponent.LeaderAvatarId);
            opponent.AvatarSetting = null;
            Assert.Empty(opponent.TeamIdList);
        }
    }
}
