/*
 * Loads the stat list controls on the host's StatLists.aspx as a member and checks what they
 * render. Character lists are shown for a profession, a class, a guild rank, or one character's
 * alts, in order and page by page. A character's stats are shown either in full or as the melee
 * table alone. The query string picks which list loads and its size.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    /// <summary>WGR_QuickCharStatList, WGR_StatList and WGR_CharEntry_StatList on the stand-in host's example page</summary>
    public class StatListTests
    {
        /// <summary>
        /// Pairs each character's name with the CSS class on its label, main or alt, in page order,
        /// giving text like "Lumina wgrCharListMainChar, ...". Names come out as raw HTML text.
        /// </summary>
        private static string CharNames(string html)
        {
            return string.Join(", ", Regex.Matches(html, "lblCharName\" class=\"(\\w+)\">([^<]*)<").Cast<Match>()
                .Select(m => m.Groups[2].Value + " " + m.Groups[1].Value).ToArray());
        }

        [Fact]
        public void QuickCharStatList_ListsAProfessionHighestSkillFirst_PageByPage_ARankWithNoStatValues()
        {
            HostClient member = new HostClient(HostClient.Member);
            member.Get("StatLists.aspx?mid=1&loadtype=LoadCharProfession&title=Tailoring&size=3");
            // With size=3 a page holds three rows, so the profession's fourth character falls to
            // page two.
            Assert.Equal("Brightwater wgrCharListMainChar, Lumina wgrCharListMainChar, Brightspark wgrCharListAltChar", CharNames(member.Html));

            // The pager's "2" link holds its event target between encoded quotes, so the target is
            // read from there and decoded before posting.
            string pageTwo = Regex.Match(member.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">2<").Groups[1].Value;
            member.PostBack(WebUtility.HtmlDecode(pageTwo));
            Assert.Equal("Emberheart wgrCharListAltChar", CharNames(member.Html));

            member.Get("StatLists.aspx?mid=1&loadtype=LoadGuildRank&title=4&size=4");
            Assert.StartsWith("Keeneye wgrCharListMainChar", CharNames(member.Html));
            // A rank list whose characters have no stat values must show neither an icon file with
            // an empty name nor a -1 sentinel in a cell.
            Assert.DoesNotMatch("IconSmall_\\.png|>\\s*-1\\s*<", member.Html);
        }

        [Fact]
        public void QuickCharStatList_ListsAClassAndACharactersAlts()
        {
            HostClient member = new HostClient(HostClient.Member);
            member.Get("StatLists.aspx?mid=1&loadtype=LoadCharClass&title=Mage");
            Assert.Equal("Brightwater wgrCharListMainChar, Emberheart wgrCharListAltChar", CharNames(member.Html));
            // charid=3 lists only that character's alts, without the character itself.
            member.Get("StatLists.aspx?mid=1&loadtype=ShowAltChars&charid=3");
            Assert.Equal("Brightspark wgrCharListAltChar", CharNames(member.Html));
        }

        [Fact]
        public void StatList_ShowsACharactersStats()
        {
            HostClient member = new HostClient(HostClient.Member);
            member.Get("StatLists.aspx?charid=1&stattitle=Thorgrim");
            Assert.Contains("Thorgrim Group Entry Value", member.Text);
            Assert.Contains("Attributes Strength 1820", member.Text);
            // Text turns tags into single spaces, so a table row reads as one space-separated
            // line.
            Assert.Contains("MainHand Speed 3.6", member.Text);
            Assert.Contains("Team2v2 TeamName Iron Wall", member.Text);
        }

        [Fact]
        public void CharEntryStatList_ShowsMeleeValuesInTheMeleeTable()
        {
            HostClient member = new HostClient(HostClient.Member);
            member.Get("StatLists.aspx?charid=1&stattype=melee");
            Assert.Contains("Melee Weapon Skill: 400 Damage: 1105.5 Speed: 3.6 Power: 4215 Hit Rating: 131 Crit Chance: 27.36", member.Text);
            // The melee view leaves out other groups' values, such as Strength from Attributes.
            Assert.DoesNotContain("Strength:", member.Text);
        }
    }
}
