/*
 * Refreshes one stored character from the WoW Armory and records the outcome on the load record
 * that LoadBase keeps. The base constructor loads the character by ID. Execute then fetches it
 * through ArmoryParser and converts it with KralizekArmoryParser.ProcessArmoryCharEntry. It then
 * updates or inserts the record through GuildRosterController and bumps the add, update, skip or
 * error counters. Errors during conversion or saving are logged to the database and absorbed.
 * Errors from the fetch itself are logged, counted, saved and rethrown.
 */
using System;
using System.Linq;

using MelviVan.WoWGuildRoster.Business.Exceptions;
using Kralizek.WoWArmoryParser;

namespace MelviVan.WoWGuildRoster.Business
{
    public class LoadArmoryCharEntry : LoadCharEntry
    {
        public override int Version_Major { get { return 0; } }
        public override int Version_Minor { get { return 2; } }
        public override int Version_Build { get { return 0; } }

        /// <summary>
        /// Converts this character's own region into the parser's region type, so it can be passed
        /// to ArmoryParser.GetCharacter.
        /// </summary>
        protected Kralizek.WoWArmoryParser.RegionEnum KralizekRegion
        {
            get { return KralizekArmoryParser.KralizekRegion(this.Region); }
        }

        public LoadArmoryCharEntry(int CharID)
            : base(CharID)
        {
        }

        /// <summary>
        /// Lets a character refresh report into a DataLoad the caller already owns, instead of
        /// creating a new one.
        /// </summary>
        public LoadArmoryCharEntry(int CharID, DataLoad existingDataLoad)
            : base(CharID, existingDataLoad)
        {
        }

        public override void Execute()
        {
            LoadEntry.Load_Source = "WoW Armory";
            LoadEntry.Load_StartedBy = "Scheduler";

            // Catches a failed lookup in the base constructor. Because of short-circuit
            // evaluation, CharID, which reads through Entry, is only evaluated when Entry is not
            // null.
            if (Entry == null || CharID < 0)
            {
                WoWGuildRosterException we = new GuildRosterError(new ApplicationException("Execute() - No chat entry to execute against"), -1, -1, this._namespace + ".LoadCharEntry.Execute()");
                we.WriteExceptionToDB();
                return;
            }

            try
            {
                //  Load our character from the armory
                Kralizek.WoWArmoryParser.Character armoryChar = ArmoryParser.GetCharacter(Entry.Char_Server, Entry.Char_Name, this.KralizekRegion);

                //  If character fetch unsuccessfull from Armory, mark the toon as checked
                if (armoryChar.Name == null || armoryChar.Name == "")
                {
                    // An empty name from the Armory counts as a failed fetch. The character's ID
                    // is still recorded as last loaded, so progress advances past it, and the
                    // error count is saved.
                    this.LoadEntry.LastCharIdLoaded = Entry.Char_ID;
                    this.Status_Errors = this.Status_Errors+1;
                    UpdateLoadEntry();
                }
                else
                {
                    //  Otherwise, let's translate and update the local toon record
                    GuildEntry localChar = new GuildEntry();
                    try
                    {
                        // Set by ProcessArmoryCharEntry through ref. It only decides whether an
                        // existing record is counted as an update or a skip.
                        bool changedChar = false;
                        //  Translate our character for cache
                        localChar = KralizekArmoryParser.ProcessArmoryCharEntry(
                            armoryChar, 
                            this.ServerName, 
                            this.RosterID, 
                            this.LoadEntry.Load_ID,
                            ref changedChar
                        );
                        localChar.Char_Region_Enum = this.Region;
                        // The converted entry may carry a negative roster ID. In that case it
                        // falls back to this load's RosterID, which is an auto property in
                        // LoadCharEntry and is 0 unless a caller sets it.
                        if (localChar.Roster_ID < 0)
                        {
                            localChar.Roster_ID = this.RosterID;
                        }
                        localChar.Last_Update_Date = DateTime.UtcNow;
                        localChar.Last_Load_Date = DateTime.UtcNow;
                        localChar.Last_Load_ID = this.LoadEntry.Load_ID;
                        localChar.Current_Flag = 1;

                        // This is set before any insert below. For a new character it therefore
                        // holds the ID from before AddCharEntry assigns one.
                        LoadEntry.LastCharIdLoaded = localChar.Char_ID;

                        //  Update our toon
                        if (localChar.Char_ID > 0)
                        {
                            // A positive ID means the record exists. It is written back even when
                            // changedChar is false; the flag only picks which counter grows.
                            GuildRosterController.UpdateCharEntry(localChar);
                            if (changedChar)
                            {
                                this.Status_Updates = this.Status_Updates+1;
                            }
                            else
                            {
                                this.Status_Skips = this.Status_Skips+1;
                            }
                        }
                        else if (localChar.Char_Name != null && localChar.Char_Name != "")
                        {
                            // Only named characters without a positive ID are inserted. They start
                            // as NotStarted, and their ID is replaced by the one AddCharEntry
                            // returns. A nameless one is neither stored nor counted, but the load
                            // entry is still saved.
                            localChar.LoadStatus_Enum = WGR_LoadStatus.NotStarted;
                            localChar.Char_ID = GuildRosterController.AddCharEntry(localChar);
                            this.Status_Adds = this.Status_Adds+1;
                        }
                        UpdateLoadEntry();
                    }
                    catch (Exception charEx)
                    {
                        // A failure while converting or saving is logged and counted, and is not
                        // rethrown. The caller sees Execute finish normally.
                        WoWGuildRosterException we = new GuildCharEntryError(
                            charEx,
                            -1,
                            this.RosterID,
                            localChar.Char_ID,
                            this._namespace + ".LoadArmoryCharEntry.Execute(" + this.CharID.ToString() + ") - Processing " + armoryChar.Name + "(" + this.ServerName + ")"
                        );
                        we.WriteExceptionToDB();
                            LoadEntry.LastCharIdLoaded = localChar.Char_ID;
                        this.Status_Errors = this.Status_Errors+1;
                        UpdateLoadEntry();
                    }
                }
            }
            catch (Exception ex)
            {
                // This also receives exceptions from GetCharacter, and from saving in the inner
                // catch. The error is logged with the load and roster IDs, counted and saved, then
                // rethrown to the caller.
                WoWGuildRosterException we = new GuildRosterError(
                    ex,
                    this.LoadEntry.Load_ID,
                    this.RosterID,
                    this._namespace + ".LoadArmoryCharEntry.Execute(" + this.CharID.ToString() + ") - Exception while calling Kralizek.WoWArmoryParser.ArmoryParser.GetCharacter()"
                );
                we.WriteExceptionToDB();
                this.Status_Errors = this.Status_Errors + 1;
                UpdateLoadEntry();
                throw;
            }
        }
    }
}
