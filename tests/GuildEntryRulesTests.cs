/*
 * Checks the values GuildEntry derives from its own fields: spec name and number from three talent
 * trees, whether an entry needs a reload, the spec summary text, the activity band from the last
 * login, and the popup HTML. Each test builds an entry in memory, sets a few fields and reads one
 * derived property, so the expected strings double as a record of the exact formats.
 */
using System;
using MelviVan.WoWGuildRoster.Business;
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    // Entries stay without roster or main (Roster_ID and Alt_to_Main_ID -1), and only entries without an ID are
    // main characters (their alts are none), so no getter reaches GuildRosterController and the database.
    public class GuildEntryRulesTests
    {
        /// <summary>
        /// The largest tree gives Char_Spec_Num as its 1-based index. A lead of 41 points or more
        /// gives the tree's name, as 41/20/0 gives Arms and 1; a smaller lead adds Hybrid, as
        /// 40/20/0 gives Arms Hybrid. Three equal trees give Full Hybrid with 0, and no points give
        /// Unspecced with -1.
        /// </summary>
        [Theory]
        [InlineData("Warrior", 0, 0, 0, "Unspecced", -1)]
        [InlineData("Warrior", 20, 20, 20, "Full Hybrid", 0)]
        [InlineData("Warrior", 41, 20, 0, "Arms", 1)]
        [InlineData("Warrior", 40, 20, 0, "Arms Hybrid", 1)]
        [InlineData("Druid", 0, 41, 20, "Feral Combat", 2)]
        [InlineData("Druid", 10, 31, 20, "Feral Combat Hybrid", 2)]
        [InlineData("Priest", 14, 0, 47, "Shadow Magic", 3)]
        [InlineData("Priest", 0, 30, 31, "Shadow Magic Hybrid", 3)]
        public void AssignSpec_PicksDominantTreeOrHybrid(string charClass, int s1, int s2, int s3, string spec, int specNum)
        {
            var entry = new GuildEntry { Char_Class = charClass };
            entry.AssignSpec(s1, s2, s3);
            Assert.Equal(spec, entry.Char_Spec);
            Assert.Equal(specNum, entry.Char_Spec_Num);
            // The raw points are kept as one slash-joined string, so 41, 20 and 0 give 41/20/0.
            Assert.Equal(s1 + "/" + s2 + "/" + s3, entry.CharInfo_SpecNumbers);
        }

        /// <summary>
        /// Every case but the last needs an update: an ID of -1, an empty name, a status other than
        /// LoadedSuccessfully, or 60 talent points at level 70. A complete entry with 61 points at
        /// level 70 does not.
        /// </summary>
        [Theory]
        [InlineData(-1, "Thrall", WGR_LoadStatus.LoadedSuccessfully, 61, true)]
        [InlineData(1, "", WGR_LoadStatus.LoadedSuccessfully, 61, true)]
        [InlineData(1, "Thrall", WGR_LoadStatus.NewOrEmpty, 61, true)]
        [InlineData(1, "Thrall", WGR_LoadStatus.ReloadRequired, 61, true)]
        [InlineData(1, "Thrall", WGR_LoadStatus.Uninitialized, 61, true)]
        [InlineData(1, "Thrall", WGR_LoadStatus.LoadedSuccessfully, 60, true)]
        [InlineData(1, "Thrall", WGR_LoadStatus.LoadedSuccessfully, 61, false)]
        public void NeedsToBeUpdated_UntilLoadedWithSpecsForLevel(int charId, string name, WGR_LoadStatus status, int talents, bool expected)
        {
            var entry = new GuildEntry { Char_ID = charId, Char_Name = name, LoadStatus_Enum = status, Char_Level = 70 };
            // Only the first tree holds points, so the entry's talent total equals the talents
            // argument.
            entry.Char_Spec1_Level = talents;
            entry.Char_Spec2_Level = 0;
            entry.Char_Spec3_Level = 0;
            Assert.Equal(expected, entry.NeedsToBeUpdated);
        }

        /// <summary>
        /// Trees with zero points are left out of the list, so 0/41/20 gives Main (41 B / 20 C).
        /// With no points at all the spec name is dropped too.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, "No Specializations Yet")]
        [InlineData(0, 41, 20, "Main (41 B / 20 C)")]
        [InlineData(41, 0, 20, "Main (41 A / 20 C)")]
        [InlineData(10, 20, 31, "Main (10 A / 20 B / 31 C)")]
        public void CharInfo_SpecOverview_ListsOnlySetTrees(int s1, int s2, int s3, string expected)
        {
            var entry = new GuildEntry { Char_Spec = "Main", Char_Spec1 = "A", Char_Spec2 = "B", Char_Spec3 = "C" };
            entry.Char_Spec1_Level = s1;
            entry.Char_Spec2_Level = s2;
            entry.Char_Spec3_Level = s3;
            Assert.Equal(expected, entry.CharInfo_SpecOverview);
        }

        /// <summary>
        /// Each case sits on a band's edge. Day 360 still reads Not in at least 6 months, while day
        /// 361 is the first counted as inactive.
        /// </summary>
        [Theory]
        [InlineData(0, "Played Today")]
        [InlineData(7, "Played this week")]
        [InlineData(14, "Played in last couple weeks")]
        [InlineData(31, "Played this month")]
        [InlineData(60, "Not seen in a month")]
        [InlineData(90, "Not seen in a couple months")]
        [InlineData(180, "Not seen in a few months")]
        [InlineData(360, "Not in at least 6 months")]
        [InlineData(361, "Inactive; Not seen in the last year!")]
        public void Game_Activity_BandsByDaysSinceLogin(int daysAgo, string expected)
        {
            // DateTime.Today is midnight, so the login lies a whole number of days back.
            var entry = new GuildEntry { Game_Last_Login = DateTime.Today.AddDays(-daysAgo) };
            Assert.Equal(expected, entry.Game_Activity);
        }

        [Fact]
        public void EntryWithoutItsRow_AssignsSpecShowsAsMainAndDrawsItsSignature()
        {
            // An entry built from an ID alone still assigns a spec, here Unspecced from zero
            // points.
            var byId = new GuildEntry(5);
            byId.AssignSpec(0, 0, 0);
            Assert.Equal("Unspecced", byId.Char_Spec);

            // A primary flag of 1 marks the popup as a main character, and its signature image is
            // 500 pixels wide.
            var main = new GuildEntry { Char_Name = "Thrall", Primary_Char_Flag = 1 };
            Assert.Contains("[Main character]", main.PopupHtml);
            Assert.Equal(500, main.SigGraphic.Width);
        }

        [Fact]
        public void PopupHtml_EncodesEveryTextField()
        {
            var entry = new GuildEntry
            {
                Char_Name = "O'Neil<b>", Char_Class = "<Mage>", Char_Guild = "Tom & Jerry", Char_Level = 70,
                Char_Spec = "<i>Frost", Char_Spec_Num = 3, Char_Prof1 = "<u>Alchemy", Char_Prof1_Level = 375,
                Char_Prof2 = "Mining & Co", Char_Prof2_Level = 100
            };
            entry.Char_Spec1_Level = 0;
            entry.Char_Spec2_Level = 10;
            entry.Char_Spec3_Level = 51;
            string html = entry.PopupHtml;
            // The popup is written with backslash-escaped single quotes, and every text field is
            // HTML-encoded. The class in the span's class attribute is lowercased with Ch
            // appended, and the apostrophe in the name becomes &#39;.
            Assert.Contains("class=\\'&lt;mage&gt;Ch\\'>O&#39;Neil&lt;b&gt;</span>", html);
            Assert.Contains(" of Tom &amp; Jerry<br>", html);
            Assert.Contains("Level 70 &lt;Mage&gt;<br>", html);
            // The icon file name joins the lowercased, encoded class with the spec number, here 3.
            Assert.Contains("IconSmall_&lt;mage&gt;-3.png", html);
            // The encoded spec name is followed by the raw points, 0/10/51.
            Assert.Contains(" (&lt;i&gt;Frost - 0/10/51)", html);
            Assert.Contains("375 &lt;u&gt;Alchemy</span>", html);
            Assert.Contains("100 Mining &amp; Co</span>", html);
        }
    }
}
