/*
 * Adds a portal and module layer on top of the shared guild roster controller. It keeps two
 * mapping tables in the shared cached DataSet: one links rosters to a module and portal, the other
 * links characters to a user and portal. Reads filter these mapping tables with DataTable.Select,
 * turn the matching roster IDs into an "in (...)" list, and filter the cached character or
 * profession tables with it. Writes go to the provider first and then call DB_ClearLocalData. The
 * static constructor copies the Dnn provider's connection settings into the base controller before
 * any member of this class runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Linq;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Data;

namespace MelviVan.WoWGuildRoster.Business
{
    public class DnnGuildRosterController : GuildRosterController
    {
        #region Constants
        public static string VersionNumber { get { return WGRDnnConstants.IXNELIO_WGR_DNN_Version; } }
        public static string ApplicationName { get { return WGRDnnConstants.IXNELIO_WGR_DNN_AppName; } }
        #endregion

        #region Common Data Cache Related Fields

        /// <summary>
        /// Aliases the base controller's static ProtectLocalCache flag, so setting it here changes
        /// the same shared state the base controller and every other subclass see.
        /// </summary>
        public static Boolean LoadInProgress
        {
            get { return GuildRosterController.ProtectLocalCache; }
            set { GuildRosterController.ProtectLocalCache = value; }
        }

        /// <summary>
        /// Read by position, so it depends on the base load putting the roster-to-module mapping at
        /// index 4 of LocalWgrDataCache.
        /// </summary>
        protected static DataTable LocalRosterToDnnModuleMapping
        {
            get { return LocalWgrDataCache.Tables[4]; }
        }

        /// <summary>
        /// Read by position, so it depends on the base load putting the character-to-user mapping
        /// at index 5.
        /// </summary>
        protected static DataTable LocalCharEntryToDnnUserMapping
        {
            get { return LocalWgrDataCache.Tables[5]; }
        }

        #endregion

        #region Common Database Access Objects

        public static WGR_DnnSqlDataProvider DbProvider
        {
            get
            {
                // Replaces a base provider of any other type with the Dnn instance, so base
                // controller calls that use _dbProvider afterwards also go through the Dnn
                // provider.
                if (GuildRosterController._dbProvider == null || !(GuildRosterController._dbProvider is WGR_DnnSqlDataProvider))
                    GuildRosterController._dbProvider = WGR_DnnSqlDataProvider.Instance();

                // The cast matches the type check above, because a provider of another type was
                // just replaced.
                return (WGR_DnnSqlDataProvider)GuildRosterController._dbProvider;
            }
        }

        #endregion

        #region Local Data Handling
        /// <summary>
        /// This static method hides the base one and does not override it. A call made through the
        /// GuildRosterController name runs only the common load and skips the keys and relations
        /// added here.
        /// </summary>
        protected static void DB_LoadLocalData()
        {
            // Proceed with common load first
            GuildRosterController.DB_LoadLocalData();

            // Then proceeed with multi-site tables present in this project
            DB_LayerDnnPrimaryKeys();
            // Keys and relations are set after the load because they bind to columns of freshly
            // loaded tables. The relations also need LocalGuildRosters and LocalGuildCharEntries
            // from the common load.
            DB_LayerDnnRelationships();    // Layership after load

            return;
        }

        /// <summary>
        /// Sets composite keys because one roster can belong to many modules and portals. Only the
        /// full triple identifies a row. If the loaded data holds the same triple twice, setting
        /// PrimaryKey fails with a constraint error.
        /// </summary>
        protected static void DB_LayerDnnPrimaryKeys()
        {

            // Account For Non-Typical WGR Database Relationship Fields

            LocalRosterToDnnModuleMapping.PrimaryKey = new DataColumn[]
                {
                    LocalRosterToDnnModuleMapping.Columns["module_id"], 
                    LocalRosterToDnnModuleMapping.Columns["portal_id"], 
                    LocalRosterToDnnModuleMapping.Columns["roster_id"]
                }; 

            // For example, user 7 in portal 0 linked to characters 12 and 13 is two rows with two
            // distinct keys. A second (7, 0, 12) row would violate the key.
            LocalCharEntryToDnnUserMapping.PrimaryKey = new DataColumn[]
                {
                    LocalCharEntryToDnnUserMapping.Columns["user_id"], 
                    LocalCharEntryToDnnUserMapping.Columns["portal_id"], 
                    LocalCharEntryToDnnUserMapping.Columns["char_id"]
                };
        }

        /// <summary>
        /// This layers in the simple relationships. At present, I only utilize a few
        /// since I make fairly simple database calls that the relationships don't
        /// easily solve.
        /// </summary>
        protected static void DB_LayerDnnRelationships()
        {
            // Now, define relationships when data is loaded thus we need to bind the fields to local tables / rows

            if (LocalWgrDataCache.Relations.Contains("DnnModuleRosters")) LocalWgrDataCache.Relations.Remove("DnnModuleRosters");
            // A relation left from an earlier load is removed first, so Contains is false here and
            // the relation is always rebuilt against the current tables. Passing false for
            // createConstraints skips the unique constraint on the parent column. Such a
            // constraint would fail because roster_id repeats in the mapping table when a roster
            // serves several modules.
            if (!LocalWgrDataCache.Relations.Contains("DnnModuleRosters"))
            {
                DataRelation relDnnModuleRosters = new DataRelation("DnnModuleRosters",
                    LocalRosterToDnnModuleMapping.Columns["roster_id"],
                    LocalGuildRosters.Columns["roster_id"], false);
                LocalWgrDataCache.Relations.Add(relDnnModuleRosters);
            }

            // Rebuilds this relation in the same way. Passing false again matters here: a
            // character can be mapped in more than one portal, so char_id is not unique in the
            // mapping table.
            if (LocalWgrDataCache.Relations.Contains("DnnUserCharEntries")) LocalWgrDataCache.Relations.Remove("DnnUserCharEntries");
            if (!LocalWgrDataCache.Relations.Contains("DnnUserCharEntries"))
            {
                DataRelation relDnnUserCharEntries = new DataRelation("DnnUserCharEntries",
                    LocalCharEntryToDnnUserMapping.Columns["char_id"],
                    LocalGuildCharEntries.Columns["char_id"], false);
                LocalWgrDataCache.Relations.Add(relDnnUserCharEntries);
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted DataTable filter expression.
        /// </summary>
        protected static string EscapeFilterValue(string value)
        {
            // Doubles each single quote, so "O'Neil" becomes "O''Neil" and stays inside the quoted
            // filter literal. A null input returns null, and string concatenation turns it into an
            // empty comparison value.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
        #region Static GuildRosterController operators

        /// <summary>
        /// Runs once, before the first use of any static member reached through
        /// DnnGuildRosterController. Reading DbProvider here also installs the Dnn provider in the
        /// base controller.
        /// </summary>
        static DnnGuildRosterController()
        {
            // Store Database Access Information for BusinessObject to access.
            GuildRosterController.SetConnectionString(DbProvider.ConnectionString);
            GuildRosterController.SetDatabaseOwner(DbProvider.DatabaseOwner);
            GuildRosterController.SetObjectQualifier(DbProvider.ObjectQualifier);
            GuildRosterController.SetProviderPath(DbProvider.ProviderPath);
        }
        #endregion
        #region WGR RosterModule Database Methods

        /// <summary>
        /// The IDs are formatted as numbers, so the filter needs no quoting. It returns one
        /// GuildRosterModule per matching row, or an empty list when the module has no rosters in
        /// that portal.
        /// </summary>
        public static List<GuildRosterModule> GetRostersByModule(int ModuleId, int PortalID)
        {
            DataRow[] drs = LocalRosterToDnnModuleMapping.Select("[module_id] = " + ModuleId +
                " AND [portal_id] = " + PortalID);
            List<GuildRosterModule> _outList = new List<GuildRosterModule>();
            foreach (DataRow _dr in drs)
                _outList.Add(new GuildRosterModule(_dr));
            return _outList;
        }

        /// <summary>
        /// Matches the roster in every module and portal, with no portal filter.
        /// </summary>
        public static List<GuildRosterModule> GetModulesByRoster(int RosterId)
        {
            DataRow[] drs = LocalRosterToDnnModuleMapping.Select("roster_id = " + RosterId);
            List<GuildRosterModule> _outList = new List<GuildRosterModule>();
            foreach (DataRow _dr in drs)
                _outList.Add(new GuildRosterModule(_dr));
            return _outList;
        }

        /// <summary>
        /// The cache is cleared after the database write so the cached mapping tables do not keep
        /// the rows from before the write.
        /// </summary>
        public static void AddRosterModuleEntry(GuildRosterModule objGuildRosterModule)
        {
            DbProvider.AddRosterModuleEntry(objGuildRosterModule);
            DB_ClearLocalData();
        }

        /// <summary>
        /// This method deletes a RosterModule entry that is a relationship table.  In database
        /// administration, this table will have to be investigated to determine whether
        /// or not the entire relationship can be deleted or just the specific relationship.
        /// </summary>
        public static void DeleteRosterModuleEntries(int ModuleId, int PortalID)
        {
            // This method deletes a RosterModule entry that is a relationship table.  In database
            // administration, this table will have to be investigated to determine whether
            // or not the entire relationship can be deleted or just the specific relationship.
            DbProvider.DeleteRosterModulesByModule(ModuleId, PortalID);
            // Removes every roster link of the module in that portal, then clears the cache as the
            // other writes do.
            DB_ClearLocalData();
        }
        /// <summary>
        /// Removes only the single link that matches the full module, portal and roster triple.
        /// </summary>
        public static void DeleteRosterModuleEntry(int ModuleId, int PortalID, int RosterID)
        {
            // This method deletes a RosterModule entry that is a relationship table.  In database
            // administration, this table will have to be investigated to determine whether
            // or not the entire relationship can be deleted or just the specific relationship.
            DbProvider.DeleteRosterModulesByIDs(ModuleId, PortalID, RosterID);
            DB_ClearLocalData();
        }
        /// <summary>
        /// Removes the roster's links in all modules and portals.
        /// </summary>
        public static void DeleteRosterModuleEntriesByRosterID(int RosterID)
        {
            // This method deletes a RosterModule entry that is a relationship table.  In database
            // administration, this table will have to be investigated to determine whether
            // or not the entire relationship can be deleted or just the specific relationship.
            DbProvider.DeleteRosterModulesByRoster(RosterID);
            DB_ClearLocalData();
        }
        /// <summary>
        /// Builds a comma-separated list of the roster IDs in the given roster modules.
        /// </summary>
        protected static string RosterIDsFromRosterModuleList(List<GuildRosterModule> RosterModules)
        {
            // For rosters 3, 5 and 9 this builds "3, 5, 9". A separator goes in only once the
            // string is non-empty, so none comes before the first ID. Callers build this list only
            // when the module list is non-empty, so they never produce "in ()".
            string _outString = "";
            foreach (GuildRosterModule _guildRosterModule in RosterModules)
            {
                if (_outString.Trim().Length > 0)
                    _outString += ", ";
                _outString += _guildRosterModule.Roster_ID;
            }
            return _outString;
        }


        #endregion

        #region WGR CharAccess Database Methods

        /// <summary>
        /// Returns the character links of one user within one portal.
        /// </summary>
        public static List<CharEntryUser> GetCharUsersByUser(int UserId, int PortalID)
        {
            DataRow[] drs = LocalCharEntryToDnnUserMapping.Select("[user_id] = " + UserId +
                " AND [portal_id] = " + PortalID);
            List<CharEntryUser> _outList = new List<CharEntryUser>();
            foreach (DataRow _dr in drs)
                _outList.Add(new CharEntryUser(_dr));
            return _outList;
        }

        public static List<CharEntryUser> GetCharUsersByCharEntry(int CharId)
        {
            // Finds the owners of a character in every portal.
            DataRow[] drs = LocalCharEntryToDnnUserMapping.Select("[char_id] = " + CharId);
            List<CharEntryUser> _outList = new List<CharEntryUser>();
            foreach (DataRow _dr in drs)
                _outList.Add(new CharEntryUser(_dr));
            return _outList;
        }

        /// <summary>
        /// Before adding the link, it deletes the character's existing links in this portal, so a
        /// character ends up linked to just this user there. When the character is a main, it
        /// recurses once for each alt. Each alt is then detached from its previous owner and
        /// assigned to the same user and portal. The cache is cleared at each recursion level.
        /// </summary>
        public static void AddCharUserEntry(CharEntryUser objCharEntryUser)
        {
            DbProvider.DeleteCharUserEntriesByCharEntry(objCharEntryUser.CharID, objCharEntryUser.PortalID);
            DbProvider.AddCharUserEntry(objCharEntryUser);

            // The character is read after the writes, and its flag decides whether the alts follow
            // the main.
            GuildEntry _guildEntry = GetCharEntry(objCharEntryUser.CharID);

            if (_guildEntry.Primary_Char_Flag > 0)
            {
                List<GuildEntry> _altCharGuildEntries = _guildEntry.AltCharacters;
                foreach (GuildEntry _altCharGuildEntry in _altCharGuildEntries)
                {
                    CharEntryUser altCharEntryUser = new CharEntryUser(_altCharGuildEntry.Char_ID, objCharEntryUser.PortalID, objCharEntryUser.UserID);
                    AddCharUserEntry(altCharEntryUser);
                }
            }

            DB_ClearLocalData();
        }

        /// <summary>
        /// Rewrites the main and alt flags on all of a user's characters in one portal. For
        /// example, with characters 4 and 8 and MainCharID 8, character 8 gets flag 1 and
        /// Alt_to_Main_ID -1, and character 4 gets flag 0 and Alt_to_Main_ID 8. If MainCharID is
        /// not among them, every character becomes an alt pointing to it.
        /// </summary>
        public static void AdjustMainCharAcrossUserEntries(int UserId, int PortalID, int MainCharID)
        {
            List<CharEntryUser> charUsers = GetCharUsersByUser(UserId, PortalID);

            foreach (CharEntryUser cU in charUsers)
            {
                // Links with a non-positive character ID are skipped without a lookup.
                if (cU.CharID > 0)
                {
                    GuildEntry charEntry = GetCharEntry(cU.CharID);

                    if (charEntry.Char_ID == MainCharID)
                    {
                        charEntry.Primary_Char_Flag = 1;
                        charEntry.Alt_to_Main_ID = -1;
                    }
                    else
                    {
                        charEntry.Primary_Char_Flag = 0;
                        charEntry.Alt_to_Main_ID = MainCharID;
                    }

                    // Only entries with a positive ID are written back. The cache is cleared once,
                    // after the whole loop.
                    if (charEntry.Char_ID > 0) UpdateCharEntry(charEntry);
                }
            }
            DB_ClearLocalData();
        }
        public static void DeleteCharUserEntriesByUser(int UserId, int PortalId)
        {
            DbProvider.DeleteCharUserEntriesByUser(UserId, PortalId);
            DB_ClearLocalData();
        }
        public static void DeleteCharUserEntriesByIDs(int UserId, int PortalId, int CharEntryId)
        {
            DbProvider.DeleteCharUserEntriesByIDs(UserId, PortalId, CharEntryId);
            DB_ClearLocalData();
        }
        /// <summary>
        /// Removes the character's links in every portal. The overload below limits this to one
        /// portal, which is what AddCharUserEntry uses.
        /// </summary>
        public static void DeleteCharUserEntriesByCharEntry(int CharEntryId)
        {
            DbProvider.DeleteCharUserEntriesByCharEntry(CharEntryId);
            DB_ClearLocalData();
        }
        public static void DeleteCharUserEntriesByCharEntry(int CharEntryId, int PortalId)
        {
            DbProvider.DeleteCharUserEntriesByCharEntry(CharEntryId, PortalId);
            DB_ClearLocalData();
        }
        #endregion

        #region WGR General Database Methods
        // Get depictions of rosters
        public static List<GuildRoster> GetRosters(int moduleID, int PortalID)
        {
            // Always use the Local_ tables, not the _View tables

            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get rosters
            List<GuildRoster> _outGuildRosterList = new List<GuildRoster>();
            // GrmList is already a materialized list. Deleting an invalid mapping and clearing the
            // cache inside the loop therefore does not disturb the iteration.
            foreach (GuildRosterModule _guildRosterModule in GrmList)
            {
                try
                {
                    _outGuildRosterList.Add(GetRoster(_guildRosterModule.Roster_ID));
                }
                catch (Business.Exceptions.RosterRowInvalid _rrie)
                {
                    // The invalid roster is logged and its module link deleted, so it is missing
                    // from the returned list and from later calls.
                    _rrie.WriteExceptionToDB();
                    // Delete the roster module since it is invalid.
                    DeleteRosterModuleEntry(moduleID, PortalID, _guildRosterModule.Roster_ID);
                }
            }
            return _outGuildRosterList;
        }

        /// <summary>
        /// For rosters 3 and 5, class "Mage" and mainsOnly true, the filter is "[roster_id] in (3,
        /// 5) AND [char_class] = 'Mage' AND [primary_char] = 1 AND [current_flag] = 1". Results
        /// come sorted by level, highest first, then by name.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByClass(int moduleID, int PortalID, string ClassName, Boolean mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            List<GuildEntry> _outGuildEntryList = new List<GuildEntry>();
            // A module with no linked rosters returns an empty list without querying the character
            // table.
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [char_class] = '" + EscapeFilterValue(ClassName) + "'";
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalGuildCharEntries.Select(_Filter, "[char_level] DESC, [char_name] ASC");

                foreach (DataRow _dr in drs)
                    _outGuildEntryList.Add(new GuildEntry(_dr));
            }
            return _outGuildEntryList;
        }

        /// <summary>
        /// Builds the same filter as GetCharEntriesByClass, so the count matches that list's
        /// length. The sort order has no effect on the count.
        /// </summary>
        public static int GetCharEntriesByClass_Count(int moduleID, int PortalID, string ClassName, Boolean mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            int _outVal = 0;
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [char_class] = '" + EscapeFilterValue(ClassName) + "'";
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalGuildCharEntries.Select(_Filter, "[char_level] DESC, [char_name] ASC");

                _outVal = drs.Length;
            }
            return _outVal;
        }
        /// <summary>
        /// Uses level-first sorting by default.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByLevel(int moduleID, int PortalID, int LevelMax, int LevelMin, Boolean mainsOnly)
        {
            return GetCharEntriesByLevel(moduleID, PortalID, LevelMax, LevelMin, mainsOnly, true);
        }
        /// <summary>
        /// Both bounds are inclusive: LevelMin 10 and LevelMax 20 keep levels 10 through 20. A
        /// minimum above the maximum matches nothing.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByLevel(int moduleID, int PortalID, int LevelMax, int LevelMin, Boolean mainsOnly, bool sortByLevel)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            List<GuildEntry> _outGuildEntryList = new List<GuildEntry>();
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [char_level] >= " + LevelMin.ToString() +
                    " AND [char_level] <= " + LevelMax.ToString();
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";
                DataRow[] drs;
                // Without level sorting, rows come back ordered only by name.
                if (sortByLevel)
                {
                    drs = LocalGuildCharEntries.Select(_Filter, "[char_level] DESC, [char_name] ASC");
                }
                else
                {
                    drs = LocalGuildCharEntries.Select(_Filter, "[char_name] ASC");
                }

                foreach (DataRow _dr in drs)
                    _outGuildEntryList.Add(new GuildEntry(_dr));
            }
            return _outGuildEntryList;
        }
        /// <summary>
        /// Uses the same filter as the list version, so the count equals that list's length for the
        /// same arguments.
        /// </summary>
        public static int GetCharEntriesByLevel_Count(int moduleID, int PortalID, int LevelMax, int LevelMin, Boolean mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            int _outVal = 0;
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [char_level] >= " + LevelMin.ToString() +
                    " AND [char_level] <= " + LevelMax.ToString();
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalGuildCharEntries.Select(_Filter, "[char_level] DESC, [char_name] ASC");

                _outVal = drs.Length;
            }
            return _outVal;
        }

        /// <summary>
        /// One rank is passed as both bounds, so only that exact rank matches.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByGuildRank(int moduleID, int portalID, int guildRank, Boolean mainsOnly)
        {
            return GetCharEntriesByGuildRank(moduleID, portalID, guildRank, guildRank, mainsOnly);
        }
        /// <summary>
        /// The rank range is inclusive. Results are ordered by rank ascending, then level
        /// descending, then name.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByGuildRank(int moduleID, int PortalID, int minGuildRank, int maxGuildRank, Boolean mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            List<GuildEntry> _outGuildEntryList = new List<GuildEntry>();
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [game_guild_rank] >= " + minGuildRank +
                    " AND [game_guild_rank] <= " + maxGuildRank;
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalGuildCharEntries.Select(_Filter, "[game_guild_rank] ASC, [char_level] DESC, [char_name] ASC");

                foreach (DataRow _dr in drs)
                    _outGuildEntryList.Add(new GuildEntry(_dr));
            }
            return _outGuildEntryList;
        }

        public static int GetCharEntriesByGuildRank_Count(int moduleID, int portalID, int guildRank, Boolean mainsOnly)
        {
            // Passes the single rank as both bounds of the range count.
            return GetCharEntriesByGuildRank_Count(moduleID, portalID, guildRank, guildRank, mainsOnly);
        }
        /// <summary>
        /// Keeps the same filter as the ranged list so the two stay in agreement.
        /// </summary>
        public static int GetCharEntriesByGuildRank_Count(int moduleID, int PortalID, int minGuildRank, int maxGuildRank, Boolean mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Guild Entries
            int _outVal = 0;
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [game_guild_rank] >= " + minGuildRank +
                    " AND [game_guild_rank] <= " + maxGuildRank;
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalGuildCharEntries.Select(_Filter, "[game_guild_rank] ASC, [char_level] DESC, [char_name] ASC");
                _outVal = drs.Length;
            }
            return _outVal;
        }

        /// <summary>
        /// Filters the cached profession table, matching the escaped profession name against
        /// stat_entry. Rows are sorted by stat_value_int, highest first. The base helper
        /// Helper_ProcessQStatLIs converts them into list items.
        /// </summary>
        public static List<QuickStatListItem> GetEntryStatsLIs_ByProfession(int moduleID, int PortalID, string ProfessionName, bool mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Profession Listing
            List<QuickStatListItem> _outEntryList = new List<QuickStatListItem>();
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [stat_entry] = '" + EscapeFilterValue(ProfessionName) + "'";
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalCharProfessions.Select(_Filter, "[stat_value_int] DESC, [char_name] ASC");

                _outEntryList = Helper_ProcessQStatLIs(drs);
            }

            return _outEntryList;
        }

        /// <summary>
        /// Counts the rows the list version would pass to the helper, using the same filter.
        /// </summary>
        public static int GetEntryStatsLIs_ByProfession_Count(int moduleID, int PortalID, string ProfessionName, bool mainsOnly)
        {
            // Get via the rosters attached via module
            List<GuildRosterModule> GrmList = GetRostersByModule(moduleID, PortalID);

            // Get Profession Listing
            int _outVal = 0;
            if (GrmList.Count > 0)
            {
                String rosterIDs = RosterIDsFromRosterModuleList(GrmList);
                String _Filter = "[roster_id] in (" + rosterIDs +
                    ") AND [stat_entry] = '" + EscapeFilterValue(ProfessionName) + "'";
                if (mainsOnly)
                    _Filter += " AND [primary_char] = 1";
                _Filter += " AND [current_flag] = 1";

                DataRow[] drs = LocalCharProfessions.Select(_Filter, "[stat_value_int] DESC, [char_name] ASC");

                _outVal = drs.Length;
            }

            return _outVal;
        }
        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(int moduleID, int PortalID, String statEntry, WarcraftStatTypes statTypeEnum, Boolean mainsOnly)
        {
            // Reads from the provider instead of the cached tables. PortalID is not passed on, so
            // the result depends only on the module, stat entry, type, and mainsOnly.
            return DbProvider.GetEntryStatsLIs_ByStatEntryAndType(moduleID, statEntry, statTypeEnum, mainsOnly);
        }
        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(int moduleID, int PortalID, String statEntry, int statTypeID, Boolean mainsOnly)
        {
            // Same provider path as above, taking the stat type as an int instead of the enum.
            return DbProvider.GetEntryStatsLIs_ByStatEntryAndType(moduleID, statEntry, statTypeID, mainsOnly);
        }
        #endregion

        #region WGR User Related Database Methods

        /// <summary>
        /// This method gets a drop-down list of the portal's users.
        /// </summary>
        public static List<DropDownVal> GetDropDown_DnnUsers(int portalID)
        {
            // The user list comes straight from the provider, not from the cached DataSet.
            return DbProvider.GetDropDowns_DnnUsers( portalID );
        }

        public static List<DropDownVal> GetDropDown_DnnUsers(int portalID, String userName, int count)
        {
            // Passes the name fragment and count through to the provider's partial lookup.
            return DbProvider.GetDropDowns_DnnUsers_Partial(portalID, userName, count);
        }

        #endregion

        #region WGR CharEntry Access Methods
        public static List<DropDownVal> GetDropDowns_MainChars(int moduleID)
        {
            // The main character list comes from the provider by module only.
            return DbProvider.GetDropDowns_MainChars(moduleID);
        }

        public static List<DropDownVal> GetDropDowns_MainChars(int moduleID, String charName, int count)
        {
            // Passes the character name fragment and count through to the provider's partial
            // lookup.
            return DbProvider.GetDropDowns_MainChars_Partial(moduleID, charName, count);
        }
        #endregion
    }
}
