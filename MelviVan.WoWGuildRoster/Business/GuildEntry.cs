using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Net;

using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	/// <summary>
	/// A character, as it relates to a specific guild.
	/// </summary>
	public class GuildEntry
	{
        protected int _game_guild_rank;         // Characters rank within their guild in-game.
		protected string _game_guild_notes;	    // In-game public note.
		protected string _game_officer_notes;	// Note only viewable by officers.
		// Stats that require updates
		protected int _primary_char_flag;	// Account primary character flag.  Set to 1 if this record is the primary char, 0 if not.  DO NOT SET TO -1!
		protected int _alt_to_main_id;		// Primary character entry ID for this account.  Set to -1 if this record is the primary char, 0 if not.
		// Load status.
		protected DateTime _last_load_date;		// Date the character was last loaded from armory, server, or sv file.
		protected int _last_load_id;			// ID of the load file the character was last loaded from.
		// Update stats
		protected DateTime _last_update_date;	// Date the record was last updated.
		protected int _last_update_by;			// Character ID of who last updated this record.

		#region Parameter Accessor Stubs

        private int _char_id;           // Indentifies the character in the database
        /// <summary>
        /// -1 means the entry has no database row. Lookups below treat any negative ID as "no
        /// character".
        /// </summary>
        public int Char_ID
        {
            get { return _char_id; }
            set { _char_id = value; }
        }
        private int _roster_id;         // Used to link the GuildEntry to it's GuildRoster.
        public int Roster_ID
        {
            get { return _roster_id; }
            set { _roster_id = value; }
        }
        private int _currFlag;          // Temporary flags used by processing functions.
        public int Current_Flag
        {
            get { return _currFlag; }
            set { _currFlag = value; }
        }
        private int charStatus;         // Status of the character - what load events does it still need?
        public int LoadStatus
        {
            get { return charStatus; }
            set { charStatus = value; }
        }
        public WGR_LoadStatus LoadStatus_Enum
        {
            get { return WGRConstants.LoadStatus_Enum(LoadStatus); }
            set { LoadStatus = WGRConstants.LoadStatus_Int(value); }
        }

		private string _server;			// Character server.
		/// <summary>
        /// Character's server.
		/// </summary>
        public string Char_Server
        {
            get { return _server; }
            set { _server = value; }
        }

		private string _guild;			// Character's assigned guild.
		/// <summary>
        /// Character's guild, if they are in one.
		/// </summary>
        public string Char_Guild
        {
            get { return _guild; }
            set { _guild = value;}
        }

		private int _region;			// Character's region.
		/// <summary>
        /// Character's server's region.
		/// </summary>
        public int Char_Region
		{
            get { return _region; }
            set { _region = value; }
        }
		public WarcraftRegions Char_Region_Enum
		{
			get { return WGRConstants.WowRegion_Enum(_region); }
			set { _region = WGRConstants.WowRegion_Int(value); }
		}

        private string _charName;		// Character Name
		/// <summary>
        /// The name of the character.
		/// </summary>
        public string Char_Name
        {
            get { return _charName; }
            set { _charName = value; }
        }

        private string _race;			// Character Race
		/// <summary>
        /// The character's race.
		/// </summary>
		public string Char_Race
		{
            get { return _race; }
            set { _race = value; }
        }

        private string _gender;			// Character Gender
		/// <summary>
        /// Gender of the character (Male or Female)
		/// </summary>
		public string Char_Gender
		{
            get { return _gender; }
            set { _gender = value; }
        }

        private string _charClass;		// Character Class
		/// <summary>
        /// Character Class
		/// </summary>
        public string Char_Class
        {
            get { return _charClass; }
            set { _charClass = value; }
        }

        private int _level;				// Character Level
		/// <summary>
        /// Character Level
		/// </summary>
        public int Char_Level
        {
            get { return _level; }
            set { _level = value; }
        }

        private DateTime _logTime; // Character Last Login Time
        /// <summary>
        /// Tracked last login for guild members by the addon.
        /// </summary>
        public DateTime Game_Last_Login
		{
            get { return _logTime; }
            set { _logTime = value; }
        }

        private int _specNum; // Character Specialization Number
        /// <summary>
        /// 0 indicates an unknown or full hybrid spec, 1-3 indicate character spec order.
        /// </summary>
        public int Char_Spec_Num
		{
            get { return _specNum; }
            set { _specNum = value; }
        }

        private string _defSpec; // Character primary Specialization
        public string Char_Spec
		{
            get { return _defSpec; }
            set { _defSpec = value; }
        }

        private string _spec1; // Character Specialization 1
		public string Char_Spec1 {
            get { return _spec1; }
            set { _spec1 = value; }
        }

        private int _spec1Num; // Character Specialization 1 level
		public int Char_Spec1_Level {
            get { return _spec1Num; }
            set { _spec1Num = value; }
        }

        private string _spec2; // Character Specialization 2
		public string Char_Spec2 {
            get { return _spec2; }
            set { _spec2 = value; }
        }

        private int _spec2Num; // Character Specialization 2 level
		public int Char_Spec2_Level {
            get { return _spec2Num; }
            set { _spec2Num = value; }
        }

        private string _spec3; // Character Specialization 3
		public string Char_Spec3 {
            get { return _spec3; }
            set { _spec3 = value; }
        }

        private int _spec3Num; // Character Specialization 3 level
		public int Char_Spec3_Level {
            get { return _spec3Num; }
            set { _spec3Num = value; }
        }

        private string _prof1; // Character Profession 1
        public string Char_Prof1
        {
            get { return _prof1; }
            set { _prof1 = value; }
        }

        private int _prof1Num; // Character Profession 1 level
        public int Char_Prof1_Level
        {
            get { return _prof1Num; }
            set { _prof1Num = value; }
        }

        private string _prof2; // Character Profession 2
		public string Char_Prof2 {
            get { return _prof2; }
            set { _prof2 = value; }
        }

        private int _prof2Num; // Character Profession 2 level
        public int Char_Prof2_Level
        {
            get { return _prof2Num; }
            set { _prof2Num = value; }
        }

        private int _specActive; // Active talent specialization: 1 or 2
        public int Char_Spec_Active
        {
            get { return _specActive; }
            set { _specActive = value; }
        }

        private string _spec2PrimaryTree; // Second talent specialization's primary tree
        public string Char_Spec2_PrimaryTree
        {
            get { return _spec2PrimaryTree; }
            set { _spec2PrimaryTree = value; }
        }

        private int _spec2TopTree; // Second talent specialization's top tree, numbered as Char_Spec_Num
        public int Char_Spec2_TopTree
        {
            get { return _spec2TopTree; }
            set { _spec2TopTree = value; }
        }

        private int _spec2Tree1Level, _spec2Tree2Level, _spec2Tree3Level; // Second talent specialization's tree levels

		#endregion Parameter Accessor Stubs

        /// <summary>
        /// Guild rank number in-game.
        /// </summary>
        public int Game_Guild_Rank
		{
			get { return _game_guild_rank; }
			set { _game_guild_rank = value; }
		}
		/// <summary>
		/// Guild Note in-game.
		/// </summary>
		public string Game_Guild_Notes
		{
			get { return _game_guild_notes; }
			set { _game_guild_notes = value; }
		}
		/// <summary>
		/// Officer Note in-game.
		/// </summary>
		public string Game_Officer_Notes
		{
			get { return _game_officer_notes; }
			set { _game_officer_notes = value; }
		}
		/// <summary>
		/// Flag states this guild entry is the primary character for its account.
		/// </summary>
		public int Primary_Char_Flag
		{
			get { return _primary_char_flag; }
			set { _primary_char_flag = value; }
		}
		/// <summary>
		/// Character to which this is an alt of.  May be none.
		/// </summary>
		public int Alt_to_Main_ID
		{
			get { return _alt_to_main_id; }
			set { _alt_to_main_id = value; }
		}
		/// <summary>
		/// When entry was loaded
		/// </summary>
		public DateTime Last_Load_Date {
			get { return _last_load_date; }
			set { _last_load_date = value; }
		}
		/// <summary>
		/// Identifies the load source for the character.
		/// </summary>
		public int Last_Load_ID
		{
			get { return _last_load_id; }
			set { _last_load_id = value; }
		}
		/// <summary>
		/// Date of last update
		/// </summary>
		public DateTime Last_Update_Date
		{
			get { return _last_update_date; }
			set { _last_update_date = value; }
		}
		/// <summary>
		/// Character ID of user requesting last update.
		/// </summary>
		public int Last_Update_By
		{
			get { return _last_update_by; }
			set { _last_update_by = value; }
		}

		#region Computed Parameters

		/// <summary>
		/// True for anything unloaded or unnamed, or when spec levels fall short. The three spec
		/// levels must add up to at least Char_Level - 9. Example: level 80 with 30/20/10 gives 60
		/// &lt; 71, so true. The -1 defaults add up to -3.
		/// </summary>
		public bool NeedsToBeUpdated
		{
			get {
				if ((Char_ID < 0) ||
					(Char_Name == "")) {
					// No character - definitly needs update.
					return true;
				}
				else if (LoadStatus_Enum == WGR_LoadStatus.NewOrEmpty) {
					// Character exists, but is just an empty container.
					return true;
				}
				else if (LoadStatus_Enum == WGR_LoadStatus.ReloadRequired) {
					// Waiting on character to sign out, or the armory to catch up.
					return true;
				}
				else if (LoadStatus_Enum == WGR_LoadStatus.Uninitialized) {
					// Character exists, but hasn't had data loaded.
					return true;
				}
				else if ((Char_Spec1_Level + Char_Spec2_Level + Char_Spec3_Level) < (Char_Level - 9)) {
					// Lacking specialization information.  Some level of specialization is expected at each level.
					return true;
				}

				// Otherwise, everything's up-to-date.
				return false;
			}
		}

		// Creates computed attribute with specialization 1, but only if it is currently set.
		public string CharInfo_Spec1 {
			get {
				// Only exactly 0 counts as unset here. A level of -1 still gives "-1 " plus the
				// tree name.
				if (Char_Spec1_Level == 0) {
					return "";
				} else {
					return Char_Spec1_Level + " " + Char_Spec1;
				}
			}
		}
		// Creates computed attribute with specialization 2, but only if it is currently set.
		public string CharInfo_Spec2 {
			get {
				if (Char_Spec2_Level == 0) {
					return "";
				} else {
					return Char_Spec2_Level + " " + Char_Spec2;
				}
			}
		}
		// Creates computed attribute with specialization 3, but only if it is currently set.
		public string CharInfo_Spec3 {
			get {
				if (Char_Spec3_Level == 0) {
					return "";
				} else {
					return Char_Spec3_Level + " " + Char_Spec3;
				}
			}
		}

		// Computed character specialization overview.  Summarizes character
		public string CharInfo_SpecOverview {
			get {
				// Only exact zeros give this text. With all three at -1, each level also fails the
				// > 0 tests below, and the result is Char_Spec + " ()".
				if ((Char_Spec1_Level == 0) && (Char_Spec2_Level == 0) && (Char_Spec3_Level == 0)) {
					return "No Specializations Yet";
				} else {
                    bool addedMultiline = false; // Flag set when the first speclist is added, thos adding further specs uses a different format.
                    String outStr = ""; // Output string.

					// Example: Char_Spec "Arms Hybrid" with 31/20/0 gives "Arms Hybrid (31 Arms /
					// 20 Fury)".
					outStr += Char_Spec;
					outStr += " (";
					if (Char_Spec1_Level > 0) {
						outStr += CharInfo_Spec1;
						addedMultiline = true;
					}
					if (Char_Spec2_Level > 0) {
						if (addedMultiline) {
							outStr += " / ";
						}
						outStr += CharInfo_Spec2;
						addedMultiline = true;
					}
					if (Char_Spec3_Level > 0) {
						if (addedMultiline) {
							outStr += " / ";
						}
						outStr += CharInfo_Spec3;
					}
					outStr += ")";

					return outStr;
				}
			}
		}
		// Computed character specialization overview with just z/y/x numbers.
		public string CharInfo_SpecNumbers {
			get { return Char_Spec1_Level.ToString() + "/" + Char_Spec2_Level.ToString() + "/" + Char_Spec3_Level.ToString(); }
		}

		// Computed second talent specialization with just z/y/x numbers.
		public string CharInfo_Spec2Numbers {
			// Built from the second spec's tree levels, which have no public accessors. Example:
			// 0/10/51 gives "0/10/51".
			get { return _spec2Tree1Level.ToString() + "/" + _spec2Tree2Level.ToString() + "/" + _spec2Tree3Level.ToString(); }
		}
		// Top talent tree of the active talent specialization.
		public int CharInfo_ActiveSpec_TopTree {
			// Only an active spec of 2 uses the second spec's tree. Any other value falls back to
			// Char_Spec_Num.
			get { return (Char_Spec_Active == 2) ? Char_Spec2_TopTree : Char_Spec_Num; }
		}

		/// <summary>
		/// Last login by day - for guilds' activity tracking.
		/// </summary>
		public string Game_Last_Login_Day
		{
			// Formatted with the current thread culture.
			get { return this.Game_Last_Login.ToShortDateString();}
		}
		public string Game_Activity
		{
			get {
				TimeSpan timeSinceLogIn;
                // Compares whole local dates, so the time of day is ignored. A login dated in the
                // future gives a negative count and "Played Today".
                timeSinceLogIn = DateTime.Today - Game_Last_Login.Date;
                // Each upper bound is inclusive. Example: 7 days gives "Played this week" and 8
                // gives "Played in last couple weeks". The DateTime.MinValue default falls through
                // to the last branch.
                if (timeSinceLogIn.Days < 1) {
					return "Played Today";
				}
				else if (timeSinceLogIn.Days <= 7) {
					return "Played this week";
				}
				else if (timeSinceLogIn.Days <= 14) {
					return "Played in last couple weeks";
				}
				else if (timeSinceLogIn.Days <= 31) {
					return "Played this month";
				}
				else if (timeSinceLogIn.Days <= 60) {
					return "Not seen in a month";
				}
				else if (timeSinceLogIn.Days <= 90) {
					return "Not seen in a couple months";
				}
				else if (timeSinceLogIn.Days <= 180) {
					return "Not seen in a few months";
				}
				else if (timeSinceLogIn.Days <= 360) {
					return "Not in at least 6 months";
				}
				else {
					return "Inactive; Not seen in the last year!";
				}
			}
		}

		/// <summary>
		/// Main character for this one.
		/// </summary>
		public GuildEntry MainCharacter
		{
			get {
				// Any lookup failure gives an empty GuildEntry (Char_ID -1) instead of an
				// exception.
				if (Alt_to_Main_ID < 0) {
					return new GuildEntry();
				} else {
					try {
						return GuildRosterController.GetCharEntry(Alt_to_Main_ID);
					} catch {
						return new GuildEntry();
					}
				}
			}
			set {
				// IDs of 0 or below are ignored, so this setter can never clear the link.
				if (value.Char_ID > 0) {
					Alt_to_Main_ID = value.Char_ID;
				}
			}
		}
		/// <summary>
		/// List of alts which register this character as their main.
		/// </summary>
		public List<GuildEntry> AltCharacters
		{
            get
            {
                // Each read queries the controller again. PopupHtml and SigGraphic each read it
                // once.
                if (Char_ID < 0)
                {
                    return new List<GuildEntry>();
                }
                else
                {
                    try
                    {
                        return GuildRosterController.GetCharEntries_Alts(Char_ID);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
		}

// Stat accessors are optional, and may give more details or strip detail on a character.
		public List<GuildEntryStat> Stats_All
		{
			get {
				// Char_ID 0 still queries. Only negative IDs skip the query.
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharEntry(Char_ID);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
        public List<GuildEntryStat> BaseStats
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.BaseCharStats);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> Reputations
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.Reputation);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> Abilities
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.Ability);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> ArenaTeamInfo
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.ArenaTeamInfo);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> ArmorSkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.ArmorSkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> DefenseSkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.DefenseSkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> MeleeSkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.MeleeSkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> RangedSkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.RangedSkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> Resistances
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.Resistances);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> SecondarySkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.SecondarySkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}
		public List<GuildEntryStat> SpellSkills
		{
			get {
				if (Char_ID >= 0) {
					return GuildRosterController.GetCharEntryStats_ByCharAndType(
							Char_ID, WarcraftStatTypes.SpellSkill);
				} else {
					return new List<GuildEntryStat>();
				}
			}
		}

		/// <summary>
		/// Assigned guild roster.
		/// </summary>
		public GuildRoster Guild
		{
			get {
				// A failed roster lookup gives an empty GuildRoster instead of throwing.
				if (Roster_ID < 0) {
					return new GuildRoster();
				} else {
					try {
						return GuildRosterController.GetRoster(Roster_ID);
					} catch {
						return new GuildRoster();
					}
				}
			}
			set {
				// IDs of 0 or below are ignored, so an entry cannot be moved off its roster
				// through this setter.
				if (value.Roster_ID > 0) {
					Roster_ID = value.Roster_ID;
				}
			}
		}

		/// <summary>
		/// Character's rank name within the Roster's ranks.
		/// </summary>
		public string Game_Guild_RankName {
			get {
				// Every read of Guild fetches the roster again, so this can call GetRoster up to
				// three times. Only ranks 0 to 6 map to names. Other numbers give "Unknown", and
				// an unassigned roster gives "N/A".
				if (Roster_ID >= 0 && Guild.Roster_ID >= 0) {
					switch (Game_Guild_Rank) {
						case 0:
							return Guild.GuildRank0;
						case 1:
							return Guild.GuildRank1;
						case 2:
							return Guild.GuildRank2;
						case 3:
							return Guild.GuildRank3;
						case 4:
							return Guild.GuildRank4;
						case 5:
							return Guild.GuildRank5;
						case 6:
							return Guild.GuildRank6;
						default:
							return "Unknown";
					}
				} else {
					return "N/A";
				}
			}
		}

		/// <summary>
		/// Character info URL for Armory.
		/// </summary>
		public string ArmoryLink_CharInfo {
			get {
				return WGRConstants.ArmoryURL_CharInfo(Char_Region_Enum, Char_Name, Char_Server);
			}
		}
		/// <summary>
		/// Reputation info URL for Armory.
		/// </summary>
		public string ArmoryLink_RepInfo {
			get {
				return WGRConstants.ArmoryURL_RepInfo(Char_Region_Enum, Char_Name, Char_Server);
			}
		}
		/// <summary>
		/// Skills and profession info URL for Armory.
		/// </summary>
		public string ArmoryLink_SkillsInfo {
			get {
				return WGRConstants.ArmoryURL_SkillsInfo(Char_Region_Enum, Char_Name, Char_Server);
			}
		}
		/// <summary>
		/// Talents URL for Armory.
		/// </summary>
		public string ArmoryLink_Talents {
			get {
				return WGRConstants.ArmoryURL_TalentsInfo(Char_Region_Enum, Char_Name, Char_Server);
			}
		}

		/// <summary>
		/// Path of character icon for character's race, gender, and class.
		/// </summary>
		public string CharIcon {
			get {
				String outStr;

				// Always uses the US armory server, whatever Char_Region is.
				outStr = "http://" + WGRConstants.ArmoryServer(WarcraftRegions.RegionUS) + "/images/portraits/";
				// Example: level 65 uses the "wow/" folder. Levels below 60, including the -1
				// default, use "wow-default/".
				if (Char_Level >= 70) {
					outStr += "wow-70/";
				} else if (Char_Level >= 60) {
					outStr += "wow/";
				} else {
					outStr += "wow-default/";
				}

				// The name is built as gender-race-class + ".gif". Unknown gender, race or class
				// values fall back to the same piece as "male", "human" and "warrior".
				switch (Char_Gender.ToLower()) {
					case "male":
						outStr += "0-";
						break;
					case "female":
						outStr += "1-";
						break;
                    default:
                        outStr += "0-";
                        break;
				}

				switch (Char_Race.ToLower()) {
					case "human":
						outStr += "1-";
						break;
					case "bloodelf":
						outStr += "10-";
						break;
					case "draenei":
						outStr += "11-";
						break;
					case "dwarf":
						outStr += "3-";
						break;
					case "gnome":
						outStr += "7-";
						break;
					case "nightelf":
						outStr += "4-";
						break;
					case "orc":
						outStr += "2-";
						break;
					case "tauren":
						outStr += "6-";
						break;
					case "troll":
						outStr += "8-";
						break;
					case "undead":
						outStr += "5-";
						break;
                    default:
                        outStr += "1-";
                        break;
				}

				switch (Char_Class.ToLower()) {
					case "warrior":
						outStr += "1";
						break;
					case "deathknight":
						outStr += "6";
						break;
					case "druid":
						outStr += "11";
						break;
					case "hunter":
						outStr += "3";
						break;
					case "mage":
						outStr += "8";
						break;
					case "paladin":
						outStr += "2";
						break;
					case "priest":
						outStr += "5";
						break;
					case "rogue":
						outStr += "4";
						break;
					case "shaman":
						outStr += "7";
						break;
					case "warlock":
						outStr += "9";
						break;
                    default:
                        outStr += "1";
                        break;
				}

				return outStr + ".gif";
			}
		}

        /// <summary>
        /// HTML popup text
        /// </summary>
        public string PopupHtml
        {
            get
            {
                List<GuildEntry> altList;
                String outStr = "";

                // The \\' literals write a backslash before every attribute quote in the output.
                // Text values are HTML-encoded, and numbers are written as they are.
                outStr = outStr + "<span class=\\'" + WebUtility.HtmlEncode(Char_Class.ToLower()) + "Ch\\'>" + WebUtility.HtmlEncode(Char_Name) + "</span><br>";
                if ((Game_Guild_RankName.Trim() != "") && (Char_Guild.Trim() != ""))
                {
                    outStr = outStr + WebUtility.HtmlEncode(Game_Guild_RankName) + " of " + WebUtility.HtmlEncode(Char_Guild) + "<br>";
                }
                else if (Char_Guild.Trim() != "")
                {
                    outStr = outStr + "Of " + WebUtility.HtmlEncode(Char_Guild) + "<br>";
                }
                outStr = outStr + "Level " + Char_Level + " " + WebUtility.HtmlEncode(Char_Class) + "<br>";
                // Spec details appear only above level 20. Any negative tree level, or a total of
                // 0 or less, shows the unavailable note instead.
                if (Char_Level > 20)
                {
                    if ((Char_Spec1_Level + Char_Spec2_Level + Char_Spec3_Level) <= 0
                            || Char_Spec1_Level < 0 || Char_Spec2_Level < 0 || Char_Spec3_Level < 0)
                    {
                        outStr = outStr + "(Spec Info Unavailable)<br>";
                    }
                    else
                    {
                        if (Char_Spec_Num > 0)
                        {
                            // "{imgDir}" is written as literal text; nothing in this class
                            // replaces it.
                            outStr = outStr + "<img src=\\'{imgDir}/IconSmall_"
                                + WebUtility.HtmlEncode(Char_Class.ToLower()) + "-" + Char_Spec_Num + ".png\\' align=left>";
                        }
                        outStr = outStr + " (";
                        if (Char_Spec != "")
                        {
                            outStr = outStr + WebUtility.HtmlEncode(Char_Spec) + " - ";
                        }
                        outStr = outStr + Char_Spec1_Level + "/" + Char_Spec2_Level + "/" + Char_Spec3_Level + ")<br>";
                    }
                }
                // A main queries its alts from the database here. An alt shows its main's name
                // only when Alt_to_Main_ID is above 0.
                if (Primary_Char_Flag > 0)
                {
                    altList = AltCharacters;
                    if (altList.Count > 0)
                    {
                        outStr = outStr + "[" + altList.Count + " registered alts]";
                    }
                    else
                    {
                        outStr = outStr + "[Main character]";
                    }
                    outStr = outStr + "<br>";
                }
                else
                {
                    if (Alt_to_Main_ID > 0)
                    {
                        outStr = outStr + "[Alt to " + WebUtility.HtmlEncode(MainCharacter.Char_Name) + "]";
                        outStr = outStr + "<br>";
                    }
                }

                if ((Char_Prof1.Trim() != "") || (Char_Prof2.Trim() != ""))
                {
                    outStr = outStr + "<br>";
                    if (Char_Prof1.Trim() != "")
                    {
                        // The bounds are exclusive. Example: 300 gives greenname and 301 gives
                        // bluename. The same bands apply to the second profession.
                        if (Char_Prof1_Level > 350)
                        {
                            outStr = outStr + "<span class=\\'purplename\\'>";
                        }
                        else if (Char_Prof1_Level > 300)
                        {
                            outStr = outStr + "<span class=\\'bluename\\'>";
                        }
                        else if (Char_Prof1_Level > 225)
                        {
                            outStr = outStr + "<span class=\\'greenname\\'>";
                        }
                        else if (Char_Prof1_Level > 150)
                        {
                            outStr = outStr + "<span class=\\'whitename\\'>";
                        }
                        else
                        {
                            outStr = outStr + "<span class=\\'greyname\\'>";
                        }
                        outStr = outStr + Char_Prof1_Level + " " + WebUtility.HtmlEncode(Char_Prof1) + "</span><br>";
                    }
                    if (Char_Prof2.Trim() != "")
                    {
                        if (Char_Prof2_Level > 350)
                        {
                            outStr = outStr + "<span class=\\'purplename\\'>";
                        }
                        else if (Char_Prof2_Level > 300)
                        {
                            outStr = outStr + "<span class=\\'bluename\\'>";
                        }
                        else if (Char_Prof2_Level > 225)
                        {
                            outStr = outStr + "<span class=\\'greenname\\'>";
                        }
                        else if (Char_Prof2_Level > 150)
                        {
                            outStr = outStr + "<span class=\\'whitename\\'>";
                        }
                        else
                        {
                            outStr = outStr + "<span class=\\'greyname\\'>";
                        }
                        outStr = outStr + Char_Prof2_Level + " " + WebUtility.HtmlEncode(Char_Prof2) + "</span><br>";
                    }
                }

                return outStr;
            }
        }

        /// <summary>
        /// HTML popup text for wowhead tooltips.
        /// </summary>
        public string WowHeadHoverHtml
        {
            get
            {
                return "<table class='wh_outer'><tr><td width='300px'><table class='wowhead_tooltip'><tr><td class='top-left'></td><td class='top-right'></td></tr><tr><td colspan='2' class='wh_left'><div class='wh_right'>"
                    + this.PopupHtml + "</div></td></tr><tr><td class='bottom-left'></td><td class='bottom-right'></td></tr></table></td></tr></table>";
            }
        }

		/// <summary>
		/// Generates a signature image with up to 4 alts.
		/// </summary>
		public Bitmap SigGraphic
		{
			// The caller owns the returned 500x150 Bitmap and must dispose it. Graphics, fonts and
			// brushes are disposed before it is returned.
			get {
				// Build final graphic.
				Bitmap sigGraphic = new Bitmap(500, 150, PixelFormat.Format32bppRgb);
				Graphics graph = Graphics.FromImage(sigGraphic);

				// Various Colors to be used.
				Color bgColor = Color.WhiteSmoke;
				Color fgColor = Color.Blue;
				Color nameColor = Color.Gold;

				// Fonts to be used.
				Font font1 = new Font("Arial", 20, FontStyle.Bold);
				Font font2 = new Font("Arial", 14, FontStyle.Bold);
				Font font3 = new Font("Arial", 12, FontStyle.Bold);
				Font font4 = new Font("Arial", 10, FontStyle.Bold);

				// Drawings to be used.
				SolidBrush nameBrush = new SolidBrush(nameColor);
				SolidBrush bgBrush = new SolidBrush(bgColor);

				// Draw me a picture...
				graph.Clear(fgColor);
				graph.FillRectangle(bgBrush, 10, 10, 64, 64);

				graph.TextRenderingHint = TextRenderingHint.AntiAlias;
				graph.DrawString(Char_Name, font1, nameBrush, 10+64, 10);
				graph.DrawString(Game_Guild_RankName + " of <" + Char_Guild + ">", font2, nameBrush, 10+64+10+10, 10+25);
				graph.DrawString(Char_Level + " " + Char_Spec
							+ " " + Char_Class + " (" + CharInfo_SpecNumbers + ")", font3, nameBrush, 10+64+10+10, 10+45);

				// Draw some alts.
				List<GuildEntry> altList = AltCharacters;
				// At most four alts, in a 2x2 grid offset from (50, 85): columns 230 pixels apart,
				// rows 30 apart.
				for (int i = 0; i < altList.Count && i < 4; i++) {
					int x = 0;
					int y = 0;
					switch (i) {
						case 0:
							x=0;      y=0;  break;
						case 1:
							x=0;      y=30; break;
						case 2:
							x=230;    y=0;  break;
						case 3:
							x=230;    y=30; break;
					}
					graph.DrawString(altList[i].Char_Name + ": " + altList[i].Char_Level + " " + altList[i].Char_Class,
							font4, nameBrush, 50+x, 85+y);
				}

				// Finished!
				graph.Dispose(); font1.Dispose(); font2.Dispose(); font3.Dispose(); font4.Dispose();
				nameBrush.Dispose(); bgBrush.Dispose();
				return sigGraphic;
			}
		}

		#endregion Computed Parameters

		#region Instance methods

		/// <summary>
		/// Default constructor
		/// </summary>
		public GuildEntry()
		{
			// Sets defaults for an entry with no database row. Numbers use -1 for unknown, and
			// strings use "" so the ToLower and Trim calls elsewhere have text to work on.
			Char_ID = -1;
			Roster_ID = -1;
			Current_Flag = 0;

			// Character Specific Stuff
			LoadStatus_Enum = WGR_LoadStatus.Uninitialized;
			Char_Server = "";
			Char_Guild = "";
			Char_Region_Enum = WarcraftRegions.RegionUnknown;
			Char_Name = "";
			Char_Race = "";
			Char_Gender = "";
			Char_Class = "";
			Char_Level = -1;
			Game_Last_Login = DateTime.MinValue;
			Char_Spec_Num = -1;
			Char_Spec = "";
			Char_Spec1 = "";
			Char_Spec1_Level = -1;
			Char_Spec2 = "";
			Char_Spec2_Level = -1;
			Char_Spec3 = "";
			Char_Spec3_Level = -1;
			Char_Spec_Active = 1;
			Char_Spec2_PrimaryTree = "";
			Char_Spec2_TopTree = -1;
			// These fields have no public setters. Only the constructors fill them.
			_spec2Tree1Level = _spec2Tree2Level = _spec2Tree3Level = -1;
			Char_Prof1 = "";
			Char_Prof1_Level = -1;
			Char_Prof2 = "";
			Char_Prof2_Level = -1;
			Game_Guild_Rank = -1;
			Game_Guild_Notes = "";
			Game_Officer_Notes = "";

			// Used for update detection.
			Primary_Char_Flag = 0;
			Alt_to_Main_ID = -1;
            Last_Load_Date = DateTime.MinValue;
			Last_Load_ID = -1;
			Last_Update_By = -1;
			Last_Update_Date = DateTime.MinValue;
		}

        /// <summary>
        /// Constructor by character ID.
        /// </summary>
        /// <param name="charID">Character ID to create GuildEntry for.</param>
        public GuildEntry(int charID) : this()
        {
            Char_ID = charID;
        }

        /// <summary>
        /// Packet constructor from SQL DataRow
        /// </summary>
        /// <param name="rosterSrc">Single DataRow from ds.Roster returned by database.</param>
        public GuildEntry(DataRow rosterSrc)
        {
            // Base Lookup Keys
            Char_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["char_id"]);
            // Does not chain to this(): every field is read from the row, so each named column
            // must exist in the row's table.
            Roster_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["roster_id"]);

            // Character Ownership
            Char_Server = SqlDataUtils.RetrieveDbString(rosterSrc["char_server"]);
            Char_Guild = SqlDataUtils.RetrieveDbString(rosterSrc["char_guild"]);
            Char_Region = SqlDataUtils.RetrieveDbInt(rosterSrc["char_region"]);

            // Load Statistics
            LoadStatus = SqlDataUtils.RetrieveDbInt(rosterSrc["char_status"]);
            Current_Flag = SqlDataUtils.RetrieveDbInt(rosterSrc["current_flag"]);

            // Character Specific Stuff
            Char_Name = SqlDataUtils.RetrieveDbString(rosterSrc["char_name"]);
            Char_Race = SqlDataUtils.RetrieveDbString(rosterSrc["char_race"]);
            Char_Gender = SqlDataUtils.RetrieveDbString(rosterSrc["char_gender"]);
            Char_Class = SqlDataUtils.RetrieveDbString(rosterSrc["char_class"]);
            Char_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_level"]);
            Game_Last_Login = SqlDataUtils.RetrieveDbDate(rosterSrc["game_last_login"]);
            Char_Spec_Num = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec_num"]);
            Char_Spec = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec"]);
            Char_Spec1 = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec1"]);
            Char_Spec1_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec1_level"]);
            Char_Spec2 = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec2"]);
            Char_Spec2_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_level"]);
            Char_Spec3 = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec3"]);
            Char_Spec3_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec3_level"]);
            Char_Spec_Active = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec_active"]);
            Char_Spec2_PrimaryTree = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec2_primary_tree"]);
            Char_Spec2_TopTree = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_top_tree"]);
            _spec2Tree1Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_tree1_level"]);
            _spec2Tree2Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_tree2_level"]);
            _spec2Tree3Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_tree3_level"]);
            Char_Prof1 = SqlDataUtils.RetrieveDbString(rosterSrc["char_prof1"]);
            Char_Prof1_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_prof1_level"]);
            Char_Prof2 = SqlDataUtils.RetrieveDbString(rosterSrc["char_prof2"]);
            Char_Prof2_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_prof2_level"]);
            Game_Guild_Rank = SqlDataUtils.RetrieveDbInt(rosterSrc["game_guild_rank"]);
            Game_Guild_Notes = SqlDataUtils.RetrieveDbString(rosterSrc["game_guild_notes"]);
            Game_Officer_Notes = SqlDataUtils.RetrieveDbString(rosterSrc["game_officer_notes"]);

            // Character Relationships
            Primary_Char_Flag = SqlDataUtils.RetrieveDbInt(rosterSrc["primary_char"]);
            Alt_to_Main_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["alt_to_main"]);

            // Load Stats
            Last_Load_Date = SqlDataUtils.RetrieveDbDate(rosterSrc["last_load_date"]);
            Last_Load_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["last_load_id"]);
            Last_Update_Date = SqlDataUtils.RetrieveDbDate(rosterSrc["last_update_date"]);
            Last_Update_By = SqlDataUtils.RetrieveDbInt(rosterSrc["last_update_by"]);
        }

		/// <summary>
		/// Makes this entry the main for its account. The old main and its other alts are written
		/// to the database here. This entry's own change is only made in memory, and the caller
		/// must save it.
		/// </summary>
		public void MakePrimaryCharacter()
		{
			// Only an alt needs this. A main or an unlinked entry just takes the flags below.
			if (Alt_to_Main_ID > 0) {	// Only need to retire the old primary if one exists, and we're not already the primary.
				GuildEntry oldEntry = GuildRosterController.GetCharEntry(Alt_to_Main_ID);
				if (oldEntry.Char_ID > 0) {		// This record should always exist, but just in case....
					List<GuildEntry> alts = oldEntry.AltCharacters;
					foreach (GuildEntry alt in alts) {	// Clear alt list from primary associations, with exception.....
						// This entry is skipped here because its new values are set below.
						if (alt.Char_ID != this.Char_ID) {	// ...unless the alt is this character.
							alt.Primary_Char_Flag = 0;
							alt.Alt_to_Main_ID = this.Char_ID;
							GuildRosterController.UpdateCharEntry(alt);
						}
					}

					oldEntry.Primary_Char_Flag = 0;		// Clear primary stuff on old primary character.
					oldEntry.Alt_to_Main_ID = this.Char_ID;
					GuildRosterController.UpdateCharEntry(oldEntry);
				}
			}
			// Update new information on intended primary character.
			this.Primary_Char_Flag = 1;
			this.Alt_to_Main_ID = -1;
		}
		public void LinkToPrimaryCharacter(int mainCharID)
		{
            throw new Exception("Method Not Implemented - GuildEntry.LinkToPrimaryCharacter");
		}

		#endregion Instance methods

		/// <summary>
		/// Same rule as the stat lists: only a negative Char_ID skips the query.
		/// </summary>
		public List<GuildEntryStat> Reputations_ByGroup(String repGroup)
		{
			if (Char_ID >= 0) {
				return GuildRosterController.GetCharEntryStats_ByCharAndTypeAndGroup(
						Char_ID, WarcraftStatTypes.Reputation, repGroup);
			} else {
				return new List<GuildEntryStat>();
			}
		}

        /// <summary>
        /// Given a character spec level set, determine the most appropriate place to put this character.
        /// </summary>
        /// <param name="spec1">First Spec Level</param>
        /// <param name="spec2">Second Spec Level</param>
        /// <param name="spec3">Third Spec Level</param>
        public void AssignSpec(int spec1, int spec2, int spec3)
        {
            // Class names must match without spaces, e.g. "deathknight". For an unmatched class
            // the three tree names keep their current values.
            switch (Char_Class.ToLower())
            {
                case "deathknight":
                    Char_Spec1 = "Blood"; Char_Spec2 = "Frost"; Char_Spec3 = "Unholy";
                    break;
                case "druid":
                    Char_Spec1 = "Balance"; Char_Spec2 = "Feral Combat"; Char_Spec3 = "Restoration";
                    break;
                case "hunter":
                    Char_Spec1 = "Beast Mastery"; Char_Spec2 = "Marksmanship"; Char_Spec3 = "Survival";
                    break;
                case "mage":
                    Char_Spec1 = "Arcane"; Char_Spec2 = "Fire"; Char_Spec3 = "Frost";
                    break;
                case "paladin":
                    Char_Spec1 = "Holy"; Char_Spec2 = "Protection"; Char_Spec3 = "Retribution";
                    break;
                case "priest":
                    Char_Spec1 = "Discipline"; Char_Spec2 = "Holy"; Char_Spec3 = "Shadow Magic";
                    break;
                case "rogue":
                    Char_Spec1 = "Assassination"; Char_Spec2 = "Combat"; Char_Spec3 = "Subtlety";
                    break;
                case "shaman":
                    Char_Spec1 = "Elemental Combat"; Char_Spec2 = "Enhancement"; Char_Spec3 = "Restoration";
                    break;
                case "warrior":
                    Char_Spec1 = "Arms"; Char_Spec2 = "Fury"; Char_Spec3 = "Protection";
                    break;
                case "warlock":
                    Char_Spec1 = "Affliction"; Char_Spec2 = "Demonology"; Char_Spec3 = "Destruction";
                    break;
            }
            Char_Spec1_Level = spec1;
            Char_Spec2_Level = spec2;
            Char_Spec3_Level = spec3;

            // Account for unknowns
            if (spec1 <= 0 && spec2 <= 0 && spec3 <= 0)
            {
                // A set with no level above zero counts as unspecced, e.g. all three at -1.
                Char_Spec = "Unspecced";
                Char_Spec_Num = -1;
            }
            else
            // Is this a full hybrid?
            if (spec1 == spec2 && spec1 == spec3)
            {
                // Checked before dominance, so equal positive levels such as 20/20/20 give "Full
                // Hybrid" with spec number 0.
                Char_Spec = "Full Hybrid";
                Char_Spec_Num = 0;
            }
            else
            // Determine dominant talent tree.
            if (spec1 >= spec2 && spec1 >= spec3)
            {
                // Ties go to the earlier tree: 31/31/0 picks tree 1.
                Char_Spec_Num = 1;
                Char_Spec = Char_Spec1;
                // A tree counts as a hybrid when it is no more than twice another tree. Example:
                // 30/20/11 gives 30 <= 40, so "Arms Hybrid" for a warrior. 41/20/0 stays "Arms". A
                // 0 level never triggers this because the dominant level is positive.
                if (spec1 <= (spec2 * 2) || spec1 <= (spec3 * 2))
                {
                    // Hybrid - Build is split between trees.
                    Char_Spec = Char_Spec + " Hybrid";
                }
            }
            else
            if (spec2 >= spec1 && spec2 >= spec3)
            {
                Char_Spec_Num = 2;
                Char_Spec = Char_Spec2;
                if (spec2 <= (spec1 * 2) || spec2 <= (spec3 * 2))
                {
                    // Hybrid - Build is split between trees.
                    Char_Spec = Char_Spec + " Hybrid";
                }
            }
            else
            if (spec3 >= spec1 && spec3 >= spec2)
            {
                Char_Spec_Num = 3;
                Char_Spec = Char_Spec3;
                if (spec3 <= (spec1 * 2) || spec3 <= (spec2 * 2))
                {
                    // Hybrid - Build is split between trees.
                    Char_Spec = Char_Spec + " Hybrid";
                }
            }
            else
            {
                Char_Spec_Num = -1;
                Char_Spec = "Unknown";
            }
        }
    }
}
