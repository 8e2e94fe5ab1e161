/*
 * Drives the ViewChar page through HostClient as the anonymous, member, officer and admin
 * accounts, and checks the page's HTML and text after gets and postbacks. The business controllers
 * are used directly to add characters and to read back what the page stored. A character added
 * through a controller reaches the page only after SiteReadsNewCharacters clears the site's cache,
 * so each such test calls it between adding the character and opening its page. Tests that edit
 * seed characters put them back in finally blocks, and added characters are removed with the
 * officer's Delete postback.
 */
using DotNetNuke.Entities.Modules;
using MelviVan.WoWGuildRoster.Business;
using Xunit;
using C = MelviVan.WoWGuildRoster.Business.GuildRosterController;
using D = MelviVan.WoWGuildRoster.Business.DnnGuildRosterController;

namespace MelviVan.WoWGuildRoster.Tests
{
    // The character view (ctl=ViewChar) through the host, by role; tests that change data use their own characters
    // or restore the seed through the page
    public class CharEntryTests
    {
        /// <summary>
        /// The moduleId picks the module instance and so the control prefix: Page(3) gives
        /// "Default.aspx?tabid=1&amp;ctl=ViewChar&amp;mid=1&amp;CharID=3", whose controls render as
        /// ctr1_....
        /// </summary>
        static string Page(int charId, int moduleId = 1)
        {
            return "Default.aspx?tabid=1&ctl=ViewChar&mid=" + moduleId + "&CharID=" + charId;
        }

        /// <summary>
        /// The page is loaded at once, so a PostBack on the returned client posts that character's
        /// form.
        /// </summary>
        static HostClient Open(int userId, int charId)
        {
            HostClient client = new HostClient(userId);
            client.Get(Page(charId));
            return client;
        }

        /// <summary>
        /// With the default mainId of -1 the character is a main (Primary_Char_Flag 1); otherwise
        /// it is an alt (flag 0) of mainId. Returns the new Char_ID.
        /// </summary>
        static int AddCharacter(string name, int mainId = -1)
        {
            return C.AddCharEntry(new GuildEntry { Roster_ID = 1, Char_Name = name, Char_Server = "Lightbringer", Char_Guild = "Stormwind Vanguard",
                Char_Class = "Mage", Char_Level = 70, Primary_Char_Flag = mainId < 0 ? 1 : 0, Alt_to_Main_ID = mainId, Current_Flag = 1,
                LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully });
        }

        // The site keeps the characters in its own static cache: an officer's Force Reload of a seed character writes it
        // through UpdateCharEntry, which clears that cache, so the site reads the characters just added here. The seed's
        // load status is then restored; the test's next action on the site clears the cache again.
        static void SiteReadsNewCharacters()
        {
            Open(HostClient.Officer, 14).PostBack("cmdForceReload");
            GuildEntry seed = C.GetCharEntry_DB(14);
            // The changed status shows that the postback reached UpdateCharEntry, and so cleared
            // the site's cache.
            Assert.Equal(WGR_LoadStatus.ReloadRequired, seed.LoadStatus_Enum);
            seed.LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully;
            // Seed character 14 goes back to LoadedSuccessfully so later tests find it as seeded.
            C.UpdateCharEntry(seed);
        }

        [Fact]
        public void SeededCharacter_ShowsNameClassRankSpecsProfessionsStatsAndArena_CancelReturnsToTheTab()
        {
            HostClient anonymous = Open(HostClient.Anonymous, 1);
            // Html keeps the markup, so the ampersand of the Armory link appears encoded as &amp;.
            Assert.Contains("character-sheet.xml?r=Lightbringer&amp;n=Thorgrim\" target=\"ArmoryInfo\">Thorgrim</a>", anonymous.Html);
            foreach (string shown in new[] { "Thorgrim (Level 80 Warrior)", "Guild Leader of <Stormwind Vanguard> Lightbringer Level 80 Warrior",
                "Arms 51/20/0", "Protection 5/3/63", "Blacksmithing 450", "Mining 450", "Health 28350", "Expertise : 26",
                "Team: Iron Wall Rank: Not Ranked Personal Rating: 1650" })
                Assert.Contains(shown, anonymous.Text);
            // Only spec 1 carries the primary mark.
            Assert.Contains("ctr1_imgSpec1PrimaryCheck", anonymous.Html);
            Assert.DoesNotContain("ctr1_imgSpec2PrimaryCheck", anonymous.Html);
            // A Warrior shows no spell stats, as the WGRConstants rows below expect.
            Assert.DoesNotContain("Spell Stats", anonymous.Text);

            anonymous.PostBack("cmdCancel");
            Assert.EndsWith("Default.aspx?tabid=1", anonymous.Url);
        }

