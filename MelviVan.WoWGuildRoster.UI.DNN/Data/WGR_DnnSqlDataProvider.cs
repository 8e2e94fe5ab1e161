/*
 * Reads and writes guild roster data by running named SQL Server stored procedures through
 * SqlHelper, using settings from the DotNetNuke data provider configuration. The static
 * constructor creates one shared instance, and Instance hands it out. The instance constructor
 * works out the connection string, database owner and object qualifier that prefix every procedure
 * name. Each query method checks ConnectionString, runs its procedure with positional arguments,
 * requires at least one result table, and turns each row of the first table into a business object
 * or a DropDownVal. Each write method returns true only when the procedure reports affected rows.
 * Methods that run a procedure catch any exception in their body, record it through
 * WriteExceptionToDB, and return an empty or partial list, the DataSet as it stands, or false.
 */
namespace MelviVan.WoWGuildRoster.Data
{
   using System;
   using System.Collections.Generic;
   using Microsoft.ApplicationBlocks.Data;
   using MelviVan.WoWGuildRoster.Business;
   using MelviVan.WoWGuildRoster.Business.Exceptions;
   using MelviVan.Common;
   using DotNetNuke.Framework.Providers;
   using System.Data;

   /// <summary>
   /// Data provider for the roster module, built on the DotNetNuke SqlDataProvider base class.
   /// Callers reach it through Instance rather than constructing their own copies.
   /// </summary>
   public class WGR_DnnSqlDataProvider : SqlDataProvider
   {
      #region Private Members

      /// <summary>
      /// Stores a new provider in the shared objProvider field that Instance reads. Calling it
      /// again replaces the stored object, and that object reruns the constructor's configuration
      /// reads.
      /// </summary>
      protected static void CreateProvider()
      {
         objProvider = new WGR_DnnSqlDataProvider();
      }


      // global method to access the provider
      public static WGR_DnnSqlDataProvider Instance()
      {
         // Casts the shared object to this type, so roster-specific methods such as
         // GetRosterModulesByModule can be called without a cast at each call site.
         return ((WGR_DnnSqlDataProvider)objProvider);
      }

      #endregion

      /// <summary>
      /// A static constructor runs once, before the first use of the class. Because of that,
      /// Instance can return the provider built here without any lazy creation or locking of its
      /// own.
      /// </summary>
      static WGR_DnnSqlDataProvider()
      {
         CreateProvider();
      }

      /// <summary>
      /// A field initializer runs while each instance is being built and before the constructor
      /// body. The body can therefore read the provider list and the default provider name from it.
      /// </summary>
      protected ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(providerType);

      /// <summary>
      /// Reads the default provider entry from the configuration. It fills the connection string,
      /// provider path, object qualifier and database owner, which every procedure call below
      /// depends on.
      /// </summary>
      public WGR_DnnSqlDataProvider()
      {
         // Read the configuration specific information for the current Provider
         Provider objProvider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));

