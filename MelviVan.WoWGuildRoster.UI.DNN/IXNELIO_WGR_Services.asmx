<%@ WebService Language="C#" Class="MelviVan.WoWGuildRoster.UI.DNN.IXNELIO_WGR_Services" %>
