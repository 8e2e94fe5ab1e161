/*
 * Configures and starts one section of a character roster list. Its settings live in the text of
 * its own labels and checkboxes, so they persist with the control's state, and the typed
 * properties parse that text back with fallbacks when it is empty or not numeric. LoadType
 * translates between enum values and short code strings kept in a label, and it also decides
 * whether the section image shows. On each request Page_Load registers the tooltip script and the
 * web service when AJAX is available. On the first request it hides the title, separator and image
 * for some load types.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DotNetNuke;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Localization;
using DotNetNuke.Framework;
using MelviVan.WoWGuildRoster.Business;

namespace MelviVan.WoWGuildRoster.UI.DNN {
	public partial class WGR_CharList :PortalModuleBase {

		public enum RosterLoadType {
			LoadUnknown = 0,
			LoadCharClass,
			LoadCharProfession,
			LoadCharReputation,
			ShowAltChars,
			LoadByLevelAll,
			LoadByLevelRange,
			LoadGuildRank,
			LoadByGRankAll,
			LoadByGRankRange,
			LoadByLevelRangeAlpha
		};

		/// <summary>
		/// Empty or non-numeric label text reads as -1 rather than throwing. CharNavUrl passes that
		/// value on unchanged.
		/// </summary>
		public int ParentModuleID {
			get {
				try {
					return int.Parse(lblParentModuleID.Text);
				} catch {
					return -1;
				}

			}
			set { lblParentModuleID.Text = value.ToString(); }
		}

		public int ParentPortalID {
			get {
				try {
					return int.Parse(lblParentPortalID.Text);
				} catch {
					return -1;
				}

			}
			set { lblParentPortalID.Text = value.ToString(); }
		}

		public bool ShowMainsOnly {
			get { return chbShowMainsOnly.Checked; }
			set { chbShowMainsOnly.Checked = value; }
		}

		public bool ArmoryColsOnly {
			get { return chbArmoryStyleCols.Checked; }
			set { chbArmoryStyleCols.Checked = value; }
		}

		/// <summary>
		/// Unparsable text falls back to the configured default page size, so a section never gets
		/// a zero or missing row count from bad text.
		/// </summary>
		public int ListSize {
			get {
				try {
					return int.Parse(lblRowsize.Text);
				} catch {
					return WGRDnnConstants.SETTING_DEFAULT_LINES_PER_PAGE;
				}

			}
			set { lblRowsize.Text = value.ToString(); }
		}

		public bool ShowTitle {
			get { return lblDisplayTitle.Visible; }
			set { lblDisplayTitle.Visible = value; }
		}

		/// <summary>
		/// The empty check gives the same result as the catch and only skips the exception path for
		/// the common unset case. MaxLevel below follows the same pattern.
		/// </summary>
		public int MinLevel {
			get {
				if (lblMinLevel.Text == "")
					return WGRDnnConstants.SETTING_DEFAULT_MINLEVEL;

				try {
					return int.Parse(lblMinLevel.Text);
				} catch {
					return WGRDnnConstants.SETTING_DEFAULT_MINLEVEL;
				}

			}
			set { lblMinLevel.Text = value.ToString(); }
		}

		public int MaxLevel {
			get {
				if (lblMaxLevel.Text == "")
					return WGRDnnConstants.SETTING_DEFAULT_MAXLEVEL;

				try {
					return int.Parse(lblMaxLevel.Text);
				} catch {
					return WGRDnnConstants.SETTING_DEFAULT_MAXLEVEL;
				}

			}
			set { lblMaxLevel.Text = value.ToString(); }
		}

		public string DisplayTitle {
			get { return lblDisplayTitle.Text; }
			set { lblDisplayTitle.Text = value; }
		}

		/// <summary>
		/// The icon is only set for a trimmed title of two or more characters. For example,
		/// "Mining" gives images/IconLarge_Mining.png with alt text "Mining icon". DisplayTitle
		/// copies the title only while it is blank, so set DisplayTitle first if it must differ.
		/// </summary>
		public string Title {
			get { return lblSectionTitle.Text; }
			set {
				lblSectionTitle.Text = value;

				if ((value.Trim() != "") && (value.Trim().Length > 1)) {
					imgSectionImage.ImageUrl = "images/IconLarge_" + value.Trim() + ".png";
					imgSectionImage.AlternateText = value.Trim() + " icon";
				}

				if (DisplayTitle.Trim() == "")
					DisplayTitle = value.Trim();
			}
		}

		/// <summary>
		/// Text that matches no code, including the "unknown" written by the setter's default
		/// branch, reads back as LoadUnknown. Every other enum value round-trips through its code.
		/// </summary>
		public RosterLoadType LoadType {
			get {
				switch (lblSectionLoadType.Text) {
					case "alts":
						return RosterLoadType.ShowAltChars;

					case "class":
						return RosterLoadType.LoadCharClass;

					case "prof":
						return RosterLoadType.LoadCharProfession;

					case "rep":
						return RosterLoadType.LoadCharReputation;

					case "bylevel_all":
						return RosterLoadType.LoadByLevelAll;

					case "bylevel_range":
						return RosterLoadType.LoadByLevelRange;
					case "bylevel_range_alpha":
						return RosterLoadType.LoadByLevelRangeAlpha;

					case "guild_rank":
						return RosterLoadType.LoadGuildRank;

					case "bygrank_all":
						return RosterLoadType.LoadByGRankAll;

					case "bygrank_range":
						return RosterLoadType.LoadByGRankRange;

					default:
						return RosterLoadType.LoadUnknown;
				}

			}
			// Besides storing the code, this decides image visibility: only the profession type
			// shows the section image, and every other type hides it.
			set {
				switch (value) {
					case RosterLoadType.LoadCharClass:
						lblSectionLoadType.Text = "class";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadCharProfession:
						lblSectionLoadType.Text = "prof";
						imgSectionImage.Visible = true;
						break;

					case RosterLoadType.LoadCharReputation:
						lblSectionLoadType.Text = "rep";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.ShowAltChars:
						lblSectionLoadType.Text = "alts";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadByLevelAll:
						lblSectionLoadType.Text = "bylevel_all";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadByLevelRange:
						lblSectionLoadType.Text = "bylevel_range";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadByLevelRangeAlpha:
						lblSectionLoadType.Text = "bylevel_range_alpha";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadGuildRank:
						lblSectionLoadType.Text = "guild_rank";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadByGRankAll:
						lblSectionLoadType.Text = "bygrank_all";
						imgSectionImage.Visible = false;
						break;

					case RosterLoadType.LoadByGRankRange:
						lblSectionLoadType.Text = "bygrank_range";
						imgSectionImage.Visible = false;
						break;

					default:
						lblSectionLoadType.Text = "unknown";
						imgSectionImage.Visible = false;
						break;
				}
			}
		}

		public string LoadTypeString
		{
			get { return lblSectionLoadType.Text; }
		}

		/// <summary>
		/// Builds a ViewChar link on the current tab that carries the parent module id as mid and
		/// the character id. An unparsable parent id yields mid=-1.
		/// </summary>
		public string CharNavUrl(string charId) {
			return Globals.NavigateURL(this.TabId, "ViewChar", new[] { "mid=" + ParentModuleID.ToString(), "CharID=" + charId });
		}

		protected void Page_Load(object sender, EventArgs e) {

			try {

				// This runs on postbacks too, ahead of the first-load check, so the script and
				// service references are present on every request.
				if (AJAX.IsInstalled()) {
					AJAX.RegisterScriptManager();

					var overLibReference = new ScriptReference { Path = "~/DesktopModules/IXNELIO-WoWGuildRoster/overlib.js" };
					var asmxReference = new ServiceReference { Path = "~/DesktopModules/IXNELIO-WoWGuildRoster/IXNELIO_WGR_Services.asmx" };

					var sm = ScriptManager.GetCurrent(Page);
					sm.Scripts.Add(overLibReference);
					sm.Services.Add(asmxReference);
				}

				if (! Page.IsPostBack) {

					// Level-range and alt-character sections never show a title, whatever
					// ShowTitle was set to before.
					if ((LoadType == RosterLoadType.LoadByLevelRange) || (LoadType == RosterLoadType.ShowAltChars)) {
						ShowTitle = false;
					}

					// This also covers a title hidden beforehand through ShowTitle, and keeps the
					// separator and image in step with it.
					if (!ShowTitle) {
						lblSectionSep.Visible = ShowTitle;
						imgSectionImage.Visible = ShowTitle;
					}
				}
			} catch (Exception exc) //Module failed to load
			{
				// Load errors go to the platform's module handler instead of propagating, so one
				// failing section does not take down the whole page.
				Exceptions.ProcessModuleLoadException(this, exc);
			}
		}
	}
}
