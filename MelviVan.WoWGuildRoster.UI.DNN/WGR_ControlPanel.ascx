<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_ControlPanel" %>
<table class="Normal" cellspacing="0" cellpadding="4" border="0">
    <tr>
        <td><asp:LinkButton ID="lbRosters" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbRosters_Click"><asp:Image ID="imgRosters" runat="server" ImageUrl="images/wgr_cp_rosters.gif" AlternateText="Rosters" /> <asp:Label ID="lblRosters" runat="server" Text="Rosters" /></asp:LinkButton></td>
        <td><asp:LinkButton ID="lbArmoryService" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbArmory_Click"><asp:Image ID="imgArmoryService" runat="server" ImageUrl="images/wgr_cp_service.gif" AlternateText="Armory Service" /> <asp:Label ID="lblArmoryService" runat="server" Text="Armory Service" /></asp:LinkButton></td>
        <td><asp:LinkButton ID="lbLoads" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbLoads_Click"><asp:Image ID="imgLoads" runat="server" ImageUrl="images/wgr_cp_loads.gif" AlternateText="Data Loads" /> <asp:Label ID="lblLoads" runat="server" Text="Data Loads" /></asp:LinkButton></td>
        <td><asp:LinkButton ID="lbErrors" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbErrors_Click"><asp:Image ID="imgErrors" runat="server" ImageUrl="images/wgr_cp_errors.gif" AlternateText="Errors" /> <asp:Label ID="lblErrors" runat="server" Text="Errors" /></asp:LinkButton></td>
    </tr>
</table>
<asp:Label ID="lblViewType" runat="server" Visible="false" />

<asp:Panel ID="pnlRosterHeader" runat="server" CssClass="Normal">
    <asp:Label ID="lblRosterID" runat="server" Visible="false" />
    <asp:Label ID="lblRoster" runat="server" CssClass="SubHead" Text="Roster:" />
    <asp:Label ID="lblNoRoster" runat="server" CssClass="Normal" Text="No rosters have been added yet." />
    <asp:DropDownList ID="drpRosterName" runat="server" CssClass="NormalTextBox" AutoPostBack="true" OnSelectedIndexChanged="drpRosterName_SelectedIndexChanged" />
    <asp:LinkButton ID="lbAddRoster" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Add Roster" OnClick="lbAddRoster_Click" />
</asp:Panel>

<asp:Panel ID="pnlLoadHeader" runat="server" CssClass="Normal">
    <asp:Label ID="lblLoadInfo_Intro" runat="server" Text="The data loads of the guild rosters." /><br />
    <asp:Label ID="lblLoadInfo_CountLabel" runat="server" CssClass="SubHead" Text="Data Loads:" />
    <asp:Label ID="lblLoadInfo_CountValue" runat="server" />
    <asp:LinkButton ID="lbClearAllLoads" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbClearAllLoads_Click"><asp:Label ID="lblClearAllLoads" runat="server" Text="Clear All Loads" /></asp:LinkButton>
</asp:Panel>

<asp:Panel ID="pnlErrorHeader" runat="server" CssClass="Normal">
    <asp:Label ID="lblErrorInfo_Intro" runat="server" Text="The errors the guild roster has logged." /><br />
    <asp:Label ID="lblErrorInfo_CountLabel" runat="server" CssClass="SubHead" Text="Errors:" />
    <asp:Label ID="lblErrorInfo_CountValue" runat="server" />
    <asp:LinkButton ID="lbClearAllErrors" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="lbClearAllErrors_Click"><asp:Label ID="lblClearAllErrors" runat="server" Text="Clear All Errors" /></asp:LinkButton>
</asp:Panel>

<asp:Panel ID="pnlRosterSummary" runat="server" CssClass="Normal">
    Select a roster to edit it, or add a roster.
</asp:Panel>

<asp:Panel ID="pnlRosterInfo" runat="server">
    <table class="Normal" cellspacing="0" cellpadding="2" border="0">
        <tr><td class="SubHead"><asp:Label ID="lblGuildName" runat="server" Text="Guild Name:" /></td><td><asp:TextBox ID="txtGuildName" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblServerName" runat="server" Text="Server Name:" /></td><td><asp:TextBox ID="txtServerName" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblRegionName" runat="server" Text="Region:" /></td><td><asp:DropDownList ID="drpRegionName" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank0" runat="server" Text="Guild Rank 0:" /></td><td><asp:TextBox ID="txtGuildRank0" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank1" runat="server" Text="Guild Rank 1:" /></td><td><asp:TextBox ID="txtGuildRank1" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank2" runat="server" Text="Guild Rank 2:" /></td><td><asp:TextBox ID="txtGuildRank2" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank3" runat="server" Text="Guild Rank 3:" /></td><td><asp:TextBox ID="txtGuildRank3" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank4" runat="server" Text="Guild Rank 4:" /></td><td><asp:TextBox ID="txtGuildRank4" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank5" runat="server" Text="Guild Rank 5:" /></td><td><asp:TextBox ID="txtGuildRank5" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank6" runat="server" Text="Guild Rank 6:" /></td><td><asp:TextBox ID="txtGuildRank6" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank7" runat="server" Text="Guild Rank 7:" /></td><td><asp:TextBox ID="txtGuildRank7" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank8" runat="server" Text="Guild Rank 8:" /></td><td><asp:TextBox ID="txtGuildRank8" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank9" runat="server" Text="Guild Rank 9:" /></td><td><asp:TextBox ID="txtGuildRank9" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblGuildRank10" runat="server" Text="Guild Rank 10:" /></td><td><asp:TextBox ID="txtGuildRank10" runat="server" CssClass="NormalTextBox" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblPopulationMechanism" runat="server" Text="Population Mechanism:" /></td><td><asp:CheckBoxList ID="chkPopulationOptions" runat="server" CssClass="Normal" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblCharInfo" runat="server" Text="Character Info:" /></td><td><asp:CheckBoxList ID="chkCharInfoOptions" runat="server" CssClass="Normal" /></td></tr>
        <tr><td class="SubHead"><asp:Label ID="lblAuditInfo" runat="server" Text="Audit Info:" /></td><td><asp:Label ID="lblAuditInfoValue" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="lbForceReload" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Force Reload" OnClick="lbForceReload_Click" />&nbsp;
    <asp:LinkButton ID="lbSave" runat="server" CssClass="CommandButton" Text="Save" OnClick="lbSave_Click" />&nbsp;
    <asp:LinkButton ID="lbDelete" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Delete" OnClick="lbDelete_Click" />&nbsp;
    <asp:LinkButton ID="lbCancel" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Cancel" OnClick="lbCancel_Click" />
