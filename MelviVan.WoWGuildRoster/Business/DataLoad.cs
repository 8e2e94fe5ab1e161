/*
 * Holds one record of a roster data load: its ids, type and status codes, who started it and from
 * where, start and end times, and counts of adds, updates, skips and errors. Rows from the
 * database fill it through the DataRow constructor; new loads start from the parameterless
 * constructor's sentinel values, and the shorter constructors chain to it and then overwrite only
 * what they are given. Type and status are stored as integers, and the _Enum and _String
 * properties convert them through WGRConstants on every read or write. MarkCompleted fills in the
 * end time and counts once a run is finished.
 */
using System;
using System.Data;
using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	public class DataLoad
	{
		/// <summary>
		/// Sets sentinels: -1 for the ids and the last character, MinValue for both times, empty
		/// strings, zero counts, and the Unknown type and Uninitialized status stored as their
		/// integer codes.
		/// </summary>
		public DataLoad()
		{
			Load_ID = -1;
			Roster_ID = -1;
			LoadType_Enum = WGR_LoadTypes.Unknown;
			LoadStatus_Enum = WGR_LoadStatus.Uninitialized;
			LastCharIdLoaded = -1;
			Load_StartedBy = "";
			Load_Source = "";
			LoadTime_Started = DateTime.MinValue;
			LoadTime_Ended = DateTime.MinValue;

			LoadCount_Adds = 0;
			LoadCount_Updates = 0;
			LoadCount_Skips = 0;
			LoadCount_Errors = 0;
		}

		/// <summary>
		/// Type, status, Load_ID and LastCharIdLoaded keep the defaults from this(); only the
		/// roster, starter, source and start time are set.
		/// </summary>
		public DataLoad(int rosterID, string loadStartedBy, string loadSource, DateTime timeStarted)
			: this()
		{
			Roster_ID = rosterID;
			Load_StartedBy = loadStartedBy;
			Load_Source = loadSource;
			LoadTime_Started = timeStarted;
		}

		/// <summary>
		/// Same as the shorter constructor plus end time and counts; type, status, Load_ID and
		/// LastCharIdLoaded keep the defaults from this().
		/// </summary>
		public DataLoad(int rosterID, string loadStartedBy, string loadSource, DateTime timeStarted, DateTime timeEnded,
                        int cAdds, int cUpdates, int cSkips, int cErrors)
			: this()
		{
			Roster_ID = rosterID;
			Load_StartedBy = loadStartedBy;
			Load_Source = loadSource;
			LoadTime_Started = timeStarted;
			LoadTime_Ended = timeEnded;

			LoadCount_Adds = cAdds;
			LoadCount_Updates = cUpdates;
			LoadCount_Skips = cSkips;
			LoadCount_Errors = cErrors;
		}

		/// <summary>
		/// Reads every field from columns named as in the database, so the row must carry all
		/// thirteen columns; this constructor does not chain to this(), so each value comes from
		/// the row.
		/// </summary>
		public DataLoad(DataRow rosterSrc)
		{
			this.Load_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["load_id"]);
			this.Roster_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["roster_id"]);

			// The raw integer codes are stored as read; conversion happens only when the _Enum or
			// _String properties are used.
			this.LoadType = SqlDataUtils.RetrieveDbInt(rosterSrc["load_type"]);
			this.LoadStatus = SqlDataUtils.RetrieveDbInt(rosterSrc["load_status"]);
			this.LastCharIdLoaded = SqlDataUtils.RetrieveDbInt(rosterSrc["last_char_id"]);

			this.Load_StartedBy = SqlDataUtils.RetrieveDbString(rosterSrc["load_started_by"]);
			this.Load_Source = SqlDataUtils.RetrieveDbString(rosterSrc["load_source"]);
			
			this.LoadTime_Started = SqlDataUtils.RetrieveDbDate(rosterSrc["load_started"]);
			this.LoadTime_Ended = SqlDataUtils.RetrieveDbDate(rosterSrc["load_ended"]);

			this.LoadCount_Adds = SqlDataUtils.RetrieveDbInt(rosterSrc["load_count_adds"]);
			this.LoadCount_Updates = SqlDataUtils.RetrieveDbInt(rosterSrc["load_count_updates"]);
			this.LoadCount_Skips = SqlDataUtils.RetrieveDbInt(rosterSrc["load_count_skips"]);
			this.LoadCount_Errors = SqlDataUtils.RetrieveDbInt(rosterSrc["load_count_errors"]);
		}

		public int Load_ID
		{
			get { return _load_id; }
			set { _load_id = value; }
		}

		public int Roster_ID
		{
			get { return _roster_id; }
			set { _roster_id = value; }
		}
		public string Roster_ID_String
		{
			get
			{
				// Any negative id, such as the -1 default, shows as N/A instead of a number.
				if (Roster_ID < 0)
				{
					return "N/A";
				}

				return Roster_ID.ToString();
			}
		}

		public int LoadType
		{
			get { return _loadType; }
			set { _loadType = value; }
		}
		public WGR_LoadTypes LoadType_Enum
		{
			get
			{
				return WGRConstants.LoadType_Enum(LoadType);
			}
			set
			{
				LoadType = WGRConstants.LoadType_Int(value);
			}
		}

		public int LoadStatus
		{
			get { return _loadStatus; }
			set { _loadStatus = value; }
		}
		public WGR_LoadStatus LoadStatus_Enum
		{
			get
			{
				return WGRConstants.LoadStatus_Enum(LoadStatus);
			}
			set
			{
				LoadStatus = WGRConstants.LoadStatus_Int(value);
			}
		}

		public int LastCharIdLoaded
		{
			get { return _lastCharIdLoaded; }
			set { _lastCharIdLoaded = value; }
		}

		public string Load_StartedBy
		{
			get { return _loadStartedBy; }
			set { _loadStartedBy = value; }
		}

		public string Load_Source
		{
			get { return _loadSource; }
			set { _loadSource = value; }
		}

		public DateTime LoadTime_Started
		{
			get { return _loadTime_Start; }
			set { _loadTime_Start = value; }
		}

		public DateTime LoadTime_Ended
		{
			get { return _loadTime_End; }
			set { _loadTime_End = value; }
		}

		public int LoadCount_Adds
		{
			get { return _loadCount_Add; }
			set { _loadCount_Add = value; }
		}

		public int LoadCount_Updates
		{
			get { return _loadCount_Update; }
			set { _loadCount_Update = value; }
		}

		public int LoadCount_Skips
		{
			get { return _loadCount_Skip; }
			set { _loadCount_Skip = value; }
		}

		public int LoadCount_Errors
		{
			get { return _loadCount_Error; }
			set { _loadCount_Error = value; }
		}
		
		public string LoadStatus_String
		{
			get { return WGRConstants.LoadStatus_String(this.LoadStatus_Enum); }
		}
		
		public string LoadType_String
		{
			get { return WGRConstants.LoadType_String(this.LoadType_Enum); }
		}
		
		/// <summary>
		/// Sets the end time and the four counts only; LoadStatus and the start fields are left as
		/// they were.
		/// </summary>
		public void MarkCompleted(DateTime timeEnded,
                        int cAdds, int cUpdates, int cSkips, int cErrors)
		{
			LoadTime_Ended = timeEnded;

			LoadCount_Adds = cAdds;
			LoadCount_Updates = cUpdates;
			LoadCount_Skips = cSkips;
			LoadCount_Errors = cErrors;
		}

		private int _load_id;
		private int _roster_id;

		private int _loadType;
		private int _loadStatus;
		private int _lastCharIdLoaded;

		private string _loadStartedBy;
		private string _loadSource;

		private DateTime _loadTime_Start;
		private DateTime _loadTime_End;

		private int _loadCount_Add;
		private int _loadCount_Update;
		private int _loadCount_Skip;
		private int _loadCount_Error;
	}
}
