/*
 * Pulls a guild's member list from the WoW Armory and merges it into the stored roster. The
 * constructor in LoadRoster loads the roster by ID. Execute fetches the guild, converts each
 * member with KralizekArmoryParser.ProcessArmoryCharEntry, and updates or inserts it through
 * GuildRosterController, saving the load record after each member.
 * GuildRosterController.ProtectLocalCache is raised for the loop, and a cache refresh is always
 * forced at the end. Earlier entries are handed to ProcessEntries_MarkPriorUnprocessed only if
 * some member was stored.
 */
using System;
using System.Linq;

using MelviVan.WoWGuildRoster.Business.Exceptions;
using Kralizek.WoWArmoryParser;


namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// Load a roster from the WoW Armory.
    /// </summary>
    public class LoadArmoryRoster : LoadRoster
    {
        public override int Version_Major { get { return 0; } }
        public override int Version_Minor { get { return 2; } }
        public override int Version_Build { get { return 0; } }

        /// <summary>
        /// Maps the roster's own region to the parser's region type, which both the fetch and the
        /// returned guild use.
        /// </summary>
        protected Kralizek.WoWArmoryParser.RegionEnum KralizekRegion
        {
            get { return KralizekArmoryParser.KralizekRegion(this.Region); }
        }

        public LoadArmoryRoster(int rosterID)
            : base(rosterID)
        {
        }

        public override void Execute()
        {
            // Becomes true once any member is updated or added. It gates the closing pass over
            // prior entries.
            bool hasMemberChanges = false;
            // Runs before the try, so on this early return the finally block does not run and the
            // cache flag is never touched.
            if (this.Roster == null || this.RosterID < 0)
            {
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("Execute() - No roster to execute against"), -1, -1, this._namespace + ".LoadRoster.Execute()");
                we.WriteExceptionToDB();
                return;
            }

            try
            {
                //  Load our roster from the armory
                Kralizek.WoWArmoryParser.Guild resultRoster = ArmoryParser.GetGuild(this.ServerName, this.GuildName, this.KralizekRegion);
                // The returned guild's realm, name and region are overwritten with the locally
                // stored values. The conversion and later comparisons then use the roster's own
                // spelling.
                resultRoster.Realm = this.ServerName;
                resultRoster.Name = this.GuildName;
                resultRoster.Region = this.KralizekRegion;

                LoadEntry.Load_Source = "WoW Armory";
                LoadEntry.Load_StartedBy = "Scheduler";

                // Saves the source fields set above before members are processed.
                UpdateLoadEntry();

                GuildRosterController.ProtectLocalCache = true;

                //  Cycle through the roster and consolidate the toons and the ranks
                GuildEntry localChar;
                foreach (Kralizek.WoWArmoryParser.GuildMember armoryChar in resultRoster.Members)
                {
                    localChar = new GuildEntry();
                    try
                    {
                        //  Translate the toon for our use
                        localChar = KralizekArmoryParser.ProcessArmoryCharEntry(
                            armoryChar,
                            this.ServerName,
                            this.RosterID,
                            this.LoadEntry.Load_ID
                        );

                        localChar.Char_Region_Enum = this.Region;
                        // Every member is forced onto this roster and guild name. This differs
                        // from the single-character load, which only fills a negative roster ID.
                        localChar.Roster_ID = this.RosterID;
                        localChar.Char_Guild = this.GuildName;
                        localChar.Last_Update_Date = DateTime.UtcNow;
                        localChar.Last_Load_Date = DateTime.UtcNow;
                        localChar.Last_Load_ID = this.LoadEntry.Load_ID;
                        localChar.Current_Flag = 1;

                        // Every existing member counts as an update. No change flag is read here,
                        // so this load never counts skips.
                        if (localChar.Char_ID > 0)
                        {
                            GuildRosterController.UpdateCharEntry(localChar);
                            this.Status_Updates = this.Status_Updates+1;
                            hasMemberChanges = true;
                        }
                        else
                        {
                            localChar.LoadStatus_Enum = WGR_LoadStatus.NotStarted;
                            localChar.Char_ID = GuildRosterController.AddCharEntry(localChar);
                            this.Status_Adds = this.Status_Adds + 1;
                            hasMemberChanges = true;
                        }
                        // Saving after each member keeps the stored counters current if a later
                        // member or the whole load fails.
                        UpdateLoadEntry();
                    }
                    catch (Exception charEx)
                    {
                     	// A failing member is logged and counted, and the loop continues with the
                     	// next member.
                     	WoWGuildRosterException we = new GuildCharEntryError(
                            charEx,
                            -1,
                            this.RosterID,
                            localChar.Char_ID,
                            this._namespace + ".LoadArmoryRoster.Execute() - Processing " + armoryChar.Name + "(" + this.ServerName + ")"
                        );
                        we.WriteExceptionToDB();
                        this.Status_Errors = this.Status_Errors+1;
                        UpdateLoadEntry();
                    }
                }

                //  Check for dead guild members (no diff countext, so we can forget about this processing if no changes happened)
                if (hasMemberChanges)
                {
                    // This runs with the roster ID and this load's ID. It is skipped only when the
                    // guild had no members or every member failed. For example, 30 members with 30
                    // failures means no call.
                    GuildRosterController.ProcessEntries_MarkPriorUnprocessed(
                        this.RosterID,
                        this.LoadEntry.Load_ID
                    );
                }
            }
            catch (Exception ex)
            {
                // Reached mainly when GetGuild fails. The error is logged and counted but not
                // saved here; Dispose in LoadRoster saves it later. The exception is then
                // rethrown.
                WoWGuildRosterException we = new GuildRosterError(
                    ex,
                    this.LoadEntry.Load_ID,
                    this.RosterID,
                    this._namespace + ".LoadArmoryRoster.Execute(" + this.RosterID.ToString() + ") - Exception while calling Kralizek.WoWArmoryParser.ArmoryParser.GetGuild()"
                );
                we.WriteExceptionToDB();
                this.Status_Errors = this.Status_Errors+1;
                throw;
            }
            finally
            {
                // Runs on success and on rethrow, including when GetGuild fails before the flag
                // was raised. The flag is lowered first and the refresh is forced after it.
                GuildRosterController.ProtectLocalCache = false;
                GuildRosterController.ForceLocalCacheRefresh();
            }
        }

    }
}