</asp:Panel>

<asp:Panel ID="pnlLoadInfo" runat="server">
    <asp:UpdatePanel ID="updLoadList" runat="server">
        <ContentTemplate>
            <asp:DataGrid ID="dgLoadList" runat="server" AutoGenerateColumns="false" CssClass="Normal" CellPadding="2" GridLines="Horizontal">
                <HeaderStyle CssClass="SubHead" />
                <Columns>
                    <asp:BoundColumn DataField="Load_ID" HeaderText="Load" />
                    <asp:BoundColumn DataField="Roster_ID_String" HeaderText="Roster" />
                    <asp:BoundColumn DataField="LoadType_String" HeaderText="Type" />
                    <asp:BoundColumn DataField="LoadStatus_String" HeaderText="Status" />
                    <asp:BoundColumn DataField="LastCharIdLoaded" HeaderText="Last Char" />
                    <asp:BoundColumn DataField="Load_StartedBy" HeaderText="Started By" />
                    <asp:BoundColumn DataField="Load_Source" HeaderText="Source" />
                    <asp:BoundColumn DataField="LoadTime_Started" HeaderText="Started" />
                    <asp:BoundColumn DataField="LoadTime_Ended" HeaderText="Ended" />
                    <asp:BoundColumn DataField="LoadCount_Adds" HeaderText="Adds" />
                    <asp:BoundColumn DataField="LoadCount_Updates" HeaderText="Updates" />
                    <asp:BoundColumn DataField="LoadCount_Skips" HeaderText="Skips" />
                    <asp:BoundColumn DataField="LoadCount_Errors" HeaderText="Errors" />
                </Columns>
            </asp:DataGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Panel>

<asp:Panel ID="pnlServiceInfo" runat="server" CssClass="Normal">
    <asp:Label ID="lblServiceList" runat="server" CssClass="SubHead" Text="Armory Service" /><br />
    <asp:Label ID="lblAboutTheService" runat="server" Text="The armory service reloads the guild rosters' characters from the WoW Armory on a schedule." /><br />
    <asp:Label ID="lblServiceStatus" runat="server" CssClass="SubHead" Text="Status:" />
    <asp:LinkButton ID="lbServiceEnable" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Enable" />
    <asp:Label ID="lblServiceStatusSep" runat="server" Text=" | " />
    <asp:LinkButton ID="lbServiceDisable" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Disable" /><br />
    <asp:Label ID="lblServiceFreq" runat="server" CssClass="SubHead" Text="Frequency:" />
    <asp:Label ID="lblServiceFreqInterval" runat="server" Text="Interval" />
    <asp:Label ID="lblServiceRetryInterval" runat="server" Text="Retry Interval" /><br />
    <asp:Label ID="lblServiceHistory" runat="server" CssClass="SubHead" Text="History:" />
    <asp:Label ID="lblLastRun" runat="server" Text="Last Run" />
    <asp:Label ID="lblNextRun" runat="server" Text="Next Run" /><br />
    <asp:LinkButton ID="lbServiceAdd" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Add Service" />&nbsp;
    <asp:LinkButton ID="lbServiceRemove" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Remove Service" />
</asp:Panel>

<asp:Panel ID="pnlErrorInfo" runat="server">
    <asp:UpdatePanel ID="updErrorList" runat="server">
        <ContentTemplate>
            <asp:DataGrid ID="dgErrorList" runat="server" AutoGenerateColumns="false" CssClass="Normal" CellPadding="2" GridLines="Horizontal">
                <HeaderStyle CssClass="SubHead" />
                <Columns>
                    <asp:BoundColumn DataField="ErrorID" HeaderText="Error" />
                    <asp:BoundColumn DataField="LoadID" HeaderText="Load" />
                    <asp:BoundColumn DataField="RosterID" HeaderText="Roster" />
                    <asp:BoundColumn DataField="CharID" HeaderText="Char" />
                    <asp:BoundColumn DataField="CharStatID" HeaderText="Char Stat" />
                    <asp:BoundColumn DataField="Error_DateTime" HeaderText="Time" />
                    <asp:BoundColumn DataField="Error_Type" HeaderText="Type" />
                    <asp:BoundColumn DataField="Error_AppInfo" HeaderText="Where" />
                    <asp:BoundColumn DataField="Error_Message" HeaderText="Message" />
                </Columns>
            </asp:DataGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Panel>

<p>
    <asp:LinkButton ID="lbReturn" runat="server" CssClass="CommandButton" CausesValidation="false" Text="Back" OnClick="lbBack_Click" />
    &nbsp;<asp:HyperLink ID="hlIXNELIO_WGR_site" runat="server" CssClass="CommandButton" />
</p>
