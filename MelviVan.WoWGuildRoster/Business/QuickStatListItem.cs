/*
 * Flattens one character together with one stat entry into a single list item, filled from a
 * DataRow or from -1 and empty-string defaults. The Character, MainCharacter, AltCharacters,
 * CharStatEntry and Guild properties look their objects up through GuildRosterController on every
 * read, with no caching, and turn a negative id or any exception into an empty object, or null for
 * the alt list. Display properties build on those lookups: Stat_Value picks which stored value to
 * show, Game_Activity buckets the last login, Game_Guild_RankName maps the rank number to a rank
 * title, and PopupHtml combines these into escaped HTML text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Net;
using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	public class QuickStatListItem
	{
		public QuickStatListItem()
		{
			CharStat_ID = -1;
			Char_ID = -1;
			Roster_ID = -1;

			// Stored as the integer code through WGRConstants, the same form Stat_Type holds when
			// read from a row.
			Stat_Type_Enum = WarcraftStatTypes.Unknown;

			Char_Server = "";
			Char_Guild = "";
			Char_Name = "";
			Char_Race = "";
			Char_Gender = "";
			Char_Class = "";
			Char_Level = -1;
			Game_Last_Login = DateTime.MinValue;

			Char_Spec = "";
			// The -1 spec levels make PopupHtml report spec info as unavailable, and the -1 stat
			// values below are the sentinels Stat_Value skips.
			Char_Spec1_Level = -1;
			Char_Spec2_Level = -1;
			Char_Spec3_Level = -1;

			Char_Prof1 = "";
			Char_Prof1_Level = -1;
			Char_Prof2 = "";
			Char_Prof2_Level = -1;

			Game_Guild_Rank = -1;
			Primary_Char_Flag = 0;
			Alt_to_Main_ID = -1;

			Stat_Group = "";
			Stat_Entry = "";
			Stat_Value_int = -1;
			Stat_Value_dec = -1.0;
			Stat_Value_str = "";
		}

		/// <summary>
		/// Does not chain to the parameterless constructor and reads no server column, so
		/// Char_Server stays null when built from a row; every other column listed must exist in
		/// the row.
		/// </summary>
		public QuickStatListItem(DataRow rosterSrc)
		{
			this.CharStat_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["charstat_id"]);
			this.Char_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["char_id"]);
			this.Roster_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["roster_id"]);

			this.Char_Name = SqlDataUtils.RetrieveDbString(rosterSrc["char_name"]);
			this.Char_Race = SqlDataUtils.RetrieveDbString(rosterSrc["char_race"]);
			this.Char_Gender = SqlDataUtils.RetrieveDbString(rosterSrc["char_gender"]);
			this.Char_Guild = SqlDataUtils.RetrieveDbString(rosterSrc["char_guild"]);
			this.Char_Class = SqlDataUtils.RetrieveDbString(rosterSrc["char_class"]);

			this.Char_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_level"]);
			this.Game_Last_Login = SqlDataUtils.RetrieveDbDate(rosterSrc["game_last_login"]);

			this.Char_Spec = SqlDataUtils.RetrieveDbString(rosterSrc["char_spec"]);
			this.Char_Spec1_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec1_level"]);
			this.Char_Spec2_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec2_level"]);
			this.Char_Spec3_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_spec3_level"]);

			this.Char_Prof1 = SqlDataUtils.RetrieveDbString(rosterSrc["char_prof1"]);
			this.Char_Prof1_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_prof1_level"]);
			this.Char_Prof2 = SqlDataUtils.RetrieveDbString(rosterSrc["char_prof2"]);
			this.Char_Prof2_Level = SqlDataUtils.RetrieveDbInt(rosterSrc["char_prof2_level"]);

			this.Game_Guild_Rank = SqlDataUtils.RetrieveDbInt(rosterSrc["game_guild_rank"]);
			this.Primary_Char_Flag = SqlDataUtils.RetrieveDbInt(rosterSrc["primary_char"]);
			this.Alt_to_Main_ID = SqlDataUtils.RetrieveDbInt(rosterSrc["alt_to_main"]);

			this.Stat_Type = SqlDataUtils.RetrieveDbInt(rosterSrc["stat_type"]);
			this.Stat_Group = SqlDataUtils.RetrieveDbString(rosterSrc["stat_group"]);
			this.Stat_Entry = SqlDataUtils.RetrieveDbString(rosterSrc["stat_entry"]);

			this.Stat_Value_int = SqlDataUtils.RetrieveDbInt(rosterSrc["stat_value_int"]);
			// The decimal column goes through ToString before conversion, unlike the other numeric
			// columns.
			this.Stat_Value_dec = SqlDataUtils.RetrieveDbDec(rosterSrc["stat_value_dec"].ToString());
			this.Stat_Value_str = SqlDataUtils.RetrieveDbString(rosterSrc["stat_value_str"]);
		}

		protected int _char_id;
		protected int _charstat_id;
		protected string _char_name;
		protected string _char_race;
		protected string _char_gender;
		protected string _char_class;
		protected int _char_level;
		protected DateTime _game_last_login;
		protected int _primary_char_flag;
		protected int _alt_to_main_id;
		protected int _stat_type;
		protected string _stat_group;
		protected string _stat_entry;
		protected int _stat_value_int;
		protected double _stat_value_dec;
		protected string _stat_value_str;

		public int CharStat_ID
		{
			get { return _charstat_id; }
			set { _charstat_id = value; }
		}

		public int Char_ID
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		public int Roster_ID { get; set; }

		public string Char_Name
		{
			get { return _char_name; }
			set { _char_name = value; }
		}

		public string Char_Race
		{
			get { return _char_race; }
			set { _char_race = value; }
		}

		public string Char_Gender
		{
			get { return _char_gender; }
			set { _char_gender = value; }
		}

		public string Char_Class
		{
			get { return _char_class; }
			set { _char_class = value; }
		}

		public int Char_Level
		{
			get { return _char_level; }
			set { _char_level = value; }
		}

		public string Char_Server { get; set; }
		public string Char_Guild { get; set; }
		public int Game_Guild_Rank { get; set; }

		public string Char_Spec { get; set; }
		public int Char_Spec1_Level { get; set; }
		public int Char_Spec2_Level { get; set; }
		public int Char_Spec3_Level { get; set; }

		public string Char_Prof1 { get; set; }
		public int Char_Prof1_Level { get; set; }
		public string Char_Prof2 { get; set; }
		public int Char_Prof2_Level { get; set; }

		public DateTime Game_Last_Login
		{
			get { return _game_last_login; }
			set { _game_last_login = value; }
		}

		public int Primary_Char_Flag
		{
			get { return _primary_char_flag; }
			set { _primary_char_flag = value; }
		}

		public int Alt_to_Main_ID
		{
			get { return _alt_to_main_id; }
			set { _alt_to_main_id = value; }
		}

		public int Stat_Type
		{
			get { return _stat_type; }
			set { _stat_type = value; }
		}
		public WarcraftStatTypes Stat_Type_Enum
		{
			get
			{
				return WGRConstants.WowStatType_Enum(Stat_Type);
			}
			set
			{
				Stat_Type = WGRConstants.WowStatType_Int(value);
			}
		}

		public string Stat_Group
		{
			get { return _stat_group; }
			set { _stat_group = value; }
		}

		public string Stat_Entry
		{
			get { return _stat_entry; }
			set { _stat_entry = value; }
		}

		public int Stat_Value_int
		{
			get { return _stat_value_int; }
			set { _stat_value_int = value; }
		}

		public double Stat_Value_dec
		{
			get { return _stat_value_dec; }
			set { _stat_value_dec = value; }
		}

		public string Stat_Value_str
		{
			get { return _stat_value_str; }
			set { _stat_value_str = value; }
		}

		/// <summary>
		/// Each read issues a new lookup; a negative id skips the call and a failure is swallowed,
		/// both giving an empty GuildEntry.
		/// </summary>
		public GuildEntry Character
		{
			get
			{
				if (Char_ID < 0)
				{
					return new GuildEntry();
				}

				try
				{
					return GuildRosterController.GetCharEntry(Char_ID);
				}
				catch
				{
					return new GuildEntry();
				}
			}
		}

		/// <summary>
		/// Keyed by Alt_to_Main_ID rather than Char_ID, with the same empty-entry fallback as
		/// Character.
		/// </summary>
		public GuildEntry MainCharacter
		{
			get
			{
				if (Alt_to_Main_ID < 0)
				{
					return new GuildEntry();
				}

				try
				{
					return GuildRosterController.GetCharEntry(this.Alt_to_Main_ID);
				}
				catch
				{
					return new GuildEntry();
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list for a negative id or a failed lookup, so callers
		/// must check for null as PopupHtml does.
		/// </summary>
		public List<GuildEntry> AltCharacters
		{
			get
			{
				if (Char_ID < 0)
				{
					return null;
				}

				try
				{
					return GuildRosterController.GetCharEntries_Alts(Char_ID);
				}
				catch
				{
					return null;
				}
			}
		}

		public GuildEntryStat CharStatEntry
		{
			get
			{
				if (CharStat_ID < 0)
				{
					return new GuildEntryStat();
				}

				try
				{
					return GuildRosterController.GetCharEntryStat(CharStat_ID);
				}
				catch
				{
					return new GuildEntryStat();
				}
			}
		}

		/// <summary>
		/// Picks the first usable value: the trimmed string when non-blank and not equal to
		/// Stat_Entry ignoring case and outer spaces, then the int unless -1, then the decimal
		/// unless -1.0, else empty. Example: string ' abc ' with entry 'ABC' is skipped, and int 5
		/// then gives '5'; a stored value of exactly -1 is treated as not set.
		/// </summary>
		public string Stat_Value
		{
			get
			{
				if (Stat_Value_str.Trim() != "" && Stat_Value_str.ToLower().Trim() != Stat_Entry.ToLower().Trim())
				{
					return Stat_Value_str.Trim();
				}

				if (Stat_Value_int != -1)
				{
					return Stat_Value_int.ToString();
				}

				if (Stat_Value_dec != -1.0)
				{
					return Stat_Value_dec.ToString();
				}

				return "";
			}
		}

		public string Game_Last_Login_Day
		{
			get
			{
				return (Game_Last_Login.ToShortDateString());
			}
		}

		public string Game_Activity
		{
			get
			{
				// Only whole days count, as Days truncates: a login at 18:00 yesterday is 6 hours
				// before today's midnight, so Days is 0 and the result is Played Today. A future
				// login also gives Days below 1, and the MinValue default lands in the final
				// inactive case.
				TimeSpan daysSince = DateTime.Today - Game_Last_Login;

				if (daysSince.Days < 1) return "Played Today";
				if (daysSince.Days <= 7) return "Played this week";
				if (daysSince.Days <= 14) return "Played in last couple weeks";
				if (daysSince.Days <= 31) return "Played this month";
				if (daysSince.Days <= 60) return "Not seen in a month";
				if (daysSince.Days <= 90) return "Not seen in a couple months";
				if (daysSince.Days <= 180) return "Not seen in a few months";
				if (daysSince.Days <= 360) return "Not in at least 6 months";

				return "Inactive; Not seen in the last year!";
			}
		}

		public GuildRoster Guild
		{
			get
			{
				// Each read fetches the roster again; a negative id or failed lookup gives an
				// empty GuildRoster.
				if (Roster_ID < 0)
				{
					return new GuildRoster();
				}

				try
				{
					return GuildRosterController.GetRoster(Roster_ID);
				}
				catch
				{
					return new GuildRoster();
				}
			}
			set
			{
				// Only ids above zero are copied, so assigning a roster with id 0 or below leaves
				// Roster_ID unchanged even though the getter accepts 0.
				if (value.Roster_ID > 0)
				{
					Roster_ID = value.Roster_ID;
				}
			}
		}

		public string Game_Guild_RankName
		{
			get
			{
				// Guild is read up to twice here, once for the id check and once for the rank
				// title, each a separate lookup; a negative id on either this item or the fetched
				// roster gives N/A.
				if (Roster_ID >= 0)
				{
					if (Guild.Roster_ID >= 0)
					{
						// Ranks 0 to 6 map to the matching GuildRank property; any other number
						// gives Unknown.
						switch (Game_Guild_Rank)
						{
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
					}
				}
				return "N/A";
			}
		}

		/// <summary>
		/// Returns a string containing the "popup" version of this character and its stats
		/// </summary>
		public string PopupHtml
		{
			get
			{
				string result = "";

				// The class name is lowercased and suffixed with Ch to form the CSS class; the
				// backslash-quote sequences keep the markup valid inside a single-quoted string.
				result += "<span class=\\'" + EncodePopupText(Char_Class.ToLower()) + "Ch\\'>" + EncodePopupText(Char_Name) + "</span><br>";
				
				// Game_Guild_RankName is evaluated up to three times here, each fetching the
				// roster again. When Roster_ID is negative it returns N/A, which is non-blank, so
				// guild Foo gives N/A of Foo.
				if (Char_Guild != null && Char_Guild.Trim() != "" && Game_Guild_RankName != null && Game_Guild_RankName.Trim() != "")
				{
					result += EncodePopupText(Game_Guild_RankName) + " of " + EncodePopupText(Char_Guild) + "<br>";
				}
				else if (Char_Guild.Trim() != "")
				{
					result += "Of " + EncodePopupText(Char_Guild) + "<br>";
				}
				// Level and spec numbers are integers and go in without encoding.
				result += "Level " + Char_Level + " " + EncodePopupText(Char_Class) + "<br>";

				if (Char_Level > 20)
				{
					// Spec is shown only when all three levels are non-negative and at least one
					// is positive: 0/31/20 with spec Foo gives ' (Foo - 0/31/20)<br>', while the
					// -1 defaults give the unavailable text.
					if (Char_Spec1_Level + Char_Spec2_Level + Char_Spec3_Level > 0
						&& Char_Spec1_Level >= 0 && Char_Spec2_Level >= 0 && Char_Spec3_Level >= 0)
					{
						result += " (";
						if (Char_Spec != "")
						{
							result += EncodePopupText(Char_Spec) + " - ";
						}
						result += Char_Spec1_Level + "/" + Char_Spec2_Level + "/" + Char_Spec3_Level + ")<br>";
					}
					else
					{
						result += "(Spec Info Unavailable)<br>";
					}
				}

				// A positive flag is shown as a main character with its alt count (three alts give
				// [3 registered alts]); otherwise a positive Alt_to_Main_ID names the main, which
				// costs one more lookup.
				if (Primary_Char_Flag > 0)
				{
					List<GuildEntry> alts = this.AltCharacters;

					if (alts != null && alts.Count > 0)
					{
						result += "[" + alts.Count + " registered alts]<br>";
					}
					else
					{
						result += "[Main character]";
					}

					result += "<br>";
				}
				else if (this.Alt_to_Main_ID > 0)
				{
					result += "[Alt to " + EncodePopupText(this.MainCharacter.Char_Name) + "]";
					result += "<br>";
				}

				// Profession levels pick a colour class by strict thresholds: above 350 purple,
				// above 300 blue, above 225 green, above 150 white, else grey, so exactly 300 is
				// green.
				if (Char_Prof1.Trim() != "" || Char_Prof2.Trim() != "")
				{
					result += "<br>";

					if (Char_Prof1.Trim() != "")
					{
						if (Char_Prof1_Level > 350)
						{
							result += "<span class=\\'purplename\\'>";
						}
						else if (Char_Prof1_Level > 300)
						{
							result += "<span class=\\'bluename\\'>";
						}
						else if (Char_Prof1_Level > 225)
						{
							result += "<span class=\\'greenname\\'>";
						}
						else if (Char_Prof1_Level > 150)
						{
							result += "<span class=\\'whitename\\'>";
						}
						else
						{
							result += "<span class=\\'greyname\\'>";
						}
						result += Char_Prof1_Level +  " " + EncodePopupText(Char_Prof1) + "</span><br>";
					}

					if (Char_Prof2.Trim() != "")
					{
						if (Char_Prof2_Level > 350)
						{
							result += "<span class=\\'purplename\\'>";
						}
						else if (Char_Prof2_Level > 300)
						{
							result += "<span class=\\'bluename\\'>";
						}
						else if (Char_Prof2_Level > 225)
						{
							result += "<span class=\\'greenname\\'>";
						}
						else if (Char_Prof2_Level > 150)
						{
							result += "<span class=\\'whitename\\'>";
						}
						else
						{
							result += "<span class=\\'greyname\\'>";
						}
						result += Char_Prof2_Level + " " + EncodePopupText(Char_Prof2) + "</span><br>";
					}
				}

				return result;
			}
		}

		/// <summary>
		/// HTML-encodes the text, treating null as empty, then doubles backslashes before escaping
		/// single quotes, so the backslashes added for quotes are not doubled again; a\b becomes
		/// a\\b.
		/// </summary>
		private static string EncodePopupText(string value)
		{
			return WebUtility.HtmlEncode(value ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
		}
	}
}
