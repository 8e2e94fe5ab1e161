/*
 * Base for loads that refresh a whole guild roster. It holds the stored GuildRoster, and RosterID,
 * GuildName, ServerName and Region read and write through it. The ID constructor fetches the
 * roster and ties the load record to it. Dispose closes the record with an end time and a final
 * status based on the error count.
 */
using System;

using MelviVan.WoWGuildRoster.Business.Exceptions;

namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// Load the members of a roster.
    /// </summary>
    public abstract class LoadRoster : LoadBase, IDisposable
    {
        //  Roster methods
        protected GuildRoster Roster { get; set; }

        public int RosterID { get { return this.Roster.Roster_ID; } set { this.Roster.Roster_ID = value; } }
        public string GuildName { get { return this.Roster.Guild_Name; } set { this.Roster.Guild_Name = value; } }
        public string ServerName { get { return this.Roster.Guild_Server; } set { this.Roster.Guild_Server = value; } }
        public WarcraftRegions Region { get { return this.Roster.Guild_Region_Enum; } set { this.Roster.Guild_Region_Enum = value; } }

        //  Constructors
        public LoadRoster()
        {
            this.Roster = new GuildRoster();
            LoadEntry.LoadType_Enum = WGR_LoadTypes.RosterLoad;
        }

        public LoadRoster(int rosterID)
        {
            // If no roster is found, the error is counted on the load record. The constructor then
            // returns with the roster ID and load type unset, and Execute stops on the null or
            // negative check.
            this.Roster = GuildRosterController.GetRoster_DB(rosterID);
            if (this.Roster == null || this.RosterID < 0)
            {
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("LoadRoster(" + rosterID.ToString() + ") - No roster was found with this ID"), -1, rosterID, this._namespace + ".LoadRoster.Execute(" + rosterID.ToString() + ")");
                we.WriteExceptionToDB();
                this.Status_Errors = this.Status_Errors + 1;
                return;
            }

            // Links the load record to the roster, so it is stored with the roster's ID on the
            // next save.
            LoadEntry.Roster_ID = this.RosterID;
            LoadEntry.LoadType_Enum = WGR_LoadTypes.RosterLoad;
        }

        //  Records the end of the load: dispose of it when it is done
        public void Dispose()
        {
            LoadEntry.LoadTime_Ended = DateTime.UtcNow;
            // Any error during the load marks it ReloadRequired. For example, one failed member
            // out of 20 still gives ReloadRequired, and only zero errors gives LoadedSuccessfully.
            LoadEntry.LoadStatus_Enum = (this.Status_Errors > 0) ? WGR_LoadStatus.ReloadRequired : WGR_LoadStatus.LoadedSuccessfully;
            UpdateLoadEntry();
        }

    }
}
