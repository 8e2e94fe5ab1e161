/*
 * Exercises GuildRosterController end to end against a live database: rosters, character entries,
 * their stats, quick-stat lists, data loads, error logs, drop-down lists, batch status updates,
 * main/alt swapping and the signature image. Rows are never removed between runs, so names carry a
 * random suffix, and assertions that could meet older rows use Contains rather than exact lists.
 * DeleteDataLoads and DeleteErrors empty whole tables. The Empty checks after them rely on xUnit
 * running the tests of one class one at a time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;
using Xunit;
using C = MelviVan.WoWGuildRoster.Business.GuildRosterController;

namespace MelviVan.WoWGuildRoster.Tests
{
    // GuildRosterController against the private MariaDB that scripts/test.sh starts; each test adds its own rows
    public class GuildRosterControllerTests
    {
        /// <summary>
        /// Appends the first 8 of the 32 hex digits of a new GUID, so Guild becomes Guild plus 8
        /// hex characters.
        /// </summary>
        static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Only ranks 0 to 2 are named; reading the roster back gives an empty string for rank 3.
        /// </summary>
        static int AddRoster(string guild)
        {
            return C.AddRoster(new GuildRoster { Guild_Name = guild, Guild_Server = "Stormrage", Guild_Region = 1,
                GuildRank0 = "Leader", GuildRank1 = "Officer", GuildRank2 = "Member" });
        }

        /// <summary>
        /// A main passes primary 1 and mainID -1, while an alt passes primary 0 and its main's ID.
        /// AddCharEntry writes the new ID into the entry, which is why the same object is returned.
        /// </summary>
        static GuildEntry AddChar(int rosterID, string name, string charClass, int level, int rank, int primary, int mainID, int current = 1)
        {
            GuildEntry e = new GuildEntry { Roster_ID = rosterID, Char_Name = name, Char_Server = "Stormrage", Char_Guild = "Guild",
                Char_Class = charClass, Char_Level = level, Game_Guild_Rank = rank, Primary_Char_Flag = primary,
                Alt_to_Main_ID = mainID, Current_Flag = current, LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully };
            C.AddCharEntry(e);
            return e;
        }

        /// <summary>
        /// Projects a list to its names so order and membership can be compared as one array; the
        /// second overload does the same for quick-stat items.
        /// </summary>
        static string[] Names(System.Collections.Generic.IEnumerable<GuildEntry> list) { return list.Select(e => e.Char_Name).ToArray(); }
        static string[] Names(System.Collections.Generic.IEnumerable<QuickStatListItem> list) { return list.Select(e => e.Char_Name).ToArray(); }

        [Fact]
        public void Rosters_AddGetUpdateDelete()
        {
            string guild = Unique("Guild");
            int id = AddRoster(guild);
            Assert.True(id > 0);
            Assert.Contains(C.GetRosters(), r => r.Roster_ID == id && r.Guild_Name == guild);
            GuildRoster roster = C.GetRoster(id);
            // Rank 3 was never set, yet it reads back as an empty string rather than null.
            Assert.Equal(new[] { "Stormrage", "Leader", "Member", "" }, new[] { roster.Guild_Server, roster.GuildRank0, roster.GuildRank2, roster.GuildRank3 });

            roster.Guild_Name = guild + "x";
            roster.GuildRank3 = "Recruit";
            C.UpdateRoster(roster);
            Assert.Equal(guild + "x", C.GetRoster_DB(id).Guild_Name);
            Assert.Equal("Recruit", C.GetRoster(id).GuildRank3);
            roster.Guild_Name = guild + "y";
            // Updating through DbProvider directly must show the same change through GetRoster_DB.
            C.DbProvider.UpdateRoster(roster);
            Assert.Equal(guild + "y", C.GetRoster_DB(id).Guild_Name);

            C.DeleteRoster(id);
            Assert.DoesNotContain(C.GetRosters(), r => r.Roster_ID == id);
        }

        [Fact]
        public void CharEntries_AddGetByIdAndNameUpdateDelete()
        {
            int rosterID = AddRoster(Unique("Guild"));
            string name = Unique("Char");
            GuildEntry added = AddChar(rosterID, name, "Mage", 80, 1, 1, -1);
            // AddCharEntry fills Char_ID on the passed entry.
            Assert.True(added.Char_ID > 0);

            Assert.Equal(name, C.GetCharEntry(added.Char_ID).Char_Name);
            Assert.Equal("Mage", C.GetCharEntry_DB(added.Char_ID).Char_Class);
            Assert.Equal(added.Char_ID, C.GetCharEntry(name, "Stormrage").Char_ID);
            Assert.Equal(added.Char_ID, C.GetCharEntry_DB(name, "Stormrage").Char_ID);
            Assert.Contains(name, Names(C.GetCharEntries_DB()));

            GuildEntry entry = C.GetCharEntry(added.Char_ID);
            entry.Char_Level = 85;
            entry.Game_Guild_Notes = "raider";
            C.UpdateCharEntry(entry);
            Assert.Equal(new[] { "85", "raider" }, new[] { C.GetCharEntry(added.Char_ID).Char_Level.ToString(), C.GetCharEntry(added.Char_ID).Game_Guild_Notes });

            C.DeleteCharEntry(added.Char_ID);
            // A deleted or unknown character comes back as an entry with Char_ID -1, not null, by
            // ID and by name alike.
            Assert.Equal(-1, C.GetCharEntry_DB(added.Char_ID).Char_ID);
            Assert.Equal(-1, C.GetCharEntry(name, "Stormrage").Char_ID);
        }

        /// <summary>
        /// The A, B and C prefixes make the expected order the same whether the lists sort by name
        /// or by insertion. Cgone has Current_Flag 0, and Balt is an alt of Amain.
        /// </summary>
        [Fact]
        public void CharEntryLists_ByRosterClassLevelProfessionRankAndAlts()
        {
            int rosterID = AddRoster(Unique("Guild"));
            GuildEntry main = AddChar(rosterID, "Amain", "Mage", 80, 1, 1, -1);
            GuildEntry alt = AddChar(rosterID, "Balt", "Priest", 70, 2, 0, main.Char_ID);
            GuildEntry gone = AddChar(rosterID, "Cgone", "Mage", 60, 2, 1, -1, 0);
            C.AddCharEntryStat(new GuildEntryStat(main.Char_ID, 3, "Professions", "Alchemy", 450));
            C.AddCharEntryStat(new GuildEntryStat(alt.Char_ID, 3, "Professions", "Alchemy", 300));
            C.AddCharEntryStat(new GuildEntryStat(gone.Char_ID, 3, "Professions", "Alchemy", 100));
            // Refreshed before the reads so they start from the rows and stats just written.
            C.ForceLocalCacheRefresh();

            // The roster-only overloads return current entries only, so Cgone is missing.
            Assert.Equal(new[] { "Amain", "Balt" }, Names(C.GetCharEntries(rosterID)));
            Assert.Equal(new[] { "Amain", "Balt" }, Names(C.GetCharEntries_DB(rosterID)));
            // The first flag restricts to mains, and a second flag of false also admits
            // non-current entries.
            Assert.Equal(new[] { "Amain" }, Names(C.GetCharEntries(rosterID, true)));
            Assert.Equal(new[] { "Amain", "Balt", "Cgone" }, Names(C.GetCharEntries(rosterID, false, false)));

            Assert.Equal(new[] { "Amain" }, Names(C.GetCharEntriesByClass(rosterID, "Mage")));
            // The class query's level range 1 to 90 takes in Cgone at level 60 once non-current
            // entries are allowed.
            Assert.Equal(new[] { "Amain", "Cgone" }, Names(C.GetCharEntriesByClass(rosterID, "Mage", 1, 90, false, false)));
            Assert.Equal(new[] { "Amain", "Balt" }, Names(C.GetCharEntriesByLevel(rosterID, 65, 90)));
            Assert.Equal(new[] { "Amain" }, Names(C.GetCharEntriesByLevel(rosterID, 65, 90, true)));

            Assert.Equal(new[] { "Amain", "Balt" }, Names(C.GetCharEntriesByProf(rosterID, "Alchemy")));
            // The first item is Amain's row, and it carries Amain's own Alchemy value, 450.
            Assert.Equal(450, C.GetCharEntriesByProf(rosterID, "Alchemy")[0].Stat_Value_int);
            Assert.Equal(new[] { "Amain" }, Names(C.GetCharEntriesByProf(rosterID, "Alchemy", true)));
            Assert.Equal(new[] { "Amain", "Balt", "Cgone" }, Names(C.GetCharEntriesByProf(rosterID, "Alchemy", false, false)));

            Assert.Equal(new[] { "Balt" }, Names(C.GetCharEntriesByGuildRank(rosterID, 2)));
            Assert.Equal(new[] { "Balt", "Cgone" }, Names(C.GetCharEntriesByGuildRank(rosterID, 2, false, false)));
            Assert.Equal(new[] { "Amain" }, Names(C.GetCharEntriesByGuildRank(rosterID, 1, true)));

            Assert.Equal(new[] { "Balt" }, Names(C.GetCharEntries_Alts(main.Char_ID)));
            // The rank name comes from the roster: rank 1 is Officer.
            Assert.Equal("Officer", C.GetCharEntry(main.Char_ID).Game_Guild_RankName);
            // Asking from one below main's ID yields main.
            Assert.Equal(main.Char_ID, C.GetCharEntry_NextValid(main.Char_ID - 1).Char_ID);
        }

        [Fact]
        public void CharEntryStats_AddUpdateGetByCharTypeAndGroup()
        {
            int charID = AddChar(AddRoster(Unique("Guild")), Unique("Char"), "Rogue", 80, 3, 1, -1).Char_ID;
            GuildEntryStat rep = new GuildEntryStat(charID, 1, "Alliance", "Stormwind", 3000, "Honored");
            int repID = C.AddCharEntryStat(rep);
            int hordeID = C.AddCharEntryStat(new GuildEntryStat(charID, 1, "Horde", "Orgrimmar", 100, "Hated"));
            int speedID = C.AddCharEntryStat(new GuildEntryStat(charID, 11, "MainHand", "Speed", 1.8));
            // New stat IDs rise in the order the stats were added.
            Assert.True(repID > 0 && hordeID > repID && speedID > hordeID);

            rep.Stat_Value_int = 21000;
            rep.Stat_Value_str = "Exalted";
            C.UpdateCharEntryStat(rep);
            // Adding a stat that already has an ID returns that ID instead of making a second row.
            Assert.Equal(repID, C.AddCharEntryStat(rep));
            GuildEntryStat saved = C.GetCharEntryStat(repID);
            Assert.Equal(new object[] { 21000, "Exalted", "Stormwind" }, new object[] { saved.Stat_Value_int, saved.Stat_Value_str, saved.Stat_Entry });
            Assert.Equal(1.8, C.GetCharEntryStat(speedID).Stat_Value_dec);
            Assert.Equal(repID, C.GetCharEntryStat(charID, 1, "Alliance", "Stormwind").CharStat_ID);

            Assert.Equal(3, C.GetCharEntryStats_ByCharEntry(charID).Count);
            // The Reputation enum and type 1 must select the same rows, so both forms are checked.
            Assert.Equal(new[] { repID, hordeID }, C.GetCharEntryStats_ByCharAndType(charID, WarcraftStatTypes.Reputation).Select(s => s.CharStat_ID).OrderBy(i => i));
            Assert.Equal(new[] { speedID }, C.GetCharEntryStats_ByCharAndType(charID, 11).Select(s => s.CharStat_ID));
            Assert.Equal(new[] { repID }, C.GetCharEntryStats_ByCharAndTypeAndGroup(charID, WarcraftStatTypes.Reputation, "Alliance").Select(s => s.CharStat_ID));
            Assert.Equal(new[] { hordeID }, C.GetCharEntryStats_ByCharAndTypeAndGroup(charID, 1, "Horde").Select(s => s.CharStat_ID));
            Assert.Contains(C.GetCharEntryStats(), s => s.CharStat_ID == speedID);

            // After the delete, only the reputation and speed rows remain for the character.
            C.DeleteCharEntryStat(hordeID);
            Assert.Equal(2, C.GetCharEntryStats_ByCharEntry(charID).Count);
        }

        /// <summary>
        /// All three characters share guild rank 7 and a faction name unique to this run. The
        /// non-current one holds the lowest value, 500.
        /// </summary>
        [Fact]
        public void QuickStatLists_ByGuildRankByStatEntryAndTypeAndByGroup()
        {
            int rosterID = AddRoster(Unique("Guild"));
            string mainName = Unique("Main"), altName = Unique("Alt"), faction = Unique("Faction");
            GuildEntry main = AddChar(rosterID, mainName, "Druid", 80, 7, 1, -1);
            GuildEntry alt = AddChar(rosterID, altName, "Hunter", 75, 7, 0, main.Char_ID);
            GuildEntry gone = AddChar(rosterID, Unique("Gone"), "Hunter", 75, 7, 1, -1, 0);
            C.AddCharEntryStat(new GuildEntryStat(main.Char_ID, 1, "Alliance", faction, 9000));
            C.AddCharEntryStat(new GuildEntryStat(alt.Char_ID, 1, "Alliance", faction, 12000));
            C.AddCharEntryStat(new GuildEntryStat(gone.Char_ID, 1, "Alliance", faction, 500));

            // Other runs leave rank 7 characters behind, so only membership is tested. The
            // non-current character is never listed.
            string[] rank = Names(C.GetEntryStatsLIs_ByGuildRank(7, false));
            Assert.Contains(mainName, rank);
            Assert.Contains(altName, rank);
            Assert.DoesNotContain(gone.Char_Name, rank);
            // With the flag set, only mains are listed, so the alt drops out.
            Assert.Contains(mainName, Names(C.GetEntryStatsLIs_ByGuildRank(7, true)));
            Assert.DoesNotContain(altName, Names(C.GetEntryStatsLIs_ByGuildRank(7, true)));

            var byType = C.GetEntryStatsLIs_ByStatEntryAndType(faction, WarcraftStatTypes.Reputation, false);
            // Items are expected by value descending, the alt's 12000 before the main's 9000.
            Assert.Equal(new[] { altName, mainName }, Names(byType));
            // Each item also carries the roster, the main's ID for an alt, and the stat group.
            Assert.Equal(new object[] { 12000, rosterID, main.Char_ID, "Alliance" }, new object[] { byType[0].Stat_Value_int, byType[0].Roster_ID, byType[0].Alt_to_Main_ID, byType[0].Stat_Group });
            Assert.Equal(new[] { mainName }, Names(C.GetEntryStatsLIs_ByStatEntryAndType(faction, 1, true)));
            Assert.Equal(new[] { altName, mainName }, Names(C.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(faction, "Alliance", WarcraftStatTypes.Reputation, false)));
            Assert.Equal(new[] { mainName }, Names(C.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(faction, "Alliance", 1, true)));
            // A group with no matching stats yields an empty list.
            Assert.Empty(C.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(faction, "Horde", 1, false));
        }

        /// <summary>
        /// A CharEntryLoad in progress is reported as the current character load until its status
        /// changes.
        /// </summary>
        [Fact]
        public void DataLoads_AddUpdateCurrentCharLoadDelete()
        {
            DataLoad load = new DataLoad(-1, "Scheduler", Unique("Source"), new DateTime(2024, 5, 1, 10, 0, 0));
            load.LoadType_Enum = WGR_LoadTypes.CharEntryLoad;
            load.LoadStatus_Enum = WGR_LoadStatus.LoadInProgress;
            load.Load_ID = C.AddDataLoad(load);
            Assert.True(load.Load_ID > 0);
            Assert.Equal(load.Load_ID, C.GetDataLoad_CurrentCharLoad().Load_ID);

            load.LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully;
            load.LoadTime_Ended = new DateTime(2024, 5, 1, 11, 0, 0);
            load.LoadCount_Adds = 4;
            load.LastCharIdLoaded = 42;
            C.UpdateDataLoad(load);
            DataLoad saved = C.GetDataLoad(load.Load_ID);
            // Status, counts, last character ID, source and end time must all survive the update.
            Assert.Equal(new object[] { WGR_LoadStatus.LoadedSuccessfully, 4, 42, load.Load_Source, load.LoadTime_Ended },
                new object[] { saved.LoadStatus_Enum, saved.LoadCount_Adds, saved.LastCharIdLoaded, saved.Load_Source, saved.LoadTime_Ended });
            // Once marked LoadedSuccessfully, the load is no longer current.
            Assert.NotEqual(load.Load_ID, C.GetDataLoad_CurrentCharLoad().Load_ID);

            int otherID = C.AddDataLoad(new DataLoad(-1, "Officer", "LUA", DateTime.UtcNow));
            // Deleting one load keeps the other, and DeleteDataLoads then empties the table.
            C.DeleteDataLoad(load.Load_ID);
            Assert.Equal(new[] { otherID }, C.GetDataLoads().Where(l => l.Load_ID == otherID || l.Load_ID == load.Load_ID).Select(l => l.Load_ID));
            C.DeleteDataLoads();
            Assert.Empty(C.GetDataLoads());
        }

        /// <summary>
        /// Writes one general error and one roster error, both carrying the same unique message, to
        /// check listing and deletion by roster.
        /// </summary>
        [Fact]
        public void Errors_WrittenListedDeleted()
        {
            string message = Unique("Broken");
            int rosterID = AddRoster(Unique("Guild"));
            new WGRGeneralError(new ApplicationException(message), "while testing").WriteExceptionToDB();
            new GuildRosterError(new InvalidOperationException(message), -1, rosterID, "roster").WriteExceptionToDB();

            // The general error is stored with RosterID -1.
            GuildError logged = C.GetErrors().Single(e => e.Error_Message.Contains(message) && e.RosterID == -1);
            // Error_Type is the exception's full type name, and Error_AppInfo is the text passed
            // to the constructor.
            Assert.Equal(new[] { "System.ApplicationException", "while testing" }, new[] { logged.Error_Type, logged.Error_AppInfo });
            // The timestamp is compared with UtcNow, so it must be stored in UTC.
            Assert.True((DateTime.UtcNow - logged.Error_DateTime).TotalMinutes < 5);
            Assert.Equal(logged.Error_Message, C.GetError(logged.ErrorID).Error_Message);

            // Deleting by roster removes only the roster error and leaves the general one.
            C.DeleteErrors(rosterID);
            Assert.Equal(new[] { logged.ErrorID }, C.GetErrors().Where(e => e.Error_Message.Contains(message)).Select(e => e.ErrorID));
            C.DeleteError(logged.ErrorID);
            Assert.DoesNotContain(C.GetErrors(), e => e.ErrorID == logged.ErrorID);
            new WGRGeneralError(new ApplicationException(message)).WriteExceptionToDB();
            // A fresh error is written first, so the emptying has something to remove.
            C.DeleteErrors();
            Assert.Empty(C.GetErrors());
        }

        /// <summary>
        /// Type 3 stats feed the profession list and type 1 stats feed the reputation list; each
        /// must keep out the other's names.
        /// </summary>
        [Fact]
        public void DropDowns_ListClassesProfessionsReputationsAndRepGroups()
        {
            string charClass = Unique("Class"), prof = Unique("Prof"), rep = Unique("Rep"), group = Unique("Group");
            int charID = AddChar(AddRoster(Unique("Guild")), Unique("Char"), charClass, 80, 3, 1, -1).Char_ID;
            C.AddCharEntryStat(new GuildEntryStat(charID, 3, "Professions", prof, 375));
            C.AddCharEntryStat(new GuildEntryStat(charID, 1, group, rep, 3000));

            Assert.Contains(charClass, C.GetDropDown_Classes());
            Assert.Contains(prof, C.GetDropDown_Professions());
            Assert.DoesNotContain(rep, C.GetDropDown_Professions());
            Assert.Contains(rep, C.GetDropDown_Reputations());
            // Reputation groups are listed per character, and this character has just one.
            Assert.Equal(new[] { group }, C.GetDropDown_ReputationGroups(charID));
        }

        [Fact]
        public void ProcessEntries_MarkForReloadAndUnprocessed()
        {
            int rosterID = AddRoster(Unique("Guild")), otherID = AddRoster(Unique("Guild"));
            GuildEntry early = AddChar(rosterID, Unique("Early"), "Mage", 80, 1, 1, -1);
            GuildEntry late = AddChar(rosterID, Unique("Late"), "Mage", 80, 1, 1, -1);
            GuildEntry other = AddChar(otherID, Unique("Other"), "Mage", 80, 1, 1, -1);
            early.Last_Load_Date = new DateTime(2020, 1, 1); early.Last_Load_ID = 5;
            late.Last_Load_Date = new DateTime(2024, 1, 1); late.Last_Load_ID = 9;
            C.UpdateCharEntry(early);
            C.UpdateCharEntry(late);

            // Both entries of the roster become ReloadRequired, while the other roster's entry
            // keeps its status.
            C.ProcessGuildEntries_MarkForReload(rosterID);
            // WGR_LoadStatus: 2 = ReloadRequired, 1 = LoadedSuccessfully
            Assert.Equal(new[] { 2, 2, 1 }, new[] { early, late, other }.Select(e => C.GetCharEntry(e.Char_ID).LoadStatus));

            // Entries loaded before the cutoff date lose Current_Flag: early from 2020 does, late
            // from 2024 does not.
            C.ProcessEntries_MarkPriorUnprocessed(rosterID, new DateTime(2022, 1, 1));
            Assert.Equal(new[] { 0, 1 }, new[] { early, late }.Select(e => C.GetCharEntry(e.Char_ID).Current_Flag));
            // The load ID overload clears late, whose load ID 9 is below 10, and still leaves the
            // other roster alone.
            C.ProcessEntries_MarkPriorUnprocessed(rosterID, 10);
            Assert.Equal(0, C.GetCharEntry(late.Char_ID).Current_Flag);
            Assert.Equal(1, C.GetCharEntry(other.Char_ID).Current_Flag);
            // Clears Current_Flag for every entry of the named roster.
            C.ProcessEntries_MarkRosterUnprocessed(otherID);
            Assert.Equal(0, C.GetCharEntry(other.Char_ID).Current_Flag);
        }

        [Fact]
        public void MakePrimaryCharacter_TurnsTheOldMainAndItsAltsIntoAltsOfTheNewMain()
        {
            int rosterID = AddRoster(Unique("Guild"));
            GuildEntry main = AddChar(rosterID, Unique("Main"), "Mage", 80, 1, 1, -1);
            GuildEntry alt = AddChar(rosterID, Unique("Alt"), "Mage", 70, 1, 0, main.Char_ID);
            GuildEntry other = AddChar(rosterID, Unique("Other"), "Mage", 60, 1, 0, main.Char_ID);

            // The promotion is saved by the entry itself; the asserts read back through the _DB
            // getters.
            C.GetCharEntry(alt.Char_ID).MakePrimaryCharacter();
            GuildEntry oldMain = C.GetCharEntry_DB(main.Char_ID);
            // The old main loses its primary flag and becomes an alt of the new main.
            Assert.Equal(new[] { 0, alt.Char_ID }, new[] { oldMain.Primary_Char_Flag, oldMain.Alt_to_Main_ID });
            // Alts of the old main move to the new main too.
            Assert.Equal(alt.Char_ID, C.GetCharEntry_DB(other.Char_ID).Alt_to_Main_ID);
        }

        [Fact]
        public void SigGraphic_OfCharacterWithAlts_SavesAsPngWithDrawnText()
        {
            int rosterID = AddRoster(Unique("Guild"));
            GuildEntry main = AddChar(rosterID, "Thrall", "Shaman", 80, 0, 1, -1);
            AddChar(rosterID, "Alt1", "Warrior", 70, 2, 0, main.Char_ID);
            AddChar(rosterID, "Alt2", "Priest", 60, 2, 0, main.Char_ID);

            MemoryStream png = new MemoryStream();
            // Saved to a stream as PNG and decoded again, so the check runs on the encoded image.
            C.GetCharEntry(main.Char_ID).SigGraphic.Save(png, IXNELIO_WoWGuildRoster.GetEncoderInfo("image/png"), null);
            // Rewound so the Bitmap reads the stream from its start.
            png.Position = 0;
            Bitmap image = new Bitmap(png);
            Assert.Equal(new[] { 500, 150 }, new[] { image.Width, image.Height });

            // Counts pixels that are neither Blue nor WhiteSmoke, which the test takes as drawn
            // text. Rows above y 80 hold the name lines and rows below hold the alt lines.
            int nameText = 0, altText = 0;
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                {
                    int argb = image.GetPixel(x, y).ToArgb();
                    if (argb == Color.Blue.ToArgb() || argb == Color.WhiteSmoke.ToArgb()) continue;
                    if (y < 80) nameText++; else altText++;
                }
            // The thresholds, 500 and 200 pixels, only prove that some text was drawn in each
            // area.
            Assert.True(nameText > 500, "name lines: " + nameText + " text pixels");
            Assert.True(altText > 200, "alt lines: " + altText + " text pixels");
        }
    }
}
