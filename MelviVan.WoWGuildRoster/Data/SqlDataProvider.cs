/*
 * Implements the SQL Server side of the guild roster data layer. Each method that reaches the
 * database builds a stored-procedure name from DatabaseOwner, ObjectQualifier and a fixed
 * IXNELIO_WGR_ base name, then calls it through SqlHelper with positional arguments. It then maps
 * rows of the first result table into business objects, or returns an affected-row count or a
 * scalar id. The constructor reads the connection string from appSettings, and every
 * database-touching method checks ConnectionString for null before its call. Failures are mostly
 * logged through an error type's WriteExceptionToDB and swallowed, with a fallback value returned;
 * AddError instead passes its failure to the caller. Many public overloads only convert arguments
 * and forward to one worker method.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Business.Exceptions;
using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Data
{
    /// <summary>
    /// MelviVan WoW Guild Roster
    /// DataLayer : SqlDataProvider
    /// </summary>
    /// <remarks>
    /// Used to wrap Data Access Application Blocks in corresponding methods 
    /// matching the predefined methods contained therein.
    /// 
    /// </remarks>
    public class SqlDataProvider : DataProvider
    {

        #region Private Members

        /// <summary>SQL Data Provider specific implementation</summary>
        protected const string providerType = "data";

        /// <summary>
        /// Selects which procedure GetDropDownVals runs. The explicit values start at 1, so zero or
        /// any other unlisted value cast to this type falls through to the worker's default branch.
        /// </summary>
        internal enum DropDownValType
        {
            Classes = 1,
            Professions = 2,
            Reputations = 3
        }

        // database type specific properties
        protected string _providerPath;
        /// <summary>
        /// Placed between the owner and the base name in every procedure call. When non-empty it is
        /// expected to end in an underscore; the constructor enforces that, but the property setter
        /// does not.
        /// </summary>
        protected string _objectQualifier;
        /// <summary>
        /// Placed first in every procedure name. When non-empty it must end in a period, so that an
        /// owner of 'dbo' produces 'dbo.IXNELIO_WGR_GetErrors' rather than
        /// 'dboIXNELIO_WGR_GetErrors'.
        /// </summary>
        protected string _databaseOwner;

        #endregion

        #region Public Properties
        /// <summary>
        /// Get the file path of the database
        /// </summary>
        public string ProviderPath
        {
            get { return _providerPath; }
            set { _providerPath = value; }
        }

        /// <summary>
        /// Get the Object Qualifier of the database
        /// </summary>
        public string ObjectQualifier
        {
            get { return _objectQualifier; }
            // Stored exactly as given. The trailing-underscore rule from the constructor is not
            // reapplied here, so a qualifier assigned through this property must already carry its
            // underscore if one is wanted.
            set { _objectQualifier = value; }
        }

        /// <summary>
        /// Get the Database Owner of the database
        /// </summary>
        public string DatabaseOwner
        {
            get { return _databaseOwner; }
            // Also stored verbatim. Assigning 'dbo' instead of 'dbo.' here would make every later
            // call name a procedure such as 'dboIXNELIO_WGR_GetRosters'.
            set { _databaseOwner = value; }
        }
        #endregion

        #region Constructors

        #region Public Methods

        /// <summary>
        /// Reads the connection string from appSettings and normalizes the owner and qualifier
        /// prefixes. No connection is opened here, so a missing or bad setting only shows up when a
        /// data method runs.
        /// </summary>
        public SqlDataProvider()
        {
            // Every field starts as an empty string, so the prefix concatenations in later calls
            // never include a null; the connection string is overwritten straight away below.
            _connectionString = "";
            _providerPath = "";
            _objectQualifier = "";
            _databaseOwner = "";


            // ConfigurationManager.AppSettings yields null for a missing key, and nothing in this
            // constructor rejects that value.
            _connectionString = ConfigurationManager.AppSettings["connectionString"];

            // Appends the separator only when a qualifier exists and lacks one: 'wgr' becomes
            // 'wgr_', while 'wgr_' and an empty value are left as they are.
            if (_objectQualifier != "" && !_objectQualifier.EndsWith("_"))
            {
                _objectQualifier += "_";
            }

            // Same rule with a period: 'dbo' becomes 'dbo.', and an empty owner stays empty so the
            // procedure names are then used without a schema prefix.
            if (_databaseOwner != "" && !_databaseOwner.EndsWith("."))
            {
                _databaseOwner += ".";
            }
        }

        #region DNWWGR_GuildErrors
        /// <summary>
        /// Retrieves data errors from data layer
        /// </summary>
        /// <returns>Returns a list of GuildError objects</returns>
        public override List<GuildError> GetErrors()
        {
            // Created before the try block so the catch path can return it too. A failure partway
            // through returns the errors converted so far, never null.
            List<GuildError> errorLst = new List<GuildError>();

            try
            {
                // Throwing here rather than returning sends a missing connection string through
                // the same catch-and-log path as a database failure, so the caller simply receives
                // an empty list.
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // With no parameter values, SqlHelper runs the name as a stored procedure. The
                // full name is owner, qualifier and base name joined, e.g. 'dbo.' + 'wgr_' +
                // 'IXNELIO_WGR_GetErrors'.
                DataSet dsErrors = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetErrors");

                // A result with no tables at all is treated as a failure and logged, while a table
                // with zero rows is normal and gives an empty list.
                if (dsErrors.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetErrors - No Tables Returned");
                }

                if (dsErrors.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    // Only the first table is read; any further result sets the procedure returns
                    // are ignored.
                    foreach (DataRow drError in dsErrors.Tables[0].Rows)
                    {
                        // The GuildError constructor does the column mapping. A row it cannot map
                        // throws and ends the loop, leaving the earlier rows in the list that is
                        // returned.
                        GuildError ErrorObj = new GuildError(drError);
                        errorLst.Add(ErrorObj);
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is written to the database error log and swallowed, so a caller
                // cannot tell an empty error log from a failed read.
                WGRGeneralError WGRError = new WGRGeneralError(ex);
                WGRError.WriteExceptionToDB();
            }

            return errorLst;
        }

        /// <summary>
        /// Retrieves data errors from data layer
        /// </summary>
        /// <returns>Returns a GuildError object</returns>
        public override GuildError GetError(int ErrorId)
        {
            // Returns null both when the id is not found and when the call fails; the two cases
            // can be told apart only in the logged errors.
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                };

                // SqlHelper matches values to the procedure's parameters by position, so ErrorId
                // must stay the first and only argument here.
                DataSet dsErrors = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetError_ByErrorID",
                       ErrorId);

                if (dsErrors.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetError - No Tables Returned");
                }

                if (dsErrors.Tables[0].Rows.Count > 0)
                {
                    // A duplicate id is logged with its row count, e.g. '... - 2 Rows Returned'.
                    // The first row is still returned, so the lookup succeeds despite the
                    // duplicate.
                    if (dsErrors.Tables[0].Rows.Count > 1)
                    {
                        WGRGeneralError WGRError = new WGRGeneralError (new Exception ("MelviVan.WoWGuildRoster.Data.GetError - Multiple Rows Returned"),
                        "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetError - " + dsErrors.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        WGRError.WriteExceptionToDB();
                        return new GuildError (dsErrors.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildError(dsErrors.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    // Not-found is raised as an exception so that it is logged by the catch block,
                    // which then returns null.
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetError - No Rows Returned");
                }


            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetError");
                WGRError.WriteExceptionToDB();
                return null;
            }
        }

        /// <summary>
        /// Deletes Errors from data layer -- Truncates Error Table
        /// </summary>
        /// <returns>Returns a single bool</returns>
        public override bool DeleteErrors()
        {
            // Runs the procedure with no arguments. The boolean result reflects only whether any
            // row was reported as affected.
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString, 
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteErrors");

                // A count of zero or less gives false, just as a logged failure does. That
                // includes an error table that was already empty, and the -1 that ExecuteNonQuery
                // reports when row counting is switched off in the procedure.
                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteErrors");
                WGRError.WriteExceptionToDB();
                return false;
            }
        }

        /// <summary>
        /// Deletes Errors from data layer
        /// </summary>
        /// <returns>Returns a single bool</returns>
        public override bool DeleteErrors(int RosterId)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Same call shape as the parameterless version, with RosterId as the single
                // positional argument for the by-roster procedure.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteErrors_ByRoster",
                    RosterId);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The roster id is folded into the logged location text, e.g. 'DeleteErrors(12)',
                // so failures for different rosters can be told apart in the log.
                WGRGeneralError WGRError = new WGRGeneralError (ex, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteErrors(" + RosterId.ToString() + ")");
                WGRError.WriteExceptionToDB();
                return false;
            }
        }
        /// <summary>
        /// Deletes Errors from data layer
        /// </summary>
        /// <returns>Returns a single bool</returns>
        public override bool DeleteError(int ErrorId)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Deletes by error id. True means at least one row was reported deleted, so an
                // unknown id returns false without any error being logged.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteErrors_ByError",
                    ErrorId);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteError(" + ErrorId.ToString() + ")");
                WGRError.WriteExceptionToDB();
                return false;
            }
        }

        #endregion

        #region DNWWGR_GuildRosters
        /// <summary>
        /// Retrieves guild rosters from data layer, w/o error handling
        /// </summary>
        /// <returns>Returns a list of GuildRoster objects</returns>
        public override DataSet GetRostersDS()
        {
            // Starts as an empty DataSet so that a failure before the query completes returns a
            // set with no tables rather than null.
            DataSet dsRosters = new DataSet();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Unlike GetRosters, this calls the GetRosterData procedure and hands back the raw
                // DataSet with every table it holds, leaving row mapping to the caller.
                dsRosters = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetRosterData");

                // If the procedure returns no tables, the DataSet assigned above is still what
                // gets returned after logging, so a caller that needs data has to check
                // Tables.Count itself.
                if (dsRosters.Tables.Count <= 0)
                {
                    throw new ApplicationException ("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster - No Tables Returned");
                }


            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return dsRosters;
        }

        /// <summary>
        /// Retrieves guild rosters from data layer
        /// </summary>
        /// <returns>Returns a list of GuildRoster objects</returns>
        public override List<GuildRoster> GetRosters()
        {
            List<GuildRoster> rosterLst = new List<GuildRoster>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Reads from the GetRosters procedure, which is not the one GetRostersDS uses, and
                // maps only the first table.
                DataSet dsRosters = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetRosters");

                if (dsRosters.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster - No Tables Returned");
                }

                if (dsRosters.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drRoster in dsRosters.Tables[0].Rows)
                    {
                        // Each row builds its own GuildRoster, and rosters are added in the order
                        // the procedure returns them.
                        GuildRoster RosterObj = new GuildRoster(drRoster);
                        rosterLst.Add(RosterObj);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return rosterLst;
        }

        /// <summary>
        /// Retrieves guild rosters from data layer
        /// </summary>
        /// <param name="rosterID">Integer rosterID to select</param>
        /// <returns>Returns a GuildRoster objects</returns>
        public override GuildRoster GetRoster(int rosterID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // rosterID is the sole positional argument.
                DataSet dsRosters = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetRoster_ByRosterID",
                       rosterID);

                if (dsRosters.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster - No Tables Returned");
                }

                if (dsRosters.Tables[0].Rows.Count > 0)
                {
                    // Two or more rows for one id are logged as a GuildRosterError carrying the
                    // roster id; the first row is then returned as the result.
                    if (dsRosters.Tables[0].Rows.Count > 1)
                    {
                        GuildRosterError GuildErr = new GuildRosterError (new Exception("MelviVan.WoWGuildRoster.Data.GetRoster - Multiple Rows Returned"),
                        -1, rosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster - " + dsRosters.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();
                        return new GuildRoster (dsRosters.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildRoster(dsRosters.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    // An unknown roster id raises here, is logged with that id, and the method
                    // returns null, the same result as a database failure.
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster - No Rows Returned");
                }


            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError (ex, -1, rosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetRoster");
                GuildErr.WriteExceptionToDB();
                return null;
            }
        }

        /// <summary>
        /// Adds a roster to the IXNELIO_WGR_Rosters table
        /// </summary>
        /// <param name="objGuildRoster">GuildRoster Object to add</param>
        /// <returns>Returns a single integer of the newly created Roster_ID</returns>
        public override int AddRoster (GuildRoster objGuildRoster)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // ExecuteScalar returns the first column of the first row, which is unboxed
                // straight to int. A null result, or a value of any other type, throws here; after
                // logging, the method returns 0 as the new id. Twenty values are bound by
                // position: name, server and region as given, then ranks 0 to 10, alts, graphic
                // and load and update details through ValidateDbValue. Reordering them would shift
                // values into the wrong procedure parameters.
                int retVal = (int)SqlHelper.ExecuteScalar(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_AddRoster",
                      objGuildRoster.Guild_Name,
                      objGuildRoster.Guild_Server,
                      objGuildRoster.Guild_Region,
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank0),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank1),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank2),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank3),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank4),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank5),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank6),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank7),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank8),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank9),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank10),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Guild_Alts_To),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Guild_Graphic),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Load_Date),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Load_ID),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Update_Date),
                      SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Update_By));

                return retVal;
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError (ex, -1, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.AddRoster(" + objGuildRoster.Guild_Name + ")");
                GuildErr.WriteExceptionToDB();
                // Zero is the failure value for the new id, so callers must read 0 as 'not added'.
                return 0;
            }
        }


        /// <summary>
        /// Updates an existing guild roster in the IXNELIO_WGR_Rosters table via the GuildRoster object
        /// </summary>
        /// <param name="objGuildRoster">GuildRoster object to update</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool UpdateRoster(GuildRoster objGuildRoster)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Roster_ID comes first to select the row, followed by the same twenty values in
                // the same order as AddRoster, for twenty-one positional arguments in all. Each
                // list must be kept aligned with its own procedure.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_UpdateRoster",
                    objGuildRoster.Roster_ID,
                    objGuildRoster.Guild_Name,
                    objGuildRoster.Guild_Server,
                    objGuildRoster.Guild_Region,
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank0),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank1),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank2),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank3),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank4),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank5),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank6),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank7),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank8),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank9),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.GuildRank10),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Guild_Alts_To),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Guild_Graphic),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Load_Date),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Load_ID),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Update_Date),
                    SqlDataUtils.ValidateDbValue(objGuildRoster.Last_Update_By));

                // True only when at least one row is reported affected, so updating a roster id
                // that no longer exists returns false without logging anything.
                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError (ex, -1, objGuildRoster.Roster_ID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.UpdateRoster");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }

        /// <summary>
        /// Deletes an existing Guild Roster In the IXNELIO_WGR_Rosters table
        /// </summary>
        /// <param name="rosterID">Integer rosterID to delete</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool DeleteRoster(int rosterID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Removes the roster row by its id. Nothing in this method touches the roster's
                // character entries; any effect on them comes from the procedure.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteRoster",
                    rosterID);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError(ex, -1, rosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteRoster");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }
        #endregion

        #region DNWWGR_GuildCharEntries
        /// <summary>
        /// Marks all entries in the CharEntry table as no longer processed
        /// </summary>
        /// <param name="RosterID"></param>
        /// <returns>void</returns>
        public override void ProcessGuildEntries_MarkRosterUnprocessed(int RosterID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Runs the DeleteRosterModule_ByRoster procedure for the roster and discards its
                // row count. Because the method returns void, a failure is visible only in the
                // error log.
                SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteRosterModule_ByRoster",
                    RosterID);
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError(ex, -1, RosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.ProcessGuildEntries_MarkRosterUnprocessed(" + RosterID + ")");
                GuildErr.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Marks all entries in the CharEntry table as no longer processed if they WERE processed prior to the specified startDateTime
        /// </summary>
        /// <param name="RosterID"></param>
        /// <param name="LoadTimeStart"></param>
        /// <returns>void</returns>
        public override void ProcessGuildEntries_MarkPriorUnprocessed(int RosterID,
            System.DateTime LoadTimeStart)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Passes the roster id and then the timestamp by position. The comparison against
                // stored values happens in the procedure, while AddCharEntry stamps missing update
                // dates in UTC, so the DateTime passed should use the same clock as the stored
                // values.
                SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_ProcessCharEntries_ClearProcessed_ByTimestamp",
                    RosterID, LoadTimeStart);
            }
            catch (Exception ex)
            {
                // The logged text includes both arguments, with the timestamp formatted by the
                // current culture through DateTime.ToString.
                GuildRosterError GuildErr1 = new GuildRosterError(ex, -1, RosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.ProcessGuildEntries_MarkPriorUnprocessed(" + RosterID.ToString() + ", " + LoadTimeStart.ToString () + ")");
                GuildErr1.WriteExceptionToDB();
            }
        }


        /// <summary>
        /// Marks all entries in the CharEntry table as no longer processed if they WERE processed in a load prior to the specified loadID
        /// </summary>
        /// <param name="RosterID"></param>
        /// <param name="LoadID"></param>
        /// <returns>void</returns>
        public override void ProcessGuildEntries_MarkPriorUnprocessed(int RosterID,
            int LoadID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Keyed by load id instead of time: roster id then load id go to the
                // ClearProcessed_ByLoad procedure. As with the timestamp version, nothing is
                // returned and failures are only logged.
                SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_ProcessCharEntries_ClearProcessed_ByLoad",
                    RosterID, LoadID);
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr1 = new GuildRosterError(ex, -1, RosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.ProcessGuildEntries_MarkPriorUnprocessed(" + RosterID.ToString() + ", " + LoadID.ToString() + ")");
                GuildErr1.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Marks all entries of the roster in the CharEntry table as ReloadRequired
        /// </summary>
        /// <param name="RosterID"></param>
        /// <returns>void</returns>
        public override void ProcessGuildEntries_MarkForReload(int RosterID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Flags the whole roster in one procedure call; the caller is not told how many
                // entries were affected.
                SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_ProcessCharEntries_MarkForReload",
                    RosterID);
            }
            catch (Exception ex)
            {
                GuildRosterError GuildErr = new GuildRosterError(ex, -1, RosterID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.ProcessGuildEntries_MarkForReload(" + RosterID + ")");
                GuildErr.WriteExceptionToDB();
            }
        }

        /// <summary>
        /// Retrieves only current guild character entries (from each unique roster) from the data layer
        /// </summary>
        /// <returns>Returns a list of GuildEntry objects</returns>
        public override List<GuildEntry> GetCharEntries()
        {
            // Start of the overload chain: () goes to (true), which goes to (true, -1, 1, 99), so
            // this reads current entries across all rosters.
            return GetCharEntries(true);
        }

        /// <summary>
        /// Retrieves guild character entries from the data layer
        /// </summary>
        /// <param name="currentEntriesOnly">Bool whether to filter on Current_Flag = 1 only, rather than showing ALL roster entries</param>
        /// <returns>Returns a list of GuildEntry objects</returns>
        public override List<GuildEntry> GetCharEntries(bool currentEntriesOnly)
        {
            // A roster id of -1 selects the all-rosters branch in the worker. The 1 and 99 level
            // bounds are not used on that branch; only currentEntriesOnly matters there.
            return GetCharEntries(currentEntriesOnly, -1, 1, 99);
        }


        /// <summary>
        /// Retrieves guild character entries from the data layer
        /// </summary>
        /// <param name="currentEntriesOnly">Bool whether to filter on Current_Flag = 1 only, rather than showing ALL roster entries</param>
        /// <param name="RosterID">Integer Roster ID for the roster from whic to retrieve</param>
        /// <param name="LevelRange_Min">Integer Minimum character level</param>
        /// <param name="LevelRange_Max">Integer Max character level</param>
        /// <returns>Returns a list of GuildEntry objects</returns>
        protected List<GuildEntry> GetCharEntries(bool currentEntriesOnly, int RosterID, int LevelRange_Min, int LevelRange_Max)
        {
            // Only the all-rosters branch assigns this; the by-roster branch names its procedure
            // inline.
            string sprocName;
            List<GuildEntry> entryLst = new List<GuildEntry>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                DataSet dsEntries = null;

                // Any negative id takes this branch, not just -1. Example: GetCharEntries(false)
                // arrives as (false, -1, 1, 99) and runs GetCharEntries_All with no arguments.
                if (RosterID < 0) // All available rosters
                {
                    if (currentEntriesOnly)
                    {
                        sprocName = "IXNELIO_WGR_GetCharEntries_Current";
                    }
                    else
                    {
                        sprocName = "IXNELIO_WGR_GetCharEntries_All";
                    }

                    dsEntries = SqlHelper.ExecuteDataset(ConnectionString,
                           DatabaseOwner + ObjectQualifier + sprocName);

                }
                else // By roster
                {
                    // For a non-negative roster id the currentEntriesOnly flag is ignored and the
                    // range procedure always runs. The arguments go as id, max, min, so
                    // GetCharEntries(5) sends (5, 99, 1); because binding is positional, the
                    // maximum must stay ahead of the minimum.
                    dsEntries = SqlHelper.ExecuteDataset(ConnectionString,
                          DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntries_ByRoster_RangeCurrent",
                          RosterID, LevelRange_Max, LevelRange_Min);
                }

                if (dsEntries.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntries - No Tables Returned");
                }

                if (dsEntries.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drEntry in dsEntries.Tables[0].Rows)
                    {
                        // Rows map one-to-one to GuildEntry objects, in the order they are
                        // returned.
                        GuildEntry entry = new GuildEntry(drEntry);
                        entryLst.Add(entry);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return entryLst;
        }



        /// <summary>
        /// Retrieves alt(s) for a specified main char
        /// </summary>
        /// <param name="mainCharID">Integer value of mainChar ID</param>
        /// <returns>Returns a list of GuildEntry objects</returns>
        public override List<GuildEntry> GetCharEntries_Alts(int mainCharID)
        {
            List<GuildEntry> entryLst = new List<GuildEntry>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
               
                // mainCharID is the only argument. The alts come back as ordinary GuildEntry rows
                // in the first table.
                DataSet dsEntries = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntries_Alts",
                       mainCharID);
                

                if (dsEntries.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntries_Alts - No Tables Returned");
                }

                if (dsEntries.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drEntry in dsEntries.Tables[0].Rows)
                    {
                        GuildEntry entry = new GuildEntry(drEntry);
                        entryLst.Add(entry);
                    }
                }

            }
            catch (Exception ex)
            {
                // As with the other list readers, a failure leaves in place whatever entries were
                // built before it. The logged error does not include the main character's id.
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return entryLst;
        }


        /// <summary>
        /// Retrieves guild character entries from the data layer
        /// </summary>
        /// <param name="RosterID">Integer Roster ID for the roster from whic to retrieve</param>
        /// <returns>Returns a list of GuildEntry objects</returns>
        public override List<GuildEntry> GetCharEntries(int RosterID)
        {
            // Fixes the level range at 1 to 99. A negative RosterID passed here still falls into
            // the worker's all-rosters branch.
            return GetCharEntries (RosterID, 1, 99);
        }


        /// <summary>
        /// Retrieves guild character entries from the data layer
        /// </summary>
        /// <param name="RosterID">Integer Roster ID for the roster from whic to retrieve</param>
        /// <param name="LevelRange_Min">Integer Minimum character level</param>
        /// <param name="LevelRange_Max">Integer Max character level</param>
        /// <returns>Returns a list of GuildEntry objects</returns>
        public override List<GuildEntry> GetCharEntries(int RosterID, int LevelRange_Min, int LevelRange_Max)
        {
            // Always asks for current entries. Combined with the worker's by-roster branch, this
            // means no public overload reads non-current entries for a single roster.
            return GetCharEntries(true, RosterID, LevelRange_Min, LevelRange_Max);
        }


        /// <summary>
        /// Retrieves guild character entry from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <returns>Returns a GuildEntry object</returns>
        public override GuildEntry GetCharEntry(int entryID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Looks up one entry by its id, passed as the only positional argument.
                DataSet dsEntries = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntry_ByEntryID",
                       entryID);
                

                if (dsEntries.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry - No Tables Returned");
                }

                if (dsEntries.Tables[0].Rows.Count > 0)
                {
                    if (dsEntries.Tables[0].Rows.Count > 1)
                    {
                        // The entry id goes into the logged error so the duplicate can be traced;
                        // the first row is still returned.
                        GuildCharEntryError GuildErr = new GuildCharEntryError (new Exception("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry - Too Many Rows Returned"),
                            -1, -1, entryID, "MelviVan.WoWGuildRoster.Data.GetCharEntry - " + dsEntries.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();
                        return new GuildEntry (dsEntries.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildEntry(dsEntries.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    // Not-found gives an empty GuildEntry rather than null, unlike GetRoster and
                    // GetError. Null is kept for failures, so callers can tell the two cases
                    // apart.
                    return new GuildEntry();
                }

            }
            catch (Exception ex)
            {
                GuildCharEntryError GuildErr = new GuildCharEntryError (ex, -1, -1, entryID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry");
                GuildErr.WriteExceptionToDB();
                return null;
            }
        }


        /// <summary>
        /// Retrieves guild character entry from the data layer
        /// </summary>
        /// <param name="charName">String char name</param>
        /// <param name="serverName">String char server</param>
        /// <returns>Returns a GuildEntry object</returns>
        public override GuildEntry GetCharEntry(string charName, string serverName)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Both strings are bound by position, character name first and then server name;
                // how they are matched is decided by the procedure.
                DataSet dsEntries = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntry_ByCharNameAndServer",
                       charName, serverName);


                if (dsEntries.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry - No Tables Returned");
                }

                if (dsEntries.Tables[0].Rows.Count > 0)
                {
                    if (dsEntries.Tables[0].Rows.Count > 1)
                    {
                        // The duplicate is logged before cleanup, with name, server and row count
                        // in the text, e.g. '...GetCharEntry(Name, Server) - 3 Rows Returned'.
                        GuildCharEntryError GuildErr = new GuildCharEntryError (new Exception("MelviVan.WoWGuildRoster.Data.GetCharEntry - Too Many Rows Returned - Deleting duplicates"),
                            -1, -1, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry(" + charName + ", " + serverName + ") - " + dsEntries.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();

                        // Try to clean them up
                        for (int idTemp = 1; idTemp < dsEntries.Tables[0].Rows.Count; idTemp++)
                        {
                            // Starting at index 1 keeps row 0 and deletes every other match by its
                            // Char_ID. With three rows, rows 1 and 2 are deleted and row 0 is
                            // returned. Which row survives depends only on the order the procedure
                            // returns. A failed delete is logged inside DeleteCharEntry and does
                            // not stop the loop.
                            this.DeleteCharEntry(new Business.GuildEntry(dsEntries.Tables[0].Rows[idTemp]).Char_ID);
                        }

                        return new GuildEntry (dsEntries.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildEntry(dsEntries.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    // No match returns an empty GuildEntry; null comes back only after an
                    // exception.
                    return new GuildEntry();
                }

            }
            catch (Exception ex)
            {
                GuildCharEntryError GuildErr = new GuildCharEntryError (ex, -1, -1, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntry(" + charName + ", " + serverName + ")");
                GuildErr.WriteExceptionToDB();
                return null;
            }
        }


        /// <summary>
        /// Adds a character to the IXNELIO_WGR_CharEntry table
        /// </summary>
        /// <param name="objCharEntry">GuildEntry Object to add</param>
        /// <returns>Returns a single integer of the newly created Char_ID</returns>
        public override int AddCharEntry(GuildEntry objCharEntry)
        {
            try
            {
                // A Last_Update_Date left at DateTime.MinValue is replaced with the current UTC
                // time before anything is sent. This happens even when the connection string turns
                // out to be missing.
                if (objCharEntry.Last_Update_Date == DateTime.MinValue)
                {
                    // if there is no update date, use the current date
                    objCharEntry.Last_Update_Date = DateTime.UtcNow ;
                }

                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Thirty-three positional values, all passed through ValidateDbValue. Order:
                // roster, server, guild, region, load status and current flag; then name, race,
                // gender, class, level and last login; then specs, professions, guild rank and
                // notes; then the main/alt links; then load and update details. The scalar is
                // unboxed as the new Char_ID, and a null or non-int result leads to a logged error
                // and 0.
                int retVal = (int)SqlHelper.ExecuteScalar(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_AddCharEntry",
                  SqlDataUtils.ValidateDbValue (objCharEntry.Roster_ID),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Server),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Guild),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Region),
                  SqlDataUtils.ValidateDbValue (objCharEntry.LoadStatus),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Current_Flag),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Name),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Race),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Gender),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Class),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Game_Last_Login),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec_Num),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec1),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec1_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec2),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec2_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec3),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec3_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof1),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof1_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof2),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof2_Level),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Game_Guild_Rank),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Game_Guild_Notes),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Game_Officer_Notes),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Primary_Char_Flag),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Alt_to_Main_ID),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Last_Load_Date),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Last_Load_ID),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Last_Update_Date),
                  SqlDataUtils.ValidateDbValue (objCharEntry.Last_Update_By));

                return retVal;
            }
            catch (Exception ex)
            {
                // The error is tagged with the entry's load, roster and char ids; for an entry
                // being added, Char_ID is whatever the object held before the insert.
                GuildCharEntryError GuildErr = new GuildCharEntryError (ex, objCharEntry.Last_Load_ID, objCharEntry.Roster_ID, objCharEntry.Char_ID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.AddCharEntry");
                GuildErr.WriteExceptionToDB();
                return 0;
            }
        }


        /// <summary>
        /// Updates an existing guild entry in the IXNELIO_WGR_CharEntry table via the CharEntry object
        /// </summary>
        /// <param name="objCharEntry">GuildEntry object to update</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool UpdateCharEntry(GuildEntry objCharEntry)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Char_ID comes first, unwrapped, to select the row, followed by the same
                // thirty-three values in AddCharEntry's order. Unlike AddCharEntry, a MinValue
                // update date is sent as it is rather than replaced.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_UpdateCharEntry",
                    objCharEntry.Char_ID,
                    SqlDataUtils.ValidateDbValue (objCharEntry.Roster_ID),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Server),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Guild),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Region),
                    SqlDataUtils.ValidateDbValue (objCharEntry.LoadStatus),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Current_Flag),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Name),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Race),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Gender),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Class),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Game_Last_Login),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec_Num),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec1),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec1_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec2),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec2_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec3),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Spec3_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof1),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof1_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof2),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Char_Prof2_Level),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Game_Guild_Rank),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Game_Guild_Notes),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Game_Officer_Notes),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Primary_Char_Flag),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Alt_to_Main_ID),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Last_Load_Date),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Last_Load_ID),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Last_Update_Date),
                    SqlDataUtils.ValidateDbValue (objCharEntry.Last_Update_By));

                // A Char_ID that matches no row returns false without any logged error.
                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildCharEntryError GuildErr = new GuildCharEntryError (ex, objCharEntry.Last_Load_ID, objCharEntry.Roster_ID, objCharEntry.Char_ID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.UpdateCharEntry");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }


        /// <summary>
        /// Deletes an existing Guild Character Entry In the IXNELIO_WGR_CharEntry table
        /// </summary>
        /// <param name="entryID">Integer CharEntryID to delete</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool DeleteCharEntry(int entryID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // The name-and-server lookup also calls this to remove duplicate rows, so a change
                // to this method affects that cleanup.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteCharEntry",
                    entryID);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildCharEntryError ceErr = new GuildCharEntryError (ex, -1, -1, entryID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteCharEntry");
                ceErr.WriteExceptionToDB();
                return false;
            }
        }
        #endregion

        #region DNWWGR_GuildCharEntryStats

        /// <summary>
        /// Retrieves guild Entry stats for all chars data layer
        /// </summary>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats()
        {
            List<GuildEntryStat> ecsLst = new List<GuildEntryStat>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Reads every stat row with no filter and converts the whole first table, so the
                // list size follows the table size.
                DataSet dsEntryStats = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats");

                if (dsEntryStats.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStats() - No Tables Returned");
                }

                if (dsEntryStats.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsEntryStats.Tables[0].Rows)
                    {
                        GuildEntryStat ecs = new GuildEntryStat(drstat);
                        ecsLst.Add(ecs);
                    }
                }
            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return ecsLst;
        }

        /// <summary>
        /// Retrieves guild character entry stats from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats_ByCharEntry(int entryID)
        {
            List<GuildEntryStat> ecsLst = new List<GuildEntryStat>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // entryID is the only filter. A character with no stats gives an empty list and no
                // logged error.
                DataSet dsEntryStats = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByCharEntry",
                       entryID);
                

                if (dsEntryStats.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStats_ByCharEntry(" + entryID.ToString() + ") - No Tables Returned");
                }

                if (dsEntryStats.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsEntryStats.Tables[0].Rows)
                    {
                        GuildEntryStat ecs = new GuildEntryStat(drstat);
                        ecsLst.Add(ecs);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return ecsLst;
        }



        /// <summary>
        /// Retrieves guild character entry stats from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <param name="statTypeEnum">WarcraftStatTypes value of the stat class type</param>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndType(int entryID, WarcraftStatTypes statTypeEnum)
        {
            // Converts the enum to its integer id through WGRConstants.WowStatType_Int and lets
            // the integer overload run the query, so both overloads share one path.
            return this.GetCharEntryStats_ByCharEntryAndType(entryID, Business.WGRConstants.WowStatType_Int(statTypeEnum)) ;
        }

        /// <summary>
        /// Retrieves guild character entry stats from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <param name="statTypeID">Integer value of the stat class type</param>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndType(int entryID, int statTypeID)
        {
            List<GuildEntryStat> ecsLst = new List<GuildEntryStat>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Binding order is entry id, then stat type id.
                DataSet dsEntryStats = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByCharEntryAndType",
                       entryID, statTypeID);
                

                if (dsEntryStats.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStats_ByCharEntryAndType(" + entryID.ToString() + ", " + statTypeID.ToString() + ") - No Tables Returned");
                }

                if (dsEntryStats.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsEntryStats.Tables[0].Rows)
                    {
                        GuildEntryStat ecs = new GuildEntryStat(drstat);
                        ecsLst.Add(ecs);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return ecsLst;
        }

        /// <summary>
        /// Retrieves guild character entry stats from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <param name="statTypeEnum">Warcraft Stat Type</param>
        /// <param name="statGroup">String identifier for specific stat group</param>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndTypeAndGroup(int entryID, WarcraftStatTypes statTypeEnum, string statGroup)
        {
            // Same enum-to-int conversion, forwarding the group string unchanged.
            return this.GetCharEntryStats_ByCharEntryAndTypeAndGroup (entryID, Business.WGRConstants.WowStatType_Int (statTypeEnum), statGroup);
        }

        /// <summary>
        /// Retrieves guild character entry stats from the data layer
        /// </summary>
        /// <param name="entryID">Integer value of the specified CharEntryID</param>
        /// <param name="statTypeID">Integer value of the stat class type</param>
        /// <param name="statGroup">String identifier for specific stat group</param>
        /// <returns>Returns a list of GuildEntryStat objects</returns>
        public override List<GuildEntryStat> GetCharEntryStats_ByCharEntryAndTypeAndGroup(int entryID, int statTypeID, string statGroup)
        {
            List<GuildEntryStat> ecsLst = new List<GuildEntryStat>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Three positional values: entry id, stat type id, then group. This is unlike the
                // quick-stat group query further down, which puts the group before the type.
                DataSet dsEntryStats = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByCharEntryAndTypeAndGroup",
                       entryID, statTypeID, statGroup);
                

                if (dsEntryStats.Tables.Count <= 0)
                {
                    // The exception text repeats all three arguments so the failing filter can be
                    // read from the log.
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStats_ByCharEntryAndTypeAndGroup(" + entryID.ToString() + ", " + statTypeID.ToString() + ", " + statGroup + ") - No Tables Returned");
                }

                if (dsEntryStats.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsEntryStats.Tables[0].Rows)
                    {
                        GuildEntryStat ecs = new GuildEntryStat(drstat);
                        ecsLst.Add(ecs);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError(ex);
                WGRError.WriteExceptionToDB();
            }

            return ecsLst;
        }




        /// <summary>
        /// Retrieves guild character entry stat from the data layer
        /// </summary>
        /// <param name="entryStatID">Integer value of the specified entry stathID</param>
        /// <returns>Returns a GuildEntryStat object</returns>
        public override GuildEntryStat GetCharEntryStat(int entryStatID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Looks up a single stat row by its own id.
                DataSet dsEntryStat = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStat",
                       entryStatID);
                

                if (dsEntryStat.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat - No Tables Returned");
                }

                if (dsEntryStat.Tables[0].Rows.Count > 0)
                {
                    // Duplicates are logged with the stat id, and the first row is returned.
                    if (dsEntryStat.Tables[0].Rows.Count > 1)
                    {
                        GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (new Exception("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat - Too Many Rows Returned"),
                            -1, -1, -1, entryStatID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat(" + entryStatID.ToString() + ") - " + dsEntryStat.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();
                        return new GuildEntryStat(dsEntryStat.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildEntryStat(dsEntryStat.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    // Not-found yields an empty GuildEntryStat.
                    return new GuildEntryStat();
                }

            }
            catch (Exception ex)
            {
                GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (ex, -1, -1, -1, entryStatID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat(" + entryStatID.ToString() + ")");
                GuildErr.WriteExceptionToDB();
                // Unlike the entry and roster lookups, a failure here also returns an empty object
                // rather than null. Without the error log, a caller cannot tell a missing stat
                // from a failed read.
                return new GuildEntryStat ();
            }
        }


        /// <summary>
        /// Retrieves specific guild character entry stats from the data layer
        /// </summary>
        /// <param name="charID">Integer value of charID</param>
        /// <param name="statType">Integer value of stat type</param>
        /// <param name="statGroup">String value of stat group/title</param>
        /// <param name="statEntry">String value of stat name</param>
        /// <returns>Returns a GuildEntryStat</returns>
        public override GuildEntryStat GetCharEntryStat(int charID, int statType, string statGroup, string statEntry)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Four positional values identify one stat by character, type, group and entry
                // name.
                DataSet dsEntryStat = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStat_ByValues",
                       charID, statType, statGroup, statEntry);
                

                if (dsEntryStat.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat - No Tables Returned");
                }

                if (dsEntryStat.Tables[0].Rows.Count > 0)
                {
                    if (dsEntryStat.Tables[0].Rows.Count > 1)
                    {
                        // Here the character id, not a stat id, goes into the logged error, since
                        // the stat's id is what the lookup is trying to find.
                        GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (new Exception("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat - Too Many Rows Returned"),
                            -1, -1, charID, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat(" + charID.ToString() + ", " + statType.ToString() + ", " + statGroup + ", " + statEntry + ") - " + dsEntryStat.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();
                        return new GuildEntryStat(dsEntryStat.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new GuildEntryStat(dsEntryStat.Tables[0].Rows[0]);
                    }
                }
                else
                {
                    return new GuildEntryStat();
                }

            }
            catch (Exception ex)
            {
                GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (ex, -1, -1, charID, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStat(" + charID.ToString() + ", " + statType.ToString() + ", " + statGroup + ", " + statEntry + ")");
                GuildErr.WriteExceptionToDB();
                return new GuildEntryStat();
            }
        }


        /// <summary>
        /// If a unique stat/character combination is found, it is updated. Otherwise a new record is created. Returns the StatID of the stat/character combination.
        /// </summary>
        /// <param name="objCharEntryStat">Object GuildEntryStat</param>
        /// <returns>Returns a single integer of the newly created or updated CharStat_ID</returns>
        public override int AddUpdateCharEntryStat(GuildEntryStat objCharEntryStat)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Nine positional values: char id, type, group, entry, then the int, decimal and
                // string value slots, then load date and load id. All three value slots are sent
                // on every call. The scalar result is unboxed as the stat's id.
                int retVal = (int)SqlHelper.ExecuteScalar(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_AddUpdateCharEntryStat",
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Char_ID),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Type),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Group),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Entry),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Value_int),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Value_dec),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Stat_Value_str),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Last_Load_Date),
                    SqlDataUtils.ValidateDbValue (objCharEntryStat.Last_Load_ID));

                return retVal;
            }
            catch (NullReferenceException) // no error handling for null objects
            {
                // A NullReferenceException returns -1 without logging. That covers a null
                // objCharEntryStat, and also a null scalar result, since unboxing null to int
                // throws the same exception.
                return -1;
            }
            catch (Exception ex)
            {
                GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (ex, objCharEntryStat.Last_Load_ID, -1, objCharEntryStat.Char_ID, objCharEntryStat.CharStat_ID, "MelviVan.WoWGuildRoster.Data.AddUpdateCharEntryStat");
                GuildErr.WriteExceptionToDB();
                // Other failures, such as a scalar of another type, are logged with the stat's
                // load, char and stat ids before -1 is returned.
                return -1;
            }

        }

        /// <summary>
        /// Deletes an existing Guild Character Entry Stat In the IXNELIO_WGR_CharEntryStat table
        /// </summary>
        /// <param name="entryStatID">Integer CharStateID to delete</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool DeleteCharEntryStat(int entryStatID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Deletes one stat row by id. False covers both an unknown id and a logged
                // failure.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteCharEntryStat",
                    entryStatID);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildCharEntryStatError GuildErr = new GuildCharEntryStatError (ex, -1, -1, -1, entryStatID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteCharEntryStat");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }

        #endregion

        #region QuickStats

        /// <summary>
        /// Gets the list of available quicks stat options based on the specified guildRank
        /// </summary>
        /// <param name="guildRank">guildRank</param>
        /// <param name="mainsOnly">Bool whether to include non-main chars</param>
        /// <returns>List of valid valStats</returns>
        public override List<QuickStatListItem> GetEntryStatsLIs_ByGuildRank(int guildRank, bool mainsOnly)
        {
            List<QuickStatListItem> statsLst = new List<QuickStatListItem>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // mainsOnly is sent as the integer 1 or 0, placed after the guild rank.
                DataSet dsStat = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByGuildRank",
                       guildRank, mainsOnly ? 1 : 0);
                

                if (dsStat.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetEntryStatsLIs_ByGuildRank(" + guildRank.ToString() + ") - No Tables Returned");
                }

                if (dsStat.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsStat.Tables[0].Rows)
                    {
                        // All three quick-stat queries build their items with this same
                        // QuickStatListItem constructor, so their procedures have to return rows
                        // it can read.
                        QuickStatListItem qsi = new QuickStatListItem(drstat);
                        statsLst.Add(qsi);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return statsLst;
        }


        /// <summary>
        /// Gets the list of available quicks stat options based on the specified statEntry
        /// </summary>
        /// <param name="statEntry">statEntry</param>
        /// <param name="statTypeEnum">Type of stat : Profession, Reputation, Achievement</param>
        /// <param name="mainsOnly">Bool whether to include non-main chars</param>
        /// <returns>List of valid valStats</returns>
        public override List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, WarcraftStatTypes statTypeEnum, bool mainsOnly)
        {
            // Converts the stat type enum to its id and delegates to the integer overload.
            return this.GetEntryStatsLIs_ByStatEntryAndType(statEntry, Business.WGRConstants.WowStatType_Int (statTypeEnum), mainsOnly);
        }

        /// <summary>
        /// Gets the list of available quicks stat options based on the specified statEntry
        /// </summary>
        /// <param name="statEntry">statEntry</param>
        /// <param name="statTypeID">Type of stat : typeID</param>
        /// <param name="mainsOnly">Bool whether to include non-main chars</param>
        /// <returns>List of valid valStats</returns>
        public override List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(string statEntry, int statTypeID, bool mainsOnly)
        {
            List<QuickStatListItem> statsLst = new List<QuickStatListItem>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Order is entry, type id, then flag; for example, mainsOnly = false sends (entry,
                // id, 0).
                DataSet dsStat = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByStatEntryAndType",
                       statEntry, statTypeID, mainsOnly ? 1 : 0);
                

                if (dsStat.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetEntryStatsLIs_ByStatEntryAndType(" + statEntry + ", " + statTypeID.ToString() + ") - No Tables Returned");
                }

                if (dsStat.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsStat.Tables[0].Rows)
                    {
                        QuickStatListItem qsi = new QuickStatListItem(drstat);
                        statsLst.Add(qsi);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return statsLst;
        }



        /// <summary>
        /// Gets the list of available quicks stat options based on the specified statEntry
        /// </summary>
        /// <param name="statEntry">statEntry</param>
        /// <param name="statGroup">stat group</param>
        /// <param name="statTypeEnum">Type of stat : Profession, Reputation, Achievement</param>
        /// <param name="mainsOnly">Bool whether to include non-main chars</param>
        /// <returns>List of valid valStats</returns>
        public override List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, WarcraftStatTypes statTypeEnum, bool mainsOnly)
        {
            // Delegates after the enum conversion, keeping the entry, group, type order of the
            // integer overload.
            return this.GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(statEntry, statGroup, Business.WGRConstants.WowStatType_Int (statTypeEnum), mainsOnly);
        }

        /// <summary>
        /// Gets the list of available quicks stat options based on the specified statEntry
        /// </summary>
        /// <param name="statEntry">statEntry</param>
        /// <param name="statGroup">stat group</param>
        /// <param name="statTypeID">Type of stat : typeID</param>
        /// <param name="mainsOnly">Bool whether to include non-main chars</param>
        /// <returns>List of valid valStats</returns>
        public override List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndTypeAndGroup(string statEntry, string statGroup, int statTypeID, bool mainsOnly)
        {
            List<QuickStatListItem> statsLst = new List<QuickStatListItem>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Calls the GetCharEntryStats_ByStat procedure with the group before the type id
                // and the mains flag last.
                DataSet dsStat = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetCharEntryStats_ByStat",
                       statEntry, statGroup, statTypeID, mainsOnly ? 1 : 0);
                

                if (dsStat.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetCharEntryStats_ByStatEntryAndTypeAndGroup(" + statEntry + ", " + statGroup + ", " + statTypeID.ToString() + ") - No Tables Returned");
                }

                if (dsStat.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drstat in dsStat.Tables[0].Rows)
                    {
                        QuickStatListItem qsi = new QuickStatListItem(drstat);
                        statsLst.Add(qsi);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }

            return statsLst;
        }
        #endregion




        #region DNWWGR_GuildLoads
        /// <summary>
        /// Retrieves guild data loads from the data layer
        /// </summary>
        /// <returns>Returns a list of GuildDataLoad objects</returns>
        public override List<DataLoad> GetDataLoads()
        {
            List<DataLoad> loadLst = new List<DataLoad>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Lists all loads with no filter; each row becomes a DataLoad in result order.
                DataSet dsLoads = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetDataLoads");

                if (dsLoads.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoads() - No Tables Returned");
                }

                if (dsLoads.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow drLoad in dsLoads.Tables[0].Rows)
                    {
                        DataLoad Load = new DataLoad(drLoad);
                        loadLst.Add(Load);
                    }
                }

            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError (ex);
                WGRError.WriteExceptionToDB();
            }
            
            return loadLst;
        }


        /// <summary>
        /// Retrieves specified data load from the data layer
        /// </summary>
        /// <param name="loadID">Integer value of loadID</param>
        /// <returns>Returns a GuildDataLoad object</returns>
        public override DataLoad GetDataLoad(int loadID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                DataSet dsLoad = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetDataLoad",
                       loadID);

                if (dsLoad.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad - No Tables Returned");
                }

                // Unlike the stat and entry lookups, a missing load counts as an error: it is
                // logged with the load id and the method returns null.
                if (dsLoad.Tables[0].Rows.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad - No Rows Returned");
                }
                else
                {
                    if (dsLoad.Tables[0].Rows.Count > 1)
                    {
                        // Duplicates are logged as a GuildLoadError carrying the load id, and the
                        // first row is used.
                        GuildLoadError GuildErr = new GuildLoadError (new Exception("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad - Too Many Rows Returned"),
                            loadID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad - " + dsLoad.Tables[0].Rows.Count.ToString() + " Rows Returned");
                        GuildErr.WriteExceptionToDB();
                        return new DataLoad(dsLoad.Tables[0].Rows[0]);
                    }
                    else
                    {
                        return new DataLoad(dsLoad.Tables[0].Rows[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                GuildLoadError GuildErr = new GuildLoadError (ex, loadID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad");
                GuildErr.WriteExceptionToDB();
                return null;
            }
        }


        /// <summary>
        /// Retrieves current character data load from the data layer
        /// </summary>
        /// <returns>Returns a GuildDataLoad object</returns>
        public override DataLoad GetDataLoad_CurrentCharLoad()
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Takes no arguments; which load counts as current is decided by the procedure.
                DataSet dsLoad = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_GetDataLoads_CurrentCharLoad");

                if (dsLoad.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad_CurrentCharLoad - No Tables Returned");
                }

                // No current load returns an empty DataLoad, while a failure returns null. If
                // several rows come back, the first is taken with no warning logged, unlike the
                // other single-row lookups.
                if (dsLoad.Tables[0].Rows.Count <= 0)
                {
                    return new DataLoad();
                }
                else
                {
                    return new DataLoad(dsLoad.Tables[0].Rows[0]);
                }
            }
            catch (Exception ex)
            {
                GuildLoadError GuildErr = new GuildLoadError (ex, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDataLoad_CurrentCharLoad");
                GuildErr.WriteExceptionToDB();
                return null;
            }
        }


        /// <summary>
        /// Adds a load to the IXNELIO_WGR_Loads table
        /// </summary>
        /// <param name="objDataLoad">GuildDataLoad Object to add</param>
        /// <returns>Returns a single integer of the newly created Load_ID</returns>
        public override int AddDataLoad(DataLoad objDataLoad)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Twelve positional values, starting with Roster_ID and ending with the four load
                // counts. Load_ID is not sent, because the new id is what the scalar result
                // returns; it is unboxed to int, and 0 is returned after a logged failure.
                int retVal = (int)SqlHelper.ExecuteScalar(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_AddDataLoad",
                  SqlDataUtils.ValidateDbValue (objDataLoad.Roster_ID),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadType),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadStatus),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LastCharIdLoaded),
                  SqlDataUtils.ValidateDbValue (objDataLoad.Load_StartedBy),
                  SqlDataUtils.ValidateDbValue (objDataLoad.Load_Source),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadTime_Started),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadTime_Ended),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Adds),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Updates),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Skips),
                  SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Errors));

                return retVal;
            }
            catch (Exception ex)
            {
                // The error text includes the roster id, e.g. 'AddDataLoad(RosterID: 3)', and is
                // tagged with whatever Load_ID the object held.
                GuildLoadError GuildErr = new GuildLoadError (ex, objDataLoad.Load_ID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.AddDataLoad(RosterID: " + objDataLoad.Roster_ID.ToString() + ")");
                GuildErr.WriteExceptionToDB();
                return 0;
            }
        }


        /// <summary>
        /// Updates an existing data load in the IXNELIO_WGR_Loads table via the GuildDataLoad object
        /// </summary>
        /// <param name="objDataLoad">GuildDataLoad object to update</param>
        /// <returns>Returns a single boolean result</returns>
        public override bool UpdateDataLoad(DataLoad objDataLoad)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Load_ID first to select the row, then the same twelve values as AddDataLoad, for
                // thirteen positional arguments in all.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_UpdateDataLoad",
                    objDataLoad.Load_ID,
                    SqlDataUtils.ValidateDbValue (objDataLoad.Roster_ID),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadType),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadStatus),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LastCharIdLoaded),
                    SqlDataUtils.ValidateDbValue (objDataLoad.Load_StartedBy),
                    SqlDataUtils.ValidateDbValue (objDataLoad.Load_Source),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadTime_Started),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadTime_Ended),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Adds),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Updates),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Skips),
                    SqlDataUtils.ValidateDbValue (objDataLoad.LoadCount_Errors));

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildLoadError GuildErr = new GuildLoadError (ex, objDataLoad.Load_ID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.UpdateDataLoad");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }


        /// <summary>
        /// Deletes all loads from data layer
        /// </summary>
        /// <returns>Returns a single bool</returns>
        public override bool DeleteDataLoads()
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // Removes all load records in one call; true needs at least one row reported as
                // affected.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteDataLoads");

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildLoadError GuildErr = new GuildLoadError (ex, -1, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteDataLoads");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }


        /// <summary>
        /// Deletes a single data load from data layer
        /// </summary>
        /// <returns>Returns a single bool</returns>
        public override bool DeleteDataLoad(int loadID)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Deletes a single load by id; an unknown id returns false without logging.
                int iResult = SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DeleteDataLoad",
                    loadID);

                if (iResult > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GuildLoadError GuildErr = new GuildLoadError (ex, loadID, "MelviVan.WoWGuildRoster.Data.SqlDataProvider.DeleteDataLoad");
                GuildErr.WriteExceptionToDB();
                return false;
            }
        }


        /// <summary>
        /// Adds an error to the DataTableError table
        /// </summary>
        internal override void AddError(WoWGuildRosterException error)
        {
            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                
                // Eight positional values: load, roster, char and stat ids, the error time, the
                // exception's full type name, the extra info text, and a message built as '<b>' +
                // message + '</b> - ' + stack trace. The stored text therefore carries HTML bold
                // markup around the message, and it ends at ' - ' when the exception was never
                // thrown and has no stack trace.
                SqlHelper.ExecuteNonQuery(ConnectionString,
                    DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_AddError",
                  SqlDataUtils.ValidateDbValue(error.LoadID),
                  SqlDataUtils.ValidateDbValue(error.RosterID),
                  SqlDataUtils.ValidateDbValue(error.CharID),
                  SqlDataUtils.ValidateDbValue(error.CharStatID),
                  SqlDataUtils.ValidateDbValue(error.ErrorTime),
                  SqlDataUtils.ValidateDbValue(error.Exception.GetType().ToString()),
                  SqlDataUtils.ValidateDbValue(error.AdditionalInfo),
                  SqlDataUtils.ValidateDbValue("<b>" + error.Exception.Message + "</b> - " + error.Exception.StackTrace));
            }
            catch (Exception ex)
            {
                // Unlike the other data methods, a failure here reaches the caller instead of
                // being logged. Rethrowing with throw ex resets the exception's stack trace to
                // this method.
                throw ex; //Support for saving into the database such as with the WGR Loader object
            }
        }
        #endregion
        #endregion
        #endregion

        #region Drop-Down Lists

        /// <summary>
        /// Gets a collection of character classes for use within a class dropdown list
        /// </summary>
        /// <returns>List of Strings (character class values)</returns>
        public override List<string> GetDropDowns_CharClasses()
        {
            // Runs the classes procedure through GetDropDownVals.
            return this.GetDropDownVals(DropDownValType.Classes);
        }


        /// <summary>
        /// Gets a collection of character professions for use within a class dropdown list
        /// </summary>
        /// <returns>List of Strings (character profession values)</returns>
        public override List<string> GetDropDowns_CharProfessions()
        {
            // Runs the professions procedure through GetDropDownVals.
            return this.GetDropDownVals(DropDownValType.Professions);
        }


        /// <summary>
        /// Gets a collection of reputation types for use within a class dropdown list
        /// </summary>
        /// <returns>List of Strings (character rep values)</returns>
        public override List<string> GetDropDowns_Reputations()
        {
            // Runs the reputations procedure through GetDropDownVals.
            return GetDropDownVals(DropDownValType.Reputations);
        }

        /// <summary>
        /// Gets a collection of reputation groups for use within a class dropdown list
        /// for the specified char
        /// </summary>
        /// <param name="charID">Integer value of characters char_id</param>
        /// <returns>List of Strings (character rep values)</returns>
        public override List<string> GetDropDowns_ReputationGroups(int charID)
        {
            List<string> ddvals = new List<string>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }
                // Unlike the three fixed lists, this one is filtered by character, so it calls its
                // procedure directly with charID instead of going through GetDropDownVals.
                DataSet ds = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + "IXNELIO_WGR_DropDownVals_CharRepGroups", charID);

                if (ds.Tables.Count <= 0)
                {
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDropDowns_ReputationGroups(" + charID + ") - No Tables Returned");
                }

                if (ds.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only column 0 of each row is used; a DBNull value becomes an empty
                        // string through ToString.
                        ddvals.Add(dr[0].ToString ());
                    }
                }
            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError(ex);
                WGRError.WriteExceptionToDB();
            }
            return ddvals;
        }

        /// <summary>
        /// Worker behind the three fixed drop-down lists. It maps the enum to a procedure name,
        /// runs that procedure with no arguments and returns column 0 of each row as text. After a
        /// logged failure it returns an empty or partial list.
        /// </summary>
        internal List<string> GetDropDownVals(DropDownValType ddType)
        {
            string sprocName;
            List<string> ddvals = new List<string>();

            try
            {
                if (ConnectionString == null)
                {
                    throw new NoConnectStringValueSpecified();
                }

                // The default branch sends any unlisted value to the classes procedure, so an
                // out-of-range enum value yields the class list rather than an error.
                switch (ddType)
                {
                    case (DropDownValType.Classes):
                        {
                            sprocName = "IXNELIO_WGR_DropDownVals_CharClasses";
                            break;
                        }
                    case (DropDownValType.Professions):
                        {
                            sprocName = "IXNELIO_WGR_DropDownVals_CharProfessions";
                            break;
                        }
                    case (DropDownValType.Reputations):
                        {
                            sprocName = "IXNELIO_WGR_DropDownVals_CharReputations";
                            break;
                        }
                    default:
                        {
                            sprocName = "IXNELIO_WGR_DropDownVals_CharClasses";
                            break;
                        }
                }

                DataSet ds = SqlHelper.ExecuteDataset(ConnectionString,
                       DatabaseOwner + ObjectQualifier + sprocName);

                if (ds.Tables.Count <= 0)
                {
                    // Zero tables is logged as a failure, while zero rows gives an empty list
                    // without any error.
                    throw new ApplicationException("MelviVan.WoWGuildRoster.Data.SqlDataProvider.GetDropDownVals - No Tables Returned");
                }

                if (ds.Tables[0].Rows.Count <= 0)
                {
                }
                else
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        ddvals.Add(dr[0].ToString ());
                    }
                }
            }
            catch (Exception ex)
            {
                WGRGeneralError WGRError = new WGRGeneralError(ex);
                WGRError.WriteExceptionToDB();
            }
            return ddvals;
        }
        #endregion
    }
}
