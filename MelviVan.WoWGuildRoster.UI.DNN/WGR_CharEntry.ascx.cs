/*
 * Shows one guild character record, chosen by the CharID request parameter, inside a DotNetNuke
 * module. Authorised users can link it to a portal account, mark it as a main, set its main
 * character, reload it or delete it. On the first request Page_Load stores the viewer's member and
 * officer roles in ViewState, loads the entry through GuildRosterController, pushes its fields
 * into labels and dropdowns through the wrapper properties, binds the alt list, and lets
 * TrimVisibility hide what the viewer may not see. That last step reads state the earlier steps
 * leave in the controls (selected portal user, selected main, primary flag), so the order matters.
 * Button handlers run on postback, reread the entry from the database, write through
 * GuildRosterController and DnnGuildRosterController, and mostly redirect so the page loads
 * afresh.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using MelviVan.Common;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;
using WGR = MelviVan.WoWGuildRoster.Business;

#region "Developer Notes"
// WGR_CharEntry is the "main" UI entry point for viewing and editing character data on the web from the WoW Guild Roster module.
// As such, it touches on, and creates instances of information from all over the application, and from both the DNN Database Object Interface as well as the WGR
// Object Interface.  It is, comparatively, the most complicated UI module, though much of the complexity / length of this file is due to the fact that it 
// contains a lot of hard coded paths and images as well as display elements.
// Very good examples of tying new character entries back to DNN User Accounts, or claiming new character records.

// Many of the exceptions in this file are allowed to bubble up - this is due to working when the page load is being processed.  Some added contingency for handling
// exceptions here would be wise, but is not critical.

// This "mega module" is also a good place to go looking at examples of retrieving and navigating the character entry object tree.
#endregion
/// -----------------------------------------------------------------------------
/// <summary>
///		This module loads character data and displays it
/// </summary>
/// -----------------------------------------------------------------------------
namespace MelviVan.WoWGuildRoster.UI.DNN
{
	public partial class WGR_CharEntry : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		/// <summary>
		/// Caches the parsed CharID parameter. Null.NullInteger means it is not parsed yet or not
		/// usable, so Char_ID tries again on every read until it gets a number.
		/// </summary>
		private int _urlCharID = Null.NullInteger;

		#region Custom Properties
		/// <summary>
		/// Officers always count as members. For everyone else this reads the flag
		/// RetrieveVisibilityRoles stored in ViewState. A missing key gives null, whose ToString
		/// throws, so a request that never ran that method reads false.
		/// </summary>
		public bool IsInMemberRole
		{
			get
			{
				try
				{
					if (IsInOfficerRole)
					{
						// inherited
						return true;
					}

					return Convert.ToBoolean(ViewState[WGRDnnConstants.VIEWSTATE_IS_IN_MEMBER_ROLE].ToString());
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Reads the officer flag that RetrieveVisibilityRoles stored in ViewState as "True" or
		/// "False"; a missing or unparsable entry gives false. Because the flag lives in ViewState,
		/// postback handlers such as cmdDelete_Click see the value worked out on the first load
		/// without recomputing it.
		/// </summary>
		public bool IsInOfficerRole
		{
			get
			{
				try
				{
					return Convert.ToBoolean(ViewState[WGRDnnConstants.VIEWSTATE_IS_IN_OFFICER_ROLE].ToString());
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Compares the signed-in user's id with the portal user selected in dropDNN_User, so it
		/// only means something after LoadData_CharInfo_DnnUser has set that dropdown. An id below
		/// 1, as when no one is signed in, never owns an entry, even when the dropdown also reads
		/// -1.
		/// </summary>
		public bool OwnsCharEntry
		{
			get
			{
				if (this.UserId < 1)
				{
					return false;
				}
				else
				{
					return (this.UserId == this.DNN_UserID);
				}
			}
		}

		/// <summary>
		/// The admin test panel's visibility doubles as the test-mode flag. RetrieveVisibilityRoles
		/// reads it to decide whether roles come from the test checkboxes or from real portal
		/// roles.
		/// </summary>
		public bool IsInTestDisplayMode
		{
			get { return pnlAdminOptions.Visible; }
			set { pnlAdminOptions.Visible = value; }
		}

		/// <summary>
		/// An empty string hides the error label and any other text shows it; the text is assigned
		/// in both cases.
		/// </summary>
		public string RosterErrorMessage
		{
			set
			{
				if (value == "")
				{
					lblErrorMsg.Visible = false;
				}
				else
				{
					lblErrorMsg.Visible = true;
				}
				lblErrorMsg.Text = value;
			}
		}
		#endregion

		#region Private Properties (Module Settings)

		/// <summary>
		/// Role ids come from the setting as a semicolon list, so "3;7;" yields "3", "7" and an
		/// empty string, which RetrieveVisibilityRoles skips. Without the setting, only the portal
		/// administrator role counts as an officer role.
		/// </summary>
		protected string[] OfficerRoles
		{
			get
			{
				if (Settings.Contains(WGRDnnConstants.SETTING_OFFICER_ROLES))
				{
					return Settings[WGRDnnConstants.SETTING_OFFICER_ROLES].ToString().Split(';');
				}
				else
				{
					return PortalSettings.AdministratorRoleId.ToString().Split(';');
				}
			}
		}

		/// <summary>
		/// Same format and fallback as OfficerRoles, so on a module without this setting only
		/// administrators count as members.
		/// </summary>
		protected string[] MemberRoles
		{
			get
			{
				if (Settings.Contains(WGRDnnConstants.SETTING_MEMBER_ROLES))
				{
					return Settings[WGRDnnConstants.SETTING_MEMBER_ROLES].ToString().Split(';');
				}
				else
				{
					return PortalSettings.AdministratorRoleId.ToString().Split(';');
				}
			}
		}

		/// <summary>
		/// Convert.ToBoolean accepts "true" or "false" in any letter case; any other stored text,
		/// or no setting at all, gives false.
		/// </summary>
		protected bool DisplayTestingMode
		{
			get
			{
				if (Settings.Contains(WGRDnnConstants.SETTING_DISPLAY_TESTING_MODE))
				{
					try
					{
						return Convert.ToBoolean(Settings[WGRDnnConstants.SETTING_DISPLAY_TESTING_MODE].ToString());
					}
					catch
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}

		#endregion
		#region Private Properties (Read - Record Identifiers)

		protected int Char_ID
		{
			get
			{
				try
				{
					// The request is parsed once. For CharID=42 the first read stores 42 and later
					// reads return it without touching the request. A non-numeric value throws in
					// int.Parse and is caught, which leaves the sentinel in place.
					if (_urlCharID == Null.NullInteger)
					{
						if (Request.Params["CharID"] != null)
						{
							_urlCharID = int.Parse(Request.Params["CharID"]);
						}
						else
						{
							_urlCharID = Null.NullInteger;
						}
					}
				}
				catch
				{
					_urlCharID = Null.NullInteger;
				}
				return _urlCharID;
			}
		}
		#endregion

		#region Private Properties (Read - UI Control Values, DB Text / ID)

		protected string Char_Name
		{
			get { return hlChar_Name.Text; }
			set { hlChar_Name.Text = value; }
		}

		protected string Char_ClassInfo
		{
			get { return lblChar_ClassInfoValue.Text; }
			set { lblChar_ClassInfoValue.Text = value; }
		}

		protected string Char_Guild
		{
			get { return lblChar_GuildValue.Text; }
			set { lblChar_GuildValue.Text = value; }
		}

		protected string Char_RaceGender
		{
			get { return lblChar_RaceGenderInfoValue.Text; }
			set { lblChar_RaceGenderInfoValue.Text = value; }
		}

		protected string Char_Server
		{
			get { return lblChar_ServerValue.Text; }
			set { lblChar_ServerValue.Text = value; }
		}

		protected string WoW_Guild_Notes
		{
			get { return lblWoW_Guild_NotesValue.Text; }
			set
			{
				lblWoW_Guild_NotesValue.Text = value;
				// Blank notes hide their block, but nothing here shows it again.
				// btnTestDisplayOptions_Refresh_Click restores the visibility itself before it
				// trims again.
				if (value.Trim() == "")
				{
					this.divGuildNotes.Visible = false;
				}
			}
		}

		protected string WoW_Officer_Notes
		{
			get { return lblWoW_Officer_NotesValue.Text; }
			set
			{
				lblWoW_Officer_NotesValue.Text = value;
				// Blank officer notes hide their block. TrimVisibility can keep that block hidden
				// but never shows it.
				if (value.Trim() == "")
				{
					this.divGuildOfficerNotes.Visible = false;
				}
			}
		}

		protected string WoW_Last_Login
		{
			get { return lblWoW_Last_LoginValue.Text; }
			set { lblWoW_Last_LoginValue.Text = value; }
		}

		protected string WoW_Last_Load_Time
		{
			get { return lblWowLastLoadTimeValue.Text; }
			set { lblWowLastLoadTimeValue.Text = value; }
		}

		protected string WoW_Last_Load_By
		{
			get { return lblWowLastLoadByValue.Text; }
			set { lblWowLastLoadByValue.Text = value; }
		}

		protected string WoW_Last_Update_Time
		{
			get { return lblWowLastUpdateTimeValue.Text; }
			set { lblWowLastUpdateTimeValue.Text = value; }
		}

		protected string WoW_Last_Update_By
		{
			get { return lblWowLastUpdateByValue.Text; }
			set { lblWowLastUpdateByValue.Text = value; }
		}

		/// <summary>
		/// This and the following Stat_ properties pass straight through to labels. The stat
		/// loaders write Stat_Value strings through them unchanged, and a label with no matching
		/// stat keeps whatever text it already had.
		/// </summary>
		protected string Stat_Base_Agi
		{
			get { return lblBaseStat_AgiNum.Text; }
			set { lblBaseStat_AgiNum.Text = value; }
		}

		protected string Stat_Base_Int
		{
			get { return lblBaseStat_IntNum.Text; }
			set { lblBaseStat_IntNum.Text = value; }
		}

		protected string Stat_Base_Spi
		{
			get { return lblBaseStat_SpiNum.Text; }
			set { lblBaseStat_SpiNum.Text = value; }
		}

		protected string Stat_Base_Sta
		{
			get { return lblBaseStat_StaNum.Text; }
			set { lblBaseStat_StaNum.Text = value; }
		}

		protected string Stat_Base_Str
		{
			get { return lblBaseStat_StrNum.Text; }
			set { lblBaseStat_StrNum.Text = value; }
		}

		protected string Stat_Defense_Block
		{
			get { return this.lblDefStat_BlkNum.Text; }
			set { lblDefStat_BlkNum.Text = value; }
		}

		protected string Stat_Defense_Dodge
		{
			get { return this.lblDefStat_DdgNum.Text; }
			set { lblDefStat_DdgNum.Text = value; }
		}

		protected string Stat_Defense_Defense
		{
			get { return this.lblDefStat_DefNum.Text; }
			set { lblDefStat_DefNum.Text = value; }
		}

		protected string Stat_Defense_Parry
		{
			get { return this.lblDefStat_ParNum.Text; }
			set { lblDefStat_ParNum.Text = value; }
		}

		protected string Stat_Defense_Resil
		{
			get { return this.lblDefStat_ResNum.Text; }
			set { lblDefStat_ResNum.Text = value; }
		}


		protected string Stat_Melee_Crit
		{
			get { return this.lblMlStat_CritNum.Text; }
			set { lblMlStat_CritNum.Text = value; }
		}
		
		protected string Stat_Melee_Exp
		{
			get { return this.lblMlStat_ExpNum.Text; }
			set { lblMlStat_ExpNum.Text = value; }
		}
		
		protected string Stat_Melee_HR
		{
			get { return lblMlStat_HRNum.Text; }
			set { this.lblMlStat_HRNum.Text = value; }
		}
		
		protected string Stat_Melee_Haste
		{
			get { return this.lblMlStat_HstNum.Text; }
			set { this.lblMlStat_HstNum.Text = value; }
		}

		protected string Stat_Melee_Pene
		{
			get { return this.lblMlStat_PenNum.Text; }
			set { this.lblMlStat_PenNum.Text = value; }
		}
		
		protected string Stat_Melee_Power
		{
			get { return lblMlStat_PwrNum.Text; }
			set { this.lblMlStat_PwrNum.Text = value; }
		}
		

		protected string Stat_Range_Crit
		{
			get { return this.lblRngStat_CrtNum.Text; }
			set { lblRngStat_CrtNum.Text = value; }
		}
		
		protected string Stat_Range_HR
		{
			get { return this.lblRngStat_HRNum.Text; }
			set { lblRngStat_HRNum.Text = value; }
		}
		
		protected string Stat_Range_Haste
		{
			get { return lblRngStat_HstNum.Text; }
			set { this.lblRngStat_HstNum.Text = value; }
		}

		protected string Stat_Range_Pene
		{
			get { return this.lblRngStat_PenNum.Text; }
			set { this.lblRngStat_PenNum.Text = value; }
		}

		protected string Stat_Range_Power
		{
			get { return lblRngStat_PwrNum.Text; }
			set { this.lblRngStat_PwrNum.Text = value; }
		}


		protected string Stat_SpellDmg_Arcane
		{
			get { return this.lblSpDmg_ArcaneNum.Text; }
			set { this.lblSpDmg_ArcaneNum.Text = value; }
		}

		protected string Stat_SpellDmg_Fire
		{
			get { return this.lblSpDmg_FireNum.Text; }
			set { this.lblSpDmg_FireNum.Text = value; }
		}

		protected string Stat_SpellDmg_Frost
		{
			get { return lblSpDmg_FrostNum.Text; }
			set { this.lblSpDmg_FrostNum.Text = value; }
		}

		protected string Stat_SpellDmg_Healing
		{
			get { return lblSpDmg_HealNum.Text; }
			set { this.lblSpDmg_HealNum.Text = value; }
		}

		protected string Stat_SpellDmg_Holy
		{
			get { return lblSpDmg_HolyNum.Text; }
			set { this.lblSpDmg_HolyNum.Text = value; }
		}

		protected string Stat_SpellDmg_Nature
		{
			get { return lblSpDmg_NtrNum.Text; }
			set { this.lblSpDmg_NtrNum.Text = value; }
		}

		protected string Stat_SpellDmg_Shadow
		{
			get { return lblSpDmg_ShdNum.Text; }
			set { this.lblSpDmg_ShdNum.Text = value; }
		}


		/// <summary>
		/// Spell crit values share the school rows of the spell damage table and go to the Per
		/// labels beside the Num labels.
		/// </summary>
		protected string Stat_SpellCrit_Arcane
		{
			get { return this.lblSpDmg_ArcanePer.Text; }
			set { this.lblSpDmg_ArcanePer.Text = value; }
		}

		protected string Stat_SpellCrit_Fire
		{
			get { return this.lblSpDmg_FirePer.Text; }
			set { this.lblSpDmg_FirePer.Text = value; }
		}

		protected string Stat_SpellCrit_Frost
		{
			get { return lblSpDmg_FrostPer.Text; }
			set { this.lblSpDmg_FrostPer.Text = value; }
		}

		protected string Stat_SpellCrit_Holy
		{
			get { return lblSpDmg_HolyPer.Text; }
			set { this.lblSpDmg_HolyPer.Text = value; }
		}

		protected string Stat_SpellCrit_Nature
		{
			get { return lblSpDmg_NtrPer.Text; }
			set { this.lblSpDmg_NtrPer.Text = value; }
		}

		protected string Stat_SpellCrit_Shadow
		{
			get { return lblSpDmg_ShdPer.Text; }
			set { this.lblSpDmg_ShdPer.Text = value; }
		}
		#endregion

		#region Private Properties (Read - UI Control Values, DB Primary ID)

		/// <summary>
		/// Bound to the checkbox. After a load it mirrors Primary_Char_Flag, and on postback it
		/// holds what the user ticked; UpdateEntryToDB, BindAltList and TrimVisibility all read it
		/// from here.
		/// </summary>
		protected bool Primary_Char
		{
			get { return cbPrimary_Char.Checked; }
			set { cbPrimary_Char.Checked = value; }
		}

		protected string Alt_to_Main_String
		{
			get { return dropAlt_to_Main.SelectedValue; }
			set
			{
				// Binds the list on first use so the value can be matched. The Alt_to_MainID
				// assignment in LoadData_CharInfo is what usually triggers this.
				if (dropAlt_to_Main.Items.Count < 1)
				{
					this.BindAltToMainList();
				}

				// A DropDownList fails to render with more than one item selected, so the old
				// selection is cleared first.
				if (dropAlt_to_Main.SelectedItem != null)
				{
					dropAlt_to_Main.SelectedItem.Selected = false;
				}

				ListItem liValue = dropAlt_to_Main.Items.FindByValue(value);
				// A value not in the list, including the empty string written for negative ids,
				// falls back to the "None Selected" item, whose value is "-1".
				if (liValue == null)
				{
					dropAlt_to_Main.Items.FindByValue("-1").Selected = true;
				}
				else
				{
					liValue.Selected = true;
				}
			}
		}

		protected int Alt_to_MainID
		{
			get
			{
				// The placeholder item gives "-1", so "None Selected" reads as -1, the same as
				// blank or unparsable text. A selected main whose value is "15" reads as 15.
				if (Alt_to_Main_String.Trim() != "")
				{
					int returnval;
					try
					{
						returnval = int.Parse(Alt_to_Main_String);
					}
					catch
					{
						returnval = -1;
					}
					return returnval;
				}
				return -1;
			}
			set
			{
				// Ids of 0 and up are written as text. Negative ids become an empty string, which
				// the string setter turns into the placeholder.
				if (value >= 0)
				{
					Alt_to_Main_String = value.ToString();
				}
				else
				{
					Alt_to_Main_String = string.Empty;
				}
			}
		}

		protected string DNN_User_String
		{
			get { return dropDNN_User.SelectedValue; }
			set
			{
				// Fills the portal user list on first use, as Alt_to_Main_String does for mains.
				if (dropDNN_User.Items.Count < 1)
				{
					this.BindDnnUserList();
				}

				if (dropDNN_User.SelectedItem != null)
				{
					dropDNN_User.SelectedItem.Selected = false;
				}

				ListItem liValue = dropDNN_User.Items.FindByValue(value);
				if (liValue == null)
				{
					dropDNN_User.Items.FindByValue("-1").Selected = true;
				}
				else
				{
					liValue.Selected = true;
				}
			}
		}

		/// <summary>
		/// Parses the same way as Alt_to_MainID, so the placeholder and bad text give -1.
		/// OwnsCharEntry, the claim button in TrimVisibility and LoadData_CharInfo_DnnUser all go
		/// through this value.
		/// </summary>
		protected int DNN_UserID
		{
			get
			{
				if (this.DNN_User_String.Trim() != "")
				{
					int returnval;
					try
					{
						returnval = int.Parse(DNN_User_String);
					}
					catch
					{
						returnval = -1;
					}
					return returnval;
				}
				return -1;
			}
			set
			{
				if (value >= 0)
				{
					DNN_User_String = value.ToString();
				}
				else
				{
					DNN_User_String = string.Empty;
				}
			}
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Returns null without touching the database when CharID is absent or non-numeric;
		/// otherwise returns whatever GetCharEntry gives for that id.
		/// </summary>
		protected WGR.GuildEntry GetCharacterData()
		{
			if (!Null.IsNull(Char_ID))
			{
				return GuildRosterController.GetCharEntry(Char_ID);
			}
			return null;
		}
		#endregion
		#region Event Handlers

		protected void Page_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				this.hlIXNELIO_WGR_site.Text = DnnGuildRosterController.ApplicationName;
				// EditUrl("About") points the application name link at the module's About control.
				hlIXNELIO_WGR_site.NavigateUrl = EditUrl("About");

				// add ajax / jquery if applicable
				if (DotNetNuke.Framework.AJAX.IsInstalled())
				{
					DotNetNuke.Framework.AJAX.RegisterScriptManager();
				}

				MelviVan.WoWGuildRoster.Business.GuildEntry charEntry = new MelviVan.WoWGuildRoster.Business.GuildEntry();

				// The page is built only on the first request. On postback the controls keep their
				// state through ViewState and the button handlers act on it.
				if (!Page.IsPostBack)
				{
					// Adds a browser confirm dialog with the localized DeleteItem text. Returning
					// false from it stops the delete postback.
					cmdDelete.Attributes.Add("onClick", "javascript:return confirm('" + DotNetNuke.Services.Localization.Localization.GetString("DeleteItem") + "');");

					if (!Null.IsNull(Char_ID))
					{
						// Display the member / officer notes per test settings, or from current roles
						this.IsInTestDisplayMode = DisplayTestingMode;
						// Roles must be in ViewState before LoadData_CharInfo runs, because it
						// shows officer-only load details, and before TrimVisibility.
						this.RetrieveVisibilityRoles();

						charEntry = GetCharacterData();
						if (charEntry != null)
						{
							LoadData_CharInfo(ref charEntry);
						}
						else
						{
							// An id with no entry sends the viewer to the default page. The true
							// argument ends the response here.
							Response.Redirect(Globals.NavigateURL(), true);
						}

						// Bind alt chars list and image - check if it is a main
						this.BindAltList();

						// Extra final cleanup on display settings
						this.TrimVisibility();
					}
				}
			}
			catch (Exception exc) //Module failed to load
			{
				// Any failure while loading is passed to DotNetNuke's module-load exception
				// processing.
				Exceptions.ProcessModuleLoadException(this, exc);
			}
		}

		/// <summary>
		/// Titles the module from the entry. The title is first set to the name, then read back
		/// through moduleInfo and given the level and class, so a level 80 Mage reads "Name (Level
		/// 80 Mage)". There is no postback check, so whenever it runs it fetches the entry again.
		/// </summary>
		private void Page_Init(System.Object sender, System.EventArgs e)
		{
			hlIXNELIO_WGR_site.Text = DnnGuildRosterController.ApplicationName;
			hlIXNELIO_WGR_site.NavigateUrl = EditUrl("About");

			WGR.GuildEntry charEntry = this.GetCharacterData();
			if (charEntry != null)
			{
				ModuleConfiguration.ModuleTitle = charEntry.Char_Name;
				ModuleInfo moduleInfo = ModuleConfiguration;
				moduleInfo.ModuleTitle = moduleInfo.ModuleTitle + " (Level " + charEntry.Char_Level.ToString() + " " + charEntry.Char_Class + ")";
			}
		}

		/// <summary>
		/// Works out the viewer's member and officer flags and stores them in ViewState as strings
		/// for IsInMemberRole and IsInOfficerRole. In test mode the admin checkboxes decide.
		/// Otherwise each configured role id is looked up, and the viewer is in the group if any
		/// one of them matches.
		/// </summary>
		private void RetrieveVisibilityRoles()
		{
			bool memberRoleBool = false;
			bool officerRoleBool = false;

			if (IsInTestDisplayMode)
			{
				memberRoleBool = cbTestDisplay_Members.Checked;
				officerRoleBool = cbTestDisplay_Officers.Checked;
			}
			else
			{
				RoleController objRoleController = new RoleController();

				// set member visibility
				foreach (string str in MemberRoles)
				{
					try
					{
						// Empty entries, such as one left by a trailing semicolon, are skipped. An
						// unparsable id or a role lookup that throws is swallowed, so one bad id
						// does not block the rest.
						if (str != "")
						{
							// The role name is fetched by id for this portal and checked against
							// the signed-in user's roles; one match is enough.
							if (PortalSecurity.IsInRole(objRoleController.GetRole(int.Parse(str), PortalId).RoleName))
							{
								memberRoleBool = true;
							}
						}
					}
					catch
					{
					}
				}

				// set officer visibility
				foreach (string str in OfficerRoles)
				{
					try
					{
						if (str != "")
						{
							if (PortalSecurity.IsInRole(objRoleController.GetRole(int.Parse(str), PortalId).RoleName))
							{
								officerRoleBool = true;
							}
						}
					}
					catch
					{
					}
				}
			}

			// Officer does not imply member here; IsInMemberRole adds that rule when it is read.
			ViewState[WGRDnnConstants.VIEWSTATE_IS_IN_MEMBER_ROLE] = memberRoleBool.ToString();
			ViewState[WGRDnnConstants.VIEWSTATE_IS_IN_OFFICER_ROLE] = officerRoleBool.ToString();
		}

		/// <summary>
		/// Final pass that hides or disables controls by role and by the loaded data. It runs after
		/// LoadData_CharInfo and BindAltList because it reads the primary flag, the selected main
		/// and portal user, and rstAltList.Visible. Here an owner is an officer, or a member whose
		/// linked portal user is the viewer.
		/// </summary>
		private void TrimVisibility()
		{
			bool bIsOfficer = IsInOfficerRole;
			bool bIsMember = IsInMemberRole;
			bool bIsOwner = (bIsOfficer || (bIsMember && OwnsCharEntry));

			// The notes blocks can only be hidden here: each keeps its current state ANDed with
			// the role. Blank notes already hidden by their setters therefore stay hidden, even
			// for officers.
			this.divGuildOfficerNotes.Visible = (bIsOfficer && this.divGuildOfficerNotes.Visible);
			this.divGuildNotes.Visible = (bIsMember && this.divGuildNotes.Visible);
			this.divCharEntryGuildInfo.Visible = (this.divGuildOfficerNotes.Visible || this.divGuildNotes.Visible);

			this.divDnnUser.Visible = bIsOfficer;
			this.dropAlt_to_Main.Visible = bIsOwner;
			this.divAltChars.Visible = rstAltList.Visible;

			// Three cases. An alt with a main shows a link to that main, using the dropdown's text
			// and value. A character with no main shows the row to members only. A primary with a
			// main id shows the row without the link. For an alt whose main has id 15, the link
			// goes to the ViewChar control with CharID=15.
			if (!Primary_Char && Alt_to_MainID > 0)
			{
				this.divAltToMain.Visible = true;
				this.lnkMainCharacter.NavigateUrl = EditUrl("CharID", this.Alt_to_Main_String, "ViewChar");
				this.lnkMainCharacter.Text = this.dropAlt_to_Main.SelectedItem.Text;
				this.lnkMainCharacter.Visible = true;
			}
			else if (Alt_to_MainID <= 0)
			{
				this.divAltToMain.Visible = bIsMember;
				this.lnkMainCharacter.Visible = false;
			}
			else // Primary_Char is true
			{
				this.divAltToMain.Visible = true;
				this.lnkMainCharacter.Visible = false;
			}

			// The make-main button appears only for the linked owner, not for officers as such,
			// and only while the character is not already primary.
			this.cmdThisIsMyMain.Visible = (this.OwnsCharEntry && !this.Primary_Char);

			this.divPrimaryChar.Visible = (bIsMember);

			this.dropAlt_to_Main.Enabled = (bIsOwner);
			this.cbPrimary_Char.Enabled = (bIsOwner);

			this.divRelatedToons.Visible = (this.divAltChars.Visible || this.divPrimaryChar.Visible);

			this.cmdUpdate.Visible = bIsOwner;
			this.cmdDelete.Visible = bIsOwner;

			this.cmdForceReload.Visible = (bIsOfficer);

			// The claim button appears only while no portal user is linked (DNN_UserID is -1) and
			// the viewer is a member who is not a superuser.
			if (DNN_UserID < 0)
			{
				this.cmdClaimEntry.Visible = (UserInfo.IsSuperUser) ? false : (bIsMember);
			}
			else
			{
				this.cmdClaimEntry.Visible = false;
			}
		}

		/// <summary>
		/// Rebuilds the portal user dropdown with the "None Selected"/"-1" placeholder first, then
		/// adds one item per DropDownVal, using Key as the item value and Value as its text.
		/// </summary>
		private void BindDnnUserList()
		{
			dropDNN_User.Items.Clear();

			// add "None Selected"
			ListItem li = new ListItem("None Selected", "-1");
			dropDNN_User.Items.Insert(0, li);

			// Get all portal users for the list
			List<DropDownVal> drop_vals = DnnGuildRosterController.GetDropDown_DnnUsers(PortalId);

			foreach (DropDownVal val in drop_vals)
			{
				li = new ListItem(val.Value, val.Key);
				dropDNN_User.Items.Add(li);
			}
		}

		/// <summary>
		/// Same layout as BindDnnUserList, filled with this module's main characters so an alt can
		/// be pointed at one of them.
		/// </summary>
		private void BindAltToMainList()
		{
			dropAlt_to_Main.Items.Clear();

			// add "None Selected"
			ListItem li = new ListItem("None Selected", "-1");
			dropAlt_to_Main.Items.Insert(0, li);

			// Get all main characters for this module
			List<DropDownVal> drop_vals = DnnGuildRosterController.GetDropDowns_MainChars(ModuleId);

			foreach (DropDownVal val in drop_vals)
			{
				li = new ListItem(val.Value, val.Key);
				dropAlt_to_Main.Items.Add(li);
			}
		}

		/// <summary>
		/// Sets up the alt list from the entry as stored in the database. For an alt it switches to
		/// the main, so the list shows the main's alts; for a main it shows its own. It reads
		/// Primary_Char from the checkbox, so it must follow LoadData_CharInfo.
		/// </summary>
		private void BindAltList()
		{
			int charId = int.Parse(Request.Params["CharID"]);

			WGR.GuildEntry charEntry;

			charEntry = GuildRosterController.GetCharEntry(charId);

			if (!this.Primary_Char && charEntry.Alt_to_Main_ID > 0)
			{
				// One extra lookup fetches the main, and that main's AltCharacters are what the
				// list is set up for.
				charEntry = GuildRosterController.GetCharEntry(charEntry.Alt_to_Main_ID);
			}

			rstAltList.LoadType = WGR_CharList.RosterLoadType.ShowAltChars;

			// With no alts, the no-alts label shows and the list is hidden. TrimVisibility then
			// copies rstAltList.Visible onto the alt block.
			if (charEntry.AltCharacters == null || charEntry.AltCharacters.Count < 1)
			{
				lblNoAlts.Visible = true;
				rstAltList.Visible = false;
			}
			else
			{
				lblNoAlts.Visible = false;
				rstAltList.Visible = true;
				
				// Title carries the id of the character whose alts are listed, and the list is
				// tied to this module and portal.
				rstAltList.Title = charEntry.Char_ID.ToString();
				rstAltList.LoadType = WGR_CharList.RosterLoadType.ShowAltChars;
				rstAltList.ParentModuleID = ModuleId;
				rstAltList.ParentPortalID = PortalId;
				rstAltList.ListSize = 20;
				rstAltList.ShowMainsOnly = false;
				rstAltList.ShowTitle = false;
			}
		}

		/// <summary>
		/// Writes the form onto a fresh copy of the entry from the database: the primary flag from
		/// the checkbox, the main from the dropdown, and an update stamp. It then brings the portal
		/// user links in line. Fields not on the form keep their stored values.
		/// </summary>
		private void UpdateEntryToDB()
		{
			int charId = int.Parse(Request.Params["CharID"]);
			WGR.GuildEntry charEntry = GuildRosterController.GetCharEntry(charId);

			if (Primary_Char)
			{
				charEntry.Primary_Char_Flag = 1;
			}
			else
			{
				charEntry.Primary_Char_Flag = 0;
			}

			int dnn_user;

			// A chosen portal user is linked before the entry is saved, so UpdateEntryWithUserID
			// sees the stored main, not the one picked in this form. The placeholder "-1" parses
			// to -1 and links nothing; unparsable text also ends at -1.
			try
			{
				dnn_user = int.Parse(this.dropDNN_User.SelectedValue);

				if (dnn_user > 0)
				{
					this.UpdateEntryWithUserID(dnn_user);
				}
			}
			catch
			{
				dnn_user = -1;
			}

			int alt_to_main;

			try
			{
				// The placeholder gives -1, which is stored as the main id and so clears any
				// previous main.
				alt_to_main = int.Parse(this.dropAlt_to_Main.SelectedValue);
			}
			catch
			{
				alt_to_main = -1;
			}

			charEntry.Alt_to_Main_ID = alt_to_main;

			if (Null.IsNull(charId) == false)
			{
				// Stamped in UTC; LoadData_CharInfo labels these times as GMT.
				charEntry.Last_Update_Date = DateTime.UtcNow;
				charEntry.Last_Update_By = UserId;

				GuildRosterController.UpdateCharEntry(charEntry);

				// A primary with a linked user becomes that user's main across their entries. An
				// alt with a linked user makes its main theirs. An alt with no selected user gets
				// a mapping between its main and the first user already mapped to that main, if
				// that user's id is positive.
				if (charEntry.Primary_Char_Flag == 1 && dnn_user > 0)
				{
					DnnGuildRosterController.AdjustMainCharAcrossUserEntries(dnn_user, this.PortalId, charEntry.Char_ID);
				}
				else if (charEntry.Alt_to_Main_ID > 0 && dnn_user > 0)
				{
					DnnGuildRosterController.AdjustMainCharAcrossUserEntries(dnn_user, this.PortalId, charEntry.Alt_to_Main_ID);
				}
				else if (charEntry.Alt_to_Main_ID > 0 && dnn_user < 0)
				{
					List<CharEntryUser> charUsers = DnnGuildRosterController.GetCharUsersByCharEntry(charEntry.MainCharacter.Char_ID);
					if (charUsers.Count > 0)
					{
						int main_user_id = charUsers[0].UserID;
						if (main_user_id > 0)
						{
							DnnGuildRosterController.AddCharUserEntry(new CharEntryUser(charEntry.MainCharacter.Char_ID, this.PortalId, main_user_id));
						}
					}
				}
			}
		}

		/// <summary>
		/// Links a portal user to the character in CharID, putting the mapping on its main when
		/// there is one. For an alt whose main is 5, user 40 gives the mapping (5, this portal,
		/// 40). A character whose MainCharacter has no positive id is mapped itself. A CharID of 0
		/// or less does nothing.
		/// </summary>
		private void UpdateEntryWithUserID(int dnnUserID)
		{
			int charId = int.Parse(Request.Params["CharID"]);

			if (charId > 0)
			{
				WGR.GuildEntry charEntry = GuildRosterController.GetCharEntry(charId);

				WGR.GuildEntry charMainEntry = charEntry.MainCharacter;
				if (charMainEntry.Char_ID > 0)
				{
					DnnGuildRosterController.AddCharUserEntry(new CharEntryUser(charMainEntry.Char_ID, this.PortalId, dnnUserID));
				}
				else
				{
					DnnGuildRosterController.AddCharUserEntry(new CharEntryUser(charId, this.PortalId, dnnUserID));
				}
			}
		}
		#endregion
		#region Program Const (Load Data - Char Info)

		// Here we actually load the data

		protected void LoadData_CharInfo(ref WGR.GuildEntry charEntry)
		{
			// Fills every display control from the entry, then calls the section loaders. The
			// Primary_Char and Alt_to_MainID assignments near the end also bind the main dropdown
			// as a side effect.
			this.lblProf_TalentSpec1.Text = charEntry.Char_Spec;
			this.hlProf_TalentNumb1.Text = charEntry.CharInfo_SpecNumbers;
			this.hlProf_TalentNumb1.NavigateUrl = charEntry.ArmoryLink_Talents;
			this.hlProf_TalentNumb1.Target = "ArmoryInfo";
			// The icon path joins the lower-cased class and the spec number, so a Mage with spec 2
			// uses images/IconSmall_mage-2.png. A spec of 0 or less shows Untalented and hides the
			// talent-point link.
			if (charEntry.Char_Spec_Num > 0)
			{
				imgSpec1Image.ImageUrl = "images/IconSmall_" + charEntry.Char_Class.ToLower() + "-" + charEntry.Char_Spec_Num.ToString() + ".png";
			}
			else
			{
				this.lblProf_TalentSpec1.Text = "Untalented";
				this.hlProf_TalentNumb1.Visible = false;
			}

			// A second spec shows only when its tree name is longer than one character after
			// trimming. The check image then marks spec 2 when Char_Spec_Active is 2, and spec 1
			// otherwise.
			if (charEntry.Char_Spec2_PrimaryTree.Trim().Length > 1)
			{
				this.lblProf_TalentSpec2.Text = charEntry.Char_Spec2_PrimaryTree;
				this.hlProf_TalentNumb2.Text = charEntry.CharInfo_Spec2Numbers;
				this.hlProf_TalentNumb2.NavigateUrl = charEntry.ArmoryLink_Talents;
				this.hlProf_TalentNumb2.Target = "ArmoryInfo";
				if (charEntry.Char_Spec2_TopTree > 0)
				{
					this.imgSpec2Image.ImageUrl = "images/IconSmall_" + charEntry.Char_Class.ToLower() + "-" + charEntry.Char_Spec2_TopTree.ToString() + ".png";
				}
				else
				{
					this.lblProf_TalentSpec2.Text = "Untalented";
					this.hlProf_TalentNumb2.Visible = false;
				}
				this.divCharSpec2.Visible = true;

				if (charEntry.Char_Spec_Active == 2)
				{
					this.imgSpec2PrimaryCheck.Visible = true;
				}
				else
				{
					this.imgSpec1PrimaryCheck.Visible = true;
				}
			}
			else
			{
				this.divCharSpec2.Visible = false;
			}

			this.Char_Name = charEntry.Char_Name;
			this.hlChar_Name.NavigateUrl = charEntry.ArmoryLink_CharInfo;
			this.hlChar_Name.Target = "ArmoryInfo";

			this.Char_Server = charEntry.Char_Server;

			if (charEntry.Char_Guild.Trim().Length > 0)
			{
				// Label text renders as HTML, so rank and guild are encoded and the angle brackets
				// are written as entities. Rank Officer in guild Raiders shows as Officer of
				// <Raiders>. An empty guild leaves the label untouched.
				this.Char_Guild = HttpUtility.HtmlEncode(charEntry.Game_Guild_RankName) + " of &lt;" + HttpUtility.HtmlEncode(charEntry.Char_Guild) + "&gt;";
			}

			// Notes are encoded too, and blank notes hide their block through the setter.
			this.WoW_Guild_Notes = HttpUtility.HtmlEncode(charEntry.Game_Guild_Notes);

			this.WoW_Last_Login = charEntry.Game_Last_Login.ToShortDateString();

			// Load details appear only when the entry has a load id. Everyone sees the date;
			// officers also see the time and the load id, which is why roles are read before this
			// method.
			if (charEntry.Last_Load_ID > 0)
			{
				this.WoW_Last_Load_Time = charEntry.Last_Load_Date.ToShortDateString();

				if (IsInOfficerRole)
				{
					this.WoW_Last_Load_Time = this.WoW_Last_Load_Time + " " + charEntry.Last_Load_Date.ToShortTimeString() + " GMT";
					this.WoW_Last_Load_By = "(Load " + charEntry.Last_Load_ID + ")";
				}
			}

			// When the update date equals the load date, nothing has changed the entry since it
			// was loaded, so the update row is hidden.
			if (charEntry.Last_Load_Date == charEntry.Last_Update_Date)
			{
				this.trLastUpdateInfo.Visible = false;
			}
			else
			{
				this.trLastUpdateInfo.Visible = true;
				this.WoW_Last_Update_Time = charEntry.Last_Update_Date.ToShortDateString() + " " + charEntry.Last_Update_Date.ToShortTimeString() + " GMT";

				// A positive updater id is looked up as a portal user and shown by username; a
				// failed lookup leaves the label as it was. Zero or less is shown as the system
				// account.
				if (charEntry.Last_Update_By > 0)
				{
					UserInfo user;
					try
					{
						user = UserController.GetUser(this.PortalId, charEntry.Last_Update_By, true);
					}
					catch
					{
						user = null;
					}

					if (user != null)
					{
						this.WoW_Last_Update_By = "(" + user.Username + ")";
					}
				}
				else
				{
					this.WoW_Last_Update_By = "(System Account)";
				}
			}

			this.WoW_Officer_Notes = HttpUtility.HtmlEncode(charEntry.Game_Officer_Notes);

			this.Char_ClassInfo = "Level " + charEntry.Char_Level.ToString() + " " + charEntry.Char_Class;
			// Race and gender are always shown blank.
			this.Char_RaceGender = "";

			imgCharIcon.ImageUrl = charEntry.CharIcon;
			imgCharIcon.Visible = true;

			// Any positive flag counts as primary.
			this.Primary_Char = (charEntry.Primary_Char_Flag > 0);
			this.Alt_to_MainID = charEntry.Alt_to_Main_ID;

			// LoadData_CharInfo_DnnUser must run before TrimVisibility, because ownership and the
			// claim button depend on the portal user it selects.
			LoadData_CharInfo_BaseStats(ref charEntry);
			LoadData_CharInfo_Profs(ref charEntry);
			LoadData_CharInfo_DnnUser(ref charEntry);
			LoadData_CharInfo_Stats(ref charEntry);
			LoadData_CharInfo_ArenaPvP(ref charEntry);
		}

		protected void LoadData_CharInfo_BaseStats(ref WGR.GuildEntry charEntry)
		{
			// Every bar label starts hidden and is shown only when a matching stat arrives.
			this.lblStat_HealthLabel.Visible = false;
			this.lblStat_Health.Visible = false;
			this.lblStat_SecondaryLabel.Visible = false;
			this.lblStat_Secondary.Visible = false;
			this.imgStat_Secondary.Visible = false;

			List<GuildEntryStat> colCharStats = charEntry.BaseStats;

			foreach (GuildEntryStat charStat in colCharStats)
			{
				switch (charStat.Stat_Entry)
				{
					case "HealthBarTotal":
						this.lblStat_HealthLabel.Text = "Health";
						this.lblStat_Health.Text = charStat.Stat_Value_int.ToString();
						this.lblStat_HealthLabel.Visible = true;
						this.lblStat_Health.Visible = true;
						break;
					case "SecondBarTotal":
						this.lblStat_SecondaryLabel.Text = charStat.Stat_Value_str;
						this.lblStat_Secondary.Text = charStat.Stat_Value_int.ToString();
						// The secondary bar's label comes from the stat. The row shows only for
						// mana or energy, in any letter case; any other resource sets the text but
						// stays hidden.
						if (this.lblStat_SecondaryLabel.Text.ToLower() == "mana" || this.lblStat_SecondaryLabel.Text.ToLower() == "energy")
						{
							this.lblStat_SecondaryLabel.Visible = true;
							this.lblStat_Secondary.Visible = true;
							this.imgStat_Secondary.Visible = true;
						}
						break;
				}
			}
		}

		protected void LoadData_CharInfo_Profs(ref WGR.GuildEntry charEntry)
		{
			// An empty profession name shows None and hides its level and icon. Otherwise the icon
			// path uses the lower-cased name, so Mining gives images/IconSmall_mining.png.
			if (charEntry.Char_Prof1 == "")
			{
				this.lblProf_Prof1Label.Text = "None";
				this.lblProf_Prof1.Visible = false;
				this.imgProf1Icon.Visible = false;
			}
			else
			{
				this.lblProf_Prof1Label.Text = charEntry.Char_Prof1;
				this.lblProf_Prof1.Text = charEntry.Char_Prof1_Level.ToString();
				this.imgProf1Icon.AlternateText = charEntry.Char_Prof1;
				this.imgProf1Icon.ImageUrl = "images/IconSmall_" + charEntry.Char_Prof1.ToLower() + ".png";
			}

			// The second profession follows the same rules as the first.
			if (charEntry.Char_Prof2 == "")
			{
				this.lblProf_Prof2Label.Text = "None";
				this.lblProf_Prof2.Visible = false;
				this.imgProf2Icon.Visible = false;
			}
			else
			{
				this.lblProf_Prof2Label.Text = charEntry.Char_Prof2;
				this.lblProf_Prof2.Text = charEntry.Char_Prof2_Level.ToString();
				this.imgProf2Icon.AlternateText = charEntry.Char_Prof2;
				this.imgProf2Icon.ImageUrl = "images/IconSmall_" + charEntry.Char_Prof2.ToLower() + ".png";
			}
		}

		protected void LoadData_CharInfo_DnnUser(ref WGR.GuildEntry charEntry)
		{
			// Starts from the placeholder, so nothing is linked unless exactly one mapping exists.
			this.DNN_UserID = -1;

			// Now retrieve the user for this char
			List<CharEntryUser> colCEU = DnnGuildRosterController.GetCharUsersByCharEntry(charEntry.Char_ID);
			// More than one mapping is logged to the database as an error and left unlinked. No
			// mapping leaves -1, which lets TrimVisibility offer the claim button to members.
			if (colCEU.Count > 1)
			{
				// Should always have a single user - add an error
				WoWGuildRosterException wowEx = new WGRGeneralError(new ApplicationException("MelviVan.WoWGuildRoster.UI.DNN.WGR_CharEntry.Page_Load(char " + charEntry.Char_ID.ToString() + " - " + charEntry.Char_Name + ") - Returned " + colCEU.Count.ToString() + " mappings."));
				wowEx.WriteExceptionToDB();
			}
			else if (colCEU.Count == 1)
			{
				CharEntryUser ceu = colCEU[0];
				this.DNN_UserID = ceu.UserID;
			}
		}

		/// <summary>
		/// Shows the combat and spell sections according to WGRConstants for the class and active
		/// spec tree, then fills only the visible ones. Stats are matched on lower-cased group and
		/// entry names, so casing in the data does not matter, and unmatched stats are ignored.
		/// </summary>
		protected void LoadData_CharInfo_Stats(ref WGR.GuildEntry charEntry)
		{
			// Why show tons of info for a player who is not a combat user?
			this.divCombatStats.Visible = WGRConstants.ShowMeleeStats(charEntry.Char_Class, charEntry.CharInfo_ActiveSpec_TopTree);

			// Why show tons of info for a player who is not a spell caster?
			this.divSpellStats.Visible = WGRConstants.ShowSpellStats(charEntry.Char_Class, charEntry.CharInfo_ActiveSpec_TopTree);

			List<GuildEntryStat> colCharStats;

			colCharStats = charEntry.Abilities;
			// Base abilities are always filled, matched on the entry name alone.
			foreach (GuildEntryStat charStat in colCharStats)
			{
				switch (charStat.Stat_Entry.ToLower())
				{
					case "strength":
						this.Stat_Base_Str = charStat.Stat_Value; break;
					case "agility":
						this.Stat_Base_Agi = charStat.Stat_Value; break;
					case "stamina":
						this.Stat_Base_Sta = charStat.Stat_Value; break;
					case "intellect":
						this.Stat_Base_Int = charStat.Stat_Value; break;
					case "spirit":
						this.Stat_Base_Spi = charStat.Stat_Value; break;
					case "armor":
						this.lblStat_Armor.Text = charStat.Stat_Value; break;
				}
			}
			
			if (this.divCombatStats.Visible)
			{
				colCharStats = charEntry.DefenseSkills;
				foreach (GuildEntryStat charStat in colCharStats)
				{
					// Defense takes its value entry; resilience, dodge, parry and block take their
					// rating entries.
					switch (charStat.Stat_Group.ToLower())
					{
						case "defense":
							if (charStat.Stat_Entry.ToLower() == "value")
							{
								this.Stat_Defense_Defense = charStat.Stat_Value;
							}
							break;
						case "resilience":
							if (charStat.Stat_Entry.ToLower() == "rating")
							{
								this.Stat_Defense_Resil = charStat.Stat_Value;
							}
							break;
						case "dodge":
							if (charStat.Stat_Entry.ToLower() == "rating")
							{
								this.Stat_Defense_Dodge = charStat.Stat_Value;
							}
							break;
						case "parry":
							if (charStat.Stat_Entry.ToLower() == "rating")
							{
								this.Stat_Defense_Parry = charStat.Stat_Value;
							}
							break;
						case "block":
							if (charStat.Stat_Entry.ToLower() == "rating")
							{
								this.Stat_Defense_Block = charStat.Stat_Value;
							}
							break;
					}
				}

				colCharStats = charEntry.MeleeSkills;
				foreach (GuildEntryStat charStat in colCharStats)
				{
					// Melee attack power takes the base entry, and melee haste comes from the
					// mainhand group.
					switch (charStat.Stat_Group.ToLower())
					{
						case "attackpower":
							if (charStat.Stat_Entry.ToLower() == "base")
							{
								this.Stat_Melee_Power = charStat.Stat_Value;
							}
							break;
						case "critchance":
							if (charStat.Stat_Entry.ToLower() == "rating")
							{
								this.Stat_Melee_Crit = charStat.Stat_Value;
							}
							break;
						case "expertise":
							if (charStat.Stat_Entry.ToLower() == "value")
							{
								this.Stat_Melee_Exp = charStat.Stat_Value;
							}
							break;
						case "hitrating":
							if (charStat.Stat_Entry.ToLower() == "value")
							{
								this.Stat_Melee_HR = charStat.Stat_Value;
							}
							break;
						case "mainhand":
							if (charStat.Stat_Entry.ToLower() == "hasterating")
							{
								this.Stat_Melee_Haste = charStat.Stat_Value;
							}
							break;
						case "penetration":
							if (charStat.Stat_Entry.ToLower() == "penetration")
							{
								this.Stat_Melee_Pene = charStat.Stat_Value;
							}
							break;
					}
				}

				// Ranged stats are read and shown only for hunters, and only inside the combat
				// section. Ranged haste comes from the weapon group.
				if (charEntry.Char_Class.ToLower() == "hunter")
				{
					colCharStats = charEntry.RangedSkills;
					foreach (GuildEntryStat charStat in colCharStats)
					{
						switch (charStat.Stat_Group.ToLower())
						{
							case "attackpower":
								if (charStat.Stat_Entry.ToLower() == "base")
								{
									this.Stat_Range_Power = charStat.Stat_Value;
								}
								break;
							case "critchance":
								if (charStat.Stat_Entry.ToLower() == "rating")
								{
									this.Stat_Range_Crit = charStat.Stat_Value;
								}
								break;
							case "hitrating":
								if (charStat.Stat_Entry.ToLower() == "value")
								{
									this.Stat_Range_HR = charStat.Stat_Value;
								}
								break;
							case "weapon":
								if (charStat.Stat_Entry.ToLower() == "hasterating")
								{
									this.Stat_Range_Haste = charStat.Stat_Value;
								}
								break;
							case "penetration":
								if (charStat.Stat_Entry.ToLower() == "penetration")
								{
									this.Stat_Range_Pene = charStat.Stat_Value;
								}
								break;
						}
					}

					this.divRangeStats.Visible = true;
				}
				else
				{
					this.divRangeStats.Visible = false;
				}
			}
			
			if (this.divSpellStats.Visible)
			{
				colCharStats = charEntry.SpellSkills;
				// Each school group carries both a critchance and a damagebonus entry. A switch
				// cannot repeat a case label, so a second switch over the same group picks up the
				// damage values.
				foreach (GuildEntryStat charStat in colCharStats)
				{
					switch (charStat.Stat_Group.ToLower())
					{
						case "arcane":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Arcane = charStat.Stat_Value;
							}
							break;
						case "fire":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Fire = charStat.Stat_Value;
							}
							break;
						case "frost":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Frost = charStat.Stat_Value;
							}
							break;
						// Healing bonus takes the value of any entry in its group.
						case "healingbonus":
							this.Stat_SpellDmg_Healing = charStat.Stat_Value;
							break;
						case "holy":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Holy = charStat.Stat_Value;
							}
							break;
						case "nature":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Nature = charStat.Stat_Value;
							}
							break;
						case "shadow":
							if (charStat.Stat_Entry.ToLower() == "critchance")
							{
								this.Stat_SpellCrit_Shadow = charStat.Stat_Value;
							}
							break;

						case "spellpenetration":
							if (charStat.Stat_Entry.ToLower() == "spellpenetration")
							{
								this.lblSpell_PeneNum.Text = charStat.Stat_Value;
							}
							break;
						case "critrating":
							if (charStat.Stat_Entry.ToLower() == "critrating")
							{
								this.lblSpell_CritNum.Text = charStat.Stat_Value;
							}
							break;
						case "hitrating":
							if (charStat.Stat_Entry.ToLower() == "value")
							{
								this.lblSpell_HitRNum.Text = charStat.Stat_Value;
							}
							break;
						case "hasterating":
							if (charStat.Stat_Entry.ToLower() == "hasterating")
							{
								this.lblSpell_HasteNum.Text = charStat.Stat_Value;
							}
							break;
						// Mana regen is split by entry into the while-casting and
						// while-not-casting labels.
						case "manaregen":
							if (charStat.Stat_Entry.ToLower() == "whilecasting")
							{
								this.lblSpRegen_Mp5InNum.Text = charStat.Stat_Value;
							}
							else if (charStat.Stat_Entry.ToLower() == "whilenotcasting")
							{
								this.lblSpRegen_Mp5OutNum.Text = charStat.Stat_Value;
							}
							break;
					}

					switch (charStat.Stat_Group.ToLower())
					{
						case "arcane":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Arcane = charStat.Stat_Value;
							}
							break;
						case "fire":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Fire = charStat.Stat_Value;
							}
							break;
						case "frost":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Frost = charStat.Stat_Value;
							}
							break;
						case "holy":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Holy = charStat.Stat_Value;
							}
							break;
						case "nature":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Nature = charStat.Stat_Value;
							}
							break;
						case "shadow":
							if (charStat.Stat_Entry.ToLower() == "damagebonus")
							{
								this.Stat_SpellDmg_Shadow = charStat.Stat_Value;
							}
							break;
					}
				}

				// When WGRConstants names one school, the full per-school table stays hidden and
				// that school's label, icon and number are copied into the single spell power row.
				// That copy needs both switches to have filled the Num labels first. Any other
				// result shows the full table instead.
				this.divSpellDamage.Visible = false;
				SpellTypes showStat = WGRConstants.ShowSpellPowerIcon(charEntry.Char_Class, charEntry.CharInfo_ActiveSpec_TopTree);
				switch (showStat)
				{
					case SpellTypes.Arcane:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Arcane.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Arcane.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Arcane.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_ArcaneNum.Text;
						break;
					case SpellTypes.Fire:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Fire.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Fire.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Fire.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_FireNum.Text;
						break;
					case SpellTypes.Frost:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Frost.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Frost.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Frost.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_FrostNum.Text;
						break;
					case SpellTypes.Healing:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Heal.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Heal.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Heal.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_HealNum.Text;
						break;
					case SpellTypes.Holy:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Holy.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Holy.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Holy.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_HolyNum.Text;
						break;
					case SpellTypes.Nature:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Ntr.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Ntr.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Ntr.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_NtrNum.Text;
						break;
					case SpellTypes.Shadow:
						this.lblSpell_SpPower.Text = this.lblSpDmg_Shd.Text;
						this.imgSpell_SpPower.ImageUrl = this.imgSpDmg_Shd.ImageUrl;
						this.imgSpell_SpPower.AlternateText = this.imgSpDmg_Shd.AlternateText;
						this.lblSpell_SpPowerNum.Text = this.lblSpDmg_ShdNum.Text;
						break;
					default:
						this.divSpellDamage.Visible = true;
						break;
				}
			}
		}

		/// <summary>
		/// Fills the arena rows from the entry's team stats, matched on group and entry by exact
		/// case. Any stat in a Team2v2, Team3v3 or Team5v5 group shows that row and hides the
		/// no-data row.
		/// </summary>
		protected void LoadData_CharInfo_ArenaPvP(ref WGR.GuildEntry charEntry)
		{
			List<GuildEntryStat> colArenaStats = charEntry.ArenaTeamInfo;
			foreach (GuildEntryStat charStat in colArenaStats)
			{
				switch (charStat.Stat_Group)
				{
					case "Team2v2":
						this.trPvp2v2.Visible = true;
						this.trPvpNoData.Visible = false;
						switch (charStat.Stat_Entry)
						{
							case "TeamName":
								this.lbl2v2Name_value.Text = charStat.Stat_Value_str;
								break;
							case "TeamRanking":
								// A ranking of 0 is shown as Not Ranked.
								if (charStat.Stat_Value_int == 0)
								{
									this.lbl2v2Rank_value.Text = "Not Ranked";
								}
								else
								{
									this.lbl2v2Rank_value.Text = charStat.Stat_Value_int.ToString();
								}
								break;
							case "PersonalRating":
								this.lbl2v2Rate_value.Text = charStat.Stat_Value_int.ToString();
								break;
							case "WinsGamesWeek":
								this.lbl2v2GaWW_value.Text = charStat.Stat_Value_str;
								break;
							case "WinsGamesSeason":
								this.lbl2v2GaWS_value.Text = charStat.Stat_Value_str;
								break;
						}
						break;
					case "Team3v3":
						this.trPvp3v3.Visible = true;
						this.trPvpNoData.Visible = false;
						switch (charStat.Stat_Entry)
						{
							case "TeamName":
								this.lbl3v3Name_value.Text = charStat.Stat_Value_str;
								break;
							case "TeamRanking":
								if (charStat.Stat_Value_int == 0)
								{
									this.lbl3v3Rank_value.Text = "Not Ranked";
								}
								else
								{
									this.lbl3v3Rank_value.Text = charStat.Stat_Value_int.ToString();
								}
								break;
							case "PersonalRating":
								this.lbl3v3Rate_value.Text = charStat.Stat_Value_int.ToString();
								break;
							case "WinsGamesWeek":
								this.lbl3v3GaWW_value.Text = charStat.Stat_Value_str;
								break;
							case "WinsGamesSeason":
								this.lbl3v3GaWS_value.Text = charStat.Stat_Value_str;
								break;
						}
						break;
					case "Team5v5":
						this.trPvp5v5.Visible = true;
						this.trPvpNoData.Visible = false;
						switch (charStat.Stat_Entry)
						{
							case "TeamName":
								this.lbl5v5Name_value.Text = charStat.Stat_Value_str;
								break;
							case "TeamRanking":
								if (charStat.Stat_Value_int == 0)
								{
									this.lbl5v5Rank_value.Text = "Not Ranked";
								}
								else
								{
									this.lbl5v5Rank_value.Text = charStat.Stat_Value_int.ToString();
								}
								break;
							case "PersonalRating":
								this.lbl5v5Rate_value.Text = charStat.Stat_Value_int.ToString();
								break;
							case "WinsGamesWeek":
								this.lbl5v5GaWW_value.Text = charStat.Stat_Value_str;
								break;
							case "WinsGamesSeason":
								this.lbl5v5GaWS_value.Text = charStat.Stat_Value_str;
								break;
						}
						break;
				}
			}

			// The arena block shows only if at least one team row was shown.
			this.divCharArenaInfo.Visible = !this.trPvpNoData.Visible;
		}
		#endregion

		#region Buttons / Action Methods

		/// <summary>
		/// Saves only when the page validators pass, then leaves for the default page.
		/// </summary>
		protected void cmdUpdate_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				if (Page.IsValid)
				{
					UpdateEntryToDB();

					Response.Redirect(Globals.NavigateURL(), true);
				}
			}
			catch (Exception exc)
			{
				Exceptions.ProcessModuleLoadException(this, exc);
			}
		}
		/// <summary>
		/// Leaves without saving anything.
		/// </summary>
		protected void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				//Redirect back to the portal home page
				Response.Redirect(Globals.NavigateURL(), true);
			}
			catch (Exception exc)
			{
				Exceptions.ProcessModuleLoadException(this, exc);
			}
		}
		protected void cmdDelete_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The officer-or-owner test runs again here instead of relying on the hidden
				// button. It reads the role flags kept in ViewState and the portal user restored
				// in the dropdown. The page is left whether or not the delete ran.
				int charID = int.Parse(Request.Params["CharID"]);

				if (Null.IsNull(charID) == false && (IsInOfficerRole || (IsInMemberRole && OwnsCharEntry)))
				{
					GuildRosterController.DeleteCharEntry(charID);
				}

				Response.Redirect(Globals.NavigateURL(), true);
			}
			catch (Exception exc)
			{
				Exceptions.ProcessModuleLoadException(this, exc);
			}
		}

		/// <summary>
		/// Links the signed-in viewer, on the main if there is one, then redirects to the same URL.
		/// The next request is then not a postback, so Page_Load rebuilds everything.
		/// </summary>
		protected void cmdClaimEntry_Click(object sender, EventArgs e)
		{
			this.UpdateEntryWithUserID(this.UserId);

			Response.Redirect(Request.Url.ToString(), true);
		}

		/// <summary>
		/// The form is saved first, because UpdateEntryToDB writes the flag from the checkbox and
		/// would undo a primary flag set before it. Only then is the entry refetched, made primary,
		/// linked to the viewer and set as their main across entries.
		/// </summary>
		protected void cmdThisIsMyMain_Click(object sender, EventArgs e)
		{
			this.UpdateEntryToDB();

			int charId = int.Parse(Request.Params["CharID"]);

			WGR.GuildEntry thisEntry = GuildRosterController.GetCharEntry(charId);

			thisEntry.MakePrimaryCharacter();

			this.UpdateEntryWithUserID(this.UserId);

			DnnGuildRosterController.AdjustMainCharAcrossUserEntries(this.UserId, this.PortalId, charId);

			Response.Redirect(Request.Url.ToString(), true);
		}

		/// <summary>
		/// Marks the stored entry ReloadRequired and saves it, then reloads the page. Only officers
		/// see this button.
		/// </summary>
		protected void cmdForceReload_Click(object sender, EventArgs e)
		{
			int charId = int.Parse(Request.Params["CharID"]);

			WGR.GuildEntry thisEntry = GuildRosterController.GetCharEntry(charId);

			thisEntry.LoadStatus_Enum = WGR.WGR_LoadStatus.ReloadRequired;
			GuildRosterController.UpdateCharEntry(thisEntry);

			Response.Redirect(Request.Url.ToString(), true);
		}

		/// <summary>
		/// Recomputes roles from the test checkboxes and restores the notes blocks from their text,
		/// because earlier trimming can only hide them. It then trims again and rebinds the alt
		/// list.
		/// </summary>
		protected void btnTestDisplayOptions_Refresh_Click(object sender, EventArgs e)
		{
			this.RetrieveVisibilityRoles();
			this.divGuildNotes.Visible = (this.WoW_Guild_Notes.Trim() != "");
			this.divGuildOfficerNotes.Visible = (this.WoW_Officer_Notes.Trim() != "");
			this.TrimVisibility();
			this.BindAltList();
		}
		#endregion
	}

}
