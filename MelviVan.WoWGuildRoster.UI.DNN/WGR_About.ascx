<%@ Control Language="C#" AutoEventWireup="true" Inherits="DotNetNuke.Entities.Modules.PortalModuleBase" %>
<%@ Import Namespace="MelviVan.WoWGuildRoster.Business" %>
<div class="Normal">
    <h2><%= WGRDnnConstants.IXNELIO_WGR_DNN_AppName %></h2>
    <p>Version <%= WGRDnnConstants.IXNELIO_WGR_DNN_Version %></p>
    <p><a href="<%= WGRDnnConstants.IXNELIO_WGR_DNN_URL %>"><%= WGRDnnConstants.IXNELIO_WGR_DNN_URL %></a></p>
</div>
