using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace MelviVan.WoWGuildRoster.Tests
{
    /// <summary>
    /// A browser of the stand-in DNN site (scripts/test.sh starts it): acts as a seeded user, gets pages, posts
    /// them back with their form fields, and calls the web service. Controls are named by their own ID: the
    /// client finds the full name (ctr1$...$ID) in the page. It keeps clear of System.Web: under Mono, touching
    /// HttpUtility outside a web site replaces the test assembly's configuration with an empty web one.
    /// </summary>
    public class HostClient
    {
        public const int Anonymous = 0, Admin = 1, Officer = 2, Member = 3;

        private readonly CookieContainer _cookies = new CookieContainer();

        public string Url { get; private set; }
        public string Html { get; private set; }

        public HostClient(int userId)
        {
            // The user ID goes in a cookie scoped to the site's host, so every request this client
            // sends carries it; Anonymous is user 0.
            _cookies.Add(new Cookie("dnnhost_user", userId.ToString(), "/", new Uri(SiteUrl).Host));
        }

        public static string SiteUrl
        {
            get { return ConfigurationManager.AppSettings["WGR_SiteUrl"]; }
        }

        /// <summary>The page's text without its tags and scripts, with single spaces</summary>
        public string Text
        {
            get
            {
                // Scripts and styles go first, because their content would otherwise survive the
                // tag stripping; Singleline lets .*? span lines.
                string text = Regex.Replace(Html, "<script.*?</script>|<style.*?</style>", " ", RegexOptions.Singleline);
                // Tags become a space rather than nothing, so "<td>Strength</td><td>1820</td>"
                // reads "Strength 1820". Decoding comes after stripping, so an encoded "&lt;" is
                // never taken for a tag.
                return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " ")), @"\s+", " ");
            }
        }

        public string Get(string pathAndQuery)
        {
            return Send(new Uri(new Uri(SiteUrl), pathAndQuery).ToString(), null, null);
        }

        /// <summary>Calls a web service method with a JSON body, as the page's script proxy does; returns the JSON answer</summary>
        public string PostJson(string pathAndMethod, string json)
        {
            return Send(new Uri(new Uri(SiteUrl), pathAndMethod).ToString(), json, "application/json; charset=utf-8");
        }

        /// <summary>
        /// Posts the page's form back as __doPostBack(eventTarget) does (or a click on the submit button eventTarget),
        /// with the fields named in changes (ID, value pairs) set; a null value leaves a field out (an unchecked box)
        /// </summary>
        public string PostBack(string eventTarget, params string[] changes)
        {
            Dictionary<string, string> fields = FormFields();
            string target = eventTarget == null ? "" : FullName(eventTarget);
            // A submit button posts its own name=value pair instead of __EVENTTARGET, so its name
            // is added as a field and the target is cleared.
            if (Regex.IsMatch(Html, "<input[^>]*type=\"submit\"[^>]*name=\"" + Regex.Escape(target) + "\""))
            {
                fields[target] = "submit";
                target = "";
            }
            fields["__EVENTTARGET"] = target;
            fields["__EVENTARGUMENT"] = "";
            // The changes are ID, value pairs; an odd count throws at changes[i + 1].
            for (int i = 0; i < changes.Length; i += 2)
            {
                if (changes[i + 1] == null)
                    fields.Remove(FullName(changes[i]));
                else
                    fields[FullName(changes[i])] = changes[i + 1];
            }
            string body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)).ToArray());
            // The action is often relative, so it is resolved against Url, the page the form came
            // from after any redirect; the attribute is HTML-encoded (&amp;).
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new Uri(new Uri(Url), action).ToString(), body, "application/x-www-form-urlencoded");
        }

        /// <summary>The full name in the page of the control with this ID (or the ID itself when none is found)</summary>
        public string FullName(string id)
        {
            // The $ before the ID skips the id attribute (ctr1_ID). The lookahead makes the name
            // end at the ID, so "cbShow" cannot match "cbShowGuild". The first match wins. A full
            // name given as the ID usually has no $ before it in the page, so it passes through
            // unchanged.
            Match match = Regex.Match(Html, "([\\w$:]*\\$" + Regex.Escape(id) + ")(?=[\"'&])");
            return match.Success ? match.Groups[1].Value : id;
        }

        /// <summary>The values the form posts: inputs (checked boxes only, no buttons), selected options, text areas</summary>
        private Dictionary<string, string> FormFields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Unchecked boxes and buttons post nothing; a checked box without a value posts "on",
            // as a browser does.
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                Dictionary<string, string> a = Attributes(input.Value);
                string type = a.ContainsKey("type") ? a["type"] : "text";
                if (!a.ContainsKey("name") || type == "submit" || type == "button" || type == "image"
                    || ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked")))
                    continue;
                fields[a["name"]] = a.ContainsKey("value") ? a["value"] : (type == "checkbox" || type == "radio" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>");
                // With no option selected, the first one is posted, as a browser does for a single
                // select; a select with no options posts nothing.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected=")) ?? options.Cast<Match>().FirstOrDefault();
                if (chosen != null)
                    fields[Attributes(select.Groups[1].Value)["name"]] = Attributes(chosen.Value)["value"];
            }
            foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                fields[Attributes(area.Groups[1].Value)["name"]] = WebUtility.HtmlDecode(area.Groups[2].Value);
            return fields;
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            // Only double-quoted attributes are seen, so a bare "checked" is missed. Names are
            // lowercased. A repeated attribute makes ToDictionary throw.
            return Regex.Matches(tag, "([\\w:-]+)=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value.ToLower(), m => WebUtility.HtmlDecode(m.Groups[2].Value));
        }

        private string Send(string url, string body, string contentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = _cookies;
            // 120000 ms is two minutes.
            request.Timeout = 120000;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    writer.Write(body);
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // ResponseUri is the address after redirects; tests check it, and PostBack
                    // resolves the next action against it.
                    Url = response.ResponseUri.ToString();
                    Html = reader.ReadToEnd();
                    return Html;
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
                    throw new InvalidOperationException(url + ": " + e.Message + "\n" + reader.ReadToEnd());
            }
        }
    }
}
