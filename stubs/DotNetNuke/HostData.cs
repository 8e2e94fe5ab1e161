// Stand-in for DotNetNuke (DNN): the data access of the stand-in host. DNN keeps its users, roles, portals,
// modules and settings in its own tables; here they are the tables and procedures of stubs/dnn-host/App_Data/host.sql,
// in the module's database, reached through the DNN data provider's connection string in web.config.
using System.Data;
using DotNetNuke.Framework.Providers;
using Microsoft.ApplicationBlocks.Data;

namespace DotNetNuke.Data
{
    internal static class HostData
    {
        internal static string ConnectionString
        {
            get
            {
                ProviderConfiguration config = ProviderConfiguration.GetProviderConfiguration("data");
                Provider provider = (Provider)config.Providers[config.DefaultProvider];
                return System.Configuration.ConfigurationManager.AppSettings[provider.Attributes["connectionStringName"]];
            }
        }

        internal static DataTable Execute(string procedure, params object[] values)
        {
            return SqlHelper.ExecuteDataset(ConnectionString, procedure, values).Tables[0];
        }

        internal static void ExecuteNonQuery(string procedure, params object[] values)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, procedure, values);
        }
    }
}
