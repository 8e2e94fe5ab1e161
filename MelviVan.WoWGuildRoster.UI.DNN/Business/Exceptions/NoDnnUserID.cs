/*
 * Exception raised when an action needs a logged-in DNN user; its message is always a fixed
 * security notice.
 */
using System;

namespace MelviVan.WoWGuildRoster.Business.Exceptions
{
    public class NoDnnUserID : WoWGuildRosterException
    {
        /// <summary>
        /// Overridden so every instance reports the same text.
        /// </summary>
        public override string Message
        {
            get
            {
                return "Security Exception: You must be logged into DNN in order to perform this action.";
            }
        }
    }
}
