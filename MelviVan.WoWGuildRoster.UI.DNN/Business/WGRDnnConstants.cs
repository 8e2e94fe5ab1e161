/*
 * Holds the shared constants for the roster module: version parts, application name, resource
 * paths, default setting values, the string keys for settings and ViewState, the roster
 * display-type identifiers and the stat-type keys. Two read-only static properties build display
 * strings from the version and name constants. The five ASCX_CHARENTRY_STATTYPE values are the
 * exact strings that WGR_CharEntry_StatList.StatType switches on to pick which stat table is
 * visible.
 */
using System;

namespace MelviVan.WoWGuildRoster.Business
{
    public class WGRDnnConstants
    {
        /// <summary>
        /// Version parts. Only MAJOR and MINOR reach IXNELIO_WGR_DNN_Version; REVSN and BUILD are
        /// not read by the properties below.
        /// </summary>
        public const int IXNELIO_WGR_DNN_VERSION_MAJOR = 1;
        public const int IXNELIO_WGR_DNN_VERSION_MINOR = 8;
        public const int IXNELIO_WGR_DNN_VERSION_REVSN = 5;
        public const int IXNELIO_WGR_DNN_VERSION_BUILD = 90926;
        public const Boolean IXNELIO_WGR_DNN_VERSION_FLAG_RELEASE = true;
        public const Boolean IXNELIO_WGR_DNN_VERSION_FLAG_BETA = false;
        public const Boolean IXNELIO_WGR_DNN_VERSION_FLAG_CTP = false;

        public const string IXNELIO_WGR_DNN_APPNAME = "IXNELIO Guild Roster";
        public const string IXNELIO_WGR_DNN_URL = "http://www.guildroster.example/";
        public const string IXNELIO_WGR_DNN_URL_CONFIG = "http://www.guildroster.example/Wiki/View.aspx?title=DotNetNuke%20Installation%20Public%20Assembly&referringTitle=Home";

        public const string IXNELIO_WGR_RESX_DIR = "~/DesktopModules/IXNELIO-WoWGuildRoster/App_LocalResources/";
        /// <summary>
        /// This path repeats IXNELIO_WGR_RESX_DIR as a literal rather than building on it, so
        /// moving the resource folder means editing both strings.
        /// </summary>
        public const string IXNELIO_WGR_RESX_GENERAL = "~/DesktopModules/IXNELIO-WoWGuildRoster/App_LocalResources/WGR-GuildRoster.resx";

        /// <summary>
        /// Numeric defaults. The MIN/MAX pairs give a level span of 1 to 80 and a guild-rank span
        /// of 0 to 10.
        /// </summary>
        public const Int32 SETTING_DEFAULT_LINES_PER_PAGE = 10;
        public const Int32 SETTING_DEFAULT_LISTS_PER_ROW = 3;
        public const Int32 SETTING_DEFAULT_MINLEVEL = 1;
        public const Int32 SETTING_DEFAULT_MAXLEVEL = 80;
        public const Int32 SETTING_DEFAULT_MINGRANK = 0;
        public const Int32 SETTING_DEFAULT_MAXGRANK = 10;

        public const Int32 SETTING_SLEEP_BETWEEN_ARMORY_PULLS = 7000;

        /// <summary>
        /// Setting names as plain strings. The value itself is the key, so any code that reads or
        /// writes a setting must use the same constant, or it will not find the stored entry.
        /// </summary>
        public const string SETTING_OFFICER_ROLES = "OfficerRoles";
        public const string SETTING_MEMBER_ROLES = "MemberRoles";
        public const string SETTING_DISPLAY_TESTING_MODE = "DisplayTestingMode";
        public const string SETTING_LINES_PER_PAGE = "LinesPerPage";
        public const string SETTING_LISTS_PER_ROW = "ListsPerRow";
        public const string SETTING_ARMORY_STYLE_COLS = "ShowArmoryStyleColsOnly";
        public const string SETTING_MAINS_ONLY = "ShowMainsOnly";

