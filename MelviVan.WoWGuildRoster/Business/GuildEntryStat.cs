using System;
using System.Collections.Generic;
using MelviVan.Common;
using System.Data;

namespace MelviVan.WoWGuildRoster.Business {
	/// <summary>
	/// Represents a char entry's stat that will be saved to the database
	/// </summary>
	public class GuildEntryStat {
		protected int _charstat_id;
		protected int _char_id;
		protected int _stat_type;
		protected string _stat_group;
		protected string _stat_entry;
		protected int _stat_value_int;
		protected double _stat_value_dec;
		protected string _stat_value_str;
		protected DateTime _last_load_date;
		protected int _last_load_id;

		#region Property List

		/// <summary>
		/// Charstat_ID column value.
		/// </summary>
		public int CharStat_ID {
			get { return _charstat_id; }
			set { _charstat_id = value; }
		}

		/// <summary>
		/// Char_ID column value.
		/// </summary>
		public int Char_ID {
			get { return _char_id; }
			set { _char_id = value; }
		}

		/// <summary>
		/// Stat_Type column value.
		/// </summary>
		public int Stat_Type {
			get { return _stat_type; }
			set { _stat_type = value; }
		}

		/// <summary>
		/// Stat_Type column value.
		/// </summary>
		public WarcraftStatTypes Stat_Type_Enum
		{
			// No separate storage: this maps to and from the int Stat_Type, so setting either one
			// changes both.
			get { return WGRConstants.WowStatType_Enum(Stat_Type); }
			set { Stat_Type = WGRConstants.WowStatType_Int(value); }
		}

		/// <summary>
		/// Stat_Group column value.
		/// </summary>
		public string Stat_Group {
			get { return _stat_group; }
			set { _stat_group = value; }
		}

		/// <summary>
		/// Stat_Entry column value.
		/// </summary>
		public string Stat_Entry {
			get { return _stat_entry; }
			set { _stat_entry = value; }
		}

		/// <summary>
		/// Stat_Value_int column value.
		/// </summary>
		public int Stat_Value_int {
			get { return _stat_value_int; }
			set { _stat_value_int = value; }
		}

		/// <summary>
		/// Stat_Value_dec column value.
		/// </summary>
		public double Stat_Value_dec {
			get { return _stat_value_dec; }
			set { _stat_value_dec = value; }
		}

		/// <summary>
		/// Stat_Value_str column value.
		/// </summary>
		public string Stat_Value_str {
			get { return _stat_value_str; }
			set { _stat_value_str = value; }
		}

		/// <summary>
		/// Last_Load_Date column value.
		/// </summary>
		public DateTime Last_Load_Date {
			get { return _last_load_date; }
			set { _last_load_date = value; }
		}

		/// <summary>
		/// Last_Load_ID column value.
		/// </summary>
		public int Last_Load_ID {
			get { return _last_load_id; }
			set { _last_load_id = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GuildEntryStat"/> class.
		/// </summary>
		public GuildEntryStat() {
			//Initialize default values
			CharStat_ID = -1;
			Char_ID = -1;
			// Set through the enum so the stored int is whatever WGRConstants maps Unknown to, not
			// a literal.
			Stat_Type_Enum = WarcraftStatTypes.Unknown;
			Stat_Group = "";
			Stat_Entry = "";
			Stat_Value_int = -1;
			Stat_Value_dec = -1;
			Stat_Value_str = "";
			Last_Load_Date = DateTime.MinValue;
			Last_Load_ID = -1;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GuildEntryStat"/> class.
		/// </summary>
		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, int valueInt, double valueDec, string valueStr)
			: this() {
			//Initialize required default values
			CharStat_ID = -1;
			Char_ID = charID;
			Stat_Type = statType;
			Stat_Group = statGroup;
			Stat_Entry = statEntry;
			Stat_Value_int = valueInt;
			Stat_Value_dec = valueDec;
			Stat_Value_str = valueStr;
			// Stamped with the current UTC time when the object is built, not the time of any
			// load. Last_Load_ID stays -1 unless the loadID overload is used.
			Last_Load_Date = DateTime.UtcNow;
		}

		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, int valueInt, double valueDec, string valueStr, int loadID)
			: this(charID, statType, statGroup, statEntry, valueInt, valueDec, valueStr) {
				Last_Load_ID = loadID;
		}

		/// <summary>
		/// These overloads fill the unused value slots with -1 or "" so that Stat_Value skips them.
		/// </summary>
		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, int valueInt)
			: this(charID, statType, statGroup, statEntry, valueInt, -1, "") { }
		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, int valueInt, string valueStr)
			: this(charID, statType, statGroup, statEntry, valueInt, -1, valueStr) { }
		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, double valueDec)
			: this(charID, statType, statGroup, statEntry, -1, valueDec, "") { }
		public GuildEntryStat(int charID, int statType, string statGroup, string statEntry, string valueStr)
			: this(charID, statType, statGroup, statEntry, -1, -1, valueStr) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="GuildEntryStat"/> class
		/// based on the specified row from another table.
		/// </summary>
		/// <param name="rosterSrc">DataRow to copy values from.</param>
		public GuildEntryStat(DataRow rosterSrc) {
			// Does not chain to the default constructor, so every field comes from the row. The
			// row must have all ten columns, or the DataRow indexer throws.
			CharStat_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["charstat_id"]);
			Char_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["char_id"]);
			Stat_Type = SqlDataUtils.RetrieveDbInt(rosterSrc["stat_type"]);
			Stat_Group = SqlDataUtils.RetrieveDbString(rosterSrc["stat_group"]);
			Stat_Entry = SqlDataUtils.RetrieveDbString(rosterSrc["stat_entry"]);
			Stat_Value_int = SqlDataUtils.RetrieveDbInt(rosterSrc["stat_value_int"]);
			Stat_Value_dec = SqlDataUtils.RetrieveDbDec(rosterSrc["stat_value_dec"]);
			Stat_Value_str = SqlDataUtils.RetrieveDbString(rosterSrc["stat_value_str"]);
			Last_Load_Date = SqlDataUtils.RetrieveDbDate(rosterSrc["last_load_date"]);
			Last_Load_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["last_load_id"]);
		}
		#endregion

		#region Read-Only Properties
		public string Stat_Value
		{
			get
			{
				// Order of choice: a non-blank string that differs from Stat_Entry (trimmed,
				// ignoring case), then the int, then the double, else "". A value of exactly -1
				// counts as unset. Example: entry "Agility", str "agility ", int 85 gives "85".
				if (Stat_Value_str.Trim() != "" && Stat_Value_str.ToLower().Trim() != Stat_Entry.ToLower().Trim())
					return Stat_Value_str.Trim();
				else if (Stat_Value_int != -1)
					return Stat_Value_int.ToString();
				else if (Stat_Value_dec != -1)
					return Stat_Value_dec.ToString();
				else
					return "";
			}
		}
		#endregion
	}
}
