/*
 * Base for loads that refresh a single character. It holds the stored GuildEntry that CharID,
 * CharName, ServerName and Region read and write through. The constructors fetch the entry by ID
 * or by name and server through GuildRosterController and tag the load record as a character load.
 * A failed lookup is logged to the database, and the constructor returns with Entry null or with a
 * negative ID; Execute in subclasses checks for exactly that. Dispose stamps the end time and
 * saves the record.
 */
using System;
using System.Web;

using MelviVan.WoWGuildRoster.Business.Exceptions;

namespace MelviVan.WoWGuildRoster.Business
{
    public abstract class LoadCharEntry : LoadBase, IDisposable
    {
        //  Character methods
        protected GuildEntry Entry { get; set; }

        /// <summary>
        /// These pass-throughs require Entry to be set. After a failed lookup that returned null,
        /// reading them throws.
        /// </summary>
        public int CharID { get { return this.Entry.Char_ID; } set { this.Entry.Char_ID = value; } }
        /// <summary>
        /// Stored on this object and not on Entry, so it stays 0 unless a caller assigns it.
        /// </summary>
        public int RosterID { get; set; }
        public string CharName { get { return this.Entry.Char_Name; } set { this.Entry.Char_Name = value; } }
        public string ServerName { get { return this.Entry.Char_Server; } set { this.Entry.Char_Server = value; } }
        public WarcraftRegions Region { get { return this.Entry.Char_Region_Enum; } set { this.Entry.Char_Region_Enum = value; } }

        //  Constructors
        public LoadCharEntry()
        {
            this.Entry = new GuildEntry();
            LoadEntry.LoadType_Enum = WGR_LoadTypes.CharEntryLoad;
        }

        /// <summary>
        /// This overload keeps the caller's load record and does not set the load type.
        /// </summary>
        public LoadCharEntry(DataLoad existingDataLoad)
            : base(existingDataLoad)
        {
            this.Entry = new GuildEntry();
        }

        public LoadCharEntry(int charEntryID)
        {
            // On a failed lookup the load type is left unset and no error is counted.
            this.Entry = GuildRosterController.GetCharEntry_DB(charEntryID);
            if (this.Entry == null || this.CharID < 0)
            {
                // The roster ID reported here is 0, because RosterID has not been assigned yet at
                // this point.
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("LoadCharEntry(" + charEntryID.ToString() + ") - No character was found with this ID"), -1, this.RosterID, this._namespace + ".LoadCharEntry(" + this.RosterID.ToString() + ")");
                we.WriteExceptionToDB();
                return;
            }

            LoadEntry.LoadType_Enum = WGR_LoadTypes.CharEntryLoad;
        }

        public LoadCharEntry(int charEntryID, DataLoad existingDataLoad)
            : base(existingDataLoad)
        {
            // Same lookup as the ID-only overload, but the results are written to the supplied
            // load record.
            this.Entry = GuildRosterController.GetCharEntry_DB(charEntryID);
            if (this.Entry == null || this.CharID < 0)
            {
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("LoadCharEntry(" + charEntryID.ToString() + ") - No character was found with this ID"), -1, this.RosterID, this._namespace + ".LoadCharEntry(" + this.RosterID.ToString() + ")");
                we.WriteExceptionToDB();
                return;
            }

            LoadEntry.LoadType_Enum = WGR_LoadTypes.CharEntryLoad;
		}

        public LoadCharEntry(string charName, string serverName)
        {
            // Looks the character up by name and server, for callers that do not know its ID.
            this.Entry = GuildRosterController.GetCharEntry_DB(charName, serverName);
            if (this.Entry == null || this.CharID < 0)
            {
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("LoadCharEntry(" + charName + ", " + serverName + ") - No character was found with this name and server"), -1, -1, this._namespace + ".LoadCharEntry(" + charName + ", " + serverName + ")");
                we.WriteExceptionToDB();
                return;
            }

            LoadEntry.LoadType_Enum = WGR_LoadTypes.CharEntryLoad;
        }

        //  Records the end of the load: dispose of it when it is done
        public void Dispose()
        {
            // Unlike the roster load, this leaves LoadStatus as it was. It stays LoadInProgress
            // unless something else changed it.
            LoadEntry.LoadTime_Ended = DateTime.UtcNow;
            UpdateLoadEntry();
        }
    }
}