        [Fact]
        public void Roles_SeeNotesUserAndActionsAsTrimVisibilityGives()
        {
            // Character 3 is opened by three accounts, so each role's page can be compared.
            HostClient anonymous = Open(HostClient.Anonymous, 3), owner = Open(HostClient.Member, 3), officer = Open(HostClient.Officer, 3);
            Assert.Contains("Frost Damage : 2140", anonymous.Text);
            // Only one spell school's damage is shown, and the anonymous page has no notes and no
            // edit buttons.
            Assert.DoesNotContain("Arcane Damage", anonymous.Text);
            Assert.DoesNotContain("Portals on request", anonymous.Text);
            Assert.DoesNotContain("ctr1_cmdUpdate", anonymous.Html);
            Assert.DoesNotContain("ctr1_cmdDelete", anonymous.Html);

            // The member owns character 3: guild notes and Update show, but officer notes, the
            // user dropdown and Force Reload do not.
            Assert.Contains("Guild Notes: Portals on request", owner.Text);
            Assert.DoesNotContain("Reliable", owner.Text);
            Assert.Contains("ctr1_cmdUpdate", owner.Html);
            Assert.DoesNotContain("ctr1_dropDNN_User", owner.Html);
            Assert.DoesNotContain("ctr1_cmdForceReload", owner.Html);

            Assert.Contains("Officer Notes: Reliable", officer.Text);
            // The officer's user dropdown has the owning account, value 3, selected.
            Assert.Contains("<option selected=\"selected\" value=\"3\">member (Mark Member)</option>", officer.Html);
            Assert.Contains("ctr1_cmdForceReload", officer.Html);
            Assert.Contains("ctr1_cmdDelete", officer.Html);
            Assert.DoesNotContain("ctr1_cmdClaimEntry", officer.Html);

            // Character 5 offers the member a Claim button but not the admin.
            Assert.Contains("ctr1_cmdClaimEntry", Open(HostClient.Member, 5).Html);
            Assert.DoesNotContain("ctr1_cmdClaimEntry", Open(HostClient.Admin, 5).Html);
        }

        [Fact]
        public void OwnerUpdate_MakesTheAltTheMain_ThisIsMyMainTurnsItBack()
        {
            // Character 4 is an alt of character 3.
            HostClient owner = Open(HostClient.Member, 4);
            Assert.Contains("ctr1_cmdThisIsMyMain", owner.Html);
            try
            {
                // Posting Update with the primary box on and no main makes 4 a main. Page 3 then
                // links to 4 as its main, and its own primary box is not checked.
                owner.PostBack("cmdUpdate", "cbPrimary_Char", "on", "dropAlt_to_Main", "-1");
                owner.Get(Page(3));
                Assert.Contains("CharID=4\">Brightspark (Warlock, level 72)</a>", owner.Html);
                Assert.DoesNotMatch("cbPrimary_Char\"[^>]*checked", owner.Html);
            }
            finally
            {
                // Runs even when an assertion fails, so the seed's main and alt are restored for
                // other tests.
                owner.Get(Page(3));
                owner.PostBack("cmdThisIsMyMain");
            }
            owner.Get(Page(4));
            // After This Is My Main on 3, page 4 links to 3 as its main again.
            Assert.Contains("CharID=3\">Brightwater (Mage, level 80)</a>", owner.Html);
        }

