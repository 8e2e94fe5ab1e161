/*
 * Holds one error record as plain properties, either filled with placeholder values or copied from
 * a DataRow whose column names match the fields. Its ID set (error, load, roster, character,
 * character stat) is the same one WoWGuildRosterException carries.
 */
using System;
using MelviVan.Common;
using System.Data;

namespace MelviVan.WoWGuildRoster.Business
{
    public class GuildError
    {
        /// <summary>
        /// In each of these ID fields, -1 means "not set", the same placeholder that
        /// WoWGuildRosterException uses.
        /// </summary>
        protected int _error_id;
        protected int _load_id;
        protected int _roster_id;
        protected int _char_id;
        protected int _charstat_id;
        protected DateTime _error_datetime;
        protected string _error_type;
        protected string _error_wgr_info;
        protected string _error_message;

        public int ErrorID
        {
            get { return _error_id; }
            set { _error_id = value; }
        }
        public int LoadID
        {
            get { return _load_id; }
            set { _load_id = value; }
        }
        public int RosterID
        {
            get { return _roster_id; }
            set { _roster_id = value; }
        }
        public int CharID
        {
            get { return _char_id; }
            set { _char_id = value; }
        }
        /// <summary>
        /// CharStat_ID and CharStatID both read and write _charstat_id, so setting either one
        /// changes the other; the constructors go through CharStatID.
        /// </summary>
        public int CharStat_ID
        {
            get { return _charstat_id; }
            set { _charstat_id = value; }
        }
        public int CharStatID
        {
            get { return _charstat_id; }
            set { _charstat_id = value; }
        }
        public DateTime Error_DateTime
        {
            get { return _error_datetime; }
            set { _error_datetime = value; }
        }
        public string Error_Type
        {
            get { return _error_type; }
            set { _error_type = value; }
        }
        /// <summary>
        /// Error_AppInfo is backed by _error_wgr_info and is filled from the error_wgr_info column.
        /// </summary>
        public string Error_AppInfo
        {
            get { return _error_wgr_info; }
            set { _error_wgr_info = value; }
        }
        public string Error_Message
        {
            get { return _error_message; }
            set { _error_message = value; }
        }

        public GuildError()
        {
            //Initialize default values
            ErrorID = -1;
            LoadID = -1;
            RosterID = -1;
            CharID = -1;
            CharStatID = -1;
            // The time defaults to DateTime.MinValue, unlike WoWGuildRosterException, whose
            // constructor stamps DateTime.UtcNow.
            Error_DateTime = DateTime.MinValue;
            Error_Type = "";
            Error_AppInfo = "";
            Error_Message = "";
        }

        /// <summary>
        /// Every named column must exist in rosterSrc's table, because DataRow's string indexer
        /// throws ArgumentException for an unknown column; converting each value, including DBNull,
        /// is left to SqlDataUtils.
        /// </summary>
        public GuildError(DataRow rosterSrc)
        {
            ErrorID = SqlDataUtils.RetrieveDbInt(rosterSrc["error_id"]);
            LoadID = SqlDataUtils.RetrieveDbInt(rosterSrc["load_id"]);
            RosterID = SqlDataUtils.RetrieveDbInt(rosterSrc["roster_id"]);
            CharID = SqlDataUtils.RetrieveDbInt(rosterSrc["char_id"]);
            CharStatID = SqlDataUtils.RetrieveDbInt(rosterSrc["charstat_id"]);
            Error_DateTime = SqlDataUtils.RetrieveDbDate(rosterSrc["error_datetime"]);
            Error_Type = SqlDataUtils.RetrieveDbString(rosterSrc["error_type"]);
            Error_AppInfo = SqlDataUtils.RetrieveDbString(rosterSrc["error_wgr_info"]);
            Error_Message = SqlDataUtils.RetrieveDbString(rosterSrc["error_message"]);
        }
    }
}
