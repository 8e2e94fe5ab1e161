using System;
using MelviVan.WoWGuildRoster.Data;
using System.Security.Permissions;

namespace MelviVan.WoWGuildRoster.Business.Exceptions {
	/// <summary>
	/// Custom Base Exception for all Exceptions thrown by the WoW Guild Roster Tool
	/// </summary>
	public abstract class WoWGuildRosterException : ApplicationException {
		/// <summary>
		/// An ID of -1 means it was never set. Subclass constructors fill only the IDs they take.
		/// </summary>
		protected int _errorID;
		protected int _loadID;
		protected int _rosterID;
		protected int _charID;
		protected int _charStatID;
		protected DateTime _errorTime;
		protected Exception _exc;
		protected string _addtInfo;

		#region Property Accessors
		public int ErrorID {
			get { return _errorID; }
			set { _errorID = value; }
		}

		public int LoadID {
			get { return _loadID; }
			set { _loadID = value; }
		}

		public int RosterID {
			get { return _rosterID; }
			set { _rosterID = value; }
		}

		public int CharID {
			get { return _charID; }
			set { _charID = value; }
		}

		public int CharStatID {
			get { return _charStatID; }
			set { _charStatID = value; }
		}

		public string AdditionalInfo {
			get { return _addtInfo; }
			set { _addtInfo = value; }
		}

		public DateTime ErrorTime {
			get { return _errorTime; }
			set { _errorTime = value; }
		}

		public Exception Exception {
			get { return _exc; }
			set { _exc = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// base() gets no message or inner exception. A wrapped exception lives only in the
		/// Exception property, so InnerException stays null.
		/// </summary>
		public WoWGuildRosterException()
			: base() {
				//Initialize default values
				ErrorID = -1;
				LoadID = -1;
				RosterID = -1;
				CharID = -1;
				CharStatID = -1;
				AdditionalInfo = "";
				// Taken in UTC when the object is built, which may not be when it is thrown.
				ErrorTime = DateTime.UtcNow;

				Exception = null;
		}

		public WoWGuildRosterException(Exception e)
			: this() {
				Exception = e;
		}
		
		public WoWGuildRosterException(Exception e, string additionalInfo)
			: this() {
				AdditionalInfo = additionalInfo;
				Exception = e;
		}
		#endregion

		/// <summary>
		/// Every failure to store the error is swallowed, so calling this inside a catch block
		/// never raises a second exception.
		/// </summary>
		public void WriteExceptionToDB() {
			try {
				DataProvider.Instance().AddError(this);
			} catch (System.Data.SqlClient.SqlException sqlEx) {
				string s = sqlEx.GetType().ToString();
			} catch (Exception ex) {
				string s = ex.GetType().ToString();
			}
		}
	}

	/// <summary>
	/// General Exception for failures in the WoW Guild Roster Tool
	/// </summary>
	public class WGRGeneralError : WoWGuildRosterException {
		public WGRGeneralError() : base() { }
		public WGRGeneralError(Exception e) : base(e) { }
		public WGRGeneralError(Exception e, string additionalInfo) : base(e, additionalInfo) { }
	}

	/// <summary>
	/// Exception to show that no connection string is set
	/// </summary>
	public class NoConnectStringValueSpecified : WoWGuildRosterException {
		public NoConnectStringValueSpecified() : base() { }
		public NoConnectStringValueSpecified(Exception e) : base(e) { }
		public NoConnectStringValueSpecified(Exception e, string additionalInfo) : base(e, additionalInfo) { }

		#region Properties
		/// <summary>
		/// Gets the exception message.
		///</summary>
		///<returns>
		/// The error message that explains the reason for the exception, or an empty string("").
		///</returns>
		///<filterpriority>1</filterpriority>
		public override string Message {
			get {
				// A fixed text: any AdditionalInfo or wrapped exception is left out of Message.
				return "The ConnectionString is not set.";
			}
		}
		#endregion
	}

	/// <summary>
	/// Exception to show an error load a guild
	/// </summary>
	public class GuildLoadError : WoWGuildRosterException {
		public GuildLoadError() : base() { }
		public GuildLoadError(Exception e) : base(e) { }
		public GuildLoadError(Exception e, string additionalInfo) : base(e, additionalInfo) { }
		/// <summary>
		/// The IDs are set after base(e, additionalInfo) has reset them to -1.
		/// </summary>
		public GuildLoadError(Exception e, int loadID, string additionalInfo)
			: base(e, additionalInfo) {
			LoadID = loadID;
		}
	}

	/// <summary>
	/// Exception to show an error load a guild roster
	/// </summary>
	public class GuildRosterError : WoWGuildRosterException {
		public GuildRosterError() : base() { }
		public GuildRosterError(Exception e) : base(e) { }
		public GuildRosterError(Exception e, string additionalInfo) : base(e, additionalInfo) { }
		public GuildRosterError(Exception e, int loadID, int rosterID, string additionalInfo)
			: base(e, additionalInfo) {
				LoadID = loadID;
				RosterID = rosterID;
		}
	}

	/// <summary>
	/// Exception to show an error load a guild character list member
	/// </summary>
	public class GuildCharEntryError : WoWGuildRosterException {
		public GuildCharEntryError() : base() { }
		public GuildCharEntryError(Exception e) : base(e) { }
		public GuildCharEntryError(Exception e, string additionalInfo) : base(e, additionalInfo) { }
		public GuildCharEntryError(Exception e, int loadID, int rosterID, int charEntryID, string additionalInfo) : base(e, additionalInfo) {
				LoadID = loadID;
				RosterID = rosterID;
				CharID = charEntryID;
		}
	}

	/// <summary>
	/// Exception to show an error load a guild character list member's stat
	/// </summary>
	public class GuildCharEntryStatError : WoWGuildRosterException {
		public GuildCharEntryStatError() : base() { }
		public GuildCharEntryStatError(Exception e) : base(e) { }
		public GuildCharEntryStatError(Exception e, string additionalInfo) : base(e, additionalInfo) { }
		public GuildCharEntryStatError(Exception e, int loadID, int rosterID, int charEntryID, int charEntryStatID, string additionalInfo)
			: base(e, additionalInfo) {
			LoadID = loadID;
			RosterID = rosterID;
			CharID = charEntryID;
			CharStatID = charEntryStatID;
		}
	}
#region Abstract Exceptions

	public abstract partial class RosterExceptions : WoWGuildRosterException {
		/// <summary>
		/// Starts every Message text that a roster exception builds.
		/// </summary>
		protected const string MessagePrefix = "Roster Error: ";
		#region Constructors

		protected RosterExceptions()
			: base() {
		}

		#endregion
	}

#endregion
}