        public const string SETTING_DISPLAY_TYPE = "RosterDisplayType";
        public const string SETTING_DISPLAY_CLASS = "RosterDisplayClass";
        public const string SETTING_DISPLAY_PROF = "RosterDisplayProf";
        public const string SETTING_DISPLAY_REPUTATION = "RosterDisplayRep";
        public const string SETTING_DISPLAY_RANK = "RosterDisplayRank";
        public const string SETTING_DISPLAY_MINLEVEL = "RosterDisplayMinLevel";
        public const string SETTING_DISPLAY_MAXLEVEL = "RosterDisplayMaxLevel";
        public const string SETTING_DISPLAY_MINGRANK = "RosterDisplayMinGRank";
        public const string SETTING_DISPLAY_MAXGRANK = "RosterDisplayMaxGRank";

        /// <summary>
        /// Roster display-type identifiers. They are compared as exact strings, so each must stay
        /// distinct and keep its case.
        /// </summary>
        public const string ROSTER_DISPLAYTYPE_NOTES = "GuildNotes";
        public const string ROSTER_DISPLAYTYPE_ALL_CLASSES = "GuildClasses";
        public const string ROSTER_DISPLAYTYPE_ALL_PROFS = "GuildProfessions";
        public const string ROSTER_DISPLAYTYPE_ONE_CLASS = "GuildClassOne";
        public const string ROSTER_DISPLAYTYPE_ALL_RANKS = "GuildRanks";
        public const string ROSTER_DISPLAYTYPE_ONE_RANK = "GuildRankOne";
        public const string ROSTER_DISPLAYTYPE_ONE_PROF = "GuildProfessionOne";
        public const string ROSTER_DISPLAYTYPE_BY_LEVEL_ALL = "GuildByLevelAll";
        public const string ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE = "GuildByLevelRange";
        public const string ROSTER_DISPLAYTYPE_BY_LEVEL_RANGE_ALPHA = "GuildByLevelRangeAlpha";
        public const string ROSTER_DISPLAYTYPE_BY_RANKS_ALL = "GuildByRanksAll";
        public const string ROSTER_DISPLAYTYPE_BY_RANKS_RANGE = "GuildByRanksRange";

        /// <summary>
        /// The IXNELIO_WGR_ prefix keeps these apart from other entries that share the page's
        /// ViewState.
        /// </summary>
        public const string VIEWSTATE_IS_IN_OFFICER_ROLE = "IXNELIO_WGR_IsInOfficerRole";
        public const string VIEWSTATE_IS_IN_MEMBER_ROLE = "IXNELIO_WGR_IsInMemberRole";

        public const string LOGTYPE_ROSTER_EVENT_PROCESSED = "SCHEDULER_EVENT_COMPLETED";

        /// <summary>
        /// Joins only major and minor with a dot. With the current values this gives "1.8";
        /// revision 5 and build 90926 are left out.
        /// </summary>
        public static string IXNELIO_WGR_DNN_Version
        {
            get
            {
                return IXNELIO_WGR_DNN_VERSION_MAJOR.ToString() + "." +
                       IXNELIO_WGR_DNN_VERSION_MINOR.ToString();
            }
        }

        /// <summary>
        /// Appends " v" and the short version to the name, giving "IXNELIO Guild Roster v1.8".
        /// </summary>
        public static string IXNELIO_WGR_DNN_AppName
        {
            get
            {
                return IXNELIO_WGR_DNN_APPNAME + " v" + IXNELIO_WGR_DNN_Version;
            }
        }

        // ASCX Control of Character Entry Stats
        public  const string ASCX_CHARENTRY_STATTYPE_BASE = "base";
        /// <summary>
        /// StatType matches these five values, including the one above, with a case-sensitive
        /// string switch. "Melee" or "MELEE" therefore matches nothing and leaves every table
        /// hidden.
        /// </summary>
        public  const string ASCX_CHARENTRY_STATTYPE_MELEE = "melee";
        public  const string ASCX_CHARENTRY_STATTYPE_SPELL = "spell";
        public  const string ASCX_CHARENTRY_STATTYPE_RANGED = "ranged";
        public  const string ASCX_CHARENTRY_STATTYPE_DEFENSE = "defense";
    }
}
