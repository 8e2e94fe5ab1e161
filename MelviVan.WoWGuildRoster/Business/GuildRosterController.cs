/*
 * Serves guild roster data to the rest of the program through static methods that share one lazily
 * obtained DataProvider. Reads of rosters, character entries, guild rank names and professions go
 * to an in-memory DataSet that is loaded from the provider's GetRostersDS, given primary keys and
 * named relations, and then filtered with DataTable.Select expressions built from the arguments.
 * Writes go to the provider first and then drop the cached DataSet, so the next cached read
 * reloads it in full. The drop is skipped by the calls that honour ProtectLocalCache. Errors,
 * entry stats, stat list items, data loads and dropdown lists bypass the cache and pass straight
 * through to the provider, as do the methods ending in _DB.
 */
using System;
using System.Collections.Generic;
using System.Data;

using MelviVan.WoWGuildRoster.Data;
using MelviVan.WoWGuildRoster.Business.Exceptions;

namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// Everything is static, so the provider, the cached DataSet, its lock and the protect flag are
    /// shared by every caller in the process.
    /// </summary>
    public class GuildRosterController
    {
        /// <summary>
        /// Filled on first use by DbProvider. All later calls, including the configuration setters
        /// below, act on this same instance.
        /// </summary>
        protected static DataProvider _dbProvider;

        public static DataProvider DbProvider
        {
            // The first access fetches the provider from DataProvider.Instance() and keeps it.
            // Later accesses return the stored object without calling Instance() again.
            get
            {
                if (_dbProvider == null)
                {
                    _dbProvider = WoWGuildRoster.Data.DataProvider.Instance();
                }

                return _dbProvider;
            }
        }

        /// <summary>
        /// Stores the value on the shared provider instance that every database call in this class
        /// goes through.
        /// </summary>
        public static void SetConnectionString(string connString)
        {
            GuildRosterController.DbProvider.ConnectionString = connString;
        }

        /// <summary>
        /// The value is applied only when the shared provider is a SqlDataProvider. For any other
        /// provider type the call does nothing. SetObjectQualifier and SetDatabaseOwner follow the
        /// same rule.
        /// </summary>
        public static void SetProviderPath(string provPath)
        {
            if (GuildRosterController.DbProvider is SqlDataProvider)
                ((SqlDataProvider)GuildRosterController.DbProvider).ProviderPath = provPath;
        }

        public static void SetObjectQualifier(string objQualifier)
        {
            if (GuildRosterController.DbProvider is SqlDataProvider)
                ((SqlDataProvider)GuildRosterController.DbProvider).ObjectQualifier = objQualifier;
        }

        public static void SetDatabaseOwner(string dbOwner)
        {
            if (GuildRosterController.DbProvider is SqlDataProvider)
                ((SqlDataProvider)GuildRosterController.DbProvider).DatabaseOwner = dbOwner;
        }

        //
        // Save local copies of data for all rosters, to avoid database calls for each and every function call
        //
        #region | Local Data Caching |

        protected static DataSet _dsLocalGuildRosters;
        /// <summary>
        /// Guards creation, loading and replacement of the cached DataSet. The getter's load path
        /// sets the cache again through the setter on the same thread, and that works because a C#
        /// lock can be re-entered by the thread that holds it.
        /// </summary>
        protected static readonly object _localCacheLock = new object();
        /// <summary>
        /// Returns the cached DataSet and loads it on demand. A null cache, as left by
        /// ForceLocalCacheRefresh, becomes an empty DataSet, and a DataSet with no tables triggers
        /// DB_LoadLocalData. The reference is handed out after the lock is released, so a caller
        /// can keep using an older DataSet after a refresh has replaced it.
        /// </summary>
        protected static DataSet LocalWgrDataCache
        {
            get
            {
                // One request at a time loads the cache: the service's calls from a page come all at once
                lock (_localCacheLock)
                {
                    if (_dsLocalGuildRosters == null)
                        _dsLocalGuildRosters = new DataSet();

                    // The table count is what triggers a reload. Trace: after
                    // ForceLocalCacheRefresh, the next get finds null, creates an empty DataSet
                    // with 0 tables, and so calls DB_LoadLocalData.
                    if (_dsLocalGuildRosters.Tables.Count <= 0)
                        DB_LoadLocalData();

                    return _dsLocalGuildRosters;
                }
            }
            // Used both to install the provider's DataSet in DB_GetRosters and to null it out in
            // ForceLocalCacheRefresh.
            set { lock (_localCacheLock) { _dsLocalGuildRosters = value; } }
        }

        /// <summary>
        /// The four table accessors index by position, so the provider's DataSet must hold rosters
        /// at 0, character entries at 1, rank names at 2 and professions at 3. Each access goes
        /// through LocalWgrDataCache and can therefore set off a load.
        /// </summary>
        protected static DataTable LocalGuildRosters
        {
            get { return LocalWgrDataCache.Tables[0]; }
        }

        protected static DataTable LocalGuildCharEntries
        {
            get { return LocalWgrDataCache.Tables[1]; }
        }

        protected static DataTable LocalGuildRankNames
        {
            get { return LocalWgrDataCache.Tables[2]; }
        }

        protected static DataTable LocalCharProfessions
        {
            get { return LocalWgrDataCache.Tables[3]; }
        }

        /// <summary>
        /// The steps must run in this order. The DataSet has to be installed before keys and
        /// relations can be added to its tables. Keys come before relations, and Rows.Find in
        /// GetRoster and GetCharEntry(int) depends on them.
        /// </summary>
        protected static void DB_LoadLocalData()
        {
            GuildRosterController.DB_GetRosters();
            GuildRosterController.DB_LayerPrimaryKeys();
            GuildRosterController.DB_LayerRelationships();
        }

        /// <summary>
        /// Backs ProtectLocalCache. It defaults to false, so every write clears the cache until a
        /// caller sets it.
        /// </summary>
        protected static bool _doNotClearCacheUponUpdates = false;
        /// <summary>
        /// When true, DB_ClearLocalData leaves the cache alone. AddRoster, UpdateRoster,
        /// DeleteRoster and AddCharEntry call ForceLocalCacheRefresh directly, so they clear it
        /// even while this is true.
        /// </summary>
        public static bool ProtectLocalCache
        {
            get { return GuildRosterController._doNotClearCacheUponUpdates; }
            set { GuildRosterController._doNotClearCacheUponUpdates = value; }
        }

        /// <summary>
        /// Only discards the DataSet. The reload happens lazily on the next cached read, not here.
        /// </summary>
        public static void ForceLocalCacheRefresh()
        {
            LocalWgrDataCache = null;
        }

        /// <summary>
        /// The write path for entry updates, deletes and the ProcessEntries_ methods. With
        /// protection on, the cache can stay stale until ForceLocalCacheRefresh is called.
        /// </summary>
        protected static void DB_ClearLocalData()
        {
            if (!GuildRosterController.ProtectLocalCache)
                ForceLocalCacheRefresh();
        }

        /// <summary>
        /// Replaces the whole cached DataSet with the provider's result. It runs inside the
        /// getter's lock when reached through DB_LoadLocalData.
        /// </summary>
        protected static void DB_GetRosters()
        {
            GuildRosterController.LocalWgrDataCache = GuildRosterController.DbProvider.GetRostersDS();
        }

        /// <summary>
        /// Only the roster and character entry tables get keys. Rank names and professions stay
        /// keyless, so Rows.Find cannot be used on them. Setting a key on data with duplicate ids
        /// throws, and the load fails with it.
        /// </summary>
        protected static void DB_LayerPrimaryKeys()
        {
            GuildRosterController.LocalGuildRosters.Constraints.Clear();
            GuildRosterController.LocalGuildRosters.PrimaryKey = new DataColumn[] { GuildRosterController.LocalGuildRosters.Columns["roster_id"] };

            GuildRosterController.LocalGuildCharEntries.Constraints.Clear();
            GuildRosterController.LocalGuildCharEntries.PrimaryKey = new DataColumn[] { GuildRosterController.LocalGuildCharEntries.Columns["char_id"] };

        }

        /// <summary>
        /// Builds four named relations. Each one is removed if present, so the following Contains
        /// check is then always false and every relation is rebuilt on each load. A failed Add is
        /// swallowed, which leaves that relation missing, and later lookups by its name cannot find
        /// it.
        /// </summary>
        protected static void DB_LayerRelationships()
        {
            if (GuildRosterController.LocalWgrDataCache.Relations.Contains("RosterCharEntries"))
                GuildRosterController.LocalWgrDataCache.Relations.Remove("RosterCharEntries");

            if (!GuildRosterController.LocalWgrDataCache.Relations.Contains("RosterCharEntries"))
            {
                // Rosters to their character entries on roster_id. This constructor creates
                // constraints, so an entry whose roster_id has no roster row makes the Add fail
                // and the relation is skipped.
                DataRelation relCharM = new DataRelation("RosterCharEntries", GuildRosterController.LocalGuildRosters.Columns["roster_id"], GuildRosterController.LocalGuildCharEntries.Columns["roster_id"]);

                try
                {
                    GuildRosterController.LocalWgrDataCache.Relations.Add(relCharM);
                }
                catch (Exception ex) { }
            }

            if (GuildRosterController.LocalWgrDataCache.Relations.Contains("RosterGuildRanks"))
                GuildRosterController.LocalWgrDataCache.Relations.Remove("RosterGuildRanks");

            if (!GuildRosterController.LocalWgrDataCache.Relations.Contains("RosterGuildRanks"))
            {
                // Rosters to their rank names on roster_id, with the same constraint behaviour as
                // the entry relation above.
                DataRelation relRankName = new DataRelation("RosterGuildRanks", GuildRosterController.LocalGuildRosters.Columns["roster_id"], GuildRosterController.LocalGuildRankNames.Columns["roster_id"]);

                try
                {
                    GuildRosterController.LocalWgrDataCache.Relations.Add(relRankName);
                }
                catch (Exception ex) { }
            }

            if (GuildRosterController.LocalWgrDataCache.Relations.Contains("GuildRankCharEntries"))
                GuildRosterController.LocalWgrDataCache.Relations.Remove("GuildRankCharEntries");

            if (!GuildRosterController.LocalWgrDataCache.Relations.Contains("GuildRankCharEntries"))
            {
                // A two-column key: a rank name row is identified by its roster plus its rank
                // value.
                DataColumn[] parentRankColumns = new DataColumn[2];
                parentRankColumns[0] = GuildRosterController.LocalGuildRankNames.Columns["roster_id"];
                parentRankColumns[1] = GuildRosterController.LocalGuildRankNames.Columns["guild_rank_value"];

                DataColumn[] childCharColumns = new DataColumn[2];
                childCharColumns[0] = GuildRosterController.LocalGuildCharEntries.Columns["roster_id"];
                childCharColumns[1] = GuildRosterController.LocalGuildCharEntries.Columns["game_guild_rank"];

                // The final false creates no constraints. Unmatched ranks, or rank values that
                // repeat, therefore do not stop the relation being added. Example: the rank row
                // (roster 3, rank 2) is the parent of every entry with roster_id 3 and
                // game_guild_rank 2.
                DataRelation relCharM = new DataRelation("GuildRankCharEntries", parentRankColumns, childCharColumns, false);

                try
                {
                    GuildRosterController.LocalWgrDataCache.Relations.Add(relCharM);
                }
                catch (Exception ex) { }
            }

            if (GuildRosterController.LocalWgrDataCache.Relations.Contains("CharEntryProfessions"))
                GuildRosterController.LocalWgrDataCache.Relations.Remove("CharEntryProfessions");

            if (!GuildRosterController.LocalWgrDataCache.Relations.Contains("CharEntryProfessions"))
            {
                // Character entries to their professions on char_id. The parent column is already
                // the primary key, so the unique constraint this relation needs is already met.
                DataRelation relCharProfession = new DataRelation("CharEntryProfessions", GuildRosterController.LocalGuildCharEntries.Columns["char_id"], GuildRosterController.LocalCharProfessions.Columns["char_id"]);

                try
                {
                    GuildRosterController.LocalWgrDataCache.Relations.Add(relCharProfession);
                }
                catch (Exception ex) { }
            }


        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted Select literal: O'Brien
        /// becomes O''Brien. A null stays null, and concatenating it into a filter yields an empty
        /// literal ('').
        /// </summary>
        protected static string EscapeFilterValue(string value)
        {
            if (value == null)
                return null;

            return value.Replace("'", "''");
        }
        #endregion

        //
        // Errors
        //
        #region | Errors |
        public static List<GuildError> GetErrors()
        {
            // The error methods are not cached; each one is a direct provider call.
            return GuildRosterController.DbProvider.GetErrors();
        }

        public static GuildError GetError(int errorID)
        {
            return GuildRosterController.DbProvider.GetError(errorID);
        }

        public static void DeleteErrors()
        {
            GuildRosterController.DbProvider.DeleteErrors();
        }

        public static void DeleteErrors(int RosterID)
        {
            GuildRosterController.DbProvider.DeleteErrors(RosterID);
        }

        public static void DeleteError(int ErrorID)
        {
            GuildRosterController.DbProvider.DeleteError(ErrorID);
        }
        #endregion | Errors |

        //
        // Rosters
        //
        #region | Rosters |

        public static List<GuildRoster> GetRosters()
        {
            // Builds one GuildRoster per cached roster row, in table order. An empty table gives
            // an empty list.
            List<GuildRoster> arRosters = new List<GuildRoster>();

            GuildRoster objRoster;

            //
            // Use local data copy
            //
            foreach (DataRow row in GuildRosterController.LocalGuildRosters.Rows)
            {
                objRoster = new GuildRoster(row);
                arRosters.Add(objRoster);
            }

            return arRosters;
        }

        /// <summary>
        /// Rows.Find uses the roster_id key. For an unknown id it returns null, and that null is
        /// passed to the GuildRoster constructor as is, unlike GetCharEntry(int), which returns
        /// null itself.
        /// </summary>
        public static GuildRoster GetRoster(int rosterID)
        {
            // Use local data copy
            return new GuildRoster(GuildRosterController.LocalGuildRosters.Rows.Find(rosterID));
        }

        /// <summary>
        /// The _DB variants skip the cache and see database changes even while the cache is stale
        /// or protected.
        /// </summary>
        public static GuildRoster GetRoster_DB(int rosterID)
        {
            return GuildRosterController.DbProvider.GetRoster(rosterID);
        }

        /// <summary>
        /// Returns the provider's integer result unchanged and clears the cache whatever the
        /// protect flag says.
        /// </summary>
        public static int AddRoster(GuildRoster objGuildRoster)
        {
            int i = GuildRosterController.DbProvider.AddRoster(objGuildRoster);
            GuildRosterController.ForceLocalCacheRefresh();

            return i;
        }

        public static void UpdateRoster(GuildRoster objGuildRoster)
        {
            GuildRosterController.DbProvider.UpdateRoster(objGuildRoster);
            ForceLocalCacheRefresh();
        }

        public static void DeleteRoster(int rosterID)
        {
            GuildRosterController.DbProvider.DeleteRoster(rosterID);
            ForceLocalCacheRefresh();
        }

        #endregion | Rosters |

        //
        // Character / Data entries
        //
        #region | Character Entries (GuildEntry objects) |

        public static void ProcessEntries_MarkRosterUnprocessed(int RosterID)
        {
            // The ProcessEntries_ and MarkForReload methods change entry state in the database and
            // then clear the cache unless it is protected.
            GuildRosterController.DbProvider.ProcessGuildEntries_MarkRosterUnprocessed(RosterID);
            GuildRosterController.DB_ClearLocalData();
        }

        /// <summary>
        /// The two MarkPriorUnprocessed overloads differ only in whether the cut-off is given as a
        /// load start time or a load id.
        /// </summary>
        public static void ProcessEntries_MarkPriorUnprocessed(int RosterID, DateTime LoadTimeStart)
        {
            GuildRosterController.DbProvider.ProcessGuildEntries_MarkPriorUnprocessed(RosterID, LoadTimeStart);
            GuildRosterController.DB_ClearLocalData();
        }

        public static void ProcessEntries_MarkPriorUnprocessed(int RosterID, int LoadID)
        {
            GuildRosterController.DbProvider.ProcessGuildEntries_MarkPriorUnprocessed(RosterID, LoadID);
            GuildRosterController.DB_ClearLocalData();
        }

        public static void ProcessGuildEntries_MarkForReload(int rosterID)
        {
            GuildRosterController.DbProvider.ProcessGuildEntries_MarkForReload(rosterID);
            GuildRosterController.DB_ClearLocalData();
        }



        /// <summary>
        /// Wraps each row in a GuildEntry, keeping the order from Select. An empty array gives an
        /// empty list.
        /// </summary>
        protected static List<GuildEntry> Helper_ProcessCharEntrys(DataRow[] CharEntries)
        {
            List<GuildEntry> arCharEntries = new List<GuildEntry>();

            foreach (DataRow dr in CharEntries)
            {
                GuildEntry gEntry = new GuildEntry(dr);
                arCharEntries.Add(gEntry);
            }

            return arCharEntries;
        }

        /// <summary>
        /// Same conversion as Helper_ProcessCharEntrys, but for profession rows, producing
        /// QuickStatListItem objects.
        /// </summary>
        protected static List<QuickStatListItem> Helper_ProcessQStatLIs(DataRow[] QuickStatLIs)
        {
            List<QuickStatListItem> arQStatLIs = new List<QuickStatListItem>();

            foreach (DataRow dr in QuickStatLIs)
            {
                QuickStatListItem qStat = new QuickStatListItem(dr);
                arQStatLIs.Add(qStat);
            }

            return arQStatLIs;
        }

        public static List<GuildEntry> GetCharEntries()
        {
            // An empty filter selects every row of every roster. The sort puts the highest level
            // first and breaks ties by name: Bob 80, Al 80, Cy 70 comes out as Al, Bob, Cy.
            return Helper_ProcessCharEntrys(GuildRosterController.LocalGuildCharEntries.Select("", "[char_level] DESC, [char_name] ASC"));
        }

        public static List<GuildEntry> GetCharEntries_DB()
        {
            return GuildRosterController.DbProvider.GetCharEntries();
        }

        public static List<GuildEntry> GetCharEntries(int RosterID)
        {
            // Defaults are all characters rather than mains only, and current rows only, through
            // the overload at 380.
            return GetCharEntries(RosterID, false);
        }

        public static List<GuildEntry> GetCharEntries_DB(int RosterID)
        {
            return GuildRosterController.DbProvider.GetCharEntries(RosterID);
        }

        public static List<GuildEntry> GetCharEntries(int RosterID, bool ShowMainsOnly)
        {
            return GetCharEntries(RosterID, ShowMainsOnly, true);
        }

        public static List<GuildEntry> GetCharEntries(int RosterID, bool ShowMainsOnly, bool ShowCurrentOnly)
        {
            string strSelectFilter;
            // Example: RosterID 5 with both flags true gives "[roster_id] = 5 AND [primary_char] =
            // 1 AND [current_flag] = 1".
            strSelectFilter = "[roster_id] = " + RosterID.ToString();

            if (ShowMainsOnly == true)
                strSelectFilter += " AND [primary_char] = 1";

            if (ShowCurrentOnly == true)
                strSelectFilter += " AND [current_flag] = 1";

            // Use local DB here, because I don't know if string filters are implemented with it
            return Helper_ProcessCharEntrys(LocalGuildCharEntries.Select(strSelectFilter, "[char_level] DESC, [char_name] ASC"));
            
        }

        //
        // QuickStats Functions:
        //

        public static List<GuildEntry> GetCharEntriesByLevel(int RosterID, int LevelRange_Min, int LevelRange_Max)
        {
            // Defaults match GetCharEntries: all characters, current rows only.
            return GetCharEntriesByLevel(RosterID, LevelRange_Min, LevelRange_Max, false);
        }

        public static List<GuildEntry> GetCharEntriesByLevel(int RosterID, int LevelRange_Min, int LevelRange_Max, bool ShowMainsOnly)
        {
            return GetCharEntriesByLevel(RosterID, LevelRange_Min, LevelRange_Max, ShowMainsOnly, true);
        }

        public static List<GuildEntry> GetCharEntriesByLevel(int RosterID, int LevelRange_Min, int LevelRange_Max, bool ShowMainsOnly, bool ShowCurrentOnly)
        {
            string strSelectFilter;
            // Both bounds are inclusive. Min 70 and max 80 keep levels 70 through 80, and a min
            // above the max matches nothing.
            strSelectFilter = "[roster_id] = " + RosterID.ToString() + " AND [char_level] >= " + LevelRange_Min.ToString() + " AND [char_level] <= " + LevelRange_Max.ToString();

            if (ShowMainsOnly == true)
                strSelectFilter += " AND [primary_char] = 1";

            if (ShowCurrentOnly == true)
                strSelectFilter += " AND [current_flag] = 1";

            // Use local DB here, because I don't know if string filters are implemented with it
            return Helper_ProcessCharEntrys(GuildRosterController.LocalGuildCharEntries.Select(strSelectFilter, "[char_level] DESC, [char_name] ASC"));
        }



        public static List<GuildEntry> GetCharEntriesByClass(int RosterID, string ClassName)
        {
            // A range of 1 to 9999 stands for any level, combined with all characters and current
            // rows only.
            return GetCharEntriesByClass(RosterID, ClassName, 1, 9999);
        }

        public static List<GuildEntry> GetCharEntriesByClass(int RosterID, string ClassName, int LevelRange_Min, int LevelRange_Max)
        {
            return GetCharEntriesByClass(RosterID, ClassName, LevelRange_Min, LevelRange_Max, false);
        }

        public static List<GuildEntry> GetCharEntriesByClass(int RosterID, string ClassName, int LevelRange_Min, int LevelRange_Max, bool ShowMainsOnly)
        {
            return GetCharEntriesByClass(RosterID, ClassName, LevelRange_Min, LevelRange_Max, ShowMainsOnly, true);
        }

        public static List<GuildEntry> GetCharEntriesByClass(int RosterID, string ClassName, int LevelRange_Min, int LevelRange_Max, bool ShowMainsOnly, bool ShowCurrentOnly)
        {
            string strSelectFilter;
            // The class is compared as an exact quoted literal, escaped so that a quote in the
            // name cannot end the literal early.
            strSelectFilter = "[roster_id] = " + RosterID.ToString() + " AND [char_class] = '" + EscapeFilterValue(ClassName) + "' AND [char_level] >= " + LevelRange_Min.ToString() + " AND [char_level] <= " + LevelRange_Max.ToString();

            if (ShowMainsOnly == true)
                strSelectFilter += " AND [primary_char] = 1";

            if (ShowCurrentOnly == true)
                strSelectFilter += " AND [current_flag] = 1";

            // Use local DB here, because I don't know if string filters are implemented with it
            return Helper_ProcessCharEntrys(GuildRosterController.LocalGuildCharEntries.Select(strSelectFilter, "[char_level] DESC, [char_name] ASC"));
        }

        public static List<QuickStatListItem> GetCharEntriesByProf(int RosterID, string ProfName)
        {
            return GetCharEntriesByProf(RosterID, ProfName, false);
        }

        public static List<QuickStatListItem> GetCharEntriesByProf(int RosterID, string ProfName, bool ShowMainsOnly)
        {
            return GetCharEntriesByProf(RosterID, ProfName, ShowMainsOnly, true);
        }

        public static List<QuickStatListItem> GetCharEntriesByProf(int RosterID, string ProfName, bool ShowMainsOnly, bool ShowCurrentOnly)
        {
            string strSelectFilter;

            // Filters the professions table rather than the entries: stat_entry must equal the
            // escaped profession name. Results are sorted by stat_value_int descending, then name.
            strSelectFilter = "[roster_id] = " + RosterID.ToString() + " AND [stat_entry] = '" + EscapeFilterValue(ProfName) + "'";

            if (ShowMainsOnly == true)
                strSelectFilter += " AND [primary_char] = 1";

            if (ShowCurrentOnly == true)
                strSelectFilter += " AND [current_flag] = 1"; ;
            
            // Use local DB here, because I don't know if string filters are implemented with it
            return Helper_ProcessQStatLIs(GuildRosterController.LocalCharProfessions.Select(strSelectFilter, "[stat_value_int] DESC, [char_name] ASC"));
        }

        public static List<GuildEntry> GetCharEntriesByGuildRank(int RosterID, int GuildRank)
        {
            return GetCharEntriesByGuildRank(RosterID, GuildRank, false);
        }

        public static List<GuildEntry> GetCharEntriesByGuildRank(int RosterID, int GuildRank, bool ShowMainsOnly)
        {
            return GetCharEntriesByGuildRank(RosterID, GuildRank, ShowMainsOnly, true);
        }

        /// <summary>
        /// Works in two stages. It finds the rank name rows for this roster and rank, then follows
        /// the GuildRankCharEntries relation to their entries. If no rank name row exists for a
        /// rank, the result is empty even when entries carry that game_guild_rank.
        /// </summary>
        public static List<GuildEntry> GetCharEntriesByGuildRank(int RosterID, int GuildRank, bool ShowMainsOnly, bool ShowCurrentOnly)
        {
            string strGRankEntry = "[roster_id] = " + RosterID.ToString() + " AND [guild_rank_value] = " + GuildRank.ToString();
            string strGRankSortOpt = "[guild_rank_value] DESC";

            string strEntryFilter = "[roster_id] = " + RosterID.ToString() + " AND [game_guild_rank] = " + GuildRank.ToString();
            string strEntrySortOpt = "[char_level] DESC, [char_name] ASC";

            if (ShowMainsOnly == true)
                strEntryFilter += " AND [primary_char] = 1";

            if (ShowCurrentOnly == true)
                strEntryFilter += " AND [current_flag] = 1";

            List<GuildEntry> arResults = new List<GuildEntry>();
            // Clone copies the schema but no rows, so the final Select sees only the rows imported
            // below.
            DataTable tblResult = GuildRosterController.LocalGuildCharEntries.Clone();

            DataRow[] drGRankEntries = GuildRosterController.LocalGuildRankNames.Select(strGRankEntry, strGRankSortOpt);
            foreach (DataRow drGRankEntry in drGRankEntries)
            {
                // GetChildRows needs the GuildRankCharEntries relation that DB_LayerRelationships
                // builds on load.
                foreach (DataRow drCharEntry in drGRankEntry.GetChildRows("GuildRankCharEntries"))
                {
                    tblResult.ImportRow(drCharEntry);
                }
            }
            
            // The child rows already match roster and rank. This Select re-checks them, applies
            // the mains and current flags, and sorts.
            return Helper_ProcessCharEntrys(tblResult.Select(strEntryFilter, strEntrySortOpt));
        }

        public static List<GuildEntry> GetCharEntries_Alts(int mainCharID)
        {
            // Matches on alt_to_main only, with no roster or current flag filter, so alts in other
            // rosters and old rows are included.
            return Helper_ProcessCharEntrys(GuildRosterController.LocalGuildCharEntries.Select("alt_to_main = " + mainCharID.ToString(), "char_level DESC, char_name"));
        }

        /// <summary>
        /// Looks up by the char_id primary key and returns null when there is no row, not an empty
        /// GuildEntry.
        /// </summary>
        public static GuildEntry GetCharEntry(int entryID)
        {
            // Using local cache
            DataRow row = GuildRosterController.LocalGuildCharEntries.Rows.Find(entryID);
            return row == null ? null : new GuildEntry(row);
        }

        public static GuildEntry GetCharEntry_DB(int entryID)
        {
            return GuildRosterController.DbProvider.GetCharEntry(entryID);
        }

        public static GuildEntry GetCharEntry(string charName, string serverName)
        {
            // Only used to build the warning message in the duplicate branch.
            string DebugInfo = "MelviVan.WoWGuildRoster.Business.GetCharEntry(" + charName + ", " + serverName + ")";

            string strFilter;
            strFilter = "[char_name] = '" + EscapeFilterValue(charName) + "' AND [char_server] = '" + serverName.Replace("'", "''") + "'";
            DataRow[] drResults = GuildRosterController.LocalGuildCharEntries.Select(strFilter, "[char_name] ASC");

            // A missing character gives a new parameterless GuildEntry, not null.
            if (drResults.Length <= 0)
            {
                // No matches returned
                return new GuildEntry();
            }
            else if (drResults.Length > 1)
            {
                // Too many matches returned
                for (int x=1; x<drResults.Length; x++) // skip the 1st index since it is just informational anyway
                {
                    GuildEntry gChar = new GuildEntry(drResults[x]);
                    // Only entries with a non-negative Char_ID are deleted.
                    if (gChar.Char_ID >= 0)
                        DeleteCharEntry(gChar.Char_ID);
                }

                new WGRGeneralError(new ApplicationException(DebugInfo + " - WARNING - " + drResults.Length.ToString() + " rows returned from database; only returning first row to application and removed duplicates")).WriteExceptionToDB();

                return new GuildEntry(drResults[0]);
            }
            else 
            {
                // Proper single match
                return new GuildEntry(drResults[0]);
            }
        }

        public static GuildEntry GetCharEntry_DB(string charName, string serverName)
        {
            return GuildRosterController.DbProvider.GetCharEntry(charName, serverName);
        }

        public static GuildEntry GetCharEntry_NextValid(int lastProcessedCharID)
        {
            string DebugInfo = "MelviVan.WoWGuildRoster.Business.GetCharEntry_GetCharEntry_NextValid(" + lastProcessedCharID.ToString() + ")";

            // Use local DB here, because I don't know if string filters are implemented with it
            string strFilter;
            // Finds the current entry with the smallest char_id above the given one. Example:
            // current ids 3, 7 and 9 with lastProcessedCharID 5 returns 7. Passing 7 back returns
            // 9, and passing 9 returns an empty GuildEntry.
            strFilter = "[char_id] > " + lastProcessedCharID.ToString() + " AND [current_flag] = 1";
            DataRow[] drResults = GuildRosterController.LocalGuildCharEntries.Select(strFilter, "[char_id]");

            if (drResults.Length <= 0)
            {
                // No matches returned
                return new GuildEntry();
            }
            else
            {
                // Return first matching record
                return new GuildEntry(drResults[0]);
            }            


        }

        /// <summary>
        /// Writes the provider's returned id into the caller's object before returning it, and
        /// always clears the cache.
        /// </summary>
        public static int AddCharEntry(GuildEntry objGuildEntry)
        {
            objGuildEntry.Char_ID = GuildRosterController.DbProvider.AddCharEntry(objGuildEntry);
            ForceLocalCacheRefresh();
            return objGuildEntry.Char_ID;
        }

        /// <summary>
        /// Clears the cache unless ProtectLocalCache is set, so with protection on, cached reads
        /// keep the old values.
        /// </summary>
        public static void UpdateCharEntry(GuildEntry objGuildEntry)
        {
            GuildRosterController.DbProvider.UpdateCharEntry(objGuildEntry);
            DB_ClearLocalData();
        }

        /// <summary>
        /// Also called from GetCharEntry(string, string) to remove duplicates. It clears the cache
        /// unless protected.
        /// </summary>
        public static void DeleteCharEntry(int entryID)
        {
            GuildRosterController.DbProvider.DeleteCharEntry(entryID);
            DB_ClearLocalData();
        }
        #endregion | Character Entries (GuildEntry objects) |

        ////
        //// Character Entry Stats (GuildEntryStat objects)
        ////
        #region | Character Entry Stats (GuildEntryStat objects) |

        public static List<GuildEntryStat> GetCharEntryStats()
        {
            // Stat methods are not cached and do not clear the cache. Both AddCharEntryStat and
            // UpdateCharEntryStat call AddUpdateCharEntryStat, and the update discards the
            // returned int.
            return GuildRosterController.DbProvider.GetCharEntryStats();
        }
        public static List<GuildEntryStat> GetCharEntryStats_ByCharEntry(int entryID)
        {
            return GuildRosterController.DbProvider.GetCharEntryStats_ByCharEntry(entryID);
        }
        public static List<GuildEntryStat> GetCharEntryStats_ByCharAndType(int entryID, int statTypeID)
        {
            return GuildRosterController.DbProvider.GetCharEntryStats_ByCharEntryAndType(entryID, statTypeID);
        }
        public static List<GuildEntryStat> GetCharEntryStats_ByCharAndType(int entryID, WarcraftStatTypes statTypeEnum)
        {
            return GuildRosterController.DbProvider.GetCharEntryStats_ByCharEntryAndType(entryID, statTypeEnum);
        }

        public static List<GuildEntryStat> GetCharEntryStats_ByCharAndTypeAndGroup(int entryID, int statTypeID, string statGroup)
        {
            return GuildRosterController.DbProvider.GetCharEntryStats_ByCharEntryAndTypeAndGroup(entryID, statTypeID, statGroup);
        }

        public static List<GuildEntryStat> GetCharEntryStats_ByCharAndTypeAndGroup(int entryID, WarcraftStatTypes statTypeEnum, string statGroup)
        {
            return GuildRosterController.DbProvider.GetCharEntryStats_ByCharEntryAndTypeAndGroup(entryID, statTypeEnum, statGroup);
        }

        public static GuildEntryStat GetCharEntryStat(int entryStatID)
        {
            return GuildRosterController.DbProvider.GetCharEntryStat(entryStatID);
        }
        public static GuildEntryStat GetCharEntryStat(int entryID, int statType, string statGroup, string statEntry)
        {
            return GuildRosterController.DbProvider.GetCharEntryStat(entryID, statType, statGroup, statEntry);
        }
        public static int AddCharEntryStat(GuildEntryStat objGuildEntry)
        {
            return GuildRosterController.DbProvider.AddUpdateCharEntryStat(objGuildEntry);
        }
        public static void UpdateCharEntryStat(GuildEntryStat objGuildEntryStat)
        {
            GuildRosterController.DbProvider.AddUpdateCharEntryStat(objGuildEntryStat);
        }
        public static void DeleteCharEntryStat(int entryStatID)
        {
            GuildRosterController.DbProvider.DeleteCharEntryStat(entryStatID);
        }
        #endregion | Character Entry Stats (GuildEntryStat objects) |

        ////
        //// Entry Stat List Items (QuickStatListItem objects)
        ////
        #region | Entry Stat List Items (QuickStatListItem objects) |

        public static List<QuickStatListItem> GetEntryStatsLIs_ByGuildRank(int guildRank, bool mainsOnly)
        {
            // The stat list item queries go straight to the provider, with overloads taking the
            // stat type either as an enum or as an int id.
            return GuildRosterController.DbProvider.GetEntryStatsLIs_ByGuildRank(guildRank, mainsOnly);
        }

        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, WarcraftStatTypes statTypeEnum, bool mainsOnly)
        {
            return GuildRosterController.DbProvider.GetEntryStatsLIs_ByStatEntryAndType(statEntry, statTypeEnum, mainsOnly);
        }

        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, int statTypeID, bool mainsOnly)
        {
            return GuildRosterController.DbProvider.GetEntryStatsLIs_ByStatEntryAndType(statEntry, statTypeID, mainsOnly);
        }

        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, WarcraftStatTypes statTypeEnum, bool mainsOnly)
        {
            return GuildRosterController.DbProvider.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(statEntry, statGroup, statTypeEnum, mainsOnly);
        }

        public static List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, int statTypeID, bool mainsOnly)
        {
            return GuildRosterController.DbProvider.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(statEntry, statGroup, statTypeID, mainsOnly);
        }
        #endregion | Entry Stat List Items (QuickStatListItem objects) |

        //
        // Data Loads
        //
        #region | Data Load Entries (DataLoad objects) | 
        public static List<DataLoad> GetDataLoads()
        {
            // Data load records are read and written only through the provider and never touch the
            // cache.
            return GuildRosterController.DbProvider.GetDataLoads();
        }
        public static DataLoad GetDataLoad(int loadID)
        {
            return GuildRosterController.DbProvider.GetDataLoad(loadID);
        }
        public static DataLoad GetDataLoad_CurrentCharLoad()
        {
            return GuildRosterController.DbProvider.GetDataLoad_CurrentCharLoad();
        }
        public static int AddDataLoad(DataLoad objDataLoad)
        {
            return GuildRosterController.DbProvider.AddDataLoad(objDataLoad);
        }
        public static void UpdateDataLoad(DataLoad objDataLoad)
        {
            GuildRosterController.DbProvider.UpdateDataLoad(objDataLoad);
        }
        public static void DeleteDataLoads()
        {
            GuildRosterController.DbProvider.DeleteDataLoads();
        }
        public static void DeleteDataLoad(int loadID)
        {
            GuildRosterController.DbProvider.DeleteDataLoad(loadID);
        }
        #endregion | Data Load Entries (DataLoad objects) |

        //
        // "Dropdown" functions
        //
        #region | DropDown Helpers |

        public static List<string> GetDropDown_Classes()
        {
            // Dropdown lists come from the provider on every call.
            return GuildRosterController.DbProvider.GetDropDowns_CharClasses();
        }

        public static List<string> GetDropDown_Professions()
        {
            return GuildRosterController.DbProvider.GetDropDowns_CharProfessions();
        }

        public static List<string> GetDropDown_Reputations()
        {
            return GuildRosterController.DbProvider.GetDropDowns_Reputations();
        }

        public static List<string> GetDropDown_ReputationGroups(int charID)
        {
            return GuildRosterController.DbProvider.GetDropDowns_ReputationGroups(charID);
        }
        #endregion | DropDown Helpers |

    }
}
