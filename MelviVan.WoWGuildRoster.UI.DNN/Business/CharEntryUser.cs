using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;

using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	/// <summary>
	/// This model is to simplify the process of associating CHAR entries to DNN
    /// User Accounts. A CharEntry can reference an associated user account via
    /// user ID and portal ID - this class packages those two pieces of information together
    /// for simplified transfer.
    /// </summary>
	public class CharEntryUser
	{
        #region "Attributes"
        protected int _char_id;
        protected int _portal_id;
        protected int _user_id;
        #endregion
        #region  "Properties"
        /// <summary>
        /// userID that the char entry is associated to.
        /// </summary>
        /// <remarks></remarks>
        public int UserID { get { return _user_id; } set { _user_id = value; } }
        /// <summary>
        /// PortalID to which the UserID and CharID are associated with.
        /// </summary>
        /// <remarks></remarks>
        public int PortalID { get { return _portal_id; } set { _portal_id = value; } }
        /// <summary>
        /// CharID that the char entry is associated to.
        /// </summary>
        /// <remarks></remarks>
        public int CharID { get { return _char_id; } set { _char_id = value; } }
        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <remarks></remarks>
        public CharEntryUser()
        {
            // -1 marks an unset ID; the CharEntry and DnnUser getters treat it as absent.
            this.CharID = -1;
            this.PortalID = -1;
            this.UserID = -1;
        }

        /// <summary>
        /// All three IDs are overwritten, so the chained defaults never survive.
        /// </summary>
        public CharEntryUser(int charID, int portalID, int userID) : this()
        {
            this.CharID = charID;
            this.PortalID = portalID;
            this.UserID = userID;
        }

        /// <summary>
        /// The row must contain char_id, portal_id and user_id columns, or the indexer throws.
        /// </summary>
        public CharEntryUser(System.Data.DataRow rosterModSrc) : this()
        {
            this.CharID = SqlDataUtils.RetrieveDbInt(rosterModSrc["char_id"]);
            this.PortalID = SqlDataUtils.RetrieveDbInt(rosterModSrc["portal_id"]);
            this.UserID = SqlDataUtils.RetrieveDbInt(rosterModSrc["user_id"]);
        }


        public GuildEntry CharEntry
        {
            get
            {
                // Only positive IDs are looked up; zero or the -1 default yields an empty
                // GuildEntry. Each read queries again, since nothing is cached.
                if(this.CharID >0)
                {
                    return GuildRosterController.GetCharEntry(this.CharID);
                } 
                else
                {
                    return new GuildEntry();
                }
            }
        }

        public UserInfo DnnUser
        {
            get
            {
                // Zero is accepted for both IDs here, unlike CharID; either being negative yields
                // an empty UserInfo instead of a lookup.
                if(this.UserID >=0 && this.PortalID >=0)
                {
                    return DotNetNuke.Entities.Users.UserController.GetUser(this.PortalID,this.UserID,true);
                } 
                else
                {
                    return new UserInfo();
                }
            }
        }
	}
}
