<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_QuickCharStatList" %>
<asp:Label ID="lblParentModuleID" runat="server" Visible="false" />
<asp:Label ID="lblParentPortalID" runat="server" Visible="false" />
<asp:Label ID="lblSectionLoadType" runat="server" Visible="false" />
<asp:CheckBox ID="chbShowMainsOnly" runat="server" Visible="false" />
<div class="SubHead">
    <asp:Image ID="imgSectionImage" runat="server" />
    <asp:Label ID="lblSectionTitle" runat="server" />
    <asp:Label ID="lblSectionSep" runat="server" Text=":" />
</div>
<asp:DataGrid ID="dgCharList" runat="server" CssClass="Normal" AutoGenerateColumns="false" ShowHeader="false"
    AllowPaging="true" PageSize="10" PagerStyle-Mode="NumericPages" PagerStyle-CssClass="CommandButton"
    OnPageIndexChanged="dgCharList_PageIndexChanged" OnItemCreated="dgCharList_ItemCreated">
    <Columns>
        <asp:TemplateColumn>
            <ItemTemplate>
                <img src="<%# ClassIcon((string)Eval("Char_Class")) %>" alt="<%# Eval("Char_Class") %>" />
                <img src="<%# CharIcon((string)Eval("Char_Race"), (string)Eval("Char_Gender")) %>" alt="<%# Eval("Char_Race") %>" />
                <asp:Label ID="lblCharName" runat="server" Text='<%# Eval("Char_Name") %>' />
            </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate>
                <%# (int)Eval("CharStat_ID") < 0 ? "" : "<img src=\"" + StatIcon((string)Eval("Stat_Entry")) + "\" alt=\"\" /> " + Eval("Stat_Value_int") %>
            </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate>
                <asp:Label ID="lblLastLogin_time" runat="server" Text='<%# Eval("Game_Last_Login", "{0:g}") %>' />
                <asp:Label ID="lblLastLogin_label" runat="server" Text='<%# Eval("Game_Last_Login", "{0:d}") %>' />
            </ItemTemplate>
        </asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