         // The app setting is used only when the connectionStringName attribute is not empty and
         // the app setting stored under that name has a value. A missing key or an empty setting
         // falls through to the inline attribute.
         if (objProvider.Attributes["connectionStringName"] != "" && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings[objProvider.Attributes["connectionStringName"]]))
         {
            _connectionString = System.Configuration.ConfigurationManager.AppSettings[objProvider.Attributes["connectionStringName"]];
         }
         else
         {
            // Takes the raw connectionString attribute from the provider entry. If that attribute
            // is absent as well, the stored connection string has no value, and the null checks in
            // the data methods raise NoConnectStringValueSpecified.
            _connectionString = objProvider.Attributes["connectionString"];
         }


         // Only this constructor assigns the provider path; none of the roster methods shown read
         // it.
         _providerPath = objProvider.Attributes["providerPath"];
         _objectQualifier = objProvider.Attributes["objectQualifier"];

         // Adds a trailing underscore so the qualifier can be joined directly to a procedure name.
         // For example, "dnn" becomes "dnn_", while "dnn_" stays as it is and an empty qualifier
         // stays empty.
         if (_objectQualifier != "" & _objectQualifier.EndsWith("_") == false)
         {
            _objectQualifier += "_";
         }
         
         _databaseOwner = objProvider.Attributes["databaseOwner"];

         // Adds a trailing dot so the owner works as a schema prefix. For example, "dbo" becomes
         // "dbo.", which gives names such as "dbo.dnn_IXNELIO_WGRDNN_GetRosterData" when combined
         // with a qualifier of "dnn_".
         if (_databaseOwner != "" & _databaseOwner.EndsWith(".") == false)
         {
            _databaseOwner += ".";
         }
      }

      #region Roster Public methods

      /// <summary>
      /// Returns the raw DataSet of roster data, unlike the other query methods, which map rows
      /// into objects. If anything fails, the caller gets an empty DataSet with no tables instead
      /// of an exception.
      /// </summary>
      public override DataSet GetRostersDS()
      {
         DataSet ds = new DataSet();
         try
         {
            // Only null is rejected here; an empty string still goes on to SqlHelper. The
            // exception raised here is caught by the catch block of this same method.
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // The procedure name is built from owner, qualifier and base name in that order, and
            // the procedure runs without arguments.
            ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetRosterData");
            // A result with no tables counts as a failure. The exception is logged by the catch
            // below, and the empty DataSet is still returned.
            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetRoster - No Tables Returned");
            }

         }
         catch (Exception ex)
         {
            // Wraps the exception without an extra message and writes it to the database log.
            // Execution then falls through to the return, so the caller sees no error.
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         // On success this is the DataSet SqlHelper produced. On failure it is the DataSet created
         // at the top of the method, or the result of the call when only the table check failed.
         return ds;
      }

      #endregion

      #region Roster-Module Methods

      /// <summary>
      /// Returns all modules linking to a roster
      /// </summary>
      /// <param name="ModuleId"></param>
      /// <param name="PortalID"></param>
      /// <returns></returns>
      public List<GuildRosterModule> GetRosterModulesByModule(int ModuleId, int PortalID)
      {
         // Starts as an empty list and is returned even on failure, so callers never receive null.
         // They also cannot tell "no rows" apart from a logged error.
         List<GuildRosterModule> arrModules = new List<GuildRosterModule>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // SqlHelper assigns these values to the procedure's parameters by position. Swapping
            // ModuleId and PortalID here would pass each value into the other's parameter without
            // any error.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetRosterModules_ByModule", ModuleId, PortalID);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetRosterModulesByModule(" + ModuleId + ", " + PortalID + ") - No Tables Returned");
            }
            // An empty first table leaves the list empty. Only the first table is read; any
            // further result tables are ignored.
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  // Each row is mapped by the GuildRosterModule row constructor. If it throws on a
                  // row, the rows added before it stay in the returned list.
                  GuildRosterModule objRosterModule = new GuildRosterModule(dr);

                  arrModules.Add(objRosterModule);
               }
            }
         }
         catch (Exception ex)
         {
            // Logs the wrapped exception and lets the method return whatever was collected up to
            // the failure.
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrModules;
      }

      /// <summary>
      /// Same flow as GetRosterModulesByModule, with the same module and portal arguments, but it
      /// calls the settings-specific procedure. Results are mapped into GuildRosterModule objects
      /// in the same way.
      /// </summary>
      public List<GuildRosterModule> GetRosterModulesForSettings(int ModuleId, int PortalID)
      {
         List<GuildRosterModule> arrModules = new List<GuildRosterModule>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Arguments go in by position: module id first, then portal id.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetRosterModules_ForSettings", ModuleId, PortalID);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetRosterModulesForSettings(" + ModuleId + ", " + PortalID + ") - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  GuildRosterModule objRosterModule = new GuildRosterModule(dr);

                  arrModules.Add(objRosterModule);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrModules;
      }

      /// <summary>
      /// Returns all modules attached to the provided roster
      /// </summary>
      /// <param name="RosterId"></param>
      /// <returns></returns>
      public List<GuildRosterModule> GetRosterModulesByRoster(int RosterId)
      {
         // Lists every module link for one roster across modules and portals. On error it returns
         // an empty or partial list after logging.
         List<GuildRosterModule> arrModules = new List<GuildRosterModule>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // The roster id is the only argument, so the procedure's result is not limited by
            // module or portal.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetRosterModules_ByRoster", RosterId);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetRosterModulesByRoster(" + RosterId + ") - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  GuildRosterModule objRosterModule = new GuildRosterModule(dr);

                  arrModules.Add(objRosterModule);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrModules;
      }

      /// <summary>
      /// Adds a Roster Module entry
      /// </summary>
      /// <param name="objGuildRosterModule"></param>
      /// <returns></returns>
      public bool AddRosterModuleEntry(GuildRosterModule objGuildRosterModule)
      {
         // No null check is made on objGuildRosterModule. A null argument would fail inside the
         // try, and the catch would then read Roster_ID from the same null object.
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Argument order is module, portal, roster, then the Can_Load_LUA flag. Only the flag
            // passes through SqlDataUtils.ValidateDbValue; the ids go as they are.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_AddRosterModule", objGuildRosterModule.Module_ID, objGuildRosterModule.Portal_ID, objGuildRosterModule.Roster_ID, SqlDataUtils.ValidateDbValue(objGuildRosterModule.Can_Load_LUA));

            // ExecuteNonQuery returns the affected-row count reported by the procedure. A count of
            // zero gives false, the same result a logged exception gives.
            if (i > 0)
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
            // Uses GuildRosterError, with the roster id and a message naming the method, instead
            // of the general error type used by the query methods.
            WoWGuildRosterException err = new GuildRosterError(ex, -1, objGuildRosterModule.Roster_ID, "MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.AddRosterModuleEntry(" + objGuildRosterModule.Roster_ID + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// deletes all roster modules provided module and portal ids
      /// </summary>
      /// <param name="ModuleId"></param>
      /// <param name="PortalId"></param>
      /// <returns></returns>
      public bool DeleteRosterModulesByModule(int ModuleId, int PortalId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Removes every roster link for one module in one portal. The result is true if at
            // least one row was reported deleted.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteRosterModule_ByModule", ModuleId, PortalId);

            if (i > 0)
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
            // Both id arguments to GuildRosterError are -1; the module and portal ids appear only
            // in the message text.
            WoWGuildRosterException err = new GuildRosterError(ex, -1, -1, "MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.DeleteRosterModulesByModule(" + ModuleId + ", " + PortalId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// Deletes a roster module given portal, module, and roster ids
      /// </summary>
      /// <param name="ModuleId"></param>
      /// <param name="PortalID"></param>
      /// <param name="RosterId"></param>
      /// <returns></returns>
      public bool DeleteRosterModulesByIDs(int ModuleId, int PortalID, int RosterId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Argument order is module, portal, roster. These must match the procedure's parameter
            // order, because values are assigned by position.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteRosterModule_ByIDs", ModuleId, PortalID, RosterId);

            if (i > 0)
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
            WoWGuildRosterException err = new GuildRosterError(ex, -1, RosterId, "MelviVan.WoWGuildRoster.Data.DeleteRosterModulesByIDs(" + ModuleId + ", " + PortalID + ", " + RosterId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// for when you delete a roster, this way you don't have a bunch of stupid orphaned entries
      /// </summary>
      /// <param name="RosterId"></param>
      /// <returns></returns>
      public bool DeleteRosterModulesByRoster(int RosterId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // Clears every module link for the roster across all modules and portals. Returns
            // false both when nothing matched and when the call failed.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteRosterModule_ByRoster", RosterId);

            if (i > 0)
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
            WoWGuildRosterException err = new GuildRosterError(ex, -1, -1, "MelviVan.WoWGuildRoster.Data.DeleteRosterModulesByRoster(" + RosterId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      #endregion

      #region Char User Entry Methods

      /// <summary>
      /// used in the engine to return a user's characters
      /// </summary>
      /// <returns></returns>        
      public List<CharEntryUser> GetCharUsersByUser(int UserId, int PortalID)
      {
         // Starts as an empty list, so a user with no linked characters and a logged error both
         // come back empty.
         List<CharEntryUser> arrCharUsers = new List<CharEntryUser>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            
            // Looks up by user and portal together, in that order.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharUsers_ByUser", UserId, PortalID);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetCharUsersByUser(" + UserId + ", " + PortalID + ") - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  CharEntryUser objUsers = new CharEntryUser(dr);

                  arrCharUsers.Add(objUsers);
               }
            }

         }
         catch (Exception ex)
         {
            // Unlike the roster queries, this error carries a message naming the method and its
            // arguments.
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.GetCharUsersByUser(" + UserId + ", " + PortalID + ")");
            err.WriteExceptionToDB();
         }

         return arrCharUsers;
      }

      /// <summary>
      /// used in engine for retrieving a Char Entry's's user links
      /// </summary>
      /// <param name="CharId"></param>
      /// <returns></returns>        
      public List<CharEntryUser> GetCharUsersByCharEntry(int CharId)
      {
         List<CharEntryUser> arrCharUsers = new List<CharEntryUser>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            
            // Returns the user links of one character entry, with the character id as the only
            // argument.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharUsers_ByChar", CharId);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetCharUsersByCharEntry(" + CharId + ") - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  CharEntryUser objUsers = new CharEntryUser(dr);

                  arrCharUsers.Add(objUsers);
               }
            }

         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.GetCharUsersByCharEntry(" + CharId + ")");
            err.WriteExceptionToDB();
         }

         return arrCharUsers;
      }

      /// <summary>
      /// Adds a Char User entry
      /// </summary>
      /// <param name="objCharEntryUser"></param>
      /// <returns></returns>
      public bool AddCharUserEntry(CharEntryUser objCharEntryUser)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Argument order is user, portal, character. This differs from the roster-module add,
            // where the module id comes first.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_AddCharUser", objCharEntryUser.UserID, objCharEntryUser.PortalID, objCharEntryUser.CharID);

            if (i > 0)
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
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.AddCharUserEntry(" + objCharEntryUser.UserID + ", " + objCharEntryUser.PortalID + ", " + objCharEntryUser.CharID + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// deletes All Char User entries provided user and portal ids, used in guild engine.
      /// </summary>
      /// <param name="UserId"></param>
      /// <param name="PortalId"></param>
      /// <returns></returns>
      public bool DeleteCharUserEntriesByUser(int UserId, int PortalId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Removes all character links for one user within one portal.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteCharUsers_ByUser", UserId, PortalId);

            if (i > 0)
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
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.DeleteCharUserEntriesByUser(" + UserId + ", " + PortalId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// deletes a single Char User entry by IDs, used in guild engine.
      /// </summary>
      /// <param name="UserId"></param>
      /// <param name="PortalID"></param>
      /// <param name="CharEntryId"></param>
      /// <returns></returns>
      public bool DeleteCharUserEntriesByIDs(int UserId, int PortalID, int CharEntryId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // Needs all three ids, in the order user, portal, character entry, to identify the
            // link or links to delete.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteCharUsers_ByIDs", UserId, PortalID, CharEntryId);
            if (i > 0)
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
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.DeleteCharUserEntriesByIDs(" + UserId + ", " + PortalID + ", " + CharEntryId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// for when you delete a char entry, this way you don't have a bunch of stupid orphaned entries
      /// </summary>
      /// <param name="CharEntryId"></param>
      /// <returns></returns>
      public bool DeleteCharUserEntriesByCharEntry(int CharEntryId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // This overload takes only the character entry id, so its delete is not limited to a
            // portal.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteCharUsers_ByChar", CharEntryId);

            if (i > 0)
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
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.DeleteCharUserEntriesByCharEntry(" + CharEntryId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      /// <summary>
      /// deletes the Char User entries of a char entry within a portal, used in guild engine.
      /// </summary>
      /// <param name="CharEntryId"></param>
      /// <param name="PortalId"></param>
      /// <returns></returns>
      public bool DeleteCharUserEntriesByCharEntry(int CharEntryId, int PortalId)
      {
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }
            // The two-argument overload calls a different procedure that also limits the delete by
            // portal. Picking the wrong overload changes how many rows can be removed.
            int i = SqlHelper.ExecuteNonQuery(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DeleteCharUsers_ByCharAndPortal", CharEntryId, PortalId);
            if (i > 0)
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
            WoWGuildRosterException err = new WGRGeneralError(ex, "MelviVan.WoWGuildRoster.Data.DeleteCharUserEntriesByCharEntry(" + CharEntryId + ", " + PortalId + ")");
            err.WriteExceptionToDB();
            return false;
         }
      }

      #endregion

      #region Custom Object Methods

      #region Guild Entry & Stat LI Object Methods
      /// <summary>
      /// This is used in loading stats, returns a nice list of char entries specifically grouped based on a char's class, used in guild engine (and in the custom object if you use this provider)
      /// </summary>
      /// <param name="className"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<GuildEntry> GetCharEntriesByClass(int moduleID, string className, bool mainsOnly)
      {
         List<GuildEntry> arrGuildEntries = new List<GuildEntry>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }


            // The bool is sent as 1 or 0 after the class name. The module id comes first, so
            // results are limited to one module.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharEntries_ByCharClass", moduleID, className, mainsOnly ? 1 : 0);

            if (ds.Tables.Count <= 0)
            {
               // The message leaves out mainsOnly, so two calls differing only in that flag log
               // the same text.
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetCharEntriesByClass (" + moduleID + ", " + className + ") - No Tables Returned");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  arrGuildEntries.Add(new GuildEntry(dr));
               }
            }
         }
         catch (Exception ex)
         {
            // Uses the general error without a message; the message from the table check is
            // carried only inside the wrapped exception.
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         return arrGuildEntries;
      }


      /// <summary>
      /// This is used in loading stats, returns a nice list of char entries specifically grouped based on a char's profession, used in guild engine (and in the custom object if you use this provider)
      /// </summary>
      /// <param name="profName"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<GuildEntry> GetCharEntriesByProfession(int moduleID, string profName, bool mainsOnly)
      {
         List<GuildEntry> arrGuildEntries = new List<GuildEntry>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }


            // Same shape as the class lookup, but it sends a profession name to the profession
            // procedure.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharEntries_ByCharProf", moduleID, profName, mainsOnly ? 1 : 0);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetCharEntriesByProfession (" + moduleID + ", " + profName + ") - No Tables Returned");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  arrGuildEntries.Add(new GuildEntry(dr));
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         return arrGuildEntries;
      }

      /// <summary>
      /// This is used in loading stats, returns a nice list of char entries specifically grouped based on a char's level, used in guild engine (and in the custom object if you use this provider)
      /// </summary>
      /// <param name="LevelMax"></param>
      /// <param name="LevelMin"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<GuildEntry> GetCharEntriesByLevel(int moduleID, int LevelMax, int LevelMin, bool mainsOnly)
      {
         List<GuildEntry> arrGuildEntries = new List<GuildEntry>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // The maximum level is sent before the minimum. For example, a 60 to 70 range is
            // passed as moduleID, 70, 60, flag, so reversing the arguments reverses the range.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharEntries_ByLevel", moduleID, LevelMax, LevelMin, mainsOnly ? 1 : 0);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetCharEntriesByLevel (" + moduleID + ", " + LevelMax + ", " + LevelMin + ") - No Tables Returned");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  arrGuildEntries.Add(new GuildEntry(dr));
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         return arrGuildEntries;
      }

      /// <summary>
      /// This is used in loading stats, returns a nice list of char entry stat LIs specifically grouped based on a char's guild rank id, used in guild engine (and in the custom object if you use this provider)
      /// </summary>
      /// <param name="guildRank"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<QuickStatListItem> GetEntryStatsLIs_ByGuildRank(int moduleID, int guildRank, bool mainsOnly)
      {
         List<QuickStatListItem> arrStatLIs = new List<QuickStatListItem>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }


            // Rows become QuickStatListItem objects rather than GuildEntry, so this result feeds
            // stat lists instead of entry lists.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharEntryStats_ByGuildRank", moduleID, guildRank, mainsOnly ? 1 : 0);
            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetEntryStatsLIs_ByGuildRank(" + moduleID + ", " + guildRank + ") - No Tables Returned");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  arrStatLIs.Add(new QuickStatListItem(dr));
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         return arrStatLIs;
      }

      /// <summary>
      /// This is used in loading stats, returns a nice list of char entry stat LIs grouped based on a stat entry and stat type, used in guild engine (and in the custom object if you use this provider).
      /// </summary>
      /// <param name="statTypeEnum"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(int moduleID, string statEntry, WarcraftStatTypes statTypeEnum, bool mainsOnly)
      {
         // Turns the enum into its numeric type id through WGRConstants and calls the int
         // overload. Both overloads therefore share one procedure call, and this line itself sits
         // outside any try block.
         return GetEntryStatsLIs_ByStatEntryAndType(moduleID, statEntry, WGRConstants.WowStatType_Int(statTypeEnum), mainsOnly);
      }

      /// <summary>
      /// This is used in loading stats, returns a nice list of char entry stat LIs grouped based on a stat entry and stat type, used in guild engine (and in the custom object if you use this provider).
      /// </summary>
      /// <param name="statTypeID"></param>
      /// <param name="mainsOnly"></param>
      /// <returns></returns>
      public List<QuickStatListItem> GetEntryStatsLIs_ByStatEntryAndType(int moduleID, string statEntry, int statTypeID, bool mainsOnly)
      {
         List<QuickStatListItem> arrStatLIs = new List<QuickStatListItem>();
         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }


            // Argument order is module, stat entry, numeric type id, then the 1 or 0 mains flag.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_GetCharEntryStats_ByStatEntryAndType", moduleID, statEntry, statTypeID, mainsOnly ? 1 : 0);
            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetEntryStatsLIs_ByStatEntryAndType(" + moduleID + ", " + statEntry + ", " + statTypeID + ") - No Tables Returned");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  arrStatLIs.Add(new QuickStatListItem(dr));
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         return arrStatLIs;
      }      
      #endregion

      #region Typed Linq Methods

      #region DropDown Values
      /// <summary>
      /// used in DropDown building, returns dnn users associated with the portal's roster (used in guild engine)
      /// </summary>
      /// <param name="portalID"></param>
      /// <returns></returns>
      public List<DropDownVal> GetDropDowns_DnnUsers(int portalID)
      {
         // Builds key and value pairs for a user drop-down. On failure it returns an empty or
         // partial list after logging.
         List<DropDownVal> arrDnnUsers = new List<DropDownVal>();

         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DropDownVals_DnnUsers", portalID);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetDropDowns_DnnUsers - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  DropDownVal s = new DropDownVal();
                  // The key is the user id as a string, read through
                  // SqlDataUtils.RetrieveDbString, so the drop-down keys are text rather than
                  // numbers.
                  s.Key = SqlDataUtils.RetrieveDbString(dr["UserId"]);
                  // For example, a row with username "u1", FirstName "A" and LastName "B" gives
                  // the value "u1 (A B)".
                  s.Value = SqlDataUtils.RetrieveDbString(dr["username"]) + " (" + SqlDataUtils.RetrieveDbString(dr["FirstName"]) + " " + SqlDataUtils.RetrieveDbString(dr["LastName"]) + ")";
                  arrDnnUsers.Add(s);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrDnnUsers;
      }

      /// <summary>
      /// used in DropDown building, returns dnn users and restricts them to a specific count.  used for autocomplete
      /// </summary>
      /// <param name="portalID"></param>
      /// <returns></returns>
      public List<DropDownVal> GetDropDowns_DnnUsers_Partial(int portalID, string userName, int count)
      {
         List<DropDownVal> arrDnnUsers = new List<DropDownVal>();

         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // Appends % to the typed text and sends it as a prefix pattern, so "ab" is passed as
            // "ab%". The count argument caps how many matches the procedure is asked to return.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DropDownVals_DnnUsers_Partial", portalID, userName + "%", count);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetDropDowns_DnnUsers_Partial - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  DropDownVal s = new DropDownVal();
                  s.Key = SqlDataUtils.RetrieveDbString(dr["UserId"]);
                  // Autocomplete values hold the username only, without the first and last name
                  // suffix used by the full list.
                  s.Value = SqlDataUtils.RetrieveDbString(dr["username"]);
                  arrDnnUsers.Add(s);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrDnnUsers;
      }

      /// <summary>
      /// used in DropDown building, returns all main chars (used in guild engine)
      /// </summary>
      /// <returns></returns>
      public List<DropDownVal> GetDropDowns_MainChars(int moduleID)
      {
         List<DropDownVal> arrMainChars = new List<DropDownVal>();

         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }


            // Lists the main characters of one module, keyed by char_id.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DropDownVals_MainChars", moduleID);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetDropDowns_MainChars - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  DropDownVal s = new DropDownVal();
                  s.Key = SqlDataUtils.RetrieveDbString(dr["char_id"]);
                  // For example, a row with char_name "X", char_class "Y" and char_lvl 60 gives
                  // the value "X (Y, level 60)".
                  s.Value = SqlDataUtils.RetrieveDbString(dr["char_name"]) + " (" + SqlDataUtils.RetrieveDbString(dr["char_class"]) + ", level " + SqlDataUtils.RetrieveDbString(dr["char_lvl"]) + ")";
                  arrMainChars.Add(s);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }

         return arrMainChars;
      }

      /// <summary>
      /// used in DropDown building, returns main chars whose names start with the given text, restricted to a specific count.  used for autocomplete
      /// </summary>
      /// <returns></returns>
      public List<DropDownVal> GetDropDowns_MainChars_Partial(int moduleID, string charName, int count)
      {
         List<DropDownVal> arrMainChars = new List<DropDownVal>();

         try
         {
            if (ConnectionString == null)
            {
               throw new NoConnectStringValueSpecified();
            }

            // As with the user autocomplete, % is appended to the name text and count limits the
            // rows requested.
            DataSet ds = SqlHelper.ExecuteDataset(ConnectionString, DatabaseOwner + ObjectQualifier + "IXNELIO_WGRDNN_DropDownVals_MainChars_Partial", moduleID, charName + "%", count);

            if (ds.Tables.Count <= 0)
            {
               throw new ApplicationException("MelviVan.WoWGuildRoster.Data.WGR_DnnSqlDataProvider.GetDropDowns_MainChars_Partial - No Tables Returned");
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
               foreach (DataRow dr in ds.Tables[0].Rows)
               {
                  DropDownVal s = new DropDownVal();
                  s.Key = SqlDataUtils.RetrieveDbString(dr["char_id"]);
                  // Only the character name is shown, so two mains with the same name can be told
                  // apart only by their char_id keys.
                  s.Value = SqlDataUtils.RetrieveDbString(dr["char_name"]);
                  arrMainChars.Add(s);
               }
            }
         }
         catch (Exception ex)
         {
            WoWGuildRosterException err = new WGRGeneralError(ex);
            err.WriteExceptionToDB();
         }
         // Returns the list in whatever state it reached. Callers should treat an empty list as
         // either no match or a logged failure.
         return arrMainChars;
      } 
      #endregion
      #endregion      
      #endregion
   }
}
