// Stand-in for DotNetNuke (DNN): the module base classes that the host page gives their module configuration,
// module settings, users and portal settings, read from and written to the stand-in host's tables.
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Data;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        public int PortalId { get; set; }
        public int AdministratorRoleId { get; set; }
        public int ActiveTabId { get; set; }

        /// <summary>The settings of the portal that holds the requested tab</summary>
        public static PortalSettings Current
        {
            get
            {
                PortalSettings settings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                if (settings == null)
                {
                    int tabId;
                    if (!int.TryParse(HttpContext.Current.Request.QueryString["tabid"], out tabId))
                    {
                        tabId = Null.NullInteger;
                    }
                    DataRow row = HostData.Execute("GetPortalSettings", tabId).Rows[0];
                    settings = new PortalSettings { PortalId = (int)row["PortalID"], AdministratorRoleId = (int)row["AdministratorRoleID"], ActiveTabId = (int)row["TabID"] };
                    HttpContext.Current.Items["PortalSettings"] = settings;
                }
                return settings;
            }
        }
    }
}

namespace DotNetNuke.Entities.Users
{
    public class UserInfo
    {
        public UserInfo()
        {
            UserID = Null.NullInteger;
            Username = "";
            DisplayName = "";
        }

        public int UserID { get; set; }
        public int PortalID { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public bool IsSuperUser { get; set; }
    }

    public class UserController
    {
        /// <summary>The cookie in which the stand-in host keeps the id of the user the browser acts as</summary>
        public const string UserCookie = "dnnhost_user";

        public static UserInfo GetUser(int portalId, int userId, bool isHydrated)
        {
            DataTable users = HostData.Execute("GetUser", portalId, userId);
            if (users.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = users.Rows[0];
            return new UserInfo { UserID = (int)row["UserID"], PortalID = portalId, Username = (string)row["Username"], DisplayName = (string)row["DisplayName"], IsSuperUser = (int)row["IsSuperUser"] == 1 };
        }

        /// <summary>The user of this request, read once a request</summary>
        public static UserInfo GetCurrentUserInfo()
        {
            UserInfo user = (UserInfo)HttpContext.Current.Items["UserInfo"];
            if (user == null)
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies[UserCookie];
                int userId;
                if (cookie != null && int.TryParse(cookie.Value, out userId))
                {
                    user = GetUser(PortalSettings.Current.PortalId, userId, true);
                }
                user = user ?? new UserInfo();
                HttpContext.Current.Items["UserInfo"] = user;
            }
            return user;
        }
    }
}

namespace DotNetNuke.Entities.Modules
{
    public class ModuleInfo
    {
        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public int TabModuleID { get; set; }
        public int PortalID { get; set; }
        public string ModuleTitle { get; set; }
    }

    public class ModuleController
    {
        public static Hashtable GetTabModuleSettings(int tabModuleId)
        {
            Hashtable settings = new Hashtable();
            foreach (DataRow row in HostData.Execute("GetTabModuleSettings", tabModuleId).Rows)
            {
                settings[row["SettingName"]] = row["SettingValue"];
            }
            return settings;
        }

        public void UpdateTabModuleSetting(int tabModuleId, string settingName, string settingValue)
        {
            HostData.ExecuteNonQuery("UpdateTabModuleSetting", tabModuleId, settingName, settingValue);
        }
    }

    /// <summary>A module control: the host page sets its ModuleConfiguration before it loads</summary>
    public class PortalModuleBase : UserControl
    {
        private Hashtable _settings;

        public ModuleInfo ModuleConfiguration { get; set; }

        public int ModuleId
        {
            get { return ModuleConfiguration == null ? Null.NullInteger : ModuleConfiguration.ModuleID; }
        }

        public int TabId
        {
            get { return ModuleConfiguration == null ? PortalSettings.ActiveTabId : ModuleConfiguration.TabID; }
        }

        public int TabModuleId
        {
            get { return ModuleConfiguration == null ? Null.NullInteger : ModuleConfiguration.TabModuleID; }
        }

        public int PortalId
        {
            get { return ModuleConfiguration == null ? PortalSettings.PortalId : ModuleConfiguration.PortalID; }
        }

        public PortalSettings PortalSettings
        {
            get { return PortalSettings.Current; }
        }

        public UserInfo UserInfo
        {
            get { return UserController.GetCurrentUserInfo(); }
        }

        public int UserId
        {
            get { return UserInfo.UserID; }
        }

        /// <summary>
        /// Only the tab module settings are read here; DNN's Settings also holds the module's own
        /// settings, with tab module settings taking precedence on equal names.
        /// </summary>
        public Hashtable Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = ModuleController.GetTabModuleSettings(TabModuleId);
                }
                return _settings;
            }
        }

        /// <summary>
        /// An empty key adds no ctl parameter in this stub, while DNN's EditUrl uses "Edit" in its
        /// place.
        /// </summary>
        public string EditUrl(string controlKey)
        {
            return Globals.NavigateURL(TabId, controlKey, "mid=" + ModuleId);
        }

        public string EditUrl(string keyName, string keyValue, string controlKey)
        {
            return Globals.NavigateURL(TabId, controlKey, "mid=" + ModuleId, keyName + "=" + keyValue);
        }
    }

    /// <summary>A module's settings control: the host calls LoadSettings on load and UpdateSettings on Update</summary>
    public class ModuleSettingsBase : PortalModuleBase
    {
        public virtual void LoadSettings()
        {
        }

        public virtual void UpdateSettings()
        {
        }
    }
}
