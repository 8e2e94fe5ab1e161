/*
 * Uses HostClient to check the module menu on the host page: the admin sees the About link and it
 * leads to the About view, while an anonymous visitor's page has no About link.
 */
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    /// <summary>The stand-in DNN site: the host page loads the module's controls as DNN would</summary>
    public class HostSiteTests
    {
        [Fact]
        public void Admin_OpensAboutFromTheModuleMenu()
        {
            HostClient admin = new HostClient(HostClient.Admin);
            admin.Get("Default.aspx?tabid=1");
            Assert.Contains("Acting as Site Admin", admin.Text);
            // The href is HTML-encoded in the page, so it is decoded before Get resolves it
            // against the site URL.
            string about = System.Text.RegularExpressions.Regex.Match(admin.Html, "href=\"([^\"]*ctl=About[^\"]*)\"").Groups[1].Value;
            admin.Get(System.Net.WebUtility.HtmlDecode(about));
            Assert.Contains("IXNELIO Guild Roster v1.8", admin.Text);

            HostClient anonymous = new HostClient(HostClient.Anonymous);
            anonymous.Get("Default.aspx?tabid=1");
            Assert.DoesNotContain("ctl=About", anonymous.Html);
        }
    }
}
