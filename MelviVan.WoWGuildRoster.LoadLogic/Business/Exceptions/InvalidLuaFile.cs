/*
 * Defines the exceptions raised when an uploaded LUA file lacks data the roster load needs: a
 * missing server, guild or server/guild pair, or a missing CAPTURE or GB_DATA block. Each concrete
 * class overrides Message and builds the text each time it is read, from the shared prefix plus
 * any names stored by its constructor.
 */
namespace MelviVan.WoWGuildRoster.Business.Exceptions
{
    /// <summary>
    /// Abstract with a protected constructor, so only the specific cases below can be created, and
    /// callers can catch all of them through this type.
    /// </summary>
    public abstract class InvalidLuaFile : WoWGuildRosterException
    {
        protected const string MessagePrefix = "Invalid LUA File Uploaded: ";

        protected InvalidLuaFile()
        {
        }
    }

    public class InvalidLuaFile_NoServerData: InvalidLuaFile
    {
        /// <summary>
        /// Empty by default; a null ServerName is stored as is and prints as nothing, because
        /// string concatenation treats null as empty.
        /// </summary>
        private string _server = "";

        public InvalidLuaFile_NoServerData(string ServerName)
        {
            _server = ServerName;
        }

        public override string Message
        {
            get
            {
                return MessagePrefix + "The uploaded LUA file did not contain the requested server (" + _server + ").";
            }
        }
    }

    public class InvalidLuaFile_NoGuildData : InvalidLuaFile
    {
        private string _guild = "";

        public InvalidLuaFile_NoGuildData(string GuildName)
        {
            _guild = GuildName;
        }

        public override string Message
        {
            get
            {
                return MessagePrefix + "The uploaded LUA file did not contain the requested guild (" + _guild + ").";
            }
        }
    }

    public class InvalidLuaFile_NoServerGuildData : InvalidLuaFile
    {
        private string _server = "";
        private string _guild = "";

        public InvalidLuaFile_NoServerGuildData(string ServerName, string GuildName)
        {
            _server = ServerName;
            _guild  = GuildName;
        }

        public override string Message
        {
            get
            {
                // For example, server A and guild B give "(A/ B).", with a space after the slash.
                return MessagePrefix + "The uploaded LUA file did not contain the requested server/guild combination (" + _server + "/ " + _guild +  ").";
            }
        }
    }

    public class InvalidLuaFile_Malformed_NoCaptureBlock: InvalidLuaFile
    {
        public override string Message
        {
            get
            {
                return MessagePrefix + "The uploaded LUA file did not contain a CAPTURE block.";
            }
        }
    }

    public class InvalidLuaFile_Malformed_NoGbDataBlock : InvalidLuaFile
    {
        public override string Message
        {
            get
            {
                return MessagePrefix + "The uploaded LUA file did not contain a GB_DATA block.";
            }
        }
    }
}
