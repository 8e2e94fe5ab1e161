<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_Settings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table cellspacing="0" cellpadding="2" border="0" summary="Guild Roster Settings">
    <tr>
        <td class="SubHead" width="200" valign="top"><dnn:Label ID="plOfficerRoles" runat="server" Text="Officer Roles" Suffix=":" ControlName="cblOfficerRoles" HelpText="The roles that see officer notes and may edit characters" /></td>
        <td><asp:CheckBoxList ID="cblOfficerRoles" runat="server" CssClass="Normal" RepeatColumns="2" /></td>
    </tr>
    <tr>
        <td class="SubHead" valign="top"><dnn:Label ID="plMemberRoles" runat="server" Text="Member Roles" Suffix=":" ControlName="cblMemberRoles" HelpText="The roles that see guild notes and may claim characters" /></td>
        <td><asp:CheckBoxList ID="cblMemberRoles" runat="server" CssClass="Normal" RepeatColumns="2" /></td>
    </tr>
    <tr>
        <td class="SubHead"><dnn:Label ID="plTestDisplay" runat="server" Text="Test Display" Suffix=":" ControlName="cbTestDisplay" HelpText="Shows the testing details of the roster" /></td>
        <td><asp:CheckBox ID="cbTestDisplay" runat="server" CssClass="Normal" /></td>
    </tr>
    <tr>
        <td class="SubHead"><dnn:Label ID="plEntriesPerPage" runat="server" Text="Lines Per Page" Suffix=":" ControlName="txtEntriesPerPage" HelpText="The number of characters on one page of a list" /></td>
        <td>
            <asp:TextBox ID="txtEntriesPerPage" runat="server" CssClass="NormalTextBox" Columns="4" />
            <asp:CompareValidator ID="valEntriesPerPage" runat="server" CssClass="NormalRed" ControlToValidate="txtEntriesPerPage" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="1" Display="Dynamic" ErrorMessage="Whole number of 1 or more" />
        </td>
    </tr>
    <tr>
        <td class="SubHead"><dnn:Label ID="plListsPerRow" runat="server" Text="Lists Per Row" Suffix=":" ControlName="txtListsPerRow" HelpText="The number of lists side by side" /></td>
        <td>
            <asp:TextBox ID="txtListsPerRow" runat="server" CssClass="NormalTextBox" Columns="4" />
            <asp:CompareValidator ID="valListsPerRow" runat="server" CssClass="NormalRed" ControlToValidate="txtListsPerRow" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="1" Display="Dynamic" ErrorMessage="Whole number of 1 or more" />
        </td>
    </tr>
    <tr>
        <td class="SubHead" valign="top"><dnn:Label ID="plDisplayType" runat="server" Text="Display Type" Suffix=":" ControlName="drpDisplayType" HelpText="How the roster's characters are listed" /></td>
        <td>
            <asp:DropDownList ID="drpDisplayType" runat="server" CssClass="NormalTextBox" AutoPostBack="true" OnSelectedIndexChanged="drpDisplayType_SelectedIndexChanged" />
            <asp:Label ID="lblDropDownBr" runat="server"><br /></asp:Label>
            <asp:DropDownList ID="drpClassSelection" runat="server" CssClass="NormalTextBox" />
            <asp:DropDownList ID="drpProfSelection" runat="server" CssClass="NormalTextBox" />
            <asp:DropDownList ID="drpRepSelection" runat="server" CssClass="NormalTextBox" />
            <asp:DropDownList ID="drpGuildRankSelection" runat="server" CssClass="NormalTextBox" />
            <asp:Panel ID="pnlLevelRange" runat="server" CssClass="Normal">
                <asp:Label ID="lblMinLevel" runat="server" CssClass="SubHead" Text="Min Level:" AssociatedControlID="txtMinLevel" />
                <asp:TextBox ID="txtMinLevel" runat="server" CssClass="NormalTextBox" Columns="3" />
                <asp:CompareValidator ID="vldMinLevel_int" runat="server" CssClass="NormalRed" ControlToValidate="txtMinLevel" Type="Integer" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="Whole number" />
                <asp:CompareValidator ID="vldMinLevel_min" runat="server" CssClass="NormalRed" ControlToValidate="txtMinLevel" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="1" Display="Dynamic" ErrorMessage="1 or more" />
                <asp:CompareValidator ID="vldMinLevel_max" runat="server" CssClass="NormalRed" ControlToValidate="txtMinLevel" Type="Integer" Operator="LessThanEqual" ValueToCompare="80" Display="Dynamic" ErrorMessage="80 or less" />
                <asp:Label ID="lblMaxLevel" runat="server" CssClass="SubHead" Text="Max Level:" AssociatedControlID="txtMaxLevel" />
                <asp:TextBox ID="txtMaxLevel" runat="server" CssClass="NormalTextBox" Columns="3" />
                <asp:CompareValidator ID="vldMaxLevel_int" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxLevel" Type="Integer" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="Whole number" />
                <asp:CompareValidator ID="vldMaxLevel_min" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxLevel" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="1" Display="Dynamic" ErrorMessage="1 or more" />
                <asp:CompareValidator ID="vldMaxLevel_max" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxLevel" Type="Integer" Operator="LessThanEqual" ValueToCompare="80" Display="Dynamic" ErrorMessage="80 or less" />
            </asp:Panel>
            <asp:Panel ID="pnlGRankRange" runat="server" CssClass="Normal">
                <asp:Label ID="lblMinGRank" runat="server" CssClass="SubHead" Text="Min Rank:" AssociatedControlID="txtMinGRank" />
                <asp:TextBox ID="txtMinGRank" runat="server" CssClass="NormalTextBox" Columns="3" />
                <asp:CompareValidator ID="vldMinGRank_int" runat="server" CssClass="NormalRed" ControlToValidate="txtMinGRank" Type="Integer" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="Whole number" />
                <asp:CompareValidator ID="vldMinGRank_min" runat="server" CssClass="NormalRed" ControlToValidate="txtMinGRank" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="0" Display="Dynamic" ErrorMessage="0 or more" />
                <asp:CompareValidator ID="vldMinGRank_max" runat="server" CssClass="NormalRed" ControlToValidate="txtMinGRank" Type="Integer" Operator="LessThanEqual" ValueToCompare="10" Display="Dynamic" ErrorMessage="10 or less" />
                <asp:Label ID="lblMaxGRank" runat="server" CssClass="SubHead" Text="Max Rank:" AssociatedControlID="txtMaxGRank" />
                <asp:TextBox ID="txtMaxGRank" runat="server" CssClass="NormalTextBox" Columns="3" />
                <asp:CompareValidator ID="vldMaxGRank_int" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxGRank" Type="Integer" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="Whole number" />
                <asp:CompareValidator ID="vldMaxGRank_min" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxGRank" Type="Integer" Operator="GreaterThanEqual" ValueToCompare="0" Display="Dynamic" ErrorMessage="0 or more" />
                <asp:CompareValidator ID="vldMaxGRank_max" runat="server" CssClass="NormalRed" ControlToValidate="txtMaxGRank" Type="Integer" Operator="LessThanEqual" ValueToCompare="10" Display="Dynamic" ErrorMessage="10 or less" />
            </asp:Panel>
        </td>
    </tr>
    <tr>
        <td class="SubHead"><dnn:Label ID="plShowMainsOnly" runat="server" Text="Show Mains Only" Suffix=":" ControlName="chbShowMainsOnly" HelpText="Lists only the main characters, not their alts" /></td>
        <td><asp:CheckBox ID="chbShowMainsOnly" runat="server" CssClass="Normal" /></td>
    </tr>
    <tr>
        <td class="SubHead"><dnn:Label ID="plArmoryStyleCols" runat="server" Text="Armory Style Columns" Suffix=":" ControlName="chbArmoryStyleCols" HelpText="Lists the characters in the armory's columns" /></td>
        <td><asp:CheckBox ID="chbArmoryStyleCols" runat="server" CssClass="Normal" /></td>
    </tr>
    <tr>
        <td class="SubHead" valign="top"><dnn:Label ID="lblRosterList" runat="server" Text="Rosters" Suffix=":" ControlName="dgRosterList" HelpText="The rosters this module shows" /></td>
        <td>
            <asp:DataGrid ID="dgRosterList" runat="server" AutoGenerateColumns="false" CssClass="Normal" CellPadding="2" GridLines="None" OnItemCreated="dgRosterList_ItemCreated">
                <HeaderStyle CssClass="SubHead" />
                <Columns>
                    <asp:BoundColumn DataField="Roster_ID" HeaderText="ID" />
                    <asp:BoundColumn DataField="Module_ID" Visible="false" />
                    <asp:BoundColumn DataField="Portal_ID" Visible="false" />
                    <asp:BoundColumn DataField="Guild_Name" HeaderText="Guild" />
                    <asp:TemplateColumn HeaderText="Show Guild">
                        <ItemTemplate><asp:CheckBox ID="cbShowGuild" runat="server" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="Allow LUA">
                        <ItemTemplate><asp:CheckBox ID="cbAllowLua" runat="server" /></ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
        </td>
    </tr>
</table>
