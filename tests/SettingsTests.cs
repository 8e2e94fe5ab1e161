/*
 * Uses HostClient posts as the admin to drive the module settings page. Each change is checked by
 * a fresh Get of the settings page rather than by the post's own answer. The update test changes
 * several settings and then posts the seeded values back, so later tests find them as they were.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    /// <summary>
    /// The module settings' view (WGR_Settings) of module 1, through the host as the admin. A test that saves
    /// posts the seed's values back through the page at its end: the default view's tests read them.
    /// </summary>
    public class SettingsTests
    {
        private const string SettingsPage = "Default.aspx?tabid=1&ctl=Settings&mid=1";

        /// <summary>The input tag of the control with this ID (or of roster 1's Show Guild box)</summary>
        private static string Input(HostClient page, string id)
        {
            // The Show Guild box is picked by the roster name cell just before it. Any other ID
            // matches an input with an attribute ending in _ID. When nothing matches, the result
            // is an empty string.
            string pattern = id == "cbShowGuild" ? "Stormwind Vanguard</td><td>(<input[^>]*>)" : "(<input[^>]*_" + id + "\"[^>]*>)";
            return Regex.Match(page.Html, pattern).Groups[1].Value;
        }

        [Fact]
        public void Update_SavesTheSettingsAndTheRosterLinks_NotWhenAValidatorFails()
        {
            HostClient admin = new HostClient(HostClient.Admin);
            admin.Get(SettingsPage);
            // An entries-per-page of 0 must fail validation. The post stays on the settings page,
            // and the reload shows the seeded 10 still saved.
            admin.PostBack("cmdUpdate", "txtEntriesPerPage", "0");
            Assert.Contains("ctl=Settings", admin.Url);
            admin.Get(SettingsPage);
            Assert.Contains("value=\"10\"", Input(admin, "txtEntriesPerPage"));
            Assert.Contains("<option selected=\"selected\" value=\"GuildClasses\">", admin.Html);
            Assert.Contains("checked", Input(admin, "cblOfficerRoles_2"));
            Assert.Contains("checked", Input(admin, "cbShowGuild"));
            // The box's full posted name is read from its tag. Passing null for that name in
            // PostBack leaves the box out of the post, as an unchecked box would be.
            string showGuild = Regex.Match(Input(admin, "cbShowGuild"), "name=\"([^\"]*)\"").Groups[1].Value;

            admin.PostBack("cmdUpdate", "drpDisplayType", "GuildRanks", "txtEntriesPerPage", "25", "chbShowMainsOnly", "on", showGuild, null);
            // A save that passes validation goes back to the tab's default view, unlike the failed
            // one above.
            Assert.EndsWith("Default.aspx?tabid=1", admin.Url);
            admin.Get(SettingsPage);
            Assert.Contains("value=\"25\"", Input(admin, "txtEntriesPerPage"));
            Assert.Contains("<option selected=\"selected\" value=\"GuildRanks\">", admin.Html);
            Assert.Contains("checked", Input(admin, "chbShowMainsOnly"));
            Assert.DoesNotContain("checked", Input(admin, "cbShowGuild"));
            showGuild = Regex.Match(Input(admin, "cbShowGuild"), "name=\"([^\"]*)\"").Groups[1].Value;    // the grid's rows may have moved

            // This restores the seeded values. Passing null for chbShowMainsOnly drops it from the
            // post, so it is saved unchecked.
            admin.PostBack("cmdUpdate", "drpDisplayType", "GuildClasses", "txtEntriesPerPage", "10", "chbShowMainsOnly", null, showGuild, "on");
            admin.Get(SettingsPage);
            Assert.Contains("checked", Input(admin, "cbShowGuild"));
            Assert.DoesNotContain("checked", Input(admin, "chbShowMainsOnly"));
        }

        [Fact]
        public void ChangingTheDisplayType_ShowsItsSelectionOnly()
        {
            string[] selections = { "drpClassSelection", "drpProfSelection", "drpGuildRankSelection", "txtMinLevel", "txtMinGRank" };
            // The arrays are paired by index: selections[i] is the only control that types[i]
            // should show.
            string[] types = { "GuildClassOne", "GuildProfessionOne", "GuildRankOne", "GuildByLevelRangeAlpha", "GuildByRanksRange" };
            HostClient admin = new HostClient(HostClient.Admin);
            admin.Get(SettingsPage);
            for (int i = 0; i < types.Length; i++)
            {
                // Each change posts back with the drop-down as event target and its new value.
                // Each answer must then carry an id attribute for that type's own control and for
                // none of the others.
                admin.PostBack("drpDisplayType", "drpDisplayType", types[i]);
                foreach (string selection in selections)
                    Assert.Equal(selection == selections[i], admin.Html.Contains("id=\"ctr1_" + selection + "\""));
            }
        }
    }
}
