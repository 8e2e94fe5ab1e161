/*
 * A DotNetNuke user control that shows a character's stats in one of five tables (base, melee,
 * spell, ranged, defense) and fills their value labels from a list of GuildEntryStat. The StatType
 * setter chooses which table is visible. The StatList setter routes each stat by its type enum,
 * then by group and entry name, into a specific label. The two setters are independent: StatList
 * writes labels in every table, even hidden ones, so they can be called in either order.
 * ParentModuleID is kept as the text of a label, and Page_Load only reads the postback flag.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Entities.Modules;
using MelviVan.WoWGuildRoster.Business;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    public partial class WGR_CharEntry_StatList : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// The ID lives as label text. Empty or non-numeric text makes int.Parse throw, and the
        /// catch returns -1. For example, "" gives -1 and "412" gives 412.
        /// </summary>
        public int ParentModuleID
        {
            get { try { return int.Parse(lblParentModuleID.Text); } catch { return -1; } }
            set { lblParentModuleID.Text = value.ToString(); }
        }
        public string StatType
        {
            get { return lblStatType.Text; }
            // All five tables are hidden first, so a second assignment cannot leave an earlier
            // table showing. A value that matches no case, including null, falls to default and
            // leaves all of them hidden.
            set {
                lblStatType.Text = value;

                tblBaseStats.Visible = false;
                tblMelee.Visible = false;
                tblSpell.Visible = false;
                tblRanged.Visible = false;
                tblDefense.Visible = false;
                
                switch (value)
                {
                    case WGRDnnConstants.ASCX_CHARENTRY_STATTYPE_BASE:      tblBaseStats.Visible = true; break;
                    case WGRDnnConstants.ASCX_CHARENTRY_STATTYPE_MELEE:     tblMelee.Visible = true; break;
                    case WGRDnnConstants.ASCX_CHARENTRY_STATTYPE_SPELL:     tblSpell.Visible = true; break;
                    case WGRDnnConstants.ASCX_CHARENTRY_STATTYPE_RANGED:    tblRanged.Visible = true; break;
                    case WGRDnnConstants.ASCX_CHARENTRY_STATTYPE_DEFENSE:   tblDefense.Visible = true; break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Write-only. foreach throws on a null list. Stats that match no case are skipped, and
        /// labels that get no stat keep their previous text. If two stats map to the same label,
        /// the later one wins.
        /// </summary>
        public List<GuildEntryStat> StatList
        {
            set
            {
                foreach (GuildEntryStat stat in value)
                {
                    switch (stat.Stat_Type_Enum)
                    {
                        case WarcraftStatTypes.Ability:
                             // Ability stats are matched by Stat_Entry alone, and Stat_Group is
                             // ignored. "Armor" here fills the base-table label, not the defense
                             // one.
                             switch (stat.Stat_Entry)
                             {
                                 case "Agility":     lblVal_bAgi.Text = stat.Stat_Value_int.ToString(); break;
                                 case "Armor":       lblVal_bArmor.Text = stat.Stat_Value_int.ToString(); break;
                                 case "Intellect":   lblVal_bInt.Text = stat.Stat_Value_int.ToString(); break;
                                 case "Spirit":      lblVal_bSpi.Text = stat.Stat_Value_int.ToString(); break;
                                 case "Stamina":     lblVal_bSta.Text = stat.Stat_Value_int.ToString(); break;
                                 case "Strength":    lblVal_bStr.Text = stat.Stat_Value_int.ToString(); break;
                                 default: break;
                             }
                            break;

                        case WarcraftStatTypes.MeleeSkill:
                            // Melee stats are matched on group first, then on one accepted entry
                            // per group. For example, group "AttackPower" with entry "Base" and
                            // int 1200 sets lblVal_mPower to "1200"; any other entry in that group
                            // is ignored.
                            switch (stat.Stat_Group)
                            {
                                // Each break sits after its if on the same line, but it belongs to
                                // the case, not to the if. The case therefore ends whether or not
                                // the entry matched.
                                case "AttackPower": if (stat.Stat_Entry == "Base")
                                    lblVal_mPower.Text = stat.Stat_Value_int.ToString(); break;

                                // Decimal values use ToString() with the current culture, so 5.25
                                // may display as "5,25" under a culture that uses a decimal comma.
                                case "CritChance":  if (stat.Stat_Entry == "Rating")
                                    lblVal_mCritCh.Text = stat.Stat_Value_dec.ToString(); break;
                                case "HitRating":   if (stat.Stat_Entry == "Value")
                                    lblVal_mHR.Text = stat.Stat_Value_int.ToString(); break;

                                // MainHand feeds three labels, chosen by entry. Skill uses the int
                                // value, while Speed and Damage use the decimal value.
                                case "MainHand":    if (stat.Stat_Entry == "Skill")
                                    lblVal_mWeapSk.Text = stat.Stat_Value_int.ToString();
                                    else if (stat.Stat_Entry == "Speed")
                                        lblVal_mSpd.Text = stat.Stat_Value_dec.ToString();
                                    else if (stat.Stat_Entry == "Damage")
                                        lblVal_mDmg.Text = stat.Stat_Value_dec.ToString(); break;

                                default:
                                    break;
                            }
                            break;

                        case WarcraftStatTypes.RangedSkill:
                             // Mirrors the melee routing, except that the weapon group is named
                             // "Weapon" instead of "MainHand".
                             switch (stat.Stat_Group)
                             {
                                 case "AttackPower": if (stat.Stat_Entry == "Base")
                                     lblVal_rPower.Text = stat.Stat_Value_int.ToString(); break;

                                 case "CritChance":  if (stat.Stat_Entry == "Rating")
                                     lblVal_rCritCh.Text = stat.Stat_Value_dec.ToString(); break;

                                 case "HitRating":   if (stat.Stat_Entry == "Value")
                                     lblVal_rHR.Text = stat.Stat_Value_int.ToString(); break;

                                 case "Weapon":      if (stat.Stat_Entry == "Skill")
                                     lblVal_rWeapSk.Text = stat.Stat_Value_int.ToString();
                                 else if (stat.Stat_Entry == "Speed")
                                     lblVal_rSpd.Text = stat.Stat_Value_dec.ToString();
                                 else if (stat.Stat_Entry == "Damage")
                                     lblVal_rDmg.Text = stat.Stat_Value_dec.ToString(); break;

                                 default:
                                     break;
                             }
                            break;

                        case WarcraftStatTypes.SpellSkill:
                            // For HealingBonus, CritRating and SpellPenetration the entry name
                            // must equal the group name. ManaRegen accepts only the
                            // WhileNotCasting entry, shown as a decimal.
                            switch (stat.Stat_Group)
                            {
                                case "HealingBonus":    if (stat.Stat_Entry == "HealingBonus")
                                    lblVal_sBnsHeal.Text = stat.Stat_Value_int.ToString(); break;
                                case "CritRating":      if (stat.Stat_Entry == "CritRating")
                                    lblVal_sCritCh.Text = stat.Stat_Value_int.ToString(); break;
                                case "HitRating":       if (stat.Stat_Entry == "Value")
                                    lblVal_sHR.Text = stat.Stat_Value_int.ToString(); break;
                                case "ManaRegen":       if (stat.Stat_Entry == "WhileNotCasting")
                                    lblVal_sManaReg.Text = stat.Stat_Value_dec.ToString(); break;
                                case "SpellPenetration": if (stat.Stat_Entry == "SpellPenetration")
                                    lblVal_sPen.Text = stat.Stat_Value_int.ToString(); break;
                                default:
                                    break;
                            }
                            break;

                        case WarcraftStatTypes.DefenseSkill:
                             // Block appends a percent sign, so 12.5 becomes "12.5%" under a
                             // dot-decimal culture. Dodge, also read from a Percent entry, is
                             // shown without one.
                             switch (stat.Stat_Group)
                             {
                                 case "Armor":      if (stat.Stat_Entry == "Base")
                                     lblVal_dArmor.Text = stat.Stat_Value_int.ToString(); break;

                                 case "Block":      if (stat.Stat_Entry == "Percent")
                                     lblVal_dBlock.Text = stat.Stat_Value_dec.ToString() + "%"; break;

                                 case "Defense":    if (stat.Stat_Entry == "Value")
                                     lblVal_dDefense.Text = stat.Stat_Value_dec.ToString(); break;

                                 case "Dodge":      if (stat.Stat_Entry == "Percent")
                                     lblVal_dDodge.Text = stat.Stat_Value_dec.ToString(); break;

                                 case "Parry":      if (stat.Stat_Entry == "Rating")
                                     lblVal_dParry.Text = stat.Stat_Value_dec.ToString(); break;

                                 case "Resilience": if (stat.Stat_Entry == "Rating")
                                     lblVal_dResil.Text = stat.Stat_Value_dec.ToString(); break;

                                 default:
                                     break;
                             }
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only reads IsPostBack. Any exception is passed to DotNetNuke's module-load exception
        /// handler, with this control as the module.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                bool isPostBack = Page.IsPostBack;
            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, ex);
            }
        }
    }
}
