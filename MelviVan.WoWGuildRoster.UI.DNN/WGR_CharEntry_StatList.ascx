<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_CharEntry_StatList" %>
<asp:Label ID="lblParentModuleID" runat="server" Visible="false" />
<asp:Label ID="lblStatType" runat="server" Visible="false" />
<asp:Table ID="tblBaseStats" runat="server" CssClass="Normal" Caption="Base Stats">
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bStr" runat="server" CssClass="SubHead" Text="Strength:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bStr" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bAgi" runat="server" CssClass="SubHead" Text="Agility:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bAgi" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bSta" runat="server" CssClass="SubHead" Text="Stamina:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bSta" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bInt" runat="server" CssClass="SubHead" Text="Intellect:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bInt" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bSpi" runat="server" CssClass="SubHead" Text="Spirit:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bSpi" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_bArmor" runat="server" CssClass="SubHead" Text="Armor:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_bArmor" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Table ID="tblMelee" runat="server" CssClass="Normal" Caption="Melee">
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mWeapSk" runat="server" CssClass="SubHead" Text="Weapon Skill:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mWeapSk" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mDmg" runat="server" CssClass="SubHead" Text="Damage:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mDmg" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mSpd" runat="server" CssClass="SubHead" Text="Speed:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mSpd" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mPower" runat="server" CssClass="SubHead" Text="Power:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mPower" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mHR" runat="server" CssClass="SubHead" Text="Hit Rating:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mHR" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_mCritCh" runat="server" CssClass="SubHead" Text="Crit Chance:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_mCritCh" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Table ID="tblRanged" runat="server" CssClass="Normal" Caption="Ranged">
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rWeapSk" runat="server" CssClass="SubHead" Text="Weapon Skill:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rWeapSk" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rDmg" runat="server" CssClass="SubHead" Text="Damage:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rDmg" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rSpd" runat="server" CssClass="SubHead" Text="Speed:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rSpd" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rPower" runat="server" CssClass="SubHead" Text="Power:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rPower" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rHR" runat="server" CssClass="SubHead" Text="Hit Rating:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rHR" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_rCritCh" runat="server" CssClass="SubHead" Text="Crit Chance:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_rCritCh" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Table ID="tblSpell" runat="server" CssClass="Normal" Caption="Spell">
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sBnsDmg" runat="server" CssClass="SubHead" Text="Bonus Damage:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sBnsDmg" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sBnsHeal" runat="server" CssClass="SubHead" Text="Bonus Healing:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sBnsHeal" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sHR" runat="server" CssClass="SubHead" Text="Hit Rating:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sHR" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sCritCh" runat="server" CssClass="SubHead" Text="Crit Rating:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sCritCh" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sPen" runat="server" CssClass="SubHead" Text="Penetration:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sPen" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_sManaReg" runat="server" CssClass="SubHead" Text="Mana Regen:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_sManaReg" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Table ID="tblDefense" runat="server" CssClass="Normal" Caption="Defense">
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dArmor" runat="server" CssClass="SubHead" Text="Armor:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dArmor" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dDefense" runat="server" CssClass="SubHead" Text="Defense:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dDefense" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dDodge" runat="server" CssClass="SubHead" Text="Dodge:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dDodge" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dParry" runat="server" CssClass="SubHead" Text="Parry:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dParry" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dBlock" runat="server" CssClass="SubHead" Text="Block:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dBlock" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:Label ID="lblLbl_dResil" runat="server" CssClass="SubHead" Text="Resilience:" /></asp:TableCell><asp:TableCell><asp:Label ID="lblVal_dResil" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
