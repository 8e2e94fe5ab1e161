/*
 * Defines the load status, load type and region enums along with static helpers that convert enums
 * to stored ints, to display strings and back, plus default guild texts, armory hosts and URLs,
 * and per-class rules for which stats to show. For known values each _Int and _Enum pair
 * round-trips, and any other input falls to a fallback member whose int is 0 or -1. GuildRoster
 * and GuildEntryStat store only the int form and convert through WowRegion_Enum/WowRegion_Int and
 * WowStatType_Enum/WowStatType_Int in their _Enum properties, so these pairs must stay exact
 * inverses.
 */
using System;

namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// The member values equal what LoadStatus_Int returns; LoadStatus_Enum gives Uninitialized
    /// (-1) for any int outside 0..3.
    /// </summary>
    public enum WGR_LoadStatus
    {
        Uninitialized = -1,
        NewOrEmpty = 0,
        LoadedSuccessfully = 1,
        ReloadRequired = 2,
        LoadInProgress = 3
    }

    /// <summary>
    /// Stored as 0..2; LoadType_Enum turns any other int into Unknown.
    /// </summary>
    public enum WGR_LoadTypes
    {
        Unknown = 0,
        RosterLoad = 1,
        CharEntryLoad = 2
    }

    /// <summary>
    /// The values equal WowRegion_Int's results, and GuildRoster stores Guild_Region as this int,
    /// defaulting to RegionUnknown (0).
    /// </summary>
    public enum WarcraftRegions 
    { 
        RegionUnknown = 0, 
        RegionUS = 1, 
        RegionEurope = 2
    }

    /// <summary>
    /// Contains all the constant values for the GuildRoster program
    /// </summary>
    public class WGRConstants
    {
        /// <summary>
        /// The default region name equals WARCRAFT_REGION_US, so
        /// WowRegion_Enum(DEFAULT_REGION_NAME) gives RegionUS.
        /// </summary>
        public const string DEFAULT_GUILD_NAME = "";
        public const string DEFAULT_SERVER_NAME = "";
        public const string DEFAULT_REGION_NAME = "US";

        /// <summary>
        /// Fallback display names for ranks 0 through 10, one for each of GuildRoster's eleven
        /// GuildRank properties; GuildRoster's own constructor sets those to empty strings, not to
        /// these.
        /// </summary>
        public const string DEFAULT_GUILD_RANK_0 = "Guild Leader";
        public const string DEFAULT_GUILD_RANK_1 = "Guild Rank 1";
        public const string DEFAULT_GUILD_RANK_2 = "Guild Rank 2";
        public const string DEFAULT_GUILD_RANK_3 = "Guild Rank 3";
        public const string DEFAULT_GUILD_RANK_4 = "Guild Rank 4";
        public const string DEFAULT_GUILD_RANK_5 = "Guild Rank 5";
        public const string DEFAULT_GUILD_RANK_6 = "Guild Rank 6";
        public const string DEFAULT_GUILD_RANK_7 = "Guild Rank 7";
        public const string DEFAULT_GUILD_RANK_8 = "Guild Rank 8";
        public const string DEFAULT_GUILD_RANK_9 = "Guild Rank 9";
        public const string DEFAULT_GUILD_RANK_10 = "Guild Rank 10";

        /// <summary>
        /// WowRegion_String and WowRegion_Enum(string) use the same names, so "Europe" and "US"
        /// round-trip; the _WWW hosts are read only by ArmoryServer, and WARCRAFT_REGION_UNKNOWN is
        /// also reused as the fallback text for load types and statuses.
        /// </summary>
        protected const string WARCRAFT_REGION_EUROPE  = "Europe";
        protected const string WARCRAFT_REGION_EUROPE_WWW     = "eu.wowarmory.com";
        protected const string WARCRAFT_REGION_US = "US";
        protected const string WARCRAFT_REGION_US_WWW = "www.wowarmory.com";
        protected const string WARCRAFT_REGION_UNKNOWN = "Unknown";

        #region Region Values
        /// <summary>
        /// Any value other than Europe or US, including an out-of-range int cast to the enum, gives
        /// "Unknown".
        /// </summary>
        public static string WowRegion_String(WarcraftRegions wowRegion)
        {
            switch (wowRegion)
            {
                case WarcraftRegions.RegionEurope:
                    return WARCRAFT_REGION_EUROPE;
                case WarcraftRegions.RegionUS:
                    return WARCRAFT_REGION_US;
                default:
                    return WARCRAFT_REGION_UNKNOWN;
            }
        }
        public static int WowRegion_Int(WarcraftRegions wowRegion)
        {
            switch (wowRegion)
            {
                case WarcraftRegions.RegionEurope:
                    return 2;
                case WarcraftRegions.RegionUS:
                    return 1;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive: "US" gives RegionUS, but "us", "Europe " with a
        /// trailing space, or null give RegionUnknown.
        /// </summary>
        public static WarcraftRegions WowRegion_Enum(string wowRegion)
        {
            switch (wowRegion)
            {
                case WARCRAFT_REGION_EUROPE:
                    return WarcraftRegions.RegionEurope;
                case WARCRAFT_REGION_US:
                    return WarcraftRegions.RegionUS;
                default:
                    return WarcraftRegions.RegionUnknown;
            }
        }
        /// <summary>
        /// Inverse of WowRegion_Int for stored values; 0, negatives and anything above 2 all yield
        /// RegionUnknown.
        /// </summary>
        public static WarcraftRegions WowRegion_Enum(int wowRegion)
        {
            switch (wowRegion)
            {
                case 1:
                    return WarcraftRegions.RegionUS;
                case 2:
                    return WarcraftRegions.RegionEurope;
                default:
                    return WarcraftRegions.RegionUnknown;
            }
        }

        /// <summary>
        /// Unlike the other region helpers, an unknown region has no value of its own and falls
        /// back to the US host, so every URL builder below still gets a host.
        /// </summary>
        public static string ArmoryServer(WarcraftRegions wowRegion)
        {
            switch (wowRegion)
            {
                case WarcraftRegions.RegionUS:
                    return WARCRAFT_REGION_US_WWW;
                case WarcraftRegions.RegionEurope:
                    return WARCRAFT_REGION_EUROPE_WWW;
                default:
                    return WARCRAFT_REGION_US_WWW;
            }
        }
        #endregion

        #region Load Types
        /// <summary>
        /// Gives the same numbers as the WGR_LoadTypes members; Unknown and any other value give 0.
        /// </summary>
        public static int LoadType_Int(WGR_LoadTypes loadType)
        {
            switch (loadType)
            {
                case WGR_LoadTypes.RosterLoad:
                    return 1;
                case WGR_LoadTypes.CharEntryLoad:
                    return 2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Display text for a load type; the fallback reuses the region "Unknown" text.
        /// </summary>
        public static string LoadType_String(WGR_LoadTypes loadType)
        {
            switch (loadType)
            {
                case WGR_LoadTypes.RosterLoad:
                    return "Roster";
                case WGR_LoadTypes.CharEntryLoad:
                    return "Characters";
                default:
                    return WARCRAFT_REGION_UNKNOWN;
            }
        }
        /// <summary>
        /// Inverse of LoadType_Int, so 2 gives CharEntryLoad and 7 gives Unknown.
        /// </summary>
        public static WGR_LoadTypes LoadType_Enum(int loadType)
        {
            switch (loadType)
            {
                case 1:
                    return WGR_LoadTypes.RosterLoad;
                case 2:
                    return WGR_LoadTypes.CharEntryLoad;
                default:
                    return WGR_LoadTypes.Unknown;
            }
        }
        /// <summary>
        /// Uninitialized and any out-of-range value map to -1, which LoadStatus_Enum turns back
        /// into Uninitialized.
        /// </summary>
        public static int LoadStatus_Int(WGR_LoadStatus loadStatus)
        {
            switch (loadStatus)
            {
                case WGR_LoadStatus.NewOrEmpty:
                    return 0;
                case WGR_LoadStatus.LoadedSuccessfully:
                    return 1;
                case WGR_LoadStatus.ReloadRequired:
                    return 2;
                case WGR_LoadStatus.LoadInProgress:
                    return 3;
                default:
                    return -1;
            }
        }
        public static string LoadStatus_String(WGR_LoadStatus loadStatus)
        {
            switch (loadStatus)
            {
                case WGR_LoadStatus.NewOrEmpty:
                    return "New or Empty Entry";
                case WGR_LoadStatus.LoadedSuccessfully:
                    return "Loaded Successfully";
                case WGR_LoadStatus.ReloadRequired:
                    return "Reload Required";
                case WGR_LoadStatus.LoadInProgress:
                    return "In Progress";
                default:
                    return WARCRAFT_REGION_UNKNOWN;
            }
        }
        /// <summary>
        /// Any int other than 0 to 3, for example 4 or -5, yields Uninitialized.
        /// </summary>
        public static WGR_LoadStatus LoadStatus_Enum(int loadStatus)
        {
            switch (loadStatus)
            {
                case 0:
                    return WGR_LoadStatus.NewOrEmpty;
                case 1:
                    return WGR_LoadStatus.LoadedSuccessfully;
                case 2:
                    return WGR_LoadStatus.ReloadRequired;
                case 3:
                    return WGR_LoadStatus.LoadInProgress;
                default:
                    return WGR_LoadStatus.Uninitialized;
            }
        }
        #endregion

        #region Sub Types
        /// <summary>
        /// The stored number comes from this table rather than from a cast. For example, Reputation
        /// gives 1 and BaseCharStats gives 16. Unknown and any unlisted member give 0, which is
        /// what GuildEntryStat's default constructor stores through Stat_Type_Enum.
        /// </summary>
        public static int WowStatType_Int(WarcraftStatTypes wowStatType)
        {
            switch (wowStatType)
            {
                case WarcraftStatTypes.Ability:
                    return 2;
                case WarcraftStatTypes.ArenaTeamInfo:
                    return 15;
                case WarcraftStatTypes.ArmorSkill:
                    return 6;
                case WarcraftStatTypes.BaseCharStats:
                    return 16;
                case WarcraftStatTypes.CraftingSkill:
                    return 5;
                case WarcraftStatTypes.DefenseSkill:
                    return 10;
                case WarcraftStatTypes.GuildInfo:
                    return 14;
                case WarcraftStatTypes.Languages:
                    return 8;
                case WarcraftStatTypes.MeleeSkill:
                    return 11;
                case WarcraftStatTypes.ProfessionSkill:
                    return 3;
                case WarcraftStatTypes.RangedSkill:
                    return 12;
                case WarcraftStatTypes.Reputation:
                    return 1;
                case WarcraftStatTypes.Resistances:
                    return 9;
                case WarcraftStatTypes.SecondarySkill:
                    return 4;
                case WarcraftStatTypes.SpellSkill:
                    return 13;
                case WarcraftStatTypes.WeaponSkill:
                    return 7;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Inverse of WowStatType_Int for 1 to 16. A new stat type needs a case in both functions,
        /// or it is stored as 0 and reads back as Unknown.
        /// </summary>
        public static WarcraftStatTypes WowStatType_Enum(int wowStatType)
        {
            switch (wowStatType)
            {
                case 1:
                    return WarcraftStatTypes.Reputation;
                case 2:
                    return WarcraftStatTypes.Ability;
                case 3:
                    return WarcraftStatTypes.ProfessionSkill;
                case 4:
                    return WarcraftStatTypes.SecondarySkill;
                case 5:
                    return WarcraftStatTypes.CraftingSkill;
                case 6:
                    return WarcraftStatTypes.ArmorSkill;
                case 7:
                    return WarcraftStatTypes.WeaponSkill;
                case 8:
                    return WarcraftStatTypes.Languages;
                case 9:
                    return WarcraftStatTypes.Resistances;
                case 10:
                    return WarcraftStatTypes.DefenseSkill;
                case 11:
                    return WarcraftStatTypes.MeleeSkill;
                case 12:
                    return WarcraftStatTypes.RangedSkill;
                case 13:
                    return WarcraftStatTypes.SpellSkill;
                case 14:
                    return WarcraftStatTypes.GuildInfo;
                case 15:
                    return WarcraftStatTypes.ArenaTeamInfo;
                case 16:
                    return WarcraftStatTypes.BaseCharStats;
                default:
                    return WarcraftStatTypes.Unknown;
            }
        }
        #endregion

        #region Class Roles
        // Talent trees are numbered as in GuildEntry.AssignSpec; 0 or less is a full hybrid or unspecced character
        public static bool ShowMeleeStats(string charClass, int topTree)
        {
            // charClass must not be null, because ToLower is called on it. Classes that are not
            // listed fall through to true. For example, druid with tree 2 gives true and with tree
            // 1 gives false, while paladin with tree 0 gives true.
            switch (charClass.ToLower())
            {
                case "deathknight":
                case "hunter":
                case "rogue":
                case "warrior":
                    return true;
                case "druid":
                case "shaman":
                    // Because a tree of 0 or less counts here, an unspecced druid or shaman gets
                    // true from both this function and ShowSpellStats.
                    return topTree <= 0 || topTree == 2;    // Feral Combat, Enhancement
                case "paladin":
                    return topTree != 1;                    // Protection, Retribution
                case "mage":
                case "priest":
                case "warlock":
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// Mirror of ShowMeleeStats. For the pure caster and pure melee classes the two return
        /// opposite values, while a hybrid with a tree of 0 or less, or an unlisted class, gets
        /// true from both.
        /// </summary>
        public static bool ShowSpellStats(string charClass, int topTree)
        {
            switch (charClass.ToLower())
            {
                case "mage":
                case "priest":
                case "warlock":
                    return true;
                case "druid":
                case "shaman":
                    return topTree != 2;                    // Balance, Elemental Combat, Restoration
                case "paladin":
                    return topTree <= 0 || topTree == 1;    // Holy
                case "deathknight":
                case "hunter":
                case "rogue":
                case "warrior":
                    return false;
                default:
                    return true;
            }
        }
        public static SpellTypes ShowSpellPowerIcon(string charClass, int topTree)
        {
            // Builds a key such as "warlock-3" from the lowercased class and the tree number.
            // Matching is exact, so "warlock-3" gives Fire, while a tree of -1 makes "warlock--1",
            // which matches nothing.
            switch (charClass.ToLower() + "-" + topTree.ToString())
            {
                case "mage-1":
                    return SpellTypes.Arcane;
                case "mage-2":
                case "warlock-3":
                    return SpellTypes.Fire;
                case "mage-3":
                    return SpellTypes.Frost;
                case "druid-3":
                case "paladin-1":
                case "priest-1":
                case "priest-2":
                case "shaman-3":
                    return SpellTypes.Healing;
                case "paladin-2":
                case "paladin-3":
                    return SpellTypes.Holy;
                case "shaman-1":
                case "shaman-2":
                    return SpellTypes.Nature;
                case "priest-3":
                case "warlock-1":
                    return SpellTypes.Shadow;
                // Any tree outside 1 to 3, including 0 or a negative number, and any unlisted
                // class also land here.
                default:
                    // No single school (Balance, Demonology) or no spell power: show them all
                    return SpellTypes.Uninitialized;
            }
        }
        #endregion

        #region URL Style
        /// <summary>
        /// The server and character names are appended to the query exactly as passed, as
        /// r=serverName&amp;n=charName. The host comes from ArmoryServer, so an unknown region
        /// builds a URL on the US host.
        /// </summary>
        public static string ArmoryURL_CharInfo(WarcraftRegions wowRegion, string charName, string serverName)
        {
            return "http://" + ArmoryServer(wowRegion) +
            "/character-sheet.xml?r=" + serverName + "&n=" + charName;
        }
        /// <summary>
        /// Same shape as ArmoryURL_CharInfo; this and the two functions below differ only in the
        /// page name.
        /// </summary>
        public static string ArmoryURL_RepInfo(WarcraftRegions wowRegion, string charName, string serverName)
        {
            return "http://" + ArmoryServer(wowRegion) +
            "/character-reputation.xml?r=" + serverName + "&n=" + charName;
        }
        public static string ArmoryURL_SkillsInfo(WarcraftRegions wowRegion, string charName, string serverName)
        {
            return "http://" + ArmoryServer(wowRegion) +
            "/character-skills.xml?r=" + serverName + "&n=" + charName;
        }
        public static string ArmoryURL_TalentsInfo(WarcraftRegions wowRegion, string charName, string serverName)
        {
            return "http://" + ArmoryServer(wowRegion) +
            "/character-talents.xml?r=" + serverName + "&n=" + charName;
        }
        #endregion
    }
}
