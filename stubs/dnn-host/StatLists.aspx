<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Register TagPrefix="wgr" TagName="QuickCharStatList" Src="~/DesktopModules/IXNELIO-WoWGuildRoster/WGR_QuickCharStatList.ascx" %>
<%@ Register TagPrefix="wgr" TagName="StatList" Src="~/DesktopModules/IXNELIO-WoWGuildRoster/WGR_StatList.ascx" %>
<%@ Register TagPrefix="wgr" TagName="CharEntryStatList" Src="~/DesktopModules/IXNELIO-WoWGuildRoster/WGR_CharEntry_StatList.ascx" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="MelviVan.WoWGuildRoster.Business" %>
<%@ Import Namespace="MelviVan.WoWGuildRoster.UI.DNN" %>
<%--
    Stand-in host page (see README): an example page for the module's three stat list controls, which no page of the
    module hosts. It places them and sets their properties from the query:
    the quick list: mid (parent module), loadtype (a WGR_QuickCharStatList.RosterLoadType name), title, size (lines
    per page); the stat lists: charid (whose stats fill both, and whose alts the quick list's ShowAltChars shows),
    stattitle (WGR_StatList), stattype (WGR_CharEntry_StatList).
    Example: StatLists.aspx?mid=1&loadtype=LoadCharProfession&title=Tailoring&charid=1&stattitle=Thorgrim&stattype=melee
--%>
<script runat="server">
    // Under Mono, a control added to its parent before that parent joined the page gets its automatic name only when
    // the name is first asked for, and FindControl misses it: the DataGrid pager's links, rebuilt from view state, were
    // not found and their postback raised nothing. The page then looks the control up by its full name.
    protected override Control FindControl(string id, int pathOffset)
    {
        return base.FindControl(id, pathOffset) ?? FindByUniqueID(this, id);
    }

    private static Control FindByUniqueID(Control parent, string uniqueID)
    {
        foreach (Control child in parent.Controls)
        {
            Control found = child.UniqueID == uniqueID ? child : FindByUniqueID(child, uniqueID);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            return;
        }
        int moduleID = int.Parse(Request.QueryString["mid"] ?? "-1");
        ctlQuickCharStatList.ParentModuleID = moduleID;
        ctlQuickCharStatList.ParentPortalID = ctlQuickCharStatList.PortalId;
        ctlQuickCharStatList.LoadType = (WGR_QuickCharStatList.RosterLoadType)Enum.Parse(
            typeof(WGR_QuickCharStatList.RosterLoadType), Request.QueryString["loadtype"] ?? "LoadUnknown", true);
        ctlQuickCharStatList.Title = Request.QueryString["title"] ?? "";
        ctlQuickCharStatList.ListSize = int.Parse(Request.QueryString["size"] ?? "10");

        int charID = int.Parse(Request.QueryString["charid"] ?? "-1");
        List<GuildEntryStat> stats = GuildRosterController.GetCharEntryStats_ByCharEntry(charID);
        ctlQuickCharStatList.AltChars = GuildRosterController.GetCharEntries_Alts(charID);
        ctlStatList.ParentModuleID = moduleID;
        ctlStatList.StatListTitle = Request.QueryString["stattitle"] ?? "";
        ctlStatList.StatList = stats;
        ctlCharEntryStatList.ParentModuleID = moduleID;
        ctlCharEntryStatList.StatType = Request.QueryString["stattype"] ?? "";
        ctlCharEntryStatList.StatList = stats;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Stand-in DNN site: stat lists</title>
</head>
<body>
    <form id="Form" runat="server">
        <div class="DnnModule"><wgr:QuickCharStatList ID="ctlQuickCharStatList" runat="server" /></div>
        <div class="DnnModule"><wgr:StatList ID="ctlStatList" runat="server" /></div>
        <div class="DnnModule"><wgr:CharEntryStatList ID="ctlCharEntryStatList" runat="server" /></div>
    </form>
</body>
</html>
