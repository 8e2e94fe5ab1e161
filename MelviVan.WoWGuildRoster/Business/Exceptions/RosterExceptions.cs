using System;

namespace MelviVan.WoWGuildRoster.Business.Exceptions
{
    #region Base Exception

    public partial class RosterExceptions : WoWGuildRosterException
    {
        /// <summary>
        /// The other half of this partial class is abstract, so the combined class is abstract and
        /// only subclasses are created.
        /// </summary>
        public RosterExceptions(Exception e, string additionalInfo) : base(e, additionalInfo) { }
    }

    #endregion Base Exception

    #region Roster Data Exceptions

    /// <summary>
    /// This exception indicates the row in the manager is invalid (should always exist) but it is not on the database
    /// </summary>
    public class RosterRowInvalid : RosterExceptions
    {
        public RosterRowInvalid(Exception e, int rosterID, string additionalInfo) : base (e, additionalInfo)
        {
            RosterID = rosterID;
        }
        /// <summary>
        /// Chains to the protected parameterless constructor, so every other ID stays -1 and
        /// ErrorTime is set.
        /// </summary>
        public RosterRowInvalid(int rosterID) 
        { 
            RosterID = rosterID; 
        }
        /// <summary>
        /// AdditionalInfo is assigned after the chained constructor has reset it to "".
        /// </summary>
        public RosterRowInvalid(int rosterID, string additionalInfo): this(rosterID){ AdditionalInfo = additionalInfo; }

        public override string Message 
        {
            get
            {
                // Ignores AdditionalInfo and the wrapped exception. Example: roster 42 gives
                // "Roster Error: Row passed to Runtime was not found in database (42)".
                return MessagePrefix + "Row passed to Runtime was not found in database (" + RosterID + ")"; 
            }
        }
    }

    #endregion Roster Data Exceptions

}
