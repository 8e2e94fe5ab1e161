<%@ Control Language="C#" AutoEventWireup="true" Inherits="MelviVan.WoWGuildRoster.UI.DNN.WGR_CharEntry" %>
<%@ Register TagPrefix="wgr" TagName="CharList" Src="WGR_CharList.ascx" %>
<asp:Panel ID="pnlAdminOptions" runat="server" CssClass="Normal" Visible="false">
    <span class="SubHead">Test display as:</span>
    <asp:CheckBox ID="cbTestDisplay_Members" runat="server" Text="Member" />
    <asp:CheckBox ID="cbTestDisplay_Officers" runat="server" Text="Officer" />
    <asp:Button ID="btnTestDisplayOptions_Refresh" runat="server" Text="Refresh" CssClass="CommandButton" OnClick="btnTestDisplayOptions_Refresh_Click" />
</asp:Panel>
<asp:Label ID="lblErrorMsg" runat="server" CssClass="NormalRed" Visible="false" />
<asp:Panel ID="pnlCharInfo" runat="server" CssClass="Normal">
    <%-- Name, guild, server, class and talent specs --%>
    <div>
        <asp:Image ID="imgCharIcon" runat="server" AlternateText="Character icon" Visible="false" />
        <asp:HyperLink ID="hlChar_Name" runat="server" CssClass="Head" />
        <asp:Label ID="lblChar_GuildValue" runat="server" CssClass="SubHead" />
        <asp:Label ID="lblChar_ServerValue" runat="server" CssClass="Normal" />
    </div>
    <asp:Panel ID="divClassInfo" runat="server">
        <asp:Label ID="lblChar_RaceGenderInfoValue" runat="server" />
        <asp:Label ID="lblChar_ClassInfoValue" runat="server" />
    </asp:Panel>
    <asp:Panel ID="divCharSpec1" runat="server">
        <asp:Image ID="imgSpec1Image" runat="server" AlternateText="Spec 1" />
        <asp:Image ID="imgSpec1PrimaryCheck" runat="server" ImageUrl="images/checked.gif" AlternateText="Active spec" Visible="false" />
        <asp:Label ID="lblProf_TalentSpec1" runat="server" CssClass="SubHead" />
        <asp:HyperLink ID="hlProf_TalentNumb1" runat="server" />
    </asp:Panel>
    <asp:Image ID="imgPlaceholder" runat="server" ImageUrl="images/spacer.gif" AlternateText="" />
    <asp:Panel ID="divCharSpec2" runat="server">
        <asp:Image ID="imgSpec2Image" runat="server" AlternateText="Spec 2" />
        <asp:Image ID="imgSpec2PrimaryCheck" runat="server" ImageUrl="images/checked.gif" AlternateText="Active spec" Visible="false" />
        <asp:Label ID="lblProf_TalentSpec2" runat="server" CssClass="SubHead" />
        <asp:HyperLink ID="hlProf_TalentNumb2" runat="server" />
    </asp:Panel>

    <%-- Audit lines --%>
    <asp:Image ID="Image5" runat="server" ImageUrl="images/spacer.gif" AlternateText="" />
    <asp:Table ID="tAuditInfo" runat="server" CssClass="Normal">
        <asp:TableRow ID="trLastLoginInfo" runat="server">
            <asp:TableCell ID="tcWowLastLoginLabel" runat="server"><asp:Label ID="lblWoW_LastLogin" runat="server" CssClass="SubHead" Text="Last Login:" /></asp:TableCell>
            <asp:TableCell ID="tcWowLastLoginValue" runat="server"><asp:Label ID="lblWoW_Last_LoginValue" runat="server" /></asp:TableCell>
        </asp:TableRow>
        <asp:TableRow ID="trLastLoadInfo" runat="server">
            <asp:TableCell ID="tcWowLastLoadLabel" runat="server"><asp:Label ID="lblWowLastLoadLabel" runat="server" CssClass="SubHead" Text="Last Load:" /></asp:TableCell>
            <asp:TableCell ID="tcWowLastLoadValue" runat="server"><asp:Label ID="lblWowLastLoadTimeValue" runat="server" />&nbsp;<asp:Label ID="lblWowLastLoadByValue" runat="server" /></asp:TableCell>
        </asp:TableRow>
        <asp:TableRow ID="trLastUpdateInfo" runat="server">
            <asp:TableCell ID="tcWowLastUpdateLabel" runat="server"><asp:Label ID="lblWowLastUpdateLabel" runat="server" CssClass="SubHead" Text="Last Update:" /></asp:TableCell>
            <asp:TableCell ID="tcWowLastUpdateValue" runat="server"><asp:Label ID="lblWowLastUpdateTimeValue" runat="server" />&nbsp;<asp:Label ID="lblWowLastUpdateByValue" runat="server" /></asp:TableCell>
        </asp:TableRow>
    </asp:Table>

    <%-- Health and secondary bars, armor and attributes --%>
    <div>
        <asp:Image ID="Image2" runat="server" ImageUrl="images/IconSmall_basestats.png" AlternateText="" />
        <asp:Label ID="divBaseStatsHeader_Title" runat="server" CssClass="SubHead" Text="Base Stats" />
    </div>
    <asp:Panel ID="divBaseStatsDetails" runat="server">
        <asp:Label ID="lblTitle_BaseStats" runat="server" CssClass="SubHead" Text="Attributes" />
        <div><asp:Image ID="imgStat_Health" runat="server" ImageUrl="images/IconSmall_health.png" AlternateText="Health" /> <asp:Label ID="lblStat_HealthLabel" runat="server" Text="Health" /> <asp:Label ID="lblStat_Health" runat="server" /></div>
        <div><asp:Image ID="imgStat_Secondary" runat="server" ImageUrl="images/IconSmall_mana.png" AlternateText="Mana" /> <asp:Label ID="lblStat_SecondaryLabel" runat="server" /> <asp:Label ID="lblStat_Secondary" runat="server" /></div>
        <div><asp:Image ID="imgStat_Armor" runat="server" ImageUrl="images/IconSmall_armor.png" AlternateText="Armor" /> <asp:Label ID="lblStat_ArmorLabel" runat="server" Text="Armor" />: <asp:Label ID="lblStat_Armor" runat="server" /></div>
        <div><asp:Image ID="imgBaseStat_Str" runat="server" ImageUrl="images/IconSmall_strength.png" AlternateText="Strength" /> <asp:Label ID="lblBaseStat_Str" runat="server" Text="Strength" />: <asp:Label ID="lblBaseStat_StrNum" runat="server" /></div>
        <div><asp:Image ID="imgBaseStat_Agi" runat="server" ImageUrl="images/IconSmall_agility.png" AlternateText="Agility" /> <asp:Label ID="lblBaseStat_Agi" runat="server" Text="Agility" />: <asp:Label ID="lblBaseStat_AgiNum" runat="server" /></div>
        <div><asp:Image ID="imgBaseStat_Sta" runat="server" ImageUrl="images/IconSmall_stamina.png" AlternateText="Stamina" /> <asp:Label ID="lblBaseStat_Sta" runat="server" Text="Stamina" />: <asp:Label ID="lblBaseStat_StaNum" runat="server" /></div>
        <div><asp:Image ID="imgBaseStat_Int" runat="server" ImageUrl="images/IconSmall_intellect.png" AlternateText="Intellect" /> <asp:Label ID="lblBaseStat_Int" runat="server" Text="Intellect" />: <asp:Label ID="lblBaseStat_IntNum" runat="server" /></div>
        <div><asp:Image ID="imgBaseStat_Spi" runat="server" ImageUrl="images/IconSmall_spirit.png" AlternateText="Spirit" /> <asp:Label ID="lblBaseStat_Spi" runat="server" Text="Spirit" />: <asp:Label ID="lblBaseStat_SpiNum" runat="server" /></div>
    </asp:Panel>

    <%-- Site user, main and alts (the header panel is shown when any of them is) --%>
    <div>
        <asp:Panel ID="divRelatedToons" runat="server">
            <asp:Image ID="imgRelatedToons" runat="server" ImageUrl="images/IconSmall_related.png" AlternateText="" />
            <asp:Label ID="lblHeaderRelatedToons" runat="server" CssClass="SubHead" Text="Related Characters" />
        </asp:Panel>
        <asp:Panel ID="divDnnUser" runat="server">
            <asp:Label ID="lblDNN_User" runat="server" CssClass="SubHead" Text="Site User:" />
            <asp:DropDownList ID="dropDNN_User" runat="server" CssClass="NormalTextBox" />
        </asp:Panel>
        <asp:Panel ID="divPrimaryChar" runat="server">
            <asp:Label ID="lblPrimary_Char" runat="server" CssClass="SubHead" Text="Main Character:" />
            <asp:CheckBox ID="cbPrimary_Char" runat="server" />
        </asp:Panel>
        <asp:Panel ID="divAltToMain" runat="server">
            <asp:Label ID="lblAlt_to_Main" runat="server" CssClass="SubHead" Text="Alt of:" />
            <asp:DropDownList ID="dropAlt_to_Main" runat="server" CssClass="NormalTextBox" />
            <asp:HyperLink ID="lnkMainCharacter" runat="server" />
        </asp:Panel>
        <asp:Panel ID="divAltChars" runat="server">
            <asp:Label ID="lblAltChars" runat="server" CssClass="SubHead" Text="Alts:" />
            <wgr:CharList ID="rstAltList" runat="server" />
        </asp:Panel>
        <asp:Label ID="lblNoAlts" runat="server" Text="No alts" />
    </div>

    <%-- Professions --%>
    <asp:Panel ID="divCharEntryProfessions" runat="server">
        <asp:Image ID="Image1" runat="server" ImageUrl="images/IconSmall_professions.png" AlternateText="" />
        <asp:Label ID="lblProf_ProfLabel" runat="server" CssClass="SubHead" Text="Professions" />
        <div><asp:Image ID="imgProf1Icon" runat="server" /> <asp:Label ID="lblProf_Prof1Label" runat="server" /> <asp:Label ID="lblProf_Prof1" runat="server" /></div>
        <div><asp:Image ID="imgProf2Icon" runat="server" /> <asp:Label ID="lblProf_Prof2Label" runat="server" /> <asp:Label ID="lblProf_Prof2" runat="server" /></div>
    </asp:Panel>

    <%-- Combat stats: defense, melee, ranged --%>
    <asp:Panel ID="divCombatStats" runat="server">
        <asp:Image ID="Image3" runat="server" ImageUrl="images/IconSmall_combat.png" AlternateText="" />
        <asp:Label ID="divCombatStatsHeader_Title" runat="server" CssClass="SubHead" Text="Combat Stats" />
        <asp:Panel ID="divDefenseStats" runat="server">
            <asp:Label ID="Label23" runat="server" CssClass="SubHead" Text="Defense" />
            <div><asp:Image ID="imgDefStat_Def" runat="server" ImageUrl="images/IconSmall_defense.png" AlternateText="Defense" /> <asp:Label ID="lblDefStat_Def" runat="server" Text="Defense" />: <asp:Label ID="lblDefStat_DefNum" runat="server" /></div>
            <div><asp:Image ID="imgDefStat_Res" runat="server" ImageUrl="images/IconSmall_resilience.png" AlternateText="Resilience" /> <asp:Label ID="lblDefStat_Res" runat="server" Text="Resilience" />: <asp:Label ID="lblDefStat_ResNum" runat="server" /></div>
            <div><asp:Image ID="imgDefStat_Ddg" runat="server" ImageUrl="images/IconSmall_dodge.png" AlternateText="Dodge" /> <asp:Label ID="lblDefStat_Ddg" runat="server" Text="Dodge" />: <asp:Label ID="lblDefStat_DdgNum" runat="server" /></div>
            <div><asp:Image ID="imgDefStat_Par" runat="server" ImageUrl="images/IconSmall_parry.png" AlternateText="Parry" /> <asp:Label ID="lblDefStat_Par" runat="server" Text="Parry" />: <asp:Label ID="lblDefStat_ParNum" runat="server" /></div>
            <div><asp:Image ID="imgDefStat_Blk" runat="server" ImageUrl="images/IconSmall_block.png" AlternateText="Block" /> <asp:Label ID="lblDefStat_Blk" runat="server" Text="Block" />: <asp:Label ID="lblDefStat_BlkNum" runat="server" /></div>
        </asp:Panel>
        <asp:Panel ID="divMeleeStats" runat="server">
            <asp:Label ID="Label1" runat="server" CssClass="SubHead" Text="Melee" />
            <div><asp:Image ID="imgMlStat_Pwr" runat="server" ImageUrl="images/IconSmall_attackpower.png" AlternateText="Power" /> <asp:Label ID="lblMlStat_Pwr" runat="server" Text="Power" />: <asp:Label ID="lblMlStat_PwrNum" runat="server" /></div>
            <div><asp:Image ID="imgMlStat_Crit" runat="server" ImageUrl="images/IconSmall_crit.png" AlternateText="Crit Rating" /> <asp:Label ID="lblMlStat_Crit" runat="server" Text="Crit Rating" />: <asp:Label ID="lblMlStat_CritNum" runat="server" /></div>
            <div><asp:Image ID="imgMlStat_HR" runat="server" ImageUrl="images/IconSmall_hit.png" AlternateText="Hit Rating" /> <asp:Label ID="lblMlStat_HR" runat="server" Text="Hit Rating" />: <asp:Label ID="lblMlStat_HRNum" runat="server" /></div>
            <div><asp:Image ID="imgMlStat_Pen" runat="server" ImageUrl="images/IconSmall_penetration.png" AlternateText="Armor Penetration" /> <asp:Label ID="lblMlStat_Pen" runat="server" Text="Armor Penetration" />: <asp:Label ID="lblMlStat_PenNum" runat="server" /></div>
            <div><asp:Image ID="imgMlStat_Hst" runat="server" ImageUrl="images/IconSmall_haste.png" AlternateText="Haste Rating" /> <asp:Label ID="lblMlStat_Hst" runat="server" Text="Haste Rating" />: <asp:Label ID="lblMlStat_HstNum" runat="server" /></div>
            <div><asp:Image ID="imgMlStat_Exp" runat="server" ImageUrl="images/IconSmall_expertise.png" AlternateText="Expertise" /> <asp:Label ID="lblMlStat_Exp" runat="server" Text="Expertise" />: <asp:Label ID="lblMlStat_ExpNum" runat="server" /></div>
        </asp:Panel>
        <asp:Panel ID="divRangeStats" runat="server">
            <asp:Label ID="Label44" runat="server" CssClass="SubHead" Text="Ranged" />
            <div><asp:Image ID="imgRngStat_Pwr" runat="server" ImageUrl="images/IconSmall_attackpower.png" AlternateText="Power" /> <asp:Label ID="lblRngStat_Pwr" runat="server" Text="Power" />: <asp:Label ID="lblRngStat_PwrNum" runat="server" /></div>
            <div><asp:Image ID="imgRngStat_Crt" runat="server" ImageUrl="images/IconSmall_crit.png" AlternateText="Crit Rating" /> <asp:Label ID="lblRngStat_Crt" runat="server" Text="Crit Rating" />: <asp:Label ID="lblRngStat_CrtNum" runat="server" /></div>
            <div><asp:Image ID="imgRngStat_HR" runat="server" ImageUrl="images/IconSmall_hit.png" AlternateText="Hit Rating" /> <asp:Label ID="lblRngStat_HR" runat="server" Text="Hit Rating" />: <asp:Label ID="lblRngStat_HRNum" runat="server" /></div>
            <div><asp:Image ID="imgRngStat_Pen" runat="server" ImageUrl="images/IconSmall_penetration.png" AlternateText="Armor Penetration" /> <asp:Label ID="lblRngStat_Pen" runat="server" Text="Armor Penetration" />: <asp:Label ID="lblRngStat_PenNum" runat="server" /></div>
            <div><asp:Image ID="imgRngStat_Hst" runat="server" ImageUrl="images/IconSmall_haste.png" AlternateText="Haste Rating" /> <asp:Label ID="lblRngStat_Hst" runat="server" Text="Haste Rating" />: <asp:Label ID="lblRngStat_HstNum" runat="server" /></div>
        </asp:Panel>
    </asp:Panel>

    <%-- Spell stats: spell power of the active school (or every school), crit/hit/penetration/haste, mana regen --%>
    <asp:Panel ID="divSpellStats" runat="server">
        <asp:Image ID="Image4" runat="server" ImageUrl="images/IconSmall_spell.png" AlternateText="" />
        <asp:Label ID="Label2" runat="server" CssClass="SubHead" Text="Spell Stats" />
        <asp:Panel ID="divSpellStatDetails" runat="server">
            <asp:Label ID="lblTitle_SpellStats" runat="server" CssClass="SubHead" Text="Spell" />
            <div><asp:Image ID="imgSpell_SpPower" runat="server" /> <asp:Label ID="lblSpell_SpPower" runat="server" Text="Spell Power" />: <asp:Label ID="lblSpell_SpPowerNum" runat="server" /></div>
            <div><asp:Image ID="imgSpell_Crit" runat="server" ImageUrl="images/IconSmall_crit.png" AlternateText="Crit Rating" /> <asp:Label ID="lblSpell_Crit" runat="server" Text="Crit Rating" />: <asp:Label ID="lblSpell_CritNum" runat="server" /></div>
            <div><asp:Image ID="imgSpell_HitR" runat="server" ImageUrl="images/IconSmall_hit.png" AlternateText="Hit Rating" /> <asp:Label ID="lblSpell_HitR" runat="server" Text="Hit Rating" />: <asp:Label ID="lblSpell_HitRNum" runat="server" /></div>
            <div><asp:Image ID="imgSpell_Pene" runat="server" ImageUrl="images/IconSmall_penetration.png" AlternateText="Spell Penetration" /> <asp:Label ID="lblSpell_Pene" runat="server" Text="Spell Penetration" />: <asp:Label ID="lblSpell_PeneNum" runat="server" /></div>
            <div><asp:Image ID="imgSpell_Haste" runat="server" ImageUrl="images/IconSmall_haste.png" AlternateText="Haste Rating" /> <asp:Label ID="lblSpell_Haste" runat="server" Text="Haste Rating" />: <asp:Label ID="lblSpell_HasteNum" runat="server" /></div>
        </asp:Panel>
        <asp:Panel ID="divSpellDamage" runat="server">
            <asp:Label ID="lblTitle_SpellDamage" runat="server" CssClass="SubHead" Text="Spell Power (crit %)" />
            <div><asp:Image ID="imgSpDmg_Arcane" runat="server" ImageUrl="images/IconSmall_arcane.png" AlternateText="Arcane" /> <asp:Label ID="lblSpDmg_Arcane" runat="server" Text="Arcane Damage" />: <asp:Label ID="lblSpDmg_ArcaneNum" runat="server" /> <asp:Label ID="lblSpDmg_ArcanePer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Fire" runat="server" ImageUrl="images/IconSmall_fire.png" AlternateText="Fire" /> <asp:Label ID="lblSpDmg_Fire" runat="server" Text="Fire Damage" />: <asp:Label ID="lblSpDmg_FireNum" runat="server" /> <asp:Label ID="lblSpDmg_FirePer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Frost" runat="server" ImageUrl="images/IconSmall_frost.png" AlternateText="Frost" /> <asp:Label ID="lblSpDmg_Frost" runat="server" Text="Frost Damage" />: <asp:Label ID="lblSpDmg_FrostNum" runat="server" /> <asp:Label ID="lblSpDmg_FrostPer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Holy" runat="server" ImageUrl="images/IconSmall_holy.png" AlternateText="Holy" /> <asp:Label ID="lblSpDmg_Holy" runat="server" Text="Holy Damage" />: <asp:Label ID="lblSpDmg_HolyNum" runat="server" /> <asp:Label ID="lblSpDmg_HolyPer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Ntr" runat="server" ImageUrl="images/IconSmall_nature.png" AlternateText="Nature" /> <asp:Label ID="lblSpDmg_Ntr" runat="server" Text="Nature Damage" />: <asp:Label ID="lblSpDmg_NtrNum" runat="server" /> <asp:Label ID="lblSpDmg_NtrPer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Shd" runat="server" ImageUrl="images/IconSmall_shadow.png" AlternateText="Shadow" /> <asp:Label ID="lblSpDmg_Shd" runat="server" Text="Shadow Damage" />: <asp:Label ID="lblSpDmg_ShdNum" runat="server" /> <asp:Label ID="lblSpDmg_ShdPer" runat="server" /></div>
            <div><asp:Image ID="imgSpDmg_Heal" runat="server" ImageUrl="images/IconSmall_healing.png" AlternateText="Healing" /> <asp:Label ID="lblSpDmg_Heal" runat="server" Text="Bonus Healing" />: <asp:Label ID="lblSpDmg_HealNum" runat="server" /></div>
        </asp:Panel>
        <asp:Panel ID="divManaRegen" runat="server">
            <asp:Label ID="Label3" runat="server" CssClass="SubHead" Text="Mana Regen" />
            <div><asp:Image ID="imgSpRegen_Mp5In" runat="server" ImageUrl="images/IconSmall_manaregen.png" AlternateText="While Casting" /> <asp:Label ID="lblSpRegen_Mp5In" runat="server" Text="While Casting" />: <asp:Label ID="lblSpRegen_Mp5InNum" runat="server" /></div>
            <div><asp:Image ID="imgSpRegen_Mp5Out" runat="server" ImageUrl="images/IconSmall_manaregen.png" AlternateText="Not Casting" /> <asp:Label ID="lblSpRegen_Mp5Out" runat="server" Text="Not Casting" />: <asp:Label ID="lblSpRegen_Mp5OutNum" runat="server" /></div>
        </asp:Panel>
    </asp:Panel>

    <%-- Guild and officer notes (the header panel is shown when either is) --%>
    <div>
        <asp:Panel ID="divCharEntryGuildInfo" runat="server">
            <asp:Image ID="imgGuildInfo" runat="server" ImageUrl="images/IconSmall_guild.png" AlternateText="" />
            <asp:Label ID="lblHeaderGuildInfo" runat="server" CssClass="SubHead" Text="Guild Info" />
        </asp:Panel>
        <asp:Panel ID="divGuildNotes" runat="server">
            <asp:Label ID="lblWoW_Guild_NotesLabel" runat="server" CssClass="SubHead" Text="Guild Notes:" />
            <asp:Label ID="lblWoW_Guild_NotesValue" runat="server" />
        </asp:Panel>
        <asp:Panel ID="divGuildOfficerNotes" runat="server">
            <asp:Label ID="lblWoW_Officer_NotesLabel" runat="server" CssClass="SubHead" Text="Officer Notes:" />
            <asp:Label ID="lblWoW_Officer_NotesValue" runat="server" />
        </asp:Panel>
    </div>

    <%-- Arena teams --%>
    <asp:Panel ID="divCharArenaInfo" runat="server">
        <asp:Image ID="imgArenaStats" runat="server" ImageUrl="images/IconSmall_arena.png" AlternateText="" />
        <asp:Label ID="lblHeaderPvP" runat="server" CssClass="SubHead" Text="Arena Teams" />
        <asp:Table ID="tblPvPInfo" runat="server" CssClass="Normal">
            <asp:TableRow ID="trPvpNoData" runat="server">
                <asp:TableCell ID="tcPvpNoData" runat="server" ColumnSpan="2"><asp:Label ID="lblPvpNoData" runat="server" Text="No arena teams" /></asp:TableCell>
            </asp:TableRow>
            <asp:TableRow ID="trPvp2v2" runat="server" Visible="false">
                <asp:TableCell ID="tcPvp2v2Label" runat="server"><asp:Label ID="lblSection2v2" runat="server" CssClass="SubHead" Text="2v2" /></asp:TableCell>
                <asp:TableCell ID="tcPvp2v2Value" runat="server">
                    <div><asp:Label ID="lbl2v2Name_label" runat="server" Text="Team:" />&nbsp;<asp:Label ID="lbl2v2Name_value" runat="server" /></div>
                    <div><asp:Label ID="lbl2v2Rank_label" runat="server" Text="Rank:" />&nbsp;<asp:Label ID="lbl2v2Rank_value" runat="server" /></div>
                    <div><asp:Label ID="lbl2v2Rate_label" runat="server" Text="Personal Rating:" />&nbsp;<asp:Label ID="lbl2v2Rate_value" runat="server" /></div>
                    <div><asp:Label ID="lbl2v2GaWW_label" runat="server" Text="Wins / Games (week):" />&nbsp;<asp:Label ID="lbl2v2GaWW_value" runat="server" /></div>
                    <div><asp:Label ID="lbl2v2GaWS_label" runat="server" Text="Wins / Games (season):" />&nbsp;<asp:Label ID="lbl2v2GaWS_value" runat="server" /></div>
                </asp:TableCell>
            </asp:TableRow>
            <asp:TableRow ID="trPvp3v3" runat="server" Visible="false">
                <asp:TableCell ID="tcPvp3v3Label" runat="server"><asp:Label ID="lblSection3v3" runat="server" CssClass="SubHead" Text="3v3" /></asp:TableCell>
                <asp:TableCell ID="tcPvp3v3Value" runat="server">
                    <div><asp:Label ID="lbl3v3Name_label" runat="server" Text="Team:" />&nbsp;<asp:Label ID="lbl3v3Name_value" runat="server" /></div>
                    <div><asp:Label ID="lbl3v3Rank_label" runat="server" Text="Rank:" />&nbsp;<asp:Label ID="lbl3v3Rank_value" runat="server" /></div>
                    <div><asp:Label ID="lbl3v3Rate_label" runat="server" Text="Personal Rating:" />&nbsp;<asp:Label ID="lbl3v3Rate_value" runat="server" /></div>
                    <div><asp:Label ID="lbl3v3GaWW_label" runat="server" Text="Wins / Games (week):" />&nbsp;<asp:Label ID="lbl3v3GaWW_value" runat="server" /></div>
                    <div><asp:Label ID="lbl3v3GaWS_label" runat="server" Text="Wins / Games (season):" />&nbsp;<asp:Label ID="lbl3v3GaWS_value" runat="server" /></div>
                </asp:TableCell>
            </asp:TableRow>
            <asp:TableRow ID="trPvp5v5" runat="server" Visible="false">
                <asp:TableCell ID="tcPvp5v5Label" runat="server"><asp:Label ID="lblSection5v5" runat="server" CssClass="SubHead" Text="5v5" /></asp:TableCell>
                <asp:TableCell ID="tcPvp5v5Value" runat="server">
                    <div><asp:Label ID="lbl5v5Name_label" runat="server" Text="Team:" />&nbsp;<asp:Label ID="lbl5v5Name_value" runat="server" /></div>
                    <div><asp:Label ID="lbl5v5Rank_label" runat="server" Text="Rank:" />&nbsp;<asp:Label ID="lbl5v5Rank_value" runat="server" /></div>
                    <div><asp:Label ID="lbl5v5Rate_label" runat="server" Text="Personal Rating:" />&nbsp;<asp:Label ID="lbl5v5Rate_value" runat="server" /></div>
                    <div><asp:Label ID="lbl5v5GaWW_label" runat="server" Text="Wins / Games (week):" />&nbsp;<asp:Label ID="lbl5v5GaWW_value" runat="server" /></div>
                    <div><asp:Label ID="lbl5v5GaWS_label" runat="server" Text="Wins / Games (season):" />&nbsp;<asp:Label ID="lbl5v5GaWS_value" runat="server" /></div>
                </asp:TableCell>
            </asp:TableRow>
        </asp:Table>
    </asp:Panel>
