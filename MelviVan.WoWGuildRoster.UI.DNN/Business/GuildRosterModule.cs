/*
 * Holds the settings that tie one module instance to a portal and a roster: the ids, a guild name,
 * a show-guild flag and the LUA-load flag, which is stored as an int and also exposed as a bool.
 * An object can be built empty with sentinel values, from explicit arguments, or from a database
 * row whose guild name column is optional.
 */
using System;
using System.Data;

using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	public class GuildRosterModule  {
		
		#region Properties

		protected int _module_id;
		protected int _portal_id;
		protected int _roster_id;
		protected int _can_load_lua;
		protected string _guild_name;
		/// <summary>
		/// No constructor sets this, so it starts false unless assigned through Show_Guild_Bool.
		/// </summary>
		protected bool _show_guild;
		public int Module_ID {
			get { return _module_id; }
			set { _module_id = value; }
		}

		public int Portal_ID {
			get { return _portal_id; }
			set { _portal_id = value; }
		}

		public int Roster_ID {
			get { return _roster_id; }
			set { _roster_id = value; }
		}

		public string Guild_Name {
			get { return _guild_name; }
			set { _guild_name = value; }
		}

		public int Can_Load_LUA {
			get { return _can_load_lua; }
			set { _can_load_lua = value; }
		}

		public bool Show_Guild_Bool {
			get { return _show_guild; }
			set { _show_guild = value; }
		}



		/// <summary>
		/// Any positive stored value reads as true. Writing true stores exactly 1 and false stores
		/// 0, so a row value of 2 reads true but becomes 1 once written back through here.
		/// </summary>
		public bool Can_Load_LUA_Bool {
			get { return Can_Load_LUA > 0; }
			set { Can_Load_LUA = value ? 1 : 0; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The ids start at -1 so that a module not loaded from storage can be told apart from a
		/// real one.
		/// </summary>
		public GuildRosterModule()
		{
			Module_ID = -1;
			Portal_ID = -1;
			Roster_ID = -1;
			Guild_Name = "";
			Can_Load_LUA = 0;
		}

		public GuildRosterModule(int moduleID, int portalID, int rosterID, string guildName, bool canLoadLua)
			: this() {

			this.Module_ID = moduleID;
			this.Portal_ID = portalID;
			this.Roster_ID = rosterID;
			this.Guild_Name = guildName;
			this.Can_Load_LUA_Bool = canLoadLua;
		}

		/// <summary>
		/// This constructor does not chain to the default one, so every field it needs is assigned
		/// here, including the guild name fallback below.
		/// </summary>
		public GuildRosterModule(DataRow rosterModSrc)
		{
            this.Module_ID = SqlDataUtils.RetrieveDbInt(rosterModSrc["module_id"]);
            this.Portal_ID = SqlDataUtils.RetrieveDbInt(rosterModSrc["portal_id"]);
            this.Roster_ID = SqlDataUtils.RetrieveDbInt(rosterModSrc["roster_id"]);
            this.Can_Load_LUA = SqlDataUtils.RetrieveDbInt(rosterModSrc["can_load_lua"]);

			// Rows from queries without a guild_name column get an empty name instead of an
			// exception from the column lookup.
			if (rosterModSrc.Table.Columns.Contains("guild_name"))
                this.Guild_Name = SqlDataUtils.RetrieveDbString(rosterModSrc["guild_name"]);
			else
				this.Guild_Name = "";
		}
        #endregion
	}
}