        [Fact]
        public void MemberClaim_LinksTheCharacterToTheMember()
        {
            int charId = AddCharacter("Claimtest");
            // Created before try so the finally block can delete the character.
            HostClient officer = new HostClient(HostClient.Officer);
            try
            {
                // Without this the site's cache lacks the new character and its page returns to
                // the tab.
                SiteReadsNewCharacters();
                HostClient member = Open(HostClient.Member, charId);
                member.PostBack("cmdClaimEntry");
                // After the claim the member owns the character: Update shows and Claim no longer
                // does.
                Assert.Contains("ctr1_cmdUpdate", member.Html);
                Assert.DoesNotContain("ctr1_cmdClaimEntry", member.Html);
                officer.Get(Page(charId));
                // The officer sees the claiming member's account, value 3, selected.
                Assert.Contains("<option selected=\"selected\" value=\"3\">", officer.Html);
            }
            finally
            {
                // The claim's user link is removed before the character itself is deleted.
                D.DeleteCharUserEntriesByCharEntry(charId);
                officer.Get(Page(charId));
                officer.PostBack("cmdDelete");
            }
        }

        [Fact]
        public void UnknownCharacter_ReturnsToTheTab()
        {
            // 999 is no character, so the page goes back to the tab.
            Assert.EndsWith("Default.aspx?tabid=1", Open(HostClient.Anonymous, 999).Url);
        }

        [Fact]
        public void Officer_SeesTheLoadAndTheNotesAsWritten()
        {
            int charId = AddCharacter("Notetest");
            GuildEntry entry = C.GetCharEntry_DB(charId);
            // The angle bracket checks that notes come out as typed.
            entry.Game_Guild_Notes = "Tanks <3 healers";
            entry.Last_Load_ID = 7;
            entry.Last_Load_Date = new System.DateTime(2026, 12, 1, 20, 0, 0);
            // Written straight to the database, so the site's cache must be cleared before the
            // page can show it.
            C.UpdateCharEntry(entry);
            SiteReadsNewCharacters();
            HostClient officer = Open(HostClient.Officer, charId);
            Assert.Contains("Guild Notes: Tanks <3 healers", officer.Text);
            // The officer sees the load id set at 390.
            Assert.Contains("(Load 7)", officer.Text);
            officer.PostBack("cmdDelete");
        }

        [Fact]
        public void Delete_RemovesTheCharacter_ItsAltsHaveNoMain()
        {
            int charId = AddCharacter("Deletetest");
            int altId = AddCharacter("Deletetestalt", charId);
            SiteReadsNewCharacters();
            HostClient officer = Open(HostClient.Officer, charId);
            officer.PostBack("cmdDelete");
            Assert.EndsWith("Default.aspx?tabid=1", officer.Url);
            // A missing character comes back as an entry with Char_ID -1.
            Assert.Equal(-1, C.GetCharEntry_DB(charId).Char_ID);
            // Deleting a main sets its alt's main back to -1, and the alt's page still renders.
            Assert.Equal(-1, C.GetCharEntry_DB(altId).Alt_to_Main_ID);
            officer.Get(Page(altId));
            Assert.DoesNotContain("NullReferenceException", officer.Text);
            // Deletes the alt too, so the test leaves no rows.
            officer.PostBack("cmdDelete");
        }

        [Fact]
        public void TestDisplayRefresh_ShowsThePageAsTheCheckedRoles()
        {
            ModuleController modules = new ModuleController();
            // Testing mode is a tab module setting of module 2; finally turns it off again.
            modules.UpdateTabModuleSetting(2, "DisplayTestingMode", "True");
            try
            {
                HostClient anonymous = new HostClient(HostClient.Anonymous);
                // Character 1 through module 2, so its controls carry the ctr2 prefix.
                anonymous.Get(Page(1, 2));
                Assert.DoesNotContain("Raid leader", anonymous.Text);
                // The refresh renders the page as if the visitor had the checked member and
                // officer roles, so both sets of notes and Force Reload appear.
                anonymous.PostBack("btnTestDisplayOptions_Refresh", "cbTestDisplay_Members", "on", "cbTestDisplay_Officers", "on");
                Assert.Contains("Guild Notes: Raid leader Officer Notes: Backup main tank", anonymous.Text);
                Assert.Contains("ctr2_cmdForceReload", anonymous.Html);
            }
            finally
            {
                modules.UpdateTabModuleSetting(2, "DisplayTestingMode", "False");
            }
        }
    }
}
