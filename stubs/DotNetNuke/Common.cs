// Stand-in for DotNetNuke (DNN): URLs of the stand-in host (Default.aspx?tabid=..&ctl=..&mid=..), null values,
// the shared localized strings, and the module load error display.
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using DotNetNuke.Entities.Portals;

namespace DotNetNuke.Common
{
    /// <summary>
    /// Only ints are compared with their null value here; DNN's Null.IsNull also compares strings,
    /// dates and other types with their own null values.
    /// </summary>
    public class Globals
    {
        public static string NavigateURL()
        {
            return NavigateURL(PortalSettings.Current.ActiveTabId);
        }

        public static string NavigateURL(int tabID)
        {
            return NavigateURL(tabID, "");
        }

        public static string NavigateURL(int tabID, string controlKey, params string[] additionalParameters)
        {
            string url = VirtualPathUtility.ToAbsolute("~/Default.aspx") + "?tabid=" + tabID;
            if (!string.IsNullOrEmpty(controlKey))
            {
                url += "&ctl=" + controlKey;
            }
            foreach (string parameter in additionalParameters)
            {
                url += "&" + parameter;
            }
            return url;
        }
    }
}

namespace DotNetNuke.Common.Utilities
{
    public class Null
    {
        public const int NullInteger = -1;

        public static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value || (value is int && (int)value == NullInteger);
        }
    }
}

namespace DotNetNuke.Services.Localization
{
    public class Localization
    {
        public const string SharedResourceFile = "~/App_Data/SharedResources.resx";

        /// <summary>Reads the key's text from the site's shared resource file</summary>
        public static string GetString(string key)
        {
            XmlDocument resources = new XmlDocument();
            resources.Load(HttpContext.Current.Server.MapPath(SharedResourceFile));
            XmlNode value = resources.SelectSingleNode("/root/data[@name='" + key + ".Text']/value");
            return value == null ? key : value.InnerText;
        }
    }
}

namespace DotNetNuke.Services.Exceptions
{
    public class Exceptions
    {
        /// <summary>Shows the error in place of the module's content</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            ctrl.Controls.Add(new LiteralControl("<div class=\"NormalRed ModuleLoadError\">Error: "
                + HttpUtility.HtmlEncode(exc.ToString()) + "</div>"));
        }
    }
}
