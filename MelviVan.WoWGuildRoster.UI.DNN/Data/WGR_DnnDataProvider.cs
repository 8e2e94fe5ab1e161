/*
 * Abstract data-provider base derived from DataProvider; it adds only a protected constructor and
 * declares no operations of its own.
 */
using DotNetNuke;
using Microsoft.ApplicationBlocks.Data;

namespace MelviVan.WoWGuildRoster.Data
{
	public abstract class WGR_DnnDataProvider : DataProvider
	{
		#region " Constructors "
        protected WGR_DnnDataProvider() {}
        #endregion

        #region " Abstract methods "

        #endregion

        #region " Helper Methods "
        #endregion
    } // End Class
}   //  End namespace
