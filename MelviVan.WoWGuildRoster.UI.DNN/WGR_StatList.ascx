<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_StatList" %>
<asp:Label ID="lblParentModuleID" runat="server" Visible="false" />
<asp:Label ID="lblStatListTitle" runat="server" CssClass="SubHead" Visible="false" />
<asp:DataGrid ID="dgStatList" runat="server" CssClass="Normal" AutoGenerateColumns="false" HeaderStyle-CssClass="SubHead">
    <Columns>
        <asp:BoundColumn DataField="Stat_Group" HeaderText="Group" />
        <asp:BoundColumn DataField="Stat_Entry" HeaderText="Entry" />
        <asp:BoundColumn DataField="Stat_Value" HeaderText="Value" />
    </Columns>
</asp:DataGrid>
