<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_View" %>
<asp:Table ID="tblCharLists" runat="server" CssClass="Normal" CellPadding="4" />
