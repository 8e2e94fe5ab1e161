/*
 * Loads tab 1 and reads each section's hidden labels with Sections to check what Page_Load built
 * for modules 1 and 2. It also posts JSON to the web service that those sections call from the
 * browser. The rank test changes module 2's display type and sets it back to all levels in
 * finally, as the first test expects.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DotNetNuke.Entities.Modules;
using MelviVan.WoWGuildRoster.Business;
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    /// <summary>The default view's WGR_CharList sections, and the web service that fills them in the browser</summary>
    public class DefaultViewTests
    {
        /// <summary>
        /// Relative to the site root, like the page paths.
        /// </summary>
        const string Service = "DesktopModules/IXNELIO-WoWGuildRoster/IXNELIO_WGR_Services.asmx/";

        /// <summary>A hidden value (load type, title, range, ...) of each section of module mid, in page order</summary>
        static string[] Sections(string html, int mid, string label)
        {
            // For mid 2 and "lblSectionTitle" this matches id="ctr2_lstChars0_lblSectionTitle" ...
            // >text< and captures the text up to the next tag; an empty label gives "".
            return Regex.Matches(html, "id=\"ctr" + mid + "_lstChars\\d+_" + label + "\"[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void DefaultView_SectionsByDisplayType_WithTheirScripts()
        {
            HostClient member = new HostClient(HostClient.Member);
            string html = member.Get("Default.aspx?tabid=1");

            // Module 1 has no display type: a section per class, three a row; module 2 lists all levels
            Assert.Equal(GuildRosterController.GetDropDown_Classes().ToArray(), Sections(html, 1, "lblSectionTitle"));
            Assert.All(Sections(html, 1, "lblSectionLoadType"), t => Assert.Equal("class", t));
            // Three sections a row need (n + 2) / 3 rows, for example 4 rows for 10 sections. Only
            // the <tr> tags before module 2's markup are counted.
            Assert.Equal((Sections(html, 1, "lblSectionTitle").Length + 2) / 3, Regex.Matches(html.Substring(0, html.IndexOf("dnn_ctr2")), "<tr>").Count);
            Assert.Equal(new[] { "bylevel_all" }, Sections(html, 2, "lblSectionLoadType"));
            // Module 2's section carries its module id, portal 0 and 10 lines per page.
            Assert.Equal(new[] { "2", "0", "10" }, new[] { "lblParentModuleID", "lblParentPortalID", "lblRowsize" }.Select(l => Sections(html, 2, l)[0]));
            Assert.Contains("/Default.aspx?tabid=1&ctl=ViewChar&mid=2&CharID={0}", html);

            // The service proxy and overlib, at the paths the page gives them
            string[] scripts = Regex.Matches(html, "<script src=\"([^\"]*(?:overlib\\.js|asmx/js[a-z]*))\"").Cast<Match>().Select(m => member.Get(m.Groups[1].Value)).ToArray();
            Assert.Equal(2, scripts.Length);
            Assert.Contains(scripts, s => s.Contains("function nd("));
            Assert.Contains(scripts, s => s.Contains("GetCharEntriesCount_DNN_ByLevelAll"));
        }

        [Fact]
        public void Service_ListPageAndCount_OfModuleByLevel()
        {
            HostClient client = new HostClient(HostClient.Anonymous);
            // Start is 1-based: start 11 with count 10 asks for items 11 to 20, and with 14
            // characters only four come back.
            string page2 = client.PostJson(Service + "GetCharEntries_DNN_ByLevelAll", "{\"dnnModule\":2,\"dnnPortal\":0,\"start\":11,\"count\":10,\"mainsOnly\":false}");
            Assert.Equal(new[] { "Quickblade", "Emberheart", "Ironhide", "Sunflare" },
                Regex.Matches(page2, "\"Char_Name\":\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Contains("\"PopupHtml\":", page2);
            // ASP.NET wraps a JSON service result in "d".
            Assert.Equal("{\"d\":14}", client.PostJson(Service + "GetCharEntriesCount_DNN_ByLevelAll", "{\"dnnModule\":2,\"dnnPortal\":0,\"mainsOnly\":false}"));
        }

        [Fact]
        public void DefaultView_RankDisplayTypes_NamedRanksAndRankRangeInTheLevelRange()
        {
            ModuleController settings = new ModuleController();
            HostClient member = new HostClient(HostClient.Member);
            try
            {
                // One section per named rank (the seed names ranks 0 to 4), titled by name, loaded by number
                settings.UpdateTabModuleSetting(2, WGRDnnConstants.SETTING_DISPLAY_TYPE, WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_RANKS);
                string html = member.Get("Default.aspx?tabid=1");
                // Section titles are the rank numbers the lists load by, while the display titles
                // are the seed's rank names.
                Assert.Equal(new[] { "0", "1", "2", "3", "4" }, Sections(html, 2, "lblSectionTitle"));
                Assert.Equal(new[] { "Guild Leader", "Officer", "Veteran", "Member", "Initiate" }, Sections(html, 2, "lblDisplayTitle"));
                Assert.All(Sections(html, 2, "lblSectionLoadType"), t => Assert.Equal("guild_rank", t));

                // The rank range (defaults 0 to 10) travels in MinLevel / MaxLevel
                settings.UpdateTabModuleSetting(2, WGRDnnConstants.SETTING_DISPLAY_TYPE, WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_RANGE);
                html = member.Get("Default.aspx?tabid=1");
                // The rank range defaults, 0 and 10, arrive in the level labels.
                Assert.Equal(new[] { "bygrank_range", "0", "10" }, new[] { "lblSectionLoadType", "lblMinLevel", "lblMaxLevel" }.Select(l => Sections(html, 2, l).Single()));
            }
            finally
            {
                settings.UpdateTabModuleSetting(2, WGRDnnConstants.SETTING_DISPLAY_TYPE, WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_ALL);
            }
        }
    }
}
