/*
 * Builds the settings page of a DotNetNuke guild roster module, moving stored tab-module settings
 * into form controls and back. On the first request LoadSettings fills the role lists, drop-downs,
 * check boxes and text boxes from the Settings table, using defaults for missing keys. It then
 * binds a grid that merges every known roster with this module's roster links. The typed
 * properties are the single bridge between stored strings and controls, and the drop-down
 * properties fill their lists on first use. UpdateSettings reads the same properties back, writes
 * each as a tab-module setting, adds or deletes a module-roster entry per grid row, refreshes the
 * roster cache and redirects. ToggleDisplayTypeVisibility runs on every load and on each
 * display-type change, and shows only the filter inputs the chosen display type uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security;
using DotNetNuke.Framework;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// Settings control for the roster module; as a ModuleSettingsBase it gets its LoadSettings and
    /// UpdateSettings calls from the DotNetNuke module settings page, and reads stored values
    /// through the inherited Settings table.
    /// </summary>
    public class WGR_Settings : DotNetNuke.Entities.Modules.ModuleSettingsBase
    {
        /// <summary>
        /// Prefix for error context strings written to the error log; it is joined to the member
        /// name with no separator, so an unknown class "Foo" is logged as
        /// "MelviVan.WoWGuildRoster.UI.DNN.WGR_Settings" + "SelectedClass(Foo)".
        /// </summary>
        protected const string _className = "MelviVan.WoWGuildRoster.UI.DNN.WGR_Settings";

        protected UserControl plOfficerRoles;
        /// <summary>
        /// The officer and member lists get separate ListItem objects from BindRoles, so a role can
        /// be ticked in one list without being ticked in the other.
        /// </summary>
        protected CheckBoxList cblOfficerRoles;
        protected UserControl plMemberRoles;
        protected CheckBoxList cblMemberRoles;
        protected UserControl plTestDisplay;
        protected CheckBox cbTestDisplay;
        protected UserControl plEntriesPerPage;
        protected TextBox txtEntriesPerPage;
        protected CompareValidator valEntriesPerPage;
        protected UserControl plListsPerRow;
        protected TextBox txtListsPerRow;
        protected CompareValidator valListsPerRow;
        protected UserControl plShowMainsOnly;
        protected CheckBox chbShowMainsOnly;
        protected UserControl plArmoryStyleCols;
        protected CheckBox chbArmoryStyleCols;
        protected UserControl lblRosterList;
        /// <summary>
        /// The grid has one row per known roster; UpdateSettings reads its cells by position and
        /// its templated check boxes by ID.
        /// </summary>
        protected DataGrid dgRosterList;
        protected UserControl plDisplayType;
        /// <summary>
        /// Choosing an entry here decides which of the class, profession, rank or range inputs
        /// below are shown.
        /// </summary>
        protected DropDownList drpDisplayType;
        protected Label lblDropDownBr;
        protected DropDownList drpClassSelection;
        protected DropDownList drpProfSelection;
        protected DropDownList drpRepSelection;
        protected DropDownList drpGuildRankSelection;
        /// <summary>
        /// Panel holding the min/max level inputs; it is visible only for the two level-range
        /// display types, and its six validators have their client script switched together with
        /// it.
        /// </summary>
        protected Panel pnlLevelRange;
        protected Label lblMinLevel;
        protected TextBox txtMinLevel;
        protected CompareValidator vldMinLevel_int;
        protected CompareValidator vldMinLevel_min;
        protected CompareValidator vldMinLevel_max;
        protected Label lblMaxLevel;
        protected TextBox txtMaxLevel;
        protected CompareValidator vldMaxLevel_int;
        protected CompareValidator vldMaxLevel_min;
        protected CompareValidator vldMaxLevel_max;
        /// <summary>
        /// Panel holding the min/max guild rank inputs; it is visible only for the rank-range
        /// display type, with its six validators switched the same way.
        /// </summary>
        protected Panel pnlGRankRange;
        protected Label lblMinGRank;
        protected TextBox txtMinGRank;
        protected CompareValidator vldMinGRank_int;
        protected CompareValidator vldMinGRank_min;
        protected CompareValidator vldMinGRank_max;
        protected Label lblMaxGRank;
        protected TextBox txtMaxGRank;
        protected CompareValidator vldMaxGRank_int;
        protected CompareValidator vldMaxGRank_min;
        protected CompareValidator vldMaxGRank_max;

        /// <summary>
        /// Saved as "True"/"False" by bool.ToString, and read back in LoadSettings with
        /// Convert.ToBoolean.
        /// </summary>
        protected bool TestDisplay
        {
            get
            {
                return cbTestDisplay.Checked;
            }
            set
            {
                cbTestDisplay.Checked = value;
            }
        }

        /// <summary>
        /// Kept as raw text and saved exactly as typed; this property does no parsing.
        /// </summary>
        protected string EntriesPerPage
        {
            get
            {
                return txtEntriesPerPage.Text;
            }
            set
            {
                txtEntriesPerPage.Text = value;
            }
        }

        protected string ListsPerRow
        {
            get { return txtListsPerRow.Text; }
            set { txtListsPerRow.Text = value; }
        }

        /// <summary>
        /// Each accessor fills the list first when it is empty, so reads and writes work even
        /// before LoadSettings has bound it.
        /// </summary>
        protected string DisplayType
        {
            get
            {
                if (drpDisplayType.Items.Count < 1)
                {
                    PopulateDropDown_DisplayTypes();
                }
                return drpDisplayType.SelectedValue;
            }
            set
            {
                if (drpDisplayType.Items.Count < 1)
                {
                    PopulateDropDown_DisplayTypes();
                }
                // The old selection is cleared first, because a DropDownList with more than one
                // selected item throws when rendered.
                drpDisplayType.ClearSelection();
                // For a value not in the list, FindByValue returns null and setting Selected
                // throws; the catch then selects the all-classes type. For example, a stored "abc"
                // ends up as the all-classes display.
                try
                {
                    drpDisplayType.Items.FindByValue(value).Selected = true;
                }
                catch
                {
                    drpDisplayType.Items.FindByValue(WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_CLASSES).Selected = true;
                }
            }
        }

        /// <summary>
        /// Class names from the controller are added with their text as value, so the stored
        /// setting is the class name itself; "" matches the "None Selected" item.
        /// </summary>
        protected string SelectedClass
        {
            get
            {
                if (drpClassSelection.Items.Count < 1)
                    PopulateDropDown_Classes();

                return drpClassSelection.SelectedValue;
            }
            set
            {
                if (drpClassSelection.Items.Count < 1)
                    PopulateDropDown_Classes();

                drpClassSelection.ClearSelection();
                // If the stored class is no longer offered, the failure is logged through
                // WGRGeneralError and the selection falls back to the "None Selected" item.
                try
                {
                    drpClassSelection.Items.FindByValue(value).Selected = true;
                }
                catch (Exception e)
                {
                    WGRGeneralError x = new WGRGeneralError(e, _className + "SelectedClass(" + value + ")");
                    x.WriteExceptionToDB();
                    drpClassSelection.Items.FindByValue("").Selected = true;
                }
            }
        }

        /// <summary>
        /// Same pattern as SelectedClass: fill the list if it is empty, select by value, and on an
        /// unknown value log and fall back to the "" item.
        /// </summary>
        protected string SelectedProfession
        {
            get
            {
                if (drpProfSelection.Items.Count < 1)
                    PopulateDropDown_Professions();

                return drpProfSelection.SelectedValue;
            }
            set
            {
                if (drpProfSelection.Items.Count < 1)
                    PopulateDropDown_Professions();

                drpProfSelection.ClearSelection();
                try
                {
                    drpProfSelection.Items.FindByValue(value).Selected = true;
                }
                catch (Exception e)
                {
                    WGRGeneralError x = new WGRGeneralError(e, _className + "SelectedProfession(" + value + ")");
                    x.WriteExceptionToDB();
                    drpProfSelection.Items.FindByValue("").Selected = true;
                }
            }
        }

        /// <summary>
        /// Same select-or-fall-back pattern for reputations. ToggleDisplayTypeVisibility never
        /// shows this list, but LoadSettings and UpdateSettings still load and save its value.
        /// </summary>
        protected string SelectedReputation
        {
            get
            {
                if (drpRepSelection.Items.Count < 1)
                    PopulateDropDown_Reputations();

                return drpRepSelection.SelectedValue;
            }
            set
            {
                if (drpRepSelection.Items.Count < 1)
                    PopulateDropDown_Reputations();

                drpRepSelection.ClearSelection();
                try
                {
                    drpRepSelection.Items.FindByValue(value).Selected = true;
                }
                catch (Exception e)
                {
                    WGRGeneralError x = new WGRGeneralError(e, _className + "SelectedReputation(" + value + ")");
                    x.WriteExceptionToDB();
                    drpRepSelection.Items.FindByValue("").Selected = true;
                }
            }
        }

        /// <summary>
        /// Rank values are the strings "0" through "10" built by PopulateDropDown_GuildRanks;
        /// anything else is logged and replaced by "None Selected".
        /// </summary>
        protected string SelectedGuildRank
        {
            get
            {
                if (drpGuildRankSelection.Items.Count < 1)
                    PopulateDropDown_GuildRanks();

                return drpGuildRankSelection.SelectedValue;
            }
            set
            {
                if (drpGuildRankSelection.Items.Count < 1)
                    PopulateDropDown_GuildRanks();

                drpGuildRankSelection.ClearSelection();
                try
                {
                    drpGuildRankSelection.Items.FindByValue(value).Selected = true;
                }
                catch (Exception e)
                {
                    WGRGeneralError x = new WGRGeneralError(e, _className + "SelectedGuildRank(" + value + ")");
                    x.WriteExceptionToDB();
                    drpGuildRankSelection.Items.FindByValue("").Selected = true;
                }
            }
        }

        /// <summary>
        /// The level and rank range bounds pass through as text; whether they are integers within
        /// range is left to the validators on the page.
        /// </summary>
        protected string MinLevelRange
        {
            get
            {
                return txtMinLevel.Text;
            }
            set
            {
                txtMinLevel.Text = value;
            }
        }

        protected string MaxLevelRange
        {
            get
            {
                return txtMaxLevel.Text;
            }
            set
            {
                txtMaxLevel.Text = value;
            }
        }

        protected string MinGRankRange
        {
            get
            {
                return txtMinGRank.Text;
            }
            set
            {
                txtMinGRank.Text = value;
            }
        }

        protected string MaxGRankRange
        {
            get
            {
                return txtMaxGRank.Text;
            }
            set
            {
                txtMaxGRank.Text = value;
            }
        }

        /// <summary>
        /// Builds a list of the selected role IDs with a ";" after each. For example, roles 0 and 3
        /// selected give "0;3;", and no selection gives "".
        /// </summary>
        protected string MemberRoles
        {
            get
            {
                if (cblMemberRoles == null) { return ""; }
                String ret_val = "";
                foreach (ListItem _oItem in cblMemberRoles.Items)
                {
                    if (_oItem.Selected)
                    {
                        ret_val = ret_val + _oItem.Value + ";";
                    }
                }
                return ret_val;
            }
            set
            {
                // Fills both role lists if this one is empty, then ticks each listed ID. Empty
                // pieces, such as the one after the final ";", are skipped, and IDs with no
                // matching role are ignored.
                if (cblMemberRoles.Items.Count < 1)
                { BindRoles(); }
                String[] _arrSelected = value.Split(';');
                foreach (String _sVal in _arrSelected)
                {
                    if (_sVal.Trim() != "")
                    {
                        ListItem _li = cblMemberRoles.Items.FindByValue(_sVal);
                        if (_li != null)
                        {
                            // Only sets items to selected and never clears any, so an item ticked
                            // before this setter runs stays ticked.
                            _li.Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same ";"-terminated role ID format as MemberRoles, but read from and written to the
        /// officer list.
        /// </summary>
        protected string OfficerRoles
        {
            get
            {
                if (cblOfficerRoles == null) { return ""; }
                String ret_val = "";
                foreach (ListItem _oItem in cblOfficerRoles.Items)
                {
                    if (_oItem.Selected)
                    {
                        ret_val = ret_val + _oItem.Value + ";";
                    }
                }
                return ret_val;
            }
            set
            {
                if (cblOfficerRoles.Items.Count < 1)
                { BindRoles(); }
                String[] _arrSelected = value.Split(';');
                foreach (String _sVal in _arrSelected)
                {
                    if (_sVal.Trim() != "")
                    {
                        ListItem _li = cblOfficerRoles.Items.FindByValue(_sVal);
                        if (_li != null)
                        {
                            _li.Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored as "1" or "0" by UpdateSettings rather than as bool text.
        /// </summary>
        protected bool ShowMainsOnly
        {
            get
            {
                return chbShowMainsOnly.Checked;
            }
            set
            {
                chbShowMainsOnly.Checked = value;
            }
        }

        /// <summary>
        /// Stored as "1" or "0", the same way as ShowMainsOnly.
        /// </summary>
        protected bool ArmoryStyleCols
        {
            get
            {
                return chbArmoryStyleCols.Checked;
            }
            set
            {
                chbArmoryStyleCols.Checked = value;
            }
        }

        /// <summary>
        /// Registers the DotNetNuke ScriptManager only when AJAX support reports itself installed;
        /// otherwise nothing is registered.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Register the ScriptManager if AJAX is Installed
			if (DotNetNuke.Framework.AJAX.IsInstalled())
			{
				DotNetNuke.Framework.AJAX.RegisterScriptManager();
            }
        }

        /// <summary>
        /// Loads stored values into the controls only on the first request; on postbacks the
        /// controls keep their posted state, and reloading here would overwrite the user's edits.
        /// </summary>
        public override void LoadSettings()
        {
            try
            {
                if (Page.IsPostBack == false)
                {
                    // Binding roles first gives both lists their items before the role setters
                    // tick them.
                    BindRoles();

                    // With no stored value, both role lists default to the portal's administrator
                    // role, e.g. "0" becomes a ticked administrator role.
                    if (Settings.Contains(WGRDnnConstants.SETTING_OFFICER_ROLES))
                        OfficerRoles = (String)Settings[WGRDnnConstants.SETTING_OFFICER_ROLES];
                    else
                        OfficerRoles = PortalSettings.AdministratorRoleId.ToString();

                    if (Settings.Contains(WGRDnnConstants.SETTING_MEMBER_ROLES))
                        MemberRoles = (String)Settings[WGRDnnConstants.SETTING_MEMBER_ROLES];
                    else
                        MemberRoles = PortalSettings.AdministratorRoleId.ToString();
                    
                    // Convert.ToBoolean accepts the "True"/"False" text that UpdateSettings
                    // writes.
                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_TESTING_MODE))
                        TestDisplay = Convert.ToBoolean(Settings[WGRDnnConstants.SETTING_DISPLAY_TESTING_MODE].ToString());
                    else
                        TestDisplay = false;
                    
                    if (Settings.Contains(WGRDnnConstants.SETTING_LINES_PER_PAGE))
                        EntriesPerPage = Settings[WGRDnnConstants.SETTING_LINES_PER_PAGE].ToString();
                    else
                        EntriesPerPage = WGRDnnConstants.SETTING_DEFAULT_LINES_PER_PAGE.ToString();

                    if (Settings.Contains(WGRDnnConstants.SETTING_LISTS_PER_ROW))
                        ListsPerRow = Settings[WGRDnnConstants.SETTING_LISTS_PER_ROW].ToString();
                    else
                        ListsPerRow = WGRDnnConstants.SETTING_DEFAULT_LISTS_PER_ROW.ToString();

                    // DisplayType is set here, and ToggleDisplayTypeVisibility reads it at the end
                    // of this method to decide which inputs to show.
                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_TYPE))
                        DisplayType = Settings[WGRDnnConstants.SETTING_DISPLAY_TYPE].ToString();
                    else
                        DisplayType = WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_CLASSES;

                    // Missing filter settings become "", which selects each list's "None Selected"
                    // item without logging an error.
                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_CLASS))
                        SelectedClass = Settings[WGRDnnConstants.SETTING_DISPLAY_CLASS].ToString();
                    else
                        SelectedClass = "";

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_PROF))
                        SelectedProfession = Settings[WGRDnnConstants.SETTING_DISPLAY_PROF].ToString();
                    else
                        SelectedProfession = "";

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_REPUTATION))
                        SelectedReputation = Settings[WGRDnnConstants.SETTING_DISPLAY_REPUTATION].ToString();
                    else
                        SelectedReputation = "";

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_RANK))
                        SelectedGuildRank = Settings[WGRDnnConstants.SETTING_DISPLAY_RANK].ToString();
                    else
                        SelectedGuildRank = "";

                    // Missing range bounds fall back to the module's default constants, turned
                    // into text for the text boxes.
                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_MAXLEVEL))
                        MaxLevelRange = Settings[WGRDnnConstants.SETTING_DISPLAY_MAXLEVEL].ToString();
                    else
                        MaxLevelRange = WGRDnnConstants.SETTING_DEFAULT_MAXLEVEL.ToString();

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_MINLEVEL))
                        MinLevelRange = Settings[WGRDnnConstants.SETTING_DISPLAY_MINLEVEL].ToString();
                    else
                        MinLevelRange = WGRDnnConstants.SETTING_DEFAULT_MINLEVEL.ToString();

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_MAXGRANK))
                        MaxGRankRange = Settings[WGRDnnConstants.SETTING_DISPLAY_MAXGRANK].ToString();
                    else
                        MaxGRankRange = WGRDnnConstants.SETTING_DEFAULT_MAXGRANK.ToString();

                    if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_MINGRANK))
                        MinGRankRange = Settings[WGRDnnConstants.SETTING_DISPLAY_MINGRANK].ToString();
                    else
                        MinGRankRange = WGRDnnConstants.SETTING_DEFAULT_MINGRANK.ToString();

                    // Only an integer exactly 1 turns this on. "0", "2", "True" or a missing key
                    // all give false, because "True" fails TryParse.
                    if (Settings.Contains(WGRDnnConstants.SETTING_MAINS_ONLY))
                    {
                        Int32 _int = 0;
                        if (Int32.TryParse(Settings[WGRDnnConstants.SETTING_MAINS_ONLY].ToString(), out _int))
                        {
                            ShowMainsOnly = _int == 1 ? true : false;
                        }
                        else
                        {
                            ShowMainsOnly = false;
                        }
                    }
                    else
                    {
                        ShowMainsOnly = false;
                    }

                    // Same "1"-means-true rule as ShowMainsOnly, applied to the armory column
                    // option.
                    if (Settings.Contains(WGRDnnConstants.SETTING_ARMORY_STYLE_COLS))
                    {
                        Int32 _int = 0;
                        if (Int32.TryParse(Settings[WGRDnnConstants.SETTING_ARMORY_STYLE_COLS].ToString(), out _int))
                        {
                            ArmoryStyleCols = _int == 1 ? true : false;
                        }
                        else
                        {
                            ArmoryStyleCols = false;
                        }
                    }
                    else
                    {
                        ArmoryStyleCols = false;
                    }

                    // Merges the global roster list with this module's links so the grid shows
                    // every roster, with its check box ticked when a link exists.
                    List<GuildRoster> _listAllRosters = GuildRosterController.GetRosters();
                    List<GuildRosterModule> _listCurRosters = DnnGuildRosterController.GetRostersByModule(this.ModuleId, this.PortalId);
                    List<GuildRosterModule> _listReturn = new List<GuildRosterModule>();

                    foreach (GuildRoster _gr in _listAllRosters)
                    {
                        Boolean _found = false;
                        // Every module entry with a matching Roster_ID is added, marked shown and
                        // given the global guild name. A link whose roster is absent from the
                        // global list gets no row.
                        foreach (GuildRosterModule _grm in _listCurRosters)
                        {
                            if (_gr.Roster_ID == _grm.Roster_ID)
                            {
                                _grm.Show_Guild_Bool = true;
                                _grm.Guild_Name = _gr.Guild_Name;
                                _listReturn.Add(_grm);
                                _found = true;
                            }
                        }

                        // A roster with no link gets a new unticked entry for this module and
                        // portal, so it can be switched on from the grid.
                        if (!_found)
                        {
                            GuildRosterModule _grmadd = new GuildRosterModule();
                            _grmadd.Module_ID = this.ModuleId;
                            _grmadd.Portal_ID = this.PortalId;
                            _grmadd.Roster_ID = _gr.Roster_ID;
                            _grmadd.Show_Guild_Bool = false;
                            _grmadd.Guild_Name = _gr.Guild_Name;
                            _listReturn.Add(_grmadd);
                        }
                    }

                    // Binding raises ItemCreated per row, and that handler sets each row's check
                    // boxes from its GuildRosterModule.
                    this.dgRosterList.DataSource = _listReturn;
                    this.dgRosterList.DataBind();
                }
                // Runs on every request, postbacks included, so the visible inputs always match
                // the currently selected display type.
                ToggleDisplayTypeVisibility();
            }
            catch (Exception exc) //Module failed to load
            {
                // Load failures are passed to DotNetNuke's module load exception handling instead
                // of breaking the page.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Settings are written per tab module (TabModuleId), while roster links are keyed by
        /// ModuleId and PortalId.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {

                ModuleController _obj_controller = new ModuleController();

                // Role lists are stored in the same ";"-terminated ID form that the role setters
                // parse back.
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_OFFICER_ROLES, OfficerRoles);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_MEMBER_ROLES, MemberRoles);
                // Test display is stored as bool text, while the two flags further down are stored
                // as "1"/"0" to match the integer parsing in LoadSettings.
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_TESTING_MODE, TestDisplay.ToString());
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_LINES_PER_PAGE, EntriesPerPage);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_LISTS_PER_ROW, ListsPerRow);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_TYPE, DisplayType);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_CLASS, SelectedClass);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_PROF, SelectedProfession);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_REPUTATION, SelectedReputation);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_RANK, SelectedGuildRank);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_MAINS_ONLY, (ShowMainsOnly ? "1" : "0"));
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_ARMORY_STYLE_COLS, (ArmoryStyleCols ? "1" : "0"));
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_MAXLEVEL, MaxLevelRange);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_MINLEVEL, MinLevelRange);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_MAXGRANK, MaxGRankRange);
                _obj_controller.UpdateTabModuleSetting(this.TabModuleId, WGRDnnConstants.SETTING_DISPLAY_MINGRANK, MinGRankRange);

                List<GuildRosterModule> _listCurRosters = DnnGuildRosterController.GetRostersByModule(this.ModuleId, this.PortalId);
                // Rows come from the grid's postback state, not from a fresh query. Only Item and
                // AlternatingItem rows carry roster data.
                foreach (DataGridItem _dgi in dgRosterList.Items)
                {
                    //To avoid the editing and header rows, we just skip anything that
                    //is not a regular or alternating item.
                    if (_dgi.ItemType == ListItemType.AlternatingItem ||
                        _dgi.ItemType == ListItemType.Item)
                    {
                        // Any failure in a row propagates to the outer catch. Rows before it stay
                        // saved, later rows are skipped, and the cache refresh and redirect do not
                        // run.
                        try
                        {
                            // Cells are read by position: 0 is the roster ID, 2 is the change
                            // counter and 3 is the guild name. Cell 1 must also parse as an
                            // integer or the save stops. Reordering the grid columns breaks this.
                            Int32 _rosterID = Int32.Parse(_dgi.Cells[0].Text);
                            Int32.Parse(_dgi.Cells[1].Text);
                            Int32 _changeCounter = Int32.Parse(_dgi.Cells[2].Text);
                            String _guildName = _dgi.Cells[3].Text;

                            // The IDs "cbShowGuild" and "cbAllowLua" must match the check box IDs
                            // in the grid template, or the cast result is null and reading Checked
                            // throws.
                            Boolean _showGuild = ((CheckBox)_dgi.FindControl("cbShowGuild")).Checked;
                            Boolean _allowLUA = ((CheckBox)_dgi.FindControl("cbAllowLua")).Checked;

                            // Every row is written on every save, changed or not. A ticked row is
                            // added with its LUA flag, and an unticked row has its module link
                            // deleted.
                            if (_showGuild) //Checked and should display
                            {
                                GuildRosterModule _grm = new GuildRosterModule(this.ModuleId, this.PortalId, _rosterID, _guildName, _allowLUA);
                                DnnGuildRosterController.AddRosterModuleEntry(_grm);
                            }
                            else //Not Checked and should delete
                            {
                                DnnGuildRosterController.DeleteRosterModuleEntry(this.ModuleId, this.PortalId, _rosterID);
                            }
                        }
                        catch
                        {
                            //Error - the save stops and shows it.
                            throw;
                        }
                    }
                }

                // The roster cache is refreshed before redirecting, so the page the user returns
                // to reflects the new links; the redirect ends the current response.
                GuildRosterController.ForceLocalCacheRefresh();
                Response.Redirect(Globals.NavigateURL(), true);
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// DataItem is set only while DataBind runs. When rows are rebuilt from postback state it
        /// is null, and the check boxes keep their posted values.
        /// </summary>
        protected void dgRosterList_ItemCreated(object sender, DataGridItemEventArgs e)
        {

            try
            {
                // Set the check boxes of a bound item from its data.
                if (e.Item.DataItem == null) { /*nothing to do*/ }
                else
                {
                    // Check for a Item or AlternatingItem.
                    switch (e.Item.ItemType)
                    {
                        // Header, footer and other row types have no check boxes and are left
                        // alone.
                        case (ListItemType.Item):
                        case (ListItemType.AlternatingItem):
                            CheckBox cb_ShowGuild = (CheckBox)e.Item.FindControl("cbShowGuild");
                            CheckBox cb_AllowLUA = (CheckBox)e.Item.FindControl("cbAllowLua");
                            // The cast requires the bound list to hold GuildRosterModule objects,
                            // as LoadSettings binds. Any failure is swallowed and the row keeps
                            // its default check box state.
                            GuildRosterModule one_item = (GuildRosterModule)e.Item.DataItem;
                            cb_ShowGuild.Checked = one_item.Show_Guild_Bool;
                            cb_AllowLUA.Checked = one_item.Can_Load_LUA_Bool;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
                //ignore - just don't adjust the check boxes                
            }
        }

        /// <summary>
        /// Clears and refills both role lists from the portal's roles, each item valued by its
        /// RoleID. Separate ListItem objects are used so the two lists keep independent selections.
        /// A null role list leaves both lists empty.
        /// </summary>
        protected void BindRoles()
        {
            RoleController _rolCon = new RoleController();
            ArrayList _alRoles = _rolCon.GetPortalRoles(PortalId);
            cblOfficerRoles.Items.Clear();
            cblMemberRoles.Items.Clear();
            if (_alRoles != null)
            {
                foreach (RoleInfo _role in _alRoles)
                {
                    ListItem _li = new ListItem(_role.RoleName);
                    _li.Value = _role.RoleID.ToString();
                    cblOfficerRoles.Items.Add(_li);

                    ListItem _li2 = new ListItem(_role.RoleName);
                    _li2.Value = _role.RoleID.ToString();
                    cblMemberRoles.Items.Add(_li2);
                }
            }

        }

        /// <summary>
        /// Adds the eleven display types in the order of the Add calls below, not the order they
        /// are built, and selects all classes as the default. It does not clear the list first; the
        /// callers invoke it only when the list is empty, and any exception is swallowed.
        /// </summary>
        protected void PopulateDropDown_DisplayTypes()
        {
            try
            {
                ListItem li_DisplayType_GuildClasses = new ListItem("Guild Classes (All Classes)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_CLASSES);
                ListItem li_DisplayType_GuildProfessions = new ListItem("Guild Professions (All Profs)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_PROFS);
                ListItem li_DisplayType_GuildClassOne = new ListItem("Class Listing (Single Class)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_CLASS);
                ListItem li_DisplayType_GuildProfessionOne = new ListItem("Profession Listing (Single Prof)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_PROF);
                ListItem li_DisplayType_GuildRanks = new ListItem("Guild Rank Listing (All Ranks)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_RANKS);
                ListItem li_DisplayType_GuildRankOne = new ListItem("Guild Rank Listing (Single Rank)", WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_RANK);
                ListItem li_DisplayType_GuildByLevelAll = new ListItem("Level Listing (All Levels)", WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_ALL);
                ListItem li_DisplayType_GuildByLevelRange = new ListItem("Level Listing (Level Range - By Level)", WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE);
                ListItem li_DisplayType_GuildByLevelRangeAlpha = new ListItem("Level Listing (Level Range - Alphabetical)", WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE_ALPHA);
                ListItem li_DisplayType_GuildByRanksAll = new ListItem("Guild Ranks (All Ranks)", WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_ALL);
                ListItem li_DisplayType_GuildByRanksRange = new ListItem("Guild Ranks (Rank Range)", WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_RANGE);

                drpDisplayType.Items.Add(li_DisplayType_GuildRanks);
                drpDisplayType.Items.Add(li_DisplayType_GuildClasses);
                drpDisplayType.Items.Add(li_DisplayType_GuildProfessions);
                drpDisplayType.Items.Add(li_DisplayType_GuildByLevelAll);
                drpDisplayType.Items.Add(li_DisplayType_GuildByLevelRange);
                drpDisplayType.Items.Add(li_DisplayType_GuildByLevelRangeAlpha);
                drpDisplayType.Items.Add(li_DisplayType_GuildByRanksAll);
                drpDisplayType.Items.Add(li_DisplayType_GuildByRanksRange);
                drpDisplayType.Items.Add(li_DisplayType_GuildClassOne);
                drpDisplayType.Items.Add(li_DisplayType_GuildRankOne);
                drpDisplayType.Items.Add(li_DisplayType_GuildProfessionOne);
                drpDisplayType.ClearSelection();
                drpDisplayType.Items.FindByValue(WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_CLASSES).Selected = true;
            }
            catch
            {
                //Who cares?
            }
        }

        /// <summary>
        /// Rebuilds the class list with "None Selected" (value "") first, then one item per
        /// controller class name, with the text as value. On failure the error is logged and the
        /// list may be left partly filled.
        /// </summary>
        protected void PopulateDropDown_Classes()
        {
            try
            {
                drpClassSelection.Items.Clear();
                ListItem li_Default = new ListItem("None Selected", "");
                drpClassSelection.Items.Insert(0, li_Default);
                List<String> list = GuildRosterController.GetDropDown_Classes();
                foreach (String s in list)
                {
                    ListItem li = new ListItem(s);
                    drpClassSelection.Items.Add(li);
                }
            }
            catch (Exception e)
            {
                WGRGeneralError x = new WGRGeneralError(e, _className + "PopulateDropDown_Classes()");
                x.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Same build as the class list, using the controller's profession names.
        /// </summary>
        protected void PopulateDropDown_Professions()
        {
            try
            {
                drpProfSelection.Items.Clear();
                ListItem li_Default = new ListItem("None Selected", "");
                drpProfSelection.Items.Insert(0, li_Default);
                List<String> list = GuildRosterController.GetDropDown_Professions();
                foreach (String s in list)
                {
                    ListItem li = new ListItem(s);
                    drpProfSelection.Items.Add(li);
                }
            }
            catch (Exception e)
            {
                WGRGeneralError x = new WGRGeneralError(e, _className + "PopulateDropDown_Professions()");
                x.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Same build as the class list, using the controller's reputation names.
        /// </summary>
        protected void PopulateDropDown_Reputations()
        {
            try
            {
                drpRepSelection.Items.Clear();
                ListItem li_Default = new ListItem("None Selected", "");
                drpRepSelection.Items.Insert(0, li_Default);
                List<String> list = GuildRosterController.GetDropDown_Reputations();
                foreach (String s in list)
                {
                    ListItem li = new ListItem(s);
                    drpRepSelection.Items.Add(li);
                }
            }
            catch (Exception e)
            {
                WGRGeneralError x = new WGRGeneralError(e, _className + "PopulateDropDown_Reputations()");
                x.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Builds the rank list without a data call: "None Selected" followed by ranks 0 through
        /// 10, twelve items in all.
        /// </summary>
        protected void PopulateDropDown_GuildRanks()
        {
            try
            {
                drpGuildRankSelection.Items.Clear();
                ListItem li_Default = new ListItem("None Selected", "");
                drpGuildRankSelection.Items.Insert(0, li_Default);

                Int32 i = 0;
                // The bound is inclusive, so i runs 0..10, giving "Rank 0" with value "0" up to
                // "Rank 10" with value "10".
                while (i <= 10)
                {
                    ListItem li = new ListItem("Rank " + i.ToString(), i.ToString());
                    drpGuildRankSelection.Items.Add(li);
                    i++;
                }
            }
            catch (Exception e)
            {
                WGRGeneralError x = new WGRGeneralError(e, _className + "PopulateDropDown_GuildRanks()");
                x.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Everything is hidden first, so switching from one display type to another never leaves
        /// the previous type's input visible.
        /// </summary>
        protected void ToggleDisplayTypeVisibility()
        {
            //By default, make everything hidden
            drpClassSelection.Visible = false;
            drpProfSelection.Visible = false;
            drpRepSelection.Visible = false;
            drpGuildRankSelection.Visible = false;
            pnlLevelRange.Visible = false;
            pnlGRankRange.Visible = false;

            // Only client-side validation is switched off here; server-side validator state is not
            // changed by this method.
            EnableLevelRangeValidators(false);
            EnableGRankRangeValidators(false);

            // Reading DisplayType fills the drop-down if it is empty, so this switch always has a
            // selected value to test.
            switch(DisplayType)
            {
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_CLASS:
                    drpClassSelection.Visible = true;
                    break;
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_PROF:
                    drpProfSelection.Visible = true;
                    break;
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_RANK:
                    drpGuildRankSelection.Visible = true;
                    break;
                // Only the rank-range type shows the min/max rank inputs and turns their client
                // checks back on.
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_RANGE:
                    pnlGRankRange.Visible = true;
                    EnableGRankRangeValidators(true);
                    break;
                // Both level-range types, sorted by level or alphabetically, share the same
                // min/max level panel.
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE:
                case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE_ALPHA:
                    pnlLevelRange.Visible = true;
                    EnableLevelRangeValidators(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches client script on the six level validators, an integer, a minimum and a maximum
        /// check for each bound, all together.
        /// </summary>
        protected void EnableLevelRangeValidators(Boolean enabledFlag)
        {
            vldMaxLevel_int.EnableClientScript = enabledFlag;
            vldMaxLevel_max.EnableClientScript = enabledFlag;
            vldMaxLevel_min.EnableClientScript = enabledFlag;

            vldMinLevel_int.EnableClientScript = enabledFlag;
            vldMinLevel_max.EnableClientScript = enabledFlag;
            vldMinLevel_min.EnableClientScript = enabledFlag;
        }

        /// <summary>
        /// Same as EnableLevelRangeValidators, for the six guild rank bound validators.
        /// </summary>
        protected void EnableGRankRangeValidators(Boolean enabledFlag)
        {
            vldMaxGRank_int.EnableClientScript = enabledFlag;
            vldMaxGRank_max.EnableClientScript = enabledFlag;
            vldMaxGRank_min.EnableClientScript = enabledFlag;

            vldMinGRank_int.EnableClientScript = enabledFlag;
            vldMinGRank_max.EnableClientScript = enabledFlag;
            vldMinGRank_min.EnableClientScript = enabledFlag;
        }

        /// <summary>
        /// On the postback from a display type change, this re-applies visibility so the matching
        /// inputs appear.
        /// </summary>
        protected void drpDisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleDisplayTypeVisibility();
        }
    }
}
