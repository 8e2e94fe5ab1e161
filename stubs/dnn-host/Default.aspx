<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Configuration" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Xml" %>
<%@ Import Namespace="DotNetNuke.Common" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Portals" %>
<%@ Import Namespace="DotNetNuke.Entities.Users" %>
<%@ Import Namespace="DotNetNuke.Security" %>
<%@ Import Namespace="Microsoft.ApplicationBlocks.Data" %>
<%--
    Stand-in DNN host page (see README). It plays DNN's part for the module: it reads tabid, mid and ctl from the
    query, finds the control in the module's manifest, loads it with its module configuration (one instance, or every
    instance of the tab in its default view), runs a settings control's LoadSettings and UpdateSettings, and shows
    the admin the module's other controls. DNN's sign-in is not rebuilt: ?actas=<user id> acts as a seeded user
    (0: anonymous).
--%>
<script runat="server">
    protected const string ModuleFolder = "~/DesktopModules/IXNELIO-WoWGuildRoster/";
    protected ModuleSettingsBase SettingsControl;

    protected DataTable HostTable(string procedure, params object[] values)
    {
        return SqlHelper.ExecuteDataset(ConfigurationManager.AppSettings["SiteSqlServer"], procedure, values).Tables[0];
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (Request.QueryString["actas"] != null)
        {
            Response.Cookies.Add(new HttpCookie(UserController.UserCookie, Request.QueryString["actas"]));
            Response.Redirect(Globals.NavigateURL(), true);
        }

        PortalSettings portal = PortalSettings.Current;
        UserInfo user = UserController.GetCurrentUserInfo();
        lblUser.Text = user.UserID < 0 ? "Anonymous" : user.DisplayName;
        foreach (DataRow row in HostTable("GetUsers", portal.PortalId).Rows)
        {
            phUsers.Controls.Add(new HyperLink { Text = (string)row["Username"], NavigateUrl = "Default.aspx?actas=" + row["UserID"] });
            phUsers.Controls.Add(new LiteralControl(" | "));
        }
        phUsers.Controls.Add(new HyperLink { Text = "anonymous", NavigateUrl = "Default.aspx?actas=0" });

        XmlDocument manifest = new XmlDocument();
        manifest.Load(Server.MapPath(ModuleFolder + "IXNELIO-WoWGuildRoster.dnn"));
        string controlKey = Request.QueryString["ctl"] ?? "";
        XmlNode control = manifest.SelectSingleNode("//moduleControl[controlKey='" + controlKey.Replace("'", "") + "']");
        bool isAdmin = user.IsSuperUser || PortalSecurity.IsInRole("Administrators");

        foreach (DataRow row in HostTable("GetTabModules", portal.ActiveTabId).Rows)
        {
            ModuleInfo module = new ModuleInfo { ModuleID = (int)row["ModuleID"], TabID = (int)row["TabID"], TabModuleID = (int)row["TabModuleID"], PortalID = (int)row["PortalID"], ModuleTitle = (string)row["ModuleTitle"] };
            if (controlKey != "" && Request.QueryString["mid"] != module.ModuleID.ToString())
            {
                continue;
            }
            Panel container = new Panel { CssClass = "DnnModule", ID = "dnn_ctr" + module.ModuleID };
            phModules.Controls.Add(container);
            Label title = new Label { CssClass = "Head" };
            title.PreRender += delegate { title.Text = module.ModuleTitle; };
            container.Controls.Add(title);
            if (isAdmin)
            {
                foreach (XmlNode other in manifest.SelectNodes("//moduleControl[controlKey!='']"))
                {
                    string key = other.SelectSingleNode("controlKey").InnerText;
                    container.Controls.Add(new LiteralControl(" | "));
                    container.Controls.Add(new HyperLink { Text = key, CssClass = "CommandButton", NavigateUrl = Globals.NavigateURL(module.TabID, key, "mid=" + module.ModuleID) });
                }
            }
            if (control == null)
            {
                container.Controls.Add(new LiteralControl("<div class=\"NormalRed\">No module control is registered under the key '" + HttpUtility.HtmlEncode(controlKey) + "'.</div>"));
                continue;
            }
            if (control.SelectSingleNode("controlType").InnerText == "Edit" && !isAdmin)
            {
                // As DNN does, only who may edit the module gets its edit controls
                container.Controls.Add(new LiteralControl("<div class=\"NormalRed\">Access denied: you may not edit this module.</div>"));
                continue;
            }
            PortalModuleBase moduleControl;
            try
            {
                moduleControl = (PortalModuleBase)LoadControl("~/" + control.SelectSingleNode("controlSrc").InnerText);
                moduleControl.ID = "ctr" + module.ModuleID;
                moduleControl.ModuleConfiguration = module;
                container.Controls.Add(moduleControl);
            }
            catch (Exception exc)
            {
                // As DNN does, a module that fails to load shows its error in its place
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(container, exc);
                continue;
            }
            if (moduleControl is ModuleSettingsBase)
            {
                SettingsControl = (ModuleSettingsBase)moduleControl;
                LinkButton update = new LinkButton { ID = "cmdUpdate", Text = "Update", CssClass = "CommandButton" };
                update.Click += delegate { if (IsValid) { SettingsControl.UpdateSettings(); Response.Redirect(Globals.NavigateURL(), true); } };
                container.Controls.Add(update);
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (SettingsControl != null && !IsPostBack)
        {
            SettingsControl.LoadSettings();
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Stand-in DNN site</title>
</head>
<body>
    <form id="Form" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <div class="HostBar">Acting as <asp:Label ID="lblUser" runat="server" />: <asp:PlaceHolder ID="phUsers" runat="server" /></div>
        <asp:PlaceHolder ID="phModules" runat="server" />
    </form>
</body>
</html>
