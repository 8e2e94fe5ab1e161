using System;
using System.Collections.Generic;
using MelviVan.Common;
using System.Data;

namespace MelviVan.WoWGuildRoster.Business {
	/// <summary>
	/// One guild's settings as stored in a row. In the default and row constructors, ids of -1 and
	/// a date of MinValue mean unset.
	/// </summary>
	public class GuildRoster {
		#region ivars
		protected int _roster_id;
		protected string _guild_name;
		protected string _guild_server;
		protected int _guild_region;
		protected int _guild_alts_to;
		/// <summary>
		/// Eleven rank names, indexes 0 to 10. Each is its own field, with no array behind them.
		/// </summary>
		protected string _guildRank_0;
		protected string _guildRank_1;
		protected string _guildRank_2;
		protected string _guildRank_3;
		protected string _guildRank_4;
		protected string _guildRank_5;
		protected string _guildRank_6;
		protected string _guildRank_7;
		protected string _guildRank_8;
		protected string _guildRank_9;
		protected string _guildRank_10;
		protected string _guild_graphic;
		protected DateTime _last_load_date;
		protected int _last_load_id;
		protected DateTime _last_update_date;
		protected int _last_update_by;

		public int Roster_ID {
			get { return _roster_id; }
			set { _roster_id = value; }
		}

		public string Guild_Name {
			get { return _guild_name; }
			set { _guild_name = value; }
		}

		public string Guild_Server {
			get { return _guild_server; }
			set { _guild_server = value; }
		}
		
		public int Guild_Alts_To {
			get { return _guild_alts_to; }
			set { _guild_alts_to = value; }
		}
		#endregion

		#region Property List

		/// <summary>
		/// Accessor and Mutator for the Guild_Graphic field
		/// </summary>
		public string Guild_Graphic
		{
			get { return _guild_graphic; }
			set { _guild_graphic = value; }
		}

        public int Guild_Region {
			get { return _guild_region; }
			set { _guild_region = value; }
		}

        /// <summary>
        /// Wraps the int Guild_Region through WGRConstants, with no field of its own.
        /// </summary>
        public WarcraftRegions Guild_Region_Enum
        {
            get { return WGRConstants.WowRegion_Enum(Guild_Region); }
            set { Guild_Region = WGRConstants.WowRegion_Int(value); }
        }

