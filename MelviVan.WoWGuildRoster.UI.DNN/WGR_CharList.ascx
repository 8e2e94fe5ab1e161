<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_CharList" %>
<div class="Normal">
    <div style="display: none">
        <asp:Label ID="lblParentModuleID" runat="server" />
        <asp:Label ID="lblParentPortalID" runat="server" />
        <asp:Label ID="lblSectionLoadType" runat="server" />
        <asp:Label ID="lblSectionTitle" runat="server" />
        <asp:Label ID="lblMinLevel" runat="server" />
        <asp:Label ID="lblMaxLevel" runat="server" />
        <asp:Label ID="lblRowsize" runat="server" />
        <asp:CheckBox ID="chbShowMainsOnly" runat="server" />
        <asp:CheckBox ID="chbArmoryStyleCols" runat="server" />
    </div>
    <asp:Image ID="imgSectionImage" runat="server" />
    <asp:Label ID="lblDisplayTitle" runat="server" CssClass="SubHead" />
    <asp:Label ID="lblSectionSep" runat="server" Text="<br />" />
    <span id="spnPagerTop" runat="server" class="Normal"></span>
    <span id="spnResults" runat="server" class="Normal"></span>
    <span id="spnPagerBottom" runat="server" class="Normal"></span>
</div>
<% if (Context.Items["WGR_CharList.Script"] == null) { Context.Items["WGR_CharList.Script"] = true; %>
<script type="text/javascript">
    // Fills a WGR_CharList (its controls' ids start with id + '_') with one page of characters from IXNELIO_WGR_Services
    function WGR_CharList_Load(id, charNavUrl, imgDir, page) {
        var el = function (name) { return document.getElementById(id + '_' + name); };
        var text = function (name) { return el(name).textContent; };
        var service = MelviVan.WoWGuildRoster.UI.DNN.IXNELIO_WGR_Services;
        var title = text('lblSectionTitle'), range = [parseInt(text('lblMinLevel')), parseInt(text('lblMaxLevel'))];
        var size = parseInt(text('lblRowsize')), armoryCols = el('chbArmoryStyleCols').checked;
        var failed = function (error) { el('spnResults').innerHTML = ''; el('spnResults').appendChild(document.createTextNode(error.get_message())); };

        // Load type: [list method, count method, arguments before start and count, arguments after them]
        var type = text('lblSectionLoadType'), call = {
            'class': ['ByClass', 'ByClass', [title], []],
            'prof': ['ByProf', 'ByProf', [title], []],
            'rep': ['ByRep', 'ByRep', [title], []],
            'guild_rank': ['ByGRank', 'ByGRank', [parseInt(title)], []],
            'bylevel_all': ['ByLevelAll', 'ByLevelAll', [], []],
            'bylevel_range': ['ByLevelRange', 'ByLevelRange', [], range],
            'bylevel_range_alpha': ['ByLevelRange_AlphaSort', 'ByLevelRange', [], range],
            'bygrank_all': ['ByGRankAll', 'ByGRankAll', [], []],
            'bygrank_range': ['ByGRankRange', 'ByGRankRange', [], range]
        }[type];

        var showPage = function (entries) {
            var table = document.createElement('table');
            for (var i = 0; i < entries.length; i++) {
                var entry = entries[i], row = table.insertRow(-1), link = document.createElement('a');
                link.href = charNavUrl.replace('{0}', entry.Char_ID);
                link.appendChild(document.createTextNode(entry.Char_Name));
                link.onmouseover = (function (html) { return function () { return overlib(html); }; })(entry.PopupHtml.replace(/\\'/g, "'").replace(/\{imgDir\}/g, imgDir));
                link.onmouseout = function () { return nd(); };
                row.insertCell(-1).appendChild(link);
                var cols = [entry.Char_Level, entry.Char_Class].concat(armoryCols ? [entry.Char_Race, entry.Game_Guild_RankName] : [], entry.StatValue ? [entry.StatValue] : []);
                for (var c = 0; c < cols.length; c++)
                    row.insertCell(-1).appendChild(document.createTextNode(cols[c]));
            }
            el('spnResults').innerHTML = '';
            el('spnResults').appendChild(table);
        };

        var showPager = function (count) {
            var pagers = [el('spnPagerTop'), el('spnPagerBottom')];
            for (var p = 0; p < pagers.length; p++) {
                pagers[p].innerHTML = '';
                for (var n = 0; count > size && n * size < count; n++) {
                    var item = document.createElement(n == page ? 'b' : 'a');
                    item.appendChild(document.createTextNode(n + 1));
                    if (n != page) {
                        item.href = '#';
                        item.onclick = (function (n) { return function () { WGR_CharList_Load(id, charNavUrl, imgDir, n); return false; }; })(n);
                    }
                    pagers[p].appendChild(item);
                    pagers[p].appendChild(document.createTextNode(' '));
                }
            }
        };

        if (type == 'alts') { // the alts of the main character whose id is the title
            service.GetCharEntries_DNN_ByMain(parseInt(title), showPage, failed);
            return;
        }
        var head = [parseInt(text('lblParentModuleID')), parseInt(text('lblParentPortalID'))].concat(call[2]);
        var mainsOnly = el('chbShowMainsOnly').checked;
        service['GetCharEntries_DNN_' + call[0]].apply(service, head.concat([page * size + 1, size], call[3], [mainsOnly, showPage, failed]));
        service['GetCharEntriesCount_DNN_' + call[1]].apply(service, head.concat(call[3], [mainsOnly, showPager, failed]));
    }
</script>
<% } %>
<script type="text/javascript">
    Sys.Application.add_load(function () { WGR_CharList_Load('<%= ClientID %>', '<%= CharNavUrl("{0}") %>', '<%= ResolveUrl("images") %>', 0); });
</script>
