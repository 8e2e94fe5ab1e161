/*
 * Tests build their own rosters and characters with AddRoster and AddChar, then check the list and
 * count methods of DnnGuildRosterController and the web service class against expected names in
 * expected order. The tests that list by class, level, rank, profession or reputation call
 * ForceLocalCacheRefresh after adding. Each test's module id keeps its rosters apart, and a roster
 * linked to no module holds characters that must never show in the module's lists.
 * WGRConstantsTests checks, row by row, which stat groups show for a class and its top talent
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.UI.DNN;
using Xunit;
using D = MelviVan.WoWGuildRoster.Business.DnnGuildRosterController;

namespace MelviVan.WoWGuildRoster.Tests
{
    // DnnGuildRosterController and IXNELIO_WGR_Services against the private MariaDB; each test links its own
    // rosters to its own module id and characters to its own user id (901-905, which the host's seed does not use), in portal 0
    public class DnnGuildRosterControllerTests
    {
        /// <summary>
        /// Eight hex digits of a new Guid, so names from earlier runs never match.
        /// </summary>
        static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// A moduleID of 0 or less leaves the roster unlinked; the tests use such a roster as the
        /// outside roster.
        /// </summary>
        static int AddRoster(int moduleID)
        {
            int id = D.AddRoster(new GuildRoster { Guild_Name = Unique("Guild"), Guild_Server = "Stormrage", Guild_Region = 1,
                GuildRank0 = "Leader", GuildRank1 = "Officer", GuildRank2 = "Member", GuildRank3 = "Recruit" });
            if (moduleID <= 0) return id;
            D.DeleteRosterModuleEntries(moduleID, 0);    // the module shows this roster only, also when the tests run again
            // The last argument is what GetRostersByModule returns as Can_Load_LUA_Bool.
            D.AddRosterModuleEntry(new GuildRosterModule(moduleID, 0, id, "", false));
            return id;
        }

        /// <summary>
        /// A mainID above 0 makes an alt (Primary_Char_Flag 0) and the default -1 a main; current 0
        /// makes a character that the lists leave out.
        /// </summary>
        static GuildEntry AddChar(int rosterID, string name, string charClass, int level, int rank, int mainID = -1, int current = 1, string prof = null, int profLevel = 0)
        {
            GuildEntry e = new GuildEntry { Roster_ID = rosterID, Char_Name = name, Char_Server = "Stormrage", Char_Guild = "Guild",
                Char_Class = charClass, Char_Level = level, Game_Guild_Rank = rank, Primary_Char_Flag = mainID > 0 ? 0 : 1,
                Alt_to_Main_ID = mainID, Current_Flag = current, LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully };
            D.AddCharEntry(e);
            // A profession is stored as a stat row in the "Professions" category, with its skill
            // level as the value.
            if (prof != null) D.AddCharEntryStat(new GuildEntryStat(e.Char_ID, 3, "Professions", prof, profLevel));
            return e;
        }

        /// <summary>
        /// Names in list order, so the comparisons also check sorting.
        /// </summary>
        static string[] Names(IEnumerable<GuildEntry> list) { return list.Select(e => e.Char_Name).ToArray(); }
        static string[] Names(IEnumerable<QuickStatListItem> list) { return list.Select(e => e.Char_Name).ToArray(); }
        static string[] Names(IEnumerable<GuildEntry_WS> list) { return list.Select(e => e.Char_Name).ToArray(); }

        [Fact]
        public void RosterModuleLinks_AddListByModuleAndRosterDelete()
        {
            int first = AddRoster(901), second = AddRoster(-1);
            // Linking the same module and roster again updates the existing link, as the next
            // assertions show.
            D.AddRosterModuleEntry(new GuildRosterModule(901, 0, first, "", true));    // linking again updates the link
            D.AddRosterModuleEntry(new GuildRosterModule(901, 0, second, "", false));
            D.AddRosterModuleEntry(new GuildRosterModule(902, 0, first, "", false));

            Assert.Equal(new[] { first, second }, D.GetRostersByModule(901, 0).Select(m => m.Roster_ID).OrderBy(i => i));
            Assert.True(D.GetRostersByModule(901, 0).Single(m => m.Roster_ID == first).Can_Load_LUA_Bool);
            // Links belong to a portal: portal 1 of module 901 has none.
            Assert.Empty(D.GetRostersByModule(901, 1));
            Assert.Equal(new[] { 901, 902 }, D.GetModulesByRoster(first).Select(m => m.Module_ID).OrderBy(i => i));
            Assert.Equal(new[] { D.GetRoster(first).Guild_Name, D.GetRoster(second).Guild_Name }.OrderBy(n => n),
                D.GetRosters(901, 0).Select(r => r.Guild_Name).OrderBy(n => n));

            // Removes one link, then all of a roster's links across modules, then all of a
            // module's links.
            D.DeleteRosterModuleEntry(901, 0, second);
            Assert.Equal(new[] { first }, D.GetRostersByModule(901, 0).Select(m => m.Roster_ID));
            D.DeleteRosterModuleEntriesByRosterID(first);
            Assert.Empty(D.GetModulesByRoster(first));
            D.AddRosterModuleEntry(new GuildRosterModule(901, 0, second, "", false));
            D.DeleteRosterModuleEntries(901, 0);
            Assert.Empty(D.GetRostersByModule(901, 0));
        }

        [Fact]
        public void CharUserLinks_AddLinksAltsListAdjustMainDelete()
        {
            int rosterID = AddRoster(-1);
            GuildEntry main = AddChar(rosterID, Unique("Main"), "Mage", 80, 1);
            GuildEntry alt1 = AddChar(rosterID, Unique("Alt"), "Priest", 70, 2, main.Char_ID);
            GuildEntry alt2 = AddChar(rosterID, Unique("Alt"), "Rogue", 60, 2, main.Char_ID);
            // The user's linked character ids, sorted so order does not matter.
            Func<int, int[]> charsOf = user => D.GetCharUsersByUser(user, 0).Select(u => u.CharID).OrderBy(i => i).ToArray();
            // Clears leftovers so the counts below hold even after a failed run.
            D.DeleteCharUserEntriesByUser(901, 0);    // users 901 and 902 start without characters, also after a failed run
            D.DeleteCharUserEntriesByUser(902, 0);

            D.AddCharUserEntry(new CharEntryUser(main.Char_ID, 0, 901));
            // Linking a main also links its alts to the user.
            Assert.Equal(new[] { main.Char_ID, alt1.Char_ID, alt2.Char_ID }, charsOf(901));
            Assert.Equal(new[] { 901 }, D.GetCharUsersByCharEntry(alt1.Char_ID).Select(u => u.UserID));

            // A character has one user per portal: linking an alt to another user moves it
            D.AddCharUserEntry(new CharEntryUser(alt2.Char_ID, 0, 902));
            // A character has one user per portal, so alt2 moves to user 902.
            Assert.Equal(new[] { 902 }, D.GetCharUsersByCharEntry(alt2.Char_ID).Select(u => u.UserID));
            Assert.Equal(new[] { main.Char_ID, alt1.Char_ID }, charsOf(901));

            // Only characters linked to user 901 change: alt1 becomes the main (flag 1, main -1),
            // the old main becomes its alt, and alt2, now user 902's, still points at the old
            // main.
            D.AdjustMainCharAcrossUserEntries(901, 0, alt1.Char_ID);
            GuildEntry newMain = D.GetCharEntry(alt1.Char_ID), oldMain = D.GetCharEntry(main.Char_ID);
            Assert.Equal(new[] { 1, -1, 0, alt1.Char_ID }, new[] { newMain.Primary_Char_Flag, newMain.Alt_to_Main_ID, oldMain.Primary_Char_Flag, oldMain.Alt_to_Main_ID });
            Assert.Equal(main.Char_ID, D.GetCharEntry(alt2.Char_ID).Alt_to_Main_ID);

            D.DeleteCharUserEntriesByIDs(901, 0, main.Char_ID);
            Assert.Equal(new[] { alt1.Char_ID }, charsOf(901));
            // With a portal only that portal's link goes; without one, at 735, every link of the
            // character goes.
            D.DeleteCharUserEntriesByCharEntry(alt1.Char_ID, 0);
            Assert.Empty(charsOf(901));
            D.DeleteCharUserEntriesByCharEntry(alt2.Char_ID);
            Assert.Empty(D.GetCharUsersByCharEntry(alt2.Char_ID));
            D.AddCharUserEntry(new CharEntryUser(alt2.Char_ID, 0, 902));
            D.DeleteCharUserEntriesByUser(902, 0);
            Assert.Empty(charsOf(902));
        }

        [Fact]
        public void ModuleLists_ByClassLevelRankRangeAndProfession_WithCounts()
        {
            // Eother sits in the unlinked roster and must not show in module 903's lists.
            int unlinked = AddRoster(-1), rosterID = AddRoster(903);
            GuildEntry main = AddChar(rosterID, "Amain", "Mage", 80, 1, -1, 1, "Alchemy", 450);
            AddChar(rosterID, "Balt", "Mage", 70, 2, main.Char_ID, 1, "Alchemy", 300);
            AddChar(rosterID, "Cgone", "Mage", 75, 2, -1, 0, "Alchemy", 375);
            AddChar(rosterID, "Dmain", "Priest", 75, 3);
            AddChar(unlinked, "Eother", "Mage", 80, 1, -1, 1, "Alchemy", 450);
            D.ForceLocalCacheRefresh();

            // Cgone is left out as not current; mainsOnly true keeps only Amain.
            Assert.Equal(new[] { "Amain", "Balt" }, Names(D.GetCharEntriesByClass(903, 0, "Mage", false)));
            Assert.Equal(new[] { "Amain" }, Names(D.GetCharEntriesByClass(903, 0, "Mage", true)));
            Assert.Equal(new[] { 2, 1 }, new[] { D.GetCharEntriesByClass_Count(903, 0, "Mage", false), D.GetCharEntriesByClass_Count(903, 0, "Mage", true) });
            Assert.Empty(D.GetCharEntriesByClass(903, 1, "Mage", false));
            Assert.Equal(0, D.GetCharEntriesByClass_Count(903, 1, "Mage", false));

            // The arguments are the maximum then the minimum level, and the default order is level
            // descending: Amain 80, Dmain 75, Balt 70.
            Assert.Equal(new[] { "Amain", "Dmain", "Balt" }, Names(D.GetCharEntriesByLevel(903, 0, 90, 70, false)));
            // The extra false argument gives name order.
            Assert.Equal(new[] { "Amain", "Balt", "Dmain" }, Names(D.GetCharEntriesByLevel(903, 0, 90, 70, false, false)));
            // Both bounds are inclusive: 75 and 70 stay, and Amain's 80 is out.
            Assert.Equal(new[] { "Dmain", "Balt" }, Names(D.GetCharEntriesByLevel(903, 0, 75, 70, false)));
            Assert.Equal(new[] { 3, 2 }, new[] { D.GetCharEntriesByLevel_Count(903, 0, 90, 70, false), D.GetCharEntriesByLevel_Count(903, 0, 90, 70, true) });

            // Rank 2 gives only Balt, because Cgone is not current.
            Assert.Equal(new[] { "Balt" }, Names(D.GetCharEntriesByGuildRank(903, 0, 2, false)));
            Assert.Equal(new[] { "Amain", "Balt", "Dmain" }, Names(D.GetCharEntriesByGuildRank(903, 0, 1, 3, false)));
            // Ranks 2 to 3 with mains only give Dmain alone.
            Assert.Equal(new[] { "Dmain" }, Names(D.GetCharEntriesByGuildRank(903, 0, 2, 3, true)));
            Assert.Equal(new[] { 1, 0, 3, 2 }, new[] { D.GetCharEntriesByGuildRank_Count(903, 0, 2, false), D.GetCharEntriesByGuildRank_Count(903, 0, 2, true),
                D.GetCharEntriesByGuildRank_Count(903, 0, 1, 3, false), D.GetCharEntriesByGuildRank_Count(903, 0, 1, 3, true) });

            List<QuickStatListItem> alchemists = D.GetEntryStatsLIs_ByProfession(903, 0, "Alchemy", false);
            Assert.Equal(new[] { "Amain", "Balt" }, Names(alchemists));
            // Sorted by skill, highest first; Cgone's 375 is left out as not current.
            Assert.Equal(new[] { 450, 300 }, alchemists.Select(s => s.Stat_Value_int));
            Assert.Equal(new[] { "Amain" }, Names(D.GetEntryStatsLIs_ByProfession(903, 0, "Alchemy", true)));
            Assert.Equal(new[] { 2, 1 }, new[] { D.GetEntryStatsLIs_ByProfession_Count(903, 0, "Alchemy", false), D.GetEntryStatsLIs_ByProfession_Count(903, 0, "Alchemy", true) });
        }

        [Fact]
        public void Services_ListsAndCounts_ByClassLevelProfessionReputationAndRank()
        {
            int unlinked = AddRoster(-1), rosterID = AddRoster(904);
            // A unique reputation name so no other rows match.
            string rep = Unique("Rep");
            GuildEntry main = AddChar(rosterID, "Amain", "Mage", 80, 1, -1, 1, "Tailoring", 450);
            GuildEntry alt = AddChar(rosterID, "Balt", "Mage", 70, 2, main.Char_ID, 1, "Tailoring", 300);
            GuildEntry other = AddChar(rosterID, "Cmain", "Priest", 75, 3);
            GuildEntry outside = AddChar(unlinked, "Dother", "Mage", 80, 1, -1, 1, "Tailoring", 450);
            D.AddCharEntryStat(new GuildEntryStat(main.Char_ID, 1, "Alliance", rep, 9000));
            D.AddCharEntryStat(new GuildEntryStat(alt.Char_ID, 1, "Alliance", rep, 12000));
            D.AddCharEntryStat(new GuildEntryStat(outside.Char_ID, 1, "Alliance", rep, 21000));
            // Refreshes after the stats too, since the lists below also read them.
            D.ForceLocalCacheRefresh();
            IXNELIO_WGR_Services ws = new IXNELIO_WGR_Services();

            // Arguments: module, portal, class, 1-based start, count, mainsOnly.
            Assert.Equal(new[] { "Amain", "Balt" }, Names(ws.GetCharEntries_DNN_ByClass(904, 0, "Mage", 1, 10, false)));
            // Starting at item 2 skips Amain.
            Assert.Equal(new[] { "Balt" }, Names(ws.GetCharEntries_DNN_ByClass(904, 0, "Mage", 2, 5, false)));
            Assert.Equal(new[] { 2, 1 }, new[] { ws.GetCharEntriesCount_DNN_ByClass(904, 0, "Mage", false), ws.GetCharEntriesCount_DNN_ByClass(904, 0, "Mage", true) });

            // A count of 0 still returns all three here, in level order.
            Assert.Equal(new[] { "Amain", "Cmain", "Balt" }, Names(ws.GetCharEntries_DNN_ByLevelAll(904, 0, 1, 0, false)));
            Assert.Equal(3, ws.GetCharEntriesCount_DNN_ByLevelAll(904, 0, false));
            // In level order Amain 80, Cmain 75, Balt 70, item 2 is Cmain.
            Assert.Equal(new[] { "Cmain" }, Names(ws.GetCharEntries_DNN_ByLevelRange(904, 0, 2, 1, 70, 80, false)));
            // The alpha sort orders by name within levels 70 to 75.
            Assert.Equal(new[] { "Balt", "Cmain" }, Names(ws.GetCharEntries_DNN_ByLevelRange_AlphaSort(904, 0, 1, 10, 70, 75, false)));
            Assert.Equal(2, ws.GetCharEntriesCount_DNN_ByLevelRange(904, 0, 70, 75, false));

            List<GuildEntry_WS> tailors = ws.GetCharEntries_DNN_ByProf(904, 0, "Tailoring", 1, 10, false);
            Assert.Equal(new[] { "Amain:Tailoring:450", "Balt:Tailoring:300" }, tailors.Select(t => t.Char_Name + ":" + t.StatName + ":" + t.StatValue));
            Assert.Equal(1, ws.GetCharEntriesCount_DNN_ByProf(904, 0, "Tailoring", true));
            // Sorted by value, highest first; Dother's 21000 is left out because its roster is
            // unlinked.
            Assert.Equal(new[] { "Balt:12000", "Amain:9000" }, ws.GetCharEntries_DNN_ByRep(904, 0, rep, 1, 10, false).Select(t => t.Char_Name + ":" + t.StatValue));
            Assert.Equal(new[] { 2, 1 }, new[] { ws.GetCharEntriesCount_DNN_ByRep(904, 0, rep, false), ws.GetCharEntriesCount_DNN_ByRep(904, 0, rep, true) });

            // Balt is an alt, so the mains-only count for rank 2 is 0.
            Assert.Equal(new[] { "Balt" }, Names(ws.GetCharEntries_DNN_ByGRank(904, 0, 2, 1, 10, false)));
            Assert.Equal(0, ws.GetCharEntriesCount_DNN_ByGRank(904, 0, 2, true));
            // Arguments: module, portal, start, count, mainsOnly; the mains-only count gives Amain
            // and Cmain.
            Assert.Equal(new[] { "Amain", "Balt", "Cmain" }, Names(ws.GetCharEntries_DNN_ByGRankAll(904, 0, 1, 10, false)));
            Assert.Equal(2, ws.GetCharEntriesCount_DNN_ByGRankAll(904, 0, true));
            Assert.Equal(new[] { "Balt", "Cmain" }, Names(ws.GetCharEntries_DNN_ByGRankRange(904, 0, 1, 10, 2, 3, false)));
            // Starting at item 3 of two results gives an empty list.
            Assert.Empty(ws.GetCharEntries_DNN_ByGRankRange(904, 0, 3, 10, 2, 3, false));
            Assert.Equal(1, ws.GetCharEntriesCount_DNN_ByGRankRange(904, 0, 2, 3, true));
        }

        [Fact]
        public void Services_CompletionListsOfUsersAndModuleMains()
        {
            int rosterID = AddRoster(905);
            string zea = Unique("Zea"), zed = Unique("Zed");
            GuildEntry main = AddChar(rosterID, zed, "Mage", 80, 1);
            AddChar(rosterID, Unique("Zeb"), "Rogue", 70, 2, main.Char_ID);
            AddChar(rosterID, zea, "Druid", 60, 2);
            AddChar(rosterID, Unique("Yul"), "Druid", 60, 2);
            IXNELIO_WGR_Services ws = new IXNELIO_WGR_Services();

            // Arguments: prefix, count, context key; the accounts come back in name order.
            Assert.Equal(new[] { "officer" }, ws.GetCompletionList_DnnAccounts("off", 0, "0"));
            Assert.Equal(new[] { "admin", "member" }, ws.GetCompletionList_DnnAccounts("", 2, "0"));
            // With context key "7" the list is empty.
            Assert.Empty(ws.GetCompletionList_DnnAccounts("", 10, "7"));
            // The context key is the module whose rosters' mains are listed
            Assert.Equal(new[] { zea, zed }, ws.GetCompletionList_DnnMains("Ze", 0, "905"));
            // A count of 1 limits the list to one name.
            Assert.Single(ws.GetCompletionList_DnnMains("Z", 1, "905"));
        }

        [Fact]
        public void Services_AltsByMainAndHelloWorld()
        {
            int rosterID = AddRoster(-1);
            GuildEntry main = AddChar(rosterID, "Amain", "Mage", 80, 1);
            AddChar(rosterID, "Balt", "Priest", 60, 2, main.Char_ID);
            AddChar(rosterID, "Calt", "Rogue", 70, 2, main.Char_ID);
            IXNELIO_WGR_Services ws = new IXNELIO_WGR_Services();

            List<GuildEntry_WS> alts = ws.GetCharEntries_DNN_ByMain(main.Char_ID);
            // The alts come highest level first, each with its main's name.
            Assert.Equal(new[] { "Calt:Amain", "Balt:Amain" }, alts.Select(a => a.Char_Name + ":" + a.Alt_to_Main_Name));
            Assert.Equal("Hello World", ws.HelloWorld());
        }
    }

    // Which stats WGR_CharEntry shows for a class and its top talent tree (trees numbered as in GuildEntry.AssignSpec)
    public class WGRConstantsTests
    {
        /// <summary>
        /// Rows run per class and top tree; an unknown class such as Tinker shows both melee and
        /// spell stats and no school icon.
        /// </summary>
        [Theory]
        [InlineData("Warrior", 3, true, false, SpellTypes.Uninitialized)]
        [InlineData("Druid", 2, true, false, SpellTypes.Uninitialized)]
        [InlineData("Shaman", 3, false, true, SpellTypes.Healing)]
        [InlineData("Shaman", 0, true, true, SpellTypes.Uninitialized)]
        [InlineData("Shaman", 1, false, true, SpellTypes.Nature)]
        [InlineData("Paladin", 1, false, true, SpellTypes.Healing)]
        [InlineData("Paladin", 3, true, false, SpellTypes.Holy)]
        [InlineData("Mage", 1, false, true, SpellTypes.Arcane)]
        [InlineData("Mage", 2, false, true, SpellTypes.Fire)]
        [InlineData("Mage", 3, false, true, SpellTypes.Frost)]
        [InlineData("Priest", 3, false, true, SpellTypes.Shadow)]
        [InlineData("Hunter", 1, true, false, SpellTypes.Uninitialized)]
        [InlineData("Tinker", 1, true, true, SpellTypes.Uninitialized)]
        public void ShowStats_ByClassAndTopTree(string charClass, int topTree, bool melee, bool spell, SpellTypes school)
        {
            // All three results are compared in one array, so a failing row reports all of them.
            Assert.Equal(new object[] { melee, spell, school },
                new object[] { WGRConstants.ShowMeleeStats(charClass, topTree), WGRConstants.ShowSpellStats(charClass, topTree), WGRConstants.ShowSpellPowerIcon(charClass, topTree) });
        }
    }
}