		/// <summary>
		/// Accessor and Mutator for Guild Rank #0.
		/// </summary>
		public string GuildRank0
		{
			get { return _guildRank_0; }
			set { _guildRank_0 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #1.
		/// </summary>
		public string GuildRank1
		{
			get { return _guildRank_1; }
			set { _guildRank_1 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #2.
		/// </summary>
		public string GuildRank2
		{
			get { return _guildRank_2; }
			set { _guildRank_2 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #3.
		/// </summary>
		public string GuildRank3
		{
			get { return _guildRank_3; }
			set { _guildRank_3 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #4.
		/// </summary>
		public string GuildRank4
		{
			get { return _guildRank_4; }
			set { _guildRank_4 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #5.
		/// </summary>
		public string GuildRank5
		{
			get { return _guildRank_5; }
			set { _guildRank_5 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #6.
		/// </summary>
		public string GuildRank6
		{
			get { return _guildRank_6; }
			set { _guildRank_6 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #7.
		/// </summary>
		public string GuildRank7
		{
			get { return _guildRank_7; }
			set { _guildRank_7 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #8.
		/// </summary>
		public string GuildRank8
		{
			get { return _guildRank_8; }
			set { _guildRank_8 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #9.
		/// </summary>
		public string GuildRank9
		{
			get { return _guildRank_9; }
			set { _guildRank_9 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for Guild Rank #10.
		/// </summary>
		public string GuildRank10
		{
			get { return _guildRank_10; }
			set { _guildRank_10 = value; }
		}

		/// <summary>
		/// Accessor and Mutator for the Last_Load_Date field
		/// </summary>
		public DateTime Last_Load_Date
		{
			get { return _last_load_date; }
			set { _last_load_date = value; }
		}

		/// <summary>
		/// Accessor and Mutator for the Last_Load_ID field
		/// </summary>
		public int Last_Load_ID
		{
			get { return _last_load_id; }
			set { _last_load_id = value; }
		}

		/// <summary>
		/// Accessor and Mutator for the Last_Update_Date field
		/// </summary>
		public DateTime Last_Update_Date
		{
			get { return _last_update_date; }
			set { _last_update_date = value; }
		}

		/// <summary>
		/// Accessor and Mutator for the Last_Update_By field
		/// </summary>
		public int Last_Update_By
		{
			get { return _last_update_by; }
			set { _last_update_by = value; }
		}

		#endregion

		public GuildRoster() {
			//Initialize default values
			Roster_ID = -1;
			Guild_Name = "";
			Guild_Server = "";
			Guild_Alts_To = -1;
			Guild_Graphic = "";
			// Set through the enum, so Guild_Region holds the int mapped for RegionUnknown.
			Guild_Region_Enum = WarcraftRegions.RegionUnknown;
			//Initialize default rank values
			GuildRank0 = "";
			GuildRank1 = "";
			GuildRank2 = "";
			GuildRank3 = "";
			GuildRank4 = "";
			GuildRank5 = "";
			GuildRank6 = "";
			GuildRank7 = "";
			GuildRank8 = "";
			GuildRank9 = "";
			GuildRank10 = "";
			//Initialize default tracking values
			Last_Load_Date = DateTime.MinValue;
			Last_Load_ID = -1;
			// A new roster counts as updated now (UTC) but never loaded, since Last_Load_Date
			// stays at MinValue.
			Last_Update_Date = DateTime.UtcNow;
			Last_Update_By = -1;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GuildRoster"/> class.
		/// </summary>
		/// <param name="rosterID">The roster ID.</param>
		public GuildRoster(int rosterID) {
			// Does not chain to the default constructor. Apart from the id, strings stay null
			// rather than "", ints stay 0 rather than -1, and dates stay at MinValue, including
			// Last_Update_Date.
			Roster_ID = rosterID;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GuildRoster"/> class
		/// based on the specified row from another table.
		/// </summary>
		/// <param name="rosterSrc">DataRow to copy values from.</param>
		public GuildRoster(DataRow rosterSrc) {
			//Initialize default values
			Roster_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["roster_id"]);
			Guild_Name = SqlDataUtils.RetrieveDbString(rosterSrc["guild_name"]);
			Guild_Server = SqlDataUtils.RetrieveDbString(rosterSrc["guild_server"]);
			// Read as the raw int and not passed through the region mapping, so unmapped values
			// are kept as stored.
			Guild_Region = SqlDataUtils.RetrieveDbInt(rosterSrc["guild_region"]);
			Guild_Alts_To = SqlDataUtils.RetrieveDbInt(rosterSrc["guild_alts_to"]);
			Guild_Graphic = SqlDataUtils.RetrieveDbString(rosterSrc["guild_graphic"]);
			// Columns guild_rank0 to guild_rank10 map one to one onto GuildRank0 to GuildRank10.
			GuildRank0 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank0"]);
			GuildRank1 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank1"]);
			GuildRank2 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank2"]);
			GuildRank3 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank3"]);
			GuildRank4 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank4"]);
			GuildRank5 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank5"]);
			GuildRank6 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank6"]);
			GuildRank7 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank7"]);
			GuildRank8 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank8"]);
			GuildRank9 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank9"]);
			GuildRank10 = SqlDataUtils.RetrieveDbString(rosterSrc["guild_rank10"]);
			Last_Load_Date = SqlDataUtils.RetrieveDbDate(rosterSrc["last_load_date"]);
			Last_Load_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["last_load_id"]);
			Last_Update_Date = SqlDataUtils.RetrieveDbDate(rosterSrc["last_update_date"]);
			Last_Update_By = SqlDataUtils.RetrieveDbInt(rosterSrc["last_update_by"]);
		}
	}
}
