/*
 * Works the control panel as the admin. A PostBack names the posting control and any field values,
 * so selecting a roster in drpRosterName must come before an action on it. After each change the
 * test checks the panel's page, and, once ForceLocalCacheRefresh has dropped the controller's
 * cached rows, the stored data through GuildRosterController. Guid suffixes keep the guild names
 * apart from earlier runs.
 */
using System;
using System.Linq;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;
using Xunit;
using C = MelviVan.WoWGuildRoster.Business.GuildRosterController;

namespace MelviVan.WoWGuildRoster.Tests
{
    // The control panel (ctl=Edit) through the host as the admin, with postbacks; each test adds and removes its own rows
    public class ControlPanelTests
    {
        static HostClient OpenPanel()
        {
            HostClient admin = new HostClient(HostClient.Admin);
            admin.Get("Default.aspx?tabid=1&ctl=Edit&mid=1");
            return admin;
        }

        /// <summary>
        /// lbAddRoster opens a blank form and lbSave posts its fields. The cache is refreshed
        /// before reading so the new roster is found; SingleOrDefault gives null if nothing was
        /// saved.
        /// </summary>
        static GuildRoster AddRoster(HostClient admin, string guild)
        {
            admin.PostBack("lbAddRoster");
            admin.PostBack("lbSave", "txtGuildName", guild, "txtServerName", "Doomhammer", "drpRegionName", "Europe", "txtGuildRank3", "Raider");
            C.ForceLocalCacheRefresh();
            return C.GetRosters().SingleOrDefault(r => r.Guild_Name == guild);
        }

        /// <summary>
        /// The first postback selects the roster and the second deletes the selected one; in the
        /// other order the wrong roster would be deleted.
        /// </summary>
        static void DeleteRoster(HostClient admin, int rosterID)
        {
            admin.PostBack("drpRosterName", "drpRosterName", rosterID.ToString());
            admin.PostBack("lbDelete");
        }

        [Fact]
        public void Rosters_AddListSelectEditSaveDelete_CancelAddStoresNothing()
        {
            HostClient admin = OpenPanel();
            string guild = "CP Guild " + Guid.NewGuid().ToString("N").Substring(0, 6);
            admin.PostBack("lbAddRoster");
            // The blank form fills rank names with defaults such as "Guild Leader".
            Assert.Contains("Guild Leader", admin.Html);
            admin.PostBack("lbCancel", "txtGuildName", guild);
            // Cancel stores nothing, even with a guild name typed.
            Assert.DoesNotContain(guild, admin.Text);

            GuildRoster added = AddRoster(admin, guild);
            Assert.Contains(guild + " (Doomhammer)", admin.Text);
            // Ranks not posted keep their defaults ("Guild Leader", "Guild Rank 10"), while rank 3
            // takes the posted "Raider".
            Assert.Equal(new[] { "Doomhammer", "Guild Leader", "Raider", "Guild Rank 10" }, new[] { added.Guild_Server, added.GuildRank0, added.GuildRank3, added.GuildRank10 });
            Assert.Equal(WarcraftRegions.RegionEurope, added.Guild_Region_Enum);

            admin.PostBack("drpRosterName", "drpRosterName", added.Roster_ID.ToString());
            Assert.Contains("value=\"Raider\"", admin.Html);
            // Saving with the roster selected renames it, keeping the other fields.
            admin.PostBack("lbSave", "txtGuildName", guild + "x");
            Assert.Contains(guild + "x (Doomhammer)", admin.Text);
            C.ForceLocalCacheRefresh();
            Assert.Equal(guild + "x", C.GetRoster(added.Roster_ID).Guild_Name);

            DeleteRoster(admin, added.Roster_ID);
            Assert.DoesNotContain(guild, admin.Text);
            C.ForceLocalCacheRefresh();
            Assert.DoesNotContain(C.GetRosters(), r => r.Roster_ID == added.Roster_ID);
        }

        [Fact]
        public void Errors_LoggedErrorListed_ClearAllEmptiesTheList()
        {
            string message = "CP error " + Guid.NewGuid().ToString("N");
            // The error row is written directly, not through the panel.
            new WGRGeneralError(new Exception(message), "ControlPanelTests").WriteExceptionToDB();
            HostClient admin = OpenPanel();
            admin.PostBack("lbErrors");
            Assert.Contains(message, admin.Text);

            admin.PostBack("lbClearAllErrors");
            Assert.Contains("Errors: 0", admin.Text);
            Assert.DoesNotContain(message, admin.Text);
            // Clear All empties the whole error table, not just this test's row.
            Assert.Empty(C.GetErrors());
        }

        [Fact]
        public void Loads_LoadRowListed_ClearAllEmptiesTheList()
        {
            string source = "CP source " + Guid.NewGuid().ToString("N").Substring(0, 8);
            C.AddDataLoad(new DataLoad(-1, "ControlPanelTests", source, DateTime.UtcNow));
            HostClient admin = OpenPanel();
            admin.PostBack("lbLoads");
            Assert.Contains(source, admin.Text);

            admin.PostBack("lbClearAllLoads");
            Assert.Contains("Data Loads: 0", admin.Text);
            Assert.DoesNotContain(source, admin.Text);
            // Clear All likewise removes every data load.
            Assert.Empty(C.GetDataLoads());
        }

        [Fact]
        public void ForceReload_MarksTheRostersCharacters()
        {
            HostClient admin = OpenPanel();
            GuildRoster roster = AddRoster(admin, "CP Reload " + Guid.NewGuid().ToString("N").Substring(0, 6));
            GuildEntry entry = new GuildEntry { Roster_ID = roster.Roster_ID, Char_Name = "Cpreload", Char_Server = "Doomhammer",
                Char_Class = "Mage", Char_Level = 80, Primary_Char_Flag = 1, Alt_to_Main_ID = -1, Current_Flag = 1,
                LoadStatus_Enum = WGR_LoadStatus.LoadedSuccessfully };
            C.AddCharEntry(entry);

            admin.PostBack("drpRosterName", "drpRosterName", roster.Roster_ID.ToString());
            // Force Reload acts on the selected roster and marks its characters ReloadRequired.
            admin.PostBack("lbForceReload");
            Assert.Equal(WGR_LoadStatus.ReloadRequired, C.GetCharEntry_DB(entry.Char_ID).LoadStatus_Enum);

            // The character goes before its roster.
            C.DeleteCharEntry(entry.Char_ID);
            DeleteRoster(admin, roster.Roster_ID);
        }

        [Fact]
        public void ArmoryPanelShows_BackReturnsToTheTab_VersionLinkOpensAbout()
        {
            HostClient admin = OpenPanel();
            admin.PostBack("lbArmoryService");
            Assert.Contains("Status: Enable | Disable", admin.Text);

            // The About link is read before leaving the panel, because lbReturn goes back to the
            // tab.
            string about = System.Text.RegularExpressions.Regex.Match(admin.Html, "href=\"([^\"]*)\"[^>]*>WoW Guild Roster v").Groups[1].Value;
            admin.PostBack("lbReturn");
            Assert.EndsWith("Default.aspx?tabid=1", admin.Url);
            // The href was read from the HTML, so its entities are decoded before the get.
            admin.Get(System.Net.WebUtility.HtmlDecode(about));
            Assert.Contains("ctl=About&mid=1", admin.Url);
            Assert.Contains("IXNELIO Guild Roster v1.8", admin.Text);
        }
    }
}
