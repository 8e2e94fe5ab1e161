/*
 * Runs a module control panel with four views (rosters, errors, data loads and service), chosen by
 * the text of a label. The view name and the current roster ID live in labels, so they survive
 * postbacks. A RosterID in the query string overrides the label. Click handlers change the view or
 * the roster ID and then call SetVisibility, which hides every panel and shows only those for the
 * current view. In the roster view, a negative ID shows the summary dropdown, 0 shows a form
 * prefilled for a new roster, and a positive ID shows the stored roster's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MelviVan.WoWGuildRoster.Business;

using MelviVan.WoWGuildRoster.Data;
using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Framework;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// Summary description for WGR_ControlPanel.
    /// </summary>
    public partial class WGR_ControlPanel : PortalModuleBase
    {
        //  Page Format Constants.
        protected const string  WGR_CP_VIEW_ROSTERS = "cp_rosters";
        protected const string  WGR_CP_VIEW_ERRORS = "cp_errors";
        protected const string  WGR_CP_VIEW_LOADS = "cp_loads";
        protected const string  WGR_CP_VIEW_SERVICE = "cp_service";
        
        /// <summary>
        /// The view chosen on the first request when no view name has been stored yet.
        /// </summary>
        protected const string  WGR_CP_VIEW_DEFAULT = WGR_CP_VIEW_ROSTERS;

        #region " Properties "
        /// <summary>
        /// The current view name is kept in the text of lblViewType so it travels with the page
        /// between postbacks; an empty string means no view has been chosen yet.
        /// </summary>
        protected string WgrCpViewType
        {
            get
            {
                return this.lblViewType.Text;
            }
            set
            {
                this.lblViewType.Text = value;
            }
        }

        /// <summary>
        /// A non-empty RosterID query-string value wins. Otherwise the text of lblRosterID is used,
        /// and empty label text gives -1; any parse failure also returns -1. Values mean: negative,
        /// none selected; 0, a new roster being entered; positive, an existing roster. Example: no
        /// query string and label "7" gives 7, while label "abc" makes int.Parse throw and the
        /// catch returns -1. Because the query string has priority, setting the label has no effect
        /// while the page URL carries a RosterID.
        /// </summary>
        protected int RosterID
        {
            get
            {
                int returnValue; 
                try
                {
                    if (Request.QueryString["RosterID"] == null ||
                        Request.QueryString["RosterID"] == "")
                    {
                        if (lblRosterID.Text.Trim() != "")
                        {
                            returnValue = int.Parse(lblRosterID.Text);
                        }
                        else
                        {
                            returnValue = -1;
                        }
                    }
                    else
                    {
                        returnValue = int.Parse(Request.QueryString["RosterID"]);
                    }
                    return returnValue;
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Returns the selected roster's value, which is its ID as text or "-1" for None Selected;
        /// any exception while reading gives an empty string.
        /// </summary>
        protected string RosterName
        {
            get
            {
                try
                {
                    return drpRosterName.SelectedValue; 
                }
                catch
                {
                    return "";
                }
            }
            // Does nothing when no item is selected or no item has the given value, so the
            // previous selection stays.
            set
            {
                if (drpRosterName.SelectedItem != null)
                {
                    try
                    {
                        System.Web.UI.WebControls.ListItem roster_li = drpRosterName.Items.FindByValue(value);
                        if (!(roster_li == null))
                        {
                            // The old item is deselected first, because a drop-down list fails to
                            // render with more than one selected item.
                            drpRosterName.SelectedItem.Selected = false;
                            roster_li.Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The region list is filled on demand, so this property can be read or written even before
        /// Page_Load has populated the dropdown.
        /// </summary>
        protected string RosterRegion_String
        {
            get
            {
                if (drpRegionName.Items.Count < 1)
                {
                    LoadDropDown_Regions();
                }
                return drpRegionName.SelectedValue;
            }
            set
            {
                if (drpRegionName.Items.Count < 1)
                {
                    LoadDropDown_Regions();
                }
                // Clearing the selection first keeps exactly one item selected.
                drpRegionName.ClearSelection();
                try
                {
                    // An empty value picks the default region. A value with no matching item makes
                    // FindByValue return null, so setting Selected throws and the catch also falls
                    // back to the default region. A null value throws in Trim and ends the same
                    // way.
                    if (value.Trim() == "")
                    {
                        drpRegionName.Items.FindByValue(WGRConstants.DEFAULT_REGION_NAME).Selected = true;
                    }
                    else
                    {
                        drpRegionName.Items.FindByValue(value).Selected = true;
                    }
                }
                catch (Exception)
                {
                    drpRegionName.Items.FindByValue(WGRConstants.DEFAULT_REGION_NAME).Selected = true;
                }
            }
        }
        /// <summary>
        /// Enum form of the region, converted through the WGRConstants string mapping in both
        /// directions, so it always agrees with the dropdown's item values.
        /// </summary>
        protected WarcraftRegions RosterRegion
        {
            get
            {
                return WGRConstants.WowRegion_Enum(this.RosterRegion_String);
            }
            set
            {
                this.RosterRegion_String = WGRConstants.WowRegion_String(value);
            }
        }
        #endregion

        #region " Internal Procedures "
        /// <summary>
        /// Hides every panel, then shows only those for the current view; the errors and loads
        /// views query their data again on each call. An unrecognised view name leaves all of these
        /// panels hidden.
        /// </summary>
        protected void SetVisibility()
        {
            this.pnlErrorHeader.Visible = false;
            this.pnlErrorInfo.Visible = false;
            
            this.pnlLoadHeader.Visible = false;
            this.pnlLoadInfo.Visible = false;
            
            this.pnlRosterHeader.Visible = false;
            this.pnlRosterInfo.Visible = false;
            this.pnlRosterSummary.Visible = false;

            this.pnlServiceInfo.Visible = false;

            switch (this.WgrCpViewType)
            {
                case (WGR_CP_VIEW_ERRORS):
                    {
                        this.pnlErrorHeader.Visible = true;
                        this.pnlErrorInfo.Visible = true;
                        LoadErrorData();
                        break;
                    }
                case (WGR_CP_VIEW_LOADS):
                    {
                        this.pnlLoadHeader.Visible = true;
                        this.pnlLoadInfo.Visible = true;
                        LoadDataLoadData();
                        break;
                    }
                case (WGR_CP_VIEW_ROSTERS):
                    {
                        SetVisibility_Rosters();
                        break;
                    }
                case (WGR_CP_VIEW_SERVICE):
                    {
                        this.pnlServiceInfo.Visible = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Positive ID: the edit form with Delete, Save, Cancel, Add and the dropdown. ID 0: the
        /// form with Save and Cancel, while Add, Delete and the dropdown are hidden. Any negative
        /// ID: the summary with Add and the dropdown only. Example: after Add Roster sets the ID to
        /// 0, the dropdown is hidden so another roster can't be picked mid-entry.
        /// </summary>
        protected void SetVisibility_Rosters()
        {
            this.pnlRosterHeader.Visible = true;
            int roster_id = this.RosterID;
            if (roster_id > 0)
            {
                this.pnlRosterInfo.Visible = true;
                this.pnlRosterSummary.Visible = false;
                this.lbAddRoster.Visible = true;
            }
            else if (roster_id == 0)
            {
                this.pnlRosterInfo.Visible = true;
                this.pnlRosterSummary.Visible = false;
                this.lbAddRoster.Visible = false;
            }
            else
            {
                this.pnlRosterInfo.Visible = false;
                this.pnlRosterSummary.Visible = true;
                this.lbAddRoster.Visible = true;
            }

            this.lbDelete.Visible = (roster_id > 0);
            this.lbSave.Visible = (roster_id >= 0);
            this.lbCancel.Visible = (roster_id >= 0);
            this.drpRosterName.Visible = (roster_id != 0);
        }

        /// <summary>
        /// Rebuilds the list with two entries, US first; LoadRosterData relies on Items[0] being
        /// the US region when it prefills a new roster.
        /// </summary>
        protected void LoadDropDown_Regions()
        {
            this.drpRegionName.Items.Clear();

            System.Web.UI.WebControls.ListItem li_US = new System.Web.UI.WebControls.ListItem("United States", WGRConstants.WowRegion_String(WarcraftRegions.RegionUS));
            System.Web.UI.WebControls.ListItem li_EU = new System.Web.UI.WebControls.ListItem("Europe", WGRConstants.WowRegion_String(WarcraftRegions.RegionEurope));
            
            this.drpRegionName.Items.Add(li_US);
            this.drpRegionName.Items.Add(li_EU);
            return;
        }
        
        /// <summary>
        /// The dropdown always starts with "None Selected" valued -1, followed by one "name
        /// (server)" entry per stored roster, valued by its roster ID. When rosters exist and
        /// RosterID is positive, that roster is selected again, since clearing the items dropped
        /// the earlier selection. With no rosters, the dropdown is hidden and lblNoRoster is shown
        /// instead.
        /// </summary>
        protected void LoadDropDown_Rosters()
        {
            List<GuildRoster> rosterList = GuildRosterController.GetRosters();
            this.drpRosterName.Items.Clear();

            System.Web.UI.WebControls.ListItem li_new = new System.Web.UI.WebControls.ListItem("None Selected", "-1");
            this.drpRosterName.Items.Add(li_new);
            if (rosterList.Count > 0)
            {
                this.lblNoRoster.Visible = false;
                this.drpRosterName.Visible = true;
                foreach (GuildRoster currentRoster in rosterList)
                {
                    li_new = new System.Web.UI.WebControls.ListItem(currentRoster.Guild_Name + " (" + currentRoster.Guild_Server + ")",
                                                   currentRoster.Roster_ID.ToString());
                    this.drpRosterName.Items.Add(li_new);
                }
                if (this.RosterID > 0)
                {
                    RosterName = this.RosterID.ToString();
                    return;
                }
            }
            else
            {
                this.lblNoRoster.Visible = true;
                this.drpRosterName.Visible = false;
            }
        }
        
        /// <summary>
        /// A positive RosterID copies the stored roster into the form. ID 0 writes the default
        /// guild name, server, first region and rank names 0 to 10. A negative ID leaves the fields
        /// as they are, because the summary view hides them anyway.
        /// </summary>
        protected void LoadRosterData()
        {
            if (this.RosterID > 0)
            {
                //  Load from db and apply to fields.
                GuildRoster rosterToLoad = GuildRosterController.GetRoster(RosterID);
                RosterData_LoadRoster(ref rosterToLoad);

                return;
            }
            else if (this.RosterID == 0)
            {
                //  Set starting values for a new one!
                this.txtGuildName.Text = WGRConstants.DEFAULT_GUILD_NAME;
                this.txtServerName.Text = WGRConstants.DEFAULT_SERVER_NAME;
                //  Region
                this.drpRegionName.SelectedItem.Selected = false;
                // The previous item was deselected just above, so only Items[0] (the first region
                // added by LoadDropDown_Regions) ends up selected.
                this.drpRegionName.Items[0].Selected = true;
                this.txtGuildRank0.Text = WGRConstants.DEFAULT_GUILD_RANK_0;
                this.txtGuildRank1.Text = WGRConstants.DEFAULT_GUILD_RANK_1;
                this.txtGuildRank2.Text = WGRConstants.DEFAULT_GUILD_RANK_2;
                this.txtGuildRank3.Text = WGRConstants.DEFAULT_GUILD_RANK_3;
                this.txtGuildRank4.Text = WGRConstants.DEFAULT_GUILD_RANK_4;
                this.txtGuildRank5.Text = WGRConstants.DEFAULT_GUILD_RANK_5;
                this.txtGuildRank6.Text = WGRConstants.DEFAULT_GUILD_RANK_6;
                this.txtGuildRank7.Text = WGRConstants.DEFAULT_GUILD_RANK_7;
                this.txtGuildRank8.Text = WGRConstants.DEFAULT_GUILD_RANK_8;
                this.txtGuildRank9.Text = WGRConstants.DEFAULT_GUILD_RANK_9;
                this.txtGuildRank10.Text = WGRConstants.DEFAULT_GUILD_RANK_10;
            }
        }

        /// <summary>
        /// Copies the roster into the form. RosterData_SaveRoster copies the same fields back in
        /// the other direction, so a field added to one needs adding to the other.
        /// </summary>
        protected void RosterData_LoadRoster(ref GuildRoster rosterToLoad)
        {
            this.txtGuildName.Text = rosterToLoad.Guild_Name;
            this.txtServerName.Text = rosterToLoad.Guild_Server;
            // Goes through RosterRegion, so a region with no matching dropdown item falls back to
            // the default region.
            this.RosterRegion = rosterToLoad.Guild_Region_Enum;

            this.txtGuildRank0.Text = rosterToLoad.GuildRank0;
            this.txtGuildRank1.Text = rosterToLoad.GuildRank1;
            this.txtGuildRank2.Text = rosterToLoad.GuildRank2;
            this.txtGuildRank3.Text = rosterToLoad.GuildRank3;
            this.txtGuildRank4.Text = rosterToLoad.GuildRank4;
            this.txtGuildRank5.Text = rosterToLoad.GuildRank5;
            this.txtGuildRank6.Text = rosterToLoad.GuildRank6;
            this.txtGuildRank7.Text = rosterToLoad.GuildRank7;
            this.txtGuildRank8.Text = rosterToLoad.GuildRank8;
            this.txtGuildRank9.Text = rosterToLoad.GuildRank9;
            this.txtGuildRank10.Text = rosterToLoad.GuildRank10;
        }

        /// <summary>
        /// Writes the form's values onto the given roster but leaves Roster_ID alone, so
        /// lbSave_Click can still tell an existing roster from a new one.
        /// </summary>
        protected void RosterData_SaveRoster(ref GuildRoster rosterToSave)
        {
            rosterToSave.Guild_Name = this.txtGuildName.Text;
            rosterToSave.Guild_Server = this.txtServerName.Text;
            rosterToSave.Guild_Region_Enum = this.RosterRegion;

            rosterToSave.GuildRank0 = this.txtGuildRank0.Text;
            rosterToSave.GuildRank1 = this.txtGuildRank1.Text;
            rosterToSave.GuildRank2 = this.txtGuildRank2.Text;
            rosterToSave.GuildRank3 = this.txtGuildRank3.Text;
            rosterToSave.GuildRank4 = this.txtGuildRank4.Text;
            rosterToSave.GuildRank5 = this.txtGuildRank5.Text;
            rosterToSave.GuildRank6 = this.txtGuildRank6.Text;
            rosterToSave.GuildRank7 = this.txtGuildRank7.Text;
            rosterToSave.GuildRank8 = this.txtGuildRank8.Text;
            rosterToSave.GuildRank9 = this.txtGuildRank9.Text;
            rosterToSave.GuildRank10 = this.txtGuildRank10.Text;
        }

        /// <summary>
        /// Shows the error count and binds the grid; the grid and the Clear All link are hidden
        /// when the list is empty.
        /// </summary>
        protected void LoadErrorData()
        {
            List<GuildError> errors = GuildRosterController.GetErrors();

            this.lblErrorInfo_CountValue.Text = errors.Count.ToString();

            this.dgErrorList.DataSource = errors;
            this.dgErrorList.DataBind();

            this.dgErrorList.Visible = (errors.Count > 0);
            this.lbClearAllErrors.Visible = (errors.Count > 0);
        }

        /// <summary>
        /// Same pattern as LoadErrorData, for data-load records and their Clear All link.
        /// </summary>
        protected void LoadDataLoadData()
        {
            List<DataLoad> loads = GuildRosterController.GetDataLoads();

            this.lblLoadInfo_CountValue.Text = loads.Count.ToString();

            this.dgLoadList.DataSource = loads;
            this.dgLoadList.DataBind();

            this.dgLoadList.Visible = (loads.Count > 0);
            this.lbClearAllLoads.Visible = (loads.Count > 0);
        }
        
        /// <summary>
        /// Returns the roster view to "nothing selected" by setting the label ID to -1 and
        /// selecting the -1 item. A RosterID in the query string still overrides the label
        /// afterwards.
        /// </summary>
        protected void ResetPage()
        {
            this.drpRosterName.Items.Clear();
            LoadDropDown_Rosters();
            this.lblRosterID.Text = "-1";
            // LoadDropDown_Rosters always adds the -1 item, so the lookup below finds it. The
            // current selection is cleared first so only one item stays selected.
            if (this.drpRosterName.Items.Count > 0)
            {
                this.drpRosterName.SelectedItem.Selected = false;
                this.drpRosterName.Items.FindByValue("-1").Selected = true;
            }
        }

        /// <summary>
        /// Callers set or reset the roster ID first; then the form is refilled for that ID and the
        /// panels are laid out to match it.
        /// </summary>
        protected void ReloadPage()
        {
            LoadRosterData();
            SetVisibility();
        }
        #endregion
        #region "Event Handlers"

        /// <summary>
        /// Runs on every request. Only the first request picks the default view and fills both
        /// dropdowns, whose items then persist across postbacks. SetVisibility runs on every load,
        /// and a click handler that follows it in the same postback calls it again after changing
        /// the view or roster.
        /// </summary>
        protected void Page_Load(System.Object sender, EventArgs e)
        {


            try
            {
                this.hlIXNELIO_WGR_site.Text = "WoW Guild Roster v" + DnnGuildRosterController.VersionNumber;
                this.hlIXNELIO_WGR_site.NavigateUrl = EditUrl("About");
                    
                if (DotNetNuke.Framework.AJAX.IsInstalled())
                {
                    DotNetNuke.Framework.AJAX.RegisterScriptManager();
                }
                if (!Page.IsPostBack)
                {

                    if (this.WgrCpViewType == "") { this.WgrCpViewType = WGR_CP_VIEW_DEFAULT; }

                    LoadDropDown_Regions();

                    LoadDropDown_Rosters();
                }

                //  Set Display Items.
                SetVisibility();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Stores the chosen ID in the label so later postbacks keep it. Choosing None Selected
        /// stores -1, which leaves the form untouched and shows the summary.
        /// </summary>
        protected void drpRosterName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            lblRosterID.Text = drpRosterName.SelectedValue;
            LoadRosterData();
            SetVisibility();
        }

        /// <summary>
        /// Entering the roster view also clears any selected roster, so it always opens on the
        /// summary.
        /// </summary>
        protected void lbRosters_Click(object sender, System.EventArgs e)
        {
            this.WgrCpViewType = WGR_CP_VIEW_ROSTERS;
            ResetPage();
            SetVisibility();
        }
        
        protected void lbLoads_Click(object sender, System.EventArgs e)
        {
            this.WgrCpViewType = WGR_CP_VIEW_LOADS;
            SetVisibility();
        }
        
        protected void lbErrors_Click(object sender, System.EventArgs e)
        {
            this.WgrCpViewType = WGR_CP_VIEW_ERRORS;
            SetVisibility();
        }

        /// <summary>
        /// Shows only the service panel; this view loads no data.
        /// </summary>
        protected void lbArmory_Click(object sender, System.EventArgs e)
        {
            this.WgrCpViewType = WGR_CP_VIEW_SERVICE;
            SetVisibility();
        }

        /// <summary>
        /// NavigateURL(TabId) builds the address of the page this module sits on; failures are
        /// passed to the module exception handling.
        /// </summary>
        protected void lbBack_Click(object sender, System.EventArgs e)
        {
            try
            {

                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(TabId), true);
            }
            catch (Exception exc)
            {
                //  Show an error message
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// After deleting, the grid is reloaded, so the count, grid and link reflect what is stored
        /// now.
        /// </summary>
        protected void lbClearAllErrors_Click(object sender, System.EventArgs e)
        {
            try
            {
                GuildRosterController.DeleteErrors();
                LoadErrorData();
            }
            catch (Exception exc)
            {
                //  Show an error message
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void lbClearAllLoads_Click(object sender, System.EventArgs e)
        {
            try
            {
                GuildRosterController.DeleteDataLoads();
                LoadDataLoadData();
            }
            catch (Exception exc)
            {
                //  Show an error message
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// An existing roster (positive RosterID) is fetched so that its fields are overwritten;
        /// otherwise a fresh GuildRoster is filled. Whether to add or update is decided by the
        /// roster's own Roster_ID, not by RosterID. Example: after Add Roster, RosterID is 0, a new
        /// GuildRoster is filled from the form and passed to AddRoster.
        /// </summary>
        protected void lbSave_Click(object sender, System.EventArgs e)
        {
            
            GuildRoster workingRoster;
            if (this.RosterID > 0)
            {
                workingRoster = GuildRosterController.GetRoster(this.RosterID);

            }
            else
            {
                workingRoster = new GuildRoster();
            }

            RosterData_SaveRoster(ref workingRoster);

            if (workingRoster.Roster_ID > 0)
            {
                GuildRosterController.UpdateRoster(workingRoster);
            }
            else
            {
                GuildRosterController.AddRoster(workingRoster);
                // Refills the dropdown so the newly added roster is listed.
                LoadDropDown_Rosters();
            }

            // ResetPage sets the ID to -1, so ReloadPage shows the summary rather than the roster
            // just saved, unless the query string carries a RosterID.
            ResetPage();
            ReloadPage();
        }

        /// <summary>
        /// Only a positive ID is deleted. Afterwards the view always returns to the summary with
        /// nothing selected.
        /// </summary>
        protected void lbDelete_Click(object sender, System.EventArgs e)
        {
            if (this.RosterID > 0)
            {
                GuildRosterController.DeleteRoster(this.RosterID);
            }
            ResetPage();
            ReloadPage();
        }

        /// <summary>
        /// Cancelling a new roster (ID 0) resets to the summary. Cancelling edits to an existing
        /// roster keeps it selected and reloads its stored values, discarding the unsaved form
        /// changes.
        /// </summary>
        protected void lbCancel_Click(object sender, System.EventArgs e)
        {
            if (this.RosterID == 0)
            {
                ResetPage();
            }
            ReloadPage();
        }

        /// <summary>
        /// ID 0 makes ReloadPage fill in the default values and show the new-roster form with Save
        /// and Cancel.
        /// </summary>
        protected void lbAddRoster_Click(object sender, EventArgs e)
        {
            this.lblRosterID.Text = "0";
            ReloadPage();
        }
        
        /// <summary>
        /// A positive RosterID is passed to
        /// GuildRosterController.ProcessGuildEntries_MarkForReload; with no roster selected, only
        /// the reset to the summary happens.
        /// </summary>
        protected void lbForceReload_Click(object sender, EventArgs e)
        {
            if (this.RosterID > 0)
            {
                GuildRosterController.ProcessGuildEntries_MarkForReload(RosterID);
            }
            ResetPage();
            ReloadPage();
        }

        #endregion
    } //  End Class
}   //  End namespace
