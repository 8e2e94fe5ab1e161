/*
 * A DotNetNuke module control that lists guild characters in a paged DataGrid, picking the data
 * query by a load type. Its public properties keep their values in the page's own controls: hidden
 * labels, a checkbox and the grid's page size. Only the alt list is held in a plain field. The
 * host sets the parent module and portal ids, LoadType, Title, ShowMainsOnly, ListSize and, for
 * alts, AltChars. Page_Load binds only on the first request, and a page change rebinds.
 * ItemCreated styles each name by its main or alt flag and swaps the last-login time for its
 * label.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using System.Xml.XPath;
using System.Collections.Generic;

using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using MelviVan.WoWGuildRoster.Business;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// This is a control that will display a listing of Guild toon names with CLASS and/or PROFESSION icons for 'quick glance' at status information.
    /// </summary>
    public class WGR_QuickCharStatList : PortalModuleBase
    {
        /// <summary>
        /// The hidden labels act as storage for settings, so the values travel with the control's
        /// own state instead of extra fields.
        /// </summary>
        protected Label lblParentModuleID;
        protected Label lblParentPortalID;
        protected Label lblSectionLoadType;
        protected CheckBox chbShowMainsOnly;
        protected System.Web.UI.WebControls.Image imgSectionImage;
        protected Label lblSectionTitle;
        protected Label lblSectionSep;
        protected DataGrid dgCharList;

        /// <summary>
        /// An empty or non-numeric label makes int.Parse throw, and the catch turns that into -1.
        /// BindDataToDatagrid then loads nothing, because it needs an id above zero.
        /// </summary>
        public int ParentModuleID
        {
            get { try { return int.Parse(lblParentModuleID.Text); }
                  catch { return -1; }}
            set { lblParentModuleID.Text = value.ToString(); }
        }
        public int ParentPortalID
        {
            get { try { return int.Parse(lblParentPortalID.Text); }
                  catch { return -1; }}
            set { lblParentPortalID.Text = value.ToString(); }
        }
        public bool ShowMainsOnly
        {
            get { return chbShowMainsOnly.Checked; }
            set { chbShowMainsOnly.Checked = value; }
        }
        /// <summary>
        /// The number of rows per grid page. The grid paging and the pager visibility check in
        /// BindDataToDatagrid depend on it.
        /// </summary>
        public int ListSize
        {
            get { return dgCharList.PageSize; }
            set { dgCharList.PageSize = value; }
        }
        public string Title
        {
            get { return lblSectionTitle.Text; }
            set
            {
                lblSectionTitle.Text = value;
                // The image is set only for a trimmed title longer than one character, so a
                // one-letter title keeps any earlier image. Case is kept: "Mining" gives
                // images/IconLarge_Mining.png with alt text "Mining icon".
                if (value.Trim() != "" && value.Trim().Length > 1)
                {
                    imgSectionImage.ImageUrl = "images/IconLarge_" + value.Trim() + ".png";
                    imgSectionImage.AlternateText = value.Trim() + " icon";
                }
            }
        }
        /// <summary>
        /// The type round-trips through short text codes in a label. Any text not in the list,
        /// including "unknown", reads back as LoadUnknown.
        /// </summary>
        public RosterLoadType LoadType
        {
            get
            {
                switch (lblSectionLoadType.Text)
                {
                    case "alts":
                        return RosterLoadType.ShowAltChars;
                    case "class":
                        return RosterLoadType.LoadCharClass;
                    case "prof":
                        return RosterLoadType.LoadCharProfession;
                    case "rep":
                        return RosterLoadType.LoadCharReputation;
                    case "guild_rank":
                        return RosterLoadType.LoadGuildRank;
                    default:
                        return RosterLoadType.LoadUnknown;
                }
            }
            set
            {
                // Only profession mode shows the large section image. Every other mode hides it.
                switch (value)
                {
                    case RosterLoadType.LoadGuildRank:
                        lblSectionLoadType.Text = "guild_rank";
                        this.imgSectionImage.Visible = false;
                        break;
                    case RosterLoadType.LoadCharClass:
                        lblSectionLoadType.Text = "class";
                        this.imgSectionImage.Visible = false;
                        break;
                    case RosterLoadType.LoadCharProfession:
                        lblSectionLoadType.Text = "prof";
                        this.imgSectionImage.Visible = true;
                        break;
                    case RosterLoadType.LoadCharReputation:
                        lblSectionLoadType.Text = "rep";
                        this.imgSectionImage.Visible = false;
                        break;
                    case RosterLoadType.ShowAltChars:
                        lblSectionLoadType.Text = "alts";
                        this.imgSectionImage.Visible = false;
                        break;
                    default:
                        lblSectionLoadType.Text = "unknown";
                        this.imgSectionImage.Visible = false;
                        break;
                }
            }
        }
        public List<GuildEntry> AltChars
        {
            set
            {
                _altToons = value;
            }
        }
        /// <summary>
        /// This field is not stored in any control, so it lasts only for the current request. On a
        /// paging postback in alts mode it is null unless AltChars is set again, and the grid then
        /// binds empty.
        /// </summary>
        private List<GuildEntry> _altToons;

        public enum RosterLoadType
        {
            LoadUnknown,
            LoadCharClass,
            LoadCharProfession,
            LoadCharReputation,
            ShowAltChars,
            LoadGuildRank
        }

        /// <summary>
        /// Replaces every "mid/-1" with the parent module id. For example, with id 412,
        /// "tabid/5/mid/-1/x" becomes "tabid/5/mid/412/x". An unparsed parent id yields -1, which
        /// leaves the URL as it was.
        /// </summary>
        public string ReplaceBadModuleID(string urlToReplace)
        {
            return urlToReplace.Replace("mid/-1", "mid/" + this.ParentModuleID.ToString());
        }

        /// <summary>
        /// Lower-cases the name, so "Warrior" gives images/IconSmall_warrior.png.
        /// </summary>
        public string ClassIcon(string className)
        {
            return "images/IconSmall_" + className.ToLower() + ".png";
        }

        /// <summary>
        /// Joins race and gender with a hyphen, so "Orc" and "Female" give
        /// images/IconSmall_orc-female.png.
        /// </summary>
        public string CharIcon(string race, string gender)
        {
            return "images/IconSmall_" + race.ToLower() + "-" + gender.ToLower() + ".png";
        }

        public string StatIcon(string profName)
        {
            // Only profession mode builds a per-name icon. Every other mode returns the fixed path
            // without reading profName.
            switch (this.LoadType)
            {
                case RosterLoadType.LoadCharProfession:
                    return "images/IconSmall_" + profName.ToLower() + ".png";
                default:
                    return "images/IconSmall_.png";     // empty image
            }
        }

        /// <summary>
        /// Copies only the name, race, gender, class, last login and the main/alt fields. An empty
        /// input list gives an empty result.
        /// </summary>
        private static List<QuickStatListItem> AsQuickStatListItems(List<GuildEntry> entries)
        {
            // Characters without a stat: the grid's stat cell stays empty
            return entries.Select(entry => new QuickStatListItem { Char_Name = entry.Char_Name, Char_Race = entry.Char_Race,
                Char_Gender = entry.Char_Gender, Char_Class = entry.Char_Class, Game_Last_Login = entry.Game_Last_Login,
                Primary_Char_Flag = entry.Primary_Char_Flag, Alt_to_Main_ID = entry.Alt_to_Main_ID }).ToList();
        }

        /// <summary>
        /// Title does double duty as the query key. It holds a profession name, a reputation name,
        /// a class name or a numeric guild rank, depending on LoadType.
        /// </summary>
        private void BindDataToDatagrid()
        {
            // Load the Guild Roster from Storage
            if (this.ParentModuleID > 0)
            {
                List<QuickStatListItem> list;
                switch (LoadType)
                {
                    case RosterLoadType.LoadCharProfession:
                        list = DnnGuildRosterController.GetEntryStatsLIs_ByProfession(this.ParentModuleID, this.ParentPortalID, this.Title, this.ShowMainsOnly);
                        break;
                    case RosterLoadType.LoadCharReputation:
                        list = DnnGuildRosterController.GetEntryStatsLIs_ByStatEntryAndType(this.ParentModuleID, this.ParentPortalID, this.Title, WarcraftStatTypes.Reputation, this.ShowMainsOnly);
                        break;
                    case RosterLoadType.LoadGuildRank:
                        // A non-numeric title makes int.Parse throw here. On first load, Page_Load
                        // passes that exception to the DNN module-load handler. The header image,
                        // title and separator are hidden because the title is only a rank number.
                        list = DnnGuildRosterController.DbProvider.GetEntryStatsLIs_ByGuildRank(this.ParentModuleID, int.Parse(this.Title), this.ShowMainsOnly);
                        this.imgSectionImage.Visible = false;
                        this.lblSectionTitle.Visible = false;
                        this.lblSectionSep.Visible = false;
                        break;
                    case RosterLoadType.LoadCharClass:
                        list = AsQuickStatListItems(DnnGuildRosterController.GetCharEntriesByClass(this.ParentModuleID, this.ParentPortalID, this.Title, this.ShowMainsOnly));
                        break;
                    case RosterLoadType.ShowAltChars:
                        // A null alt list is treated as empty, so the grid still binds.
                        list = AsQuickStatListItems(_altToons ?? new List<GuildEntry>());
                        break;
                    default:
                        list = new List<QuickStatListItem>();
                        break;
                }

                dgCharList.DataSource = list;
                dgCharList.DataBind();

                // The pager is hidden only when the grid has exactly one page. Any other page
                // count shows it.
                if (dgCharList.PageCount == 1)
                {
                    dgCharList.PagerStyle.Visible = false;
                }
                else
                {
                    dgCharList.PagerStyle.Visible = true;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding happens on the first request only. Postbacks do not rebind here; only
                // the paging handler rebinds.
                if (Page.IsPostBack == false)
                {
                    // load the data from the Repository link if not provided by the calling page
                    BindDataToDatagrid();
                }
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void dgCharList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows skip styling. DataItem is null when rows are rebuilt
            // without a data bind, so styling applies only while binding.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                if (e.Item.DataItem != null)
                {
                    try 
                    {
                        // load the quick stat data
                        QuickStatListItem qsli = (QuickStatListItem)e.Item.DataItem;

                        // get & set the Char Name's CSS Class based on primary-char flag
                        Label lblCharName = (Label)e.Item.FindControl("lblCharName");
                        // The main-character flag wins over an alt link. A row with neither keeps
                        // the label's default class. A failed cast or any other exception is
                        // swallowed by the catch below.
                        if (qsli.Primary_Char_Flag > 0)
                        {
                            if (lblCharName != null)
                            {
                                lblCharName.CssClass = "wgrCharListMainChar";
                            }
                        }
                        else if (qsli.Alt_to_Main_ID > 0)
                        {
                            if (lblCharName != null)
                            {
                                lblCharName.CssClass = "wgrCharListAltChar";
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // at least try to make this sub-content safe to work in (so can verify the data)
                    }
                }
            }

            // This runs for every row type. FindControl returns null where a row has no such
            // label, so each label is touched only if present.
            Label lblTime = (Label)e.Item.FindControl("lblLastLogin_time");
            Label lblLabel = (Label)e.Item.FindControl("lblLastLogin_label");
            if (lblTime != null) lblTime.Visible = false;
            if (lblLabel != null) lblLabel.Visible = true;
        }

        protected void dgCharList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index must be set before rebinding, since DataBind uses CurrentPageIndex to
            // choose the rows shown.
            dgCharList.CurrentPageIndex = e.NewPageIndex;
            BindDataToDatagrid();
        }

    }
}