</asp:Panel>

<%-- Actions --%>
<asp:Panel ID="pnlCommandButtons" runat="server">
    <asp:LinkButton ID="cmdUpdate" runat="server" CssClass="CommandButton" OnClick="cmdUpdate_Click"><asp:Image ID="imgUpdate" runat="server" ImageUrl="~/images/save.gif" AlternateText="" /> <asp:Label ID="lblUpdate" runat="server" Text="Update" /></asp:LinkButton>
    <asp:LinkButton ID="cmdCancel" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="cmdCancel_Click"><asp:Image ID="imgCancel" runat="server" ImageUrl="~/images/lt.gif" AlternateText="" /> <asp:Label ID="lblCancel" runat="server" Text="Cancel" /></asp:LinkButton>
    <asp:LinkButton ID="cmdDelete" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="cmdDelete_Click"><asp:Image ID="imgDelete" runat="server" ImageUrl="~/images/delete.gif" AlternateText="" /> <asp:Label ID="lblDelete" runat="server" Text="Delete" /></asp:LinkButton>
    <asp:LinkButton ID="cmdClaimEntry" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="cmdClaimEntry_Click"><asp:Image ID="imgClaimEntry" runat="server" ImageUrl="~/images/icon_users_16px.gif" AlternateText="" /> <asp:Label ID="lblClaimEntry" runat="server" Text="Claim Entry" /></asp:LinkButton>
    <asp:LinkButton ID="cmdThisIsMyMain" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="cmdThisIsMyMain_Click"><asp:Image ID="imgThisIsMyMain" runat="server" ImageUrl="~/images/checked.gif" AlternateText="" /> <asp:Label ID="lblThisIsMyMain" runat="server" Text="This Is My Main" /></asp:LinkButton>
    <asp:LinkButton ID="cmdForceReload" runat="server" CssClass="CommandButton" CausesValidation="false" OnClick="cmdForceReload_Click"><asp:Image ID="imgForceReload" runat="server" ImageUrl="~/images/refresh.gif" AlternateText="" /> <asp:Label ID="lblForceReload" runat="server" Text="Force Reload" /></asp:LinkButton>
</asp:Panel>
<div class="Normal"><asp:HyperLink ID="hlIXNELIO_WGR_site" runat="server" /></div>
