/*
 * Builds the module's default view from its settings. Page_Load reads the level range, the rank
 * range and the display type, and its switch turns the type into one section per class, profession
 * or named rank, or into a single section. Every section goes through AddCharList, which loads a
 * WGR_CharList control, fills it from the arguments and from further settings, and places it in
 * tblCharLists. The shared _listCount counts sections across those calls and decides where each
 * table row starts. RankNames merges the rank names of the rosters linked to this module, and any
 * exception in the load goes to DNN's module load exception handling.
 */
using System;
using System.Web.UI.WebControls;

using MelviVan.WoWGuildRoster.Business;

using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// The module's default view: WGR_CharList sections of the rosters this module shows, by the display
    /// settings that WGR_Settings saves, ListsPerRow sections a row.
    /// </summary>
    public class WGR_View : PortalModuleBase
    {
        /// <summary>
        /// Declared in the .ascx markup; AddCharList adds every row and cell it gets.
        /// </summary>
        protected Table tblCharLists;

        /// <summary>
        /// Sections added so far in this request. It makes each section's ID unique (lstChars0,
        /// lstChars1, ...) and, taken modulo ListsPerRow, tells AddCharList when to start a row.
        /// </summary>
        protected int _listCount = 0;

        #region "Internal Procedures"
        protected string Setting(string name, string defaultValue)
        {
            // A present key always wins, even when its value is an empty string; defaultValue is
            // used only when Settings lacks the key.
            return Settings.Contains(name) ? Settings[name].ToString() : defaultValue;
        }

        protected int Setting(string name, int defaultValue)
        {
            int value;
            // A missing or non-numeric setting gives defaultValue: a stored "3" gives 3, while a
            // missing key reads as "", which fails TryParse.
            return int.TryParse(Setting(name, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// The names of guild ranks 0 to 10 in the rosters this module shows (the first roster that names a rank).
        /// </summary>
        protected string[] RankNames()
        {
            // One slot per rank 0 to 10, all null at first; ranks that no roster names stay null.
            string[] rankNames = new string[11];
            foreach (GuildRoster roster in DnnGuildRosterController.GetRosters(ModuleId, PortalId))
            {
                string[] names = { roster.GuildRank0, roster.GuildRank1, roster.GuildRank2, roster.GuildRank3, roster.GuildRank4, roster.GuildRank5,
                                   roster.GuildRank6, roster.GuildRank7, roster.GuildRank8, roster.GuildRank9, roster.GuildRank10 };
                for (int rank = 0; rank < names.Length; rank++)
                {
                    // Only an empty slot is filled, so the first roster in GetRosters order names
                    // a rank and later rosters only fill gaps. If the first names rank 2 "Veteran"
                    // and the second names rank 2 "Raider" and rank 5 "Alt", the result holds
                    // "Veteran" and "Alt".
                    if (String.IsNullOrEmpty(rankNames[rank]))
                        rankNames[rank] = names[rank];
                }
            }
            return rankNames;
        }

        /// <summary>
        /// Adds a WGR_CharList section, in a new row after every ListsPerRow sections.
        /// </summary>
        protected void AddCharList(WGR_CharList.RosterLoadType loadType, string displayTitle, string title, int minValue, int maxValue)
        {
            // The relative path is resolved against this control's folder, so WGR_CharList.ascx
            // sits next to this view.
            WGR_CharList charList = (WGR_CharList)LoadControl("WGR_CharList.ascx");
            // The IDs must differ per section; the rendered IDs, such as
            // ctr1_lstChars0_lblSectionTitle, are what the tests match.
            charList.ID = "lstChars" + _listCount;
            charList.ModuleConfiguration = ModuleConfiguration;
            charList.LoadType = loadType;
            charList.DisplayTitle = displayTitle;
            charList.Title = title;
            // For the rank range display type these two carry ranks, not levels.
            charList.MinLevel = minValue;
            charList.MaxLevel = maxValue;
            charList.ParentModuleID = ModuleId;
            charList.ParentPortalID = PortalId;
            charList.ListSize = Setting(WGRDnnConstants.SETTING_LINES_PER_PAGE, WGRDnnConstants.SETTING_DEFAULT_LINES_PER_PAGE);
            // Flags are stored as numbers: only 1 turns them on, and a missing or other value
            // leaves them off.
            charList.ShowMainsOnly = Setting(WGRDnnConstants.SETTING_MAINS_ONLY, 0) == 1;
            charList.ArmoryColsOnly = Setting(WGRDnnConstants.SETTING_ARMORY_STYLE_COLS, 0) == 1;

            // The count is tested before it is incremented, so the first call always adds a row.
            // With ListsPerRow 3, sections 0, 3 and 6 start rows, so sections 0-2 share row one
            // and 3-5 row two. Math.Max keeps a setting of 0 or less from making the modulo divide
            // by zero; each section then gets its own row.
            if (_listCount++ % Math.Max(1, Setting(WGRDnnConstants.SETTING_LISTS_PER_ROW, WGRDnnConstants.SETTING_DEFAULT_LISTS_PER_ROW)) == 0)
                tblCharLists.Rows.Add(new TableRow());

            TableCell cell = new TableCell { VerticalAlign = VerticalAlign.Top };
            cell.Controls.Add(charList);
            // Appends to the last row, which exists because the first call always adds one.
            tblCharLists.Rows[tblCharLists.Rows.Count - 1].Cells.Add(cell);
        }
        #endregion

        #region "Event Handlers"
        /// <summary>
        /// Page_Load runs when the control is loaded: one section per class, profession or named rank, or one section.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                int minLevel = Setting(WGRDnnConstants.SETTING_DISPLAY_MINLEVEL, WGRDnnConstants.SETTING_DEFAULT_MINLEVEL);
                int maxLevel = Setting(WGRDnnConstants.SETTING_DISPLAY_MAXLEVEL, WGRDnnConstants.SETTING_DEFAULT_MAXLEVEL);
                int minGRank = Setting(WGRDnnConstants.SETTING_DISPLAY_MINGRANK, WGRDnnConstants.SETTING_DEFAULT_MINGRANK);
                int maxGRank = Setting(WGRDnnConstants.SETTING_DISPLAY_MAXGRANK, WGRDnnConstants.SETTING_DEFAULT_MAXGRANK);
                string levels = "Levels " + minLevel + " - " + maxLevel;

                // A module without a display type, or with a value no case names, falls to default
                // and gets one section per class.
                switch (Setting(WGRDnnConstants.SETTING_DISPLAY_TYPE, WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_CLASSES))
                {
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_PROFS:
                        // The profession name is both the shown title and the key the section
                        // loads by.
                        foreach (string profName in GuildRosterController.GetDropDown_Professions())
                            AddCharList(WGR_CharList.RosterLoadType.LoadCharProfession, profName, profName, minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_ALL_RANKS:
                        string[] rankNames = RankNames();
                        for (int rank = 0; rank < rankNames.Length; rank++)
                        {
                            // Ranks no roster names get no section. A named rank's section shows
                            // the name but loads by the rank number, for example "0" for "Guild
                            // Leader".
                            if (!String.IsNullOrEmpty(rankNames[rank]))
                                AddCharList(WGR_CharList.RosterLoadType.LoadGuildRank, rankNames[rank], rank.ToString(), minLevel, maxLevel);
                        }
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_CLASS:
                        string className = Setting(WGRDnnConstants.SETTING_DISPLAY_CLASS, "");
                        AddCharList(WGR_CharList.RosterLoadType.LoadCharClass, className, className, minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_PROF:
                        string prof = Setting(WGRDnnConstants.SETTING_DISPLAY_PROF, "");
                        AddCharList(WGR_CharList.RosterLoadType.LoadCharProfession, prof, prof, minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_ONE_RANK:
                        int oneRank = Setting(WGRDnnConstants.SETTING_DISPLAY_RANK, WGRDnnConstants.SETTING_DEFAULT_MINGRANK);
                        // oneRank indexes the eleven names, so it must be 0 to 10; a rank that no
                        // roster names gives a null display title.
                        AddCharList(WGR_CharList.RosterLoadType.LoadGuildRank, RankNames()[oneRank], oneRank.ToString(), minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_ALL:
                        // The level range is still passed, though the title does not show it.
                        AddCharList(WGR_CharList.RosterLoadType.LoadByLevelAll, "All Levels", "All Levels", minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE:
                        AddCharList(WGR_CharList.RosterLoadType.LoadByLevelRange, levels, levels, minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE_ALPHA:
                        AddCharList(WGR_CharList.RosterLoadType.LoadByLevelRangeAlpha, levels, levels, minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_ALL:
                        AddCharList(WGR_CharList.RosterLoadType.LoadByGRankAll, "All Ranks", "All Ranks", minLevel, maxLevel);
                        break;
                    case WGRDnnConstants.ROSTER_DISPLAYTYPE_BY_RANKS_RANGE:
                        // WGR_CharList's only range is MinLevel / MaxLevel: the rank range travels there
                        string ranks = "Ranks " + minGRank + " - " + maxGRank;
                        // With the default ranks the title reads "Ranks 0 - 10" and the section
                        // gets MinLevel 0 and MaxLevel 10.
                        AddCharList(WGR_CharList.RosterLoadType.LoadByGRankRange, ranks, ranks, minGRank, maxGRank);
                        break;
                    default:
                        foreach (string charClass in GuildRosterController.GetDropDown_Classes())
                            AddCharList(WGR_CharList.RosterLoadType.LoadCharClass, charClass, charClass, minLevel, maxLevel);
                        break;
                }
            }
            catch (Exception exc) //Module failed to load
            {
                // Exceptions from settings, controllers or LoadControl all end here and are handed
                // to DNN as a failed module load.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion
    }
}
