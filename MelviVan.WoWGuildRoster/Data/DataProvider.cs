/*
 * Declares the abstract data-access contract for errors, rosters, character entries, entry stats,
 * quick stat lists, data loads and drop-down lists, plus one process-wide provider object. The
 * static constructor runs once, before the type is first used, and calls CreateProvider.
 * CreateProvider resolves the type named by the WGR_DataProvider app setting. When that setting is
 * missing or names no loadable type, it falls back to SqlDataProvider. Instance() then returns
 * that same shared object to every caller, and all data work goes through its overrides.
 */
using System;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;
using MelviVan.WoWGuildRoster.Data;

namespace MelviVan.WoWGuildRoster.Data 
{
	/// <summary>
	/// Base Class encapsulating Rosters/Entries data access functionality
	/// </summary>

	public abstract class DataProvider 
	{
		// Data specific properties
		protected string _connectionString;
		/// <summary>
		/// The base class never sets or reads this value; each provider instance holds its own, and
		/// it stays null until assigned.
		/// </summary>
		public string ConnectionString 
        {
			get { return _connectionString; }
			set { _connectionString = value; }
		}
		
		// DataProvider object used by derived providers
		protected static DataProvider objProvider;

		// Initialize the provider
		static DataProvider() 
        {
			// If CreateProvider throws here, the static constructor fails, and every later use of
			// DataProvider throws TypeInitializationException for the rest of the process.
			objProvider=null;
			CreateProvider();
		}

		// create the SQL provider object
		// (or the host's provider, when the config names its type under WGR_DataProvider)
		protected static void CreateProvider() 
        {
            // The ?? guard matters because AppSettings returns null for a missing key, and
            // Type.GetType(null) throws ArgumentNullException. A name that is not
            // assembly-qualified is found only in the calling assembly or the core library.
            Type providerType = Type.GetType(System.Configuration.ConfigurationManager.AppSettings["WGR_DataProvider"] ?? "");
            // Activator.CreateInstance needs a public parameterless constructor on the configured
            // type. A type that does not derive from DataProvider fails the cast with
            // InvalidCastException.
            objProvider = (providerType == null) ? new SqlDataProvider() : (DataProvider)Activator.CreateInstance(providerType);
		}
		
		///<summary>
		/// Singleton Pattern: Instantiate the Data Access Layer
		///</summary>
		///<returns>The Data Access Layer</returns>
		public static DataProvider Instance() 
        {
			// Returns the object made in the static constructor, the same one on every call,
			// unless a subclass has called CreateProvider again to replace it.
			return objProvider;
		}
		
		/// <summary>
		/// Protected, so only derived providers can be constructed.
		/// </summary>
		protected DataProvider() 
        {
		}

		public abstract System.Collections.Generic.List<GuildError> GetErrors();
		public abstract GuildError GetError(int ErrorId);
		public abstract bool DeleteErrors();
		public abstract bool DeleteErrors(int RosterId);
		public abstract bool DeleteError(int ErrorId);
        /// <summary>
        /// Internal, so only code in this assembly can call or override it; it records a
        /// WoWGuildRosterException as an error row.
        /// </summary>
        internal abstract void AddError(WoWGuildRosterException error);

        public abstract System.Data.DataSet GetRostersDS();

		public abstract System.Collections.Generic.List<GuildRoster> GetRosters();
		public abstract GuildRoster GetRoster(int RosterId);
        public abstract int AddRoster(GuildRoster objWoWGuildRoster);
		public abstract bool UpdateRoster(GuildRoster objWoWGuildRoster);
		public abstract bool DeleteRoster(int RosterId);

        public abstract void ProcessGuildEntries_MarkRosterUnprocessed(int RosterID);
        /// <summary>
        /// The two overloads identify the earlier load either by its start time or by its load ID.
        /// </summary>
        public abstract void ProcessGuildEntries_MarkPriorUnprocessed(int RosterID, DateTime LoadTimeStart);
        public abstract void ProcessGuildEntries_MarkPriorUnprocessed(int RosterID, int LoadID);
        public abstract void ProcessGuildEntries_MarkForReload(int RosterID);

        public abstract System.Collections.Generic.List<GuildEntry> GetCharEntries();
        public abstract System.Collections.Generic.List<GuildEntry> GetCharEntries(int RosterID);
        public abstract System.Collections.Generic.List<GuildEntry> GetCharEntries(int RosterID, int LevelRange_Min, int LevelRange_Max);
        public abstract System.Collections.Generic.List<GuildEntry> GetCharEntries(bool currentEntriesOnly);
        public abstract System.Collections.Generic.List<GuildEntry> GetCharEntries_Alts(int mainCharID);
        public abstract GuildEntry GetCharEntry(int entryID);
        public abstract GuildEntry GetCharEntry(string charName, string serverName);
		public abstract int AddCharEntry(GuildEntry objCharEntry);
		public abstract bool UpdateCharEntry(GuildEntry objCharEntry);
        public abstract bool DeleteCharEntry(int entryID);

        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats();
        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats_ByCharEntry(int entryID);
        /// <summary>
        /// Each WarcraftStatTypes overload has an int twin that takes the stat type ID, and an
        /// implementation must provide both forms.
        /// </summary>
        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndType(int entryID, WarcraftStatTypes statTypeEnum);
        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndType(int entryID, int statTypeID);
        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndTypeAndGroup(int entryID, WarcraftStatTypes statTypeEnum, string statGroup);
        public abstract System.Collections.Generic.List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndTypeAndGroup(int entryID, int statTypeID, string statGroup);
        public abstract GuildEntryStat GetCharEntryStat(int entryStatID);
        public abstract GuildEntryStat GetCharEntryStat(int charID, int statType, string statGroup, string statEntry);
        /// <summary>
        /// A single method serves both insert and update and returns an int.
        /// </summary>
        public abstract int AddUpdateCharEntryStat(GuildEntryStat objGuildEntry);
        public abstract bool DeleteCharEntryStat(int entryStatID);

        /// <summary>
        /// These return QuickStatListItem objects, which the GuildEntry_WS constructor can copy
        /// together with their stat entry and value. mainsOnly is passed through for the
        /// implementation to apply.
        /// </summary>
        public abstract System.Collections.Generic.List<QuickStatListItem> GetEntryStatsLIs_ByGuildRank(int guildRank, bool mainsOnly);
        public abstract System.Collections.Generic.List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, WarcraftStatTypes statTypeEnum, bool mainsOnly);
        public abstract System.Collections.Generic.List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, int statTypeID, bool mainsOnly);
        public abstract System.Collections.Generic.List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, WarcraftStatTypes statTypeEnum, bool mainsOnly);
        public abstract System.Collections.Generic.List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, int statTypeID, bool mainsOnly);

        public abstract System.Collections.Generic.List<DataLoad> GetDataLoads();
        public abstract DataLoad GetDataLoad(int loadID);
        public abstract DataLoad GetDataLoad_CurrentCharLoad();
        public abstract int AddDataLoad(DataLoad objDataLoad);
        public abstract bool UpdateDataLoad(DataLoad objDataLoad);
        public abstract bool DeleteDataLoads();
        public abstract bool DeleteDataLoad(int loadID);

        public abstract System.Collections.Generic.List<string> GetDropDowns_CharClasses();
        public abstract System.Collections.Generic.List<string> GetDropDowns_CharProfessions();
        public abstract System.Collections.Generic.List<string> GetDropDowns_Reputations();
        /// <summary>
        /// The only drop-down query that takes a parameter, a character ID.
        /// </summary>
        public abstract System.Collections.Generic.List<string> GetDropDowns_ReputationGroups(int charID);
    }
}
