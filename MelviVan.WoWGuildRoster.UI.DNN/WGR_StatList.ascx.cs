/*
 * Shows a list of GuildEntryStat items in a data grid under an optional title. The parent module
 * ID is kept in a label's text, so it survives postbacks. Assigning StatList binds the grid at
 * once, and the title label hides itself when given an empty string.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MelviVan.WoWGuildRoster.Business;
using MelviVan.WoWGuildRoster.Data;

using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Framework;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// Summary description for WGR_StatList.
    /// </summary>
    public partial class WGR_StatList : PortalModuleBase
    {
        #region "Properties"
        /// <summary>
        /// Empty or non-numeric label text returns -1, so an unset parent reads as no parent.
        /// </summary>
        public int ParentModuleID
        {
            get
            {
                try
                {
                    return int.Parse(this.lblParentModuleID.Text);
                }
                catch
                {
                    return -1;
                }
            }
            set
            {
                this.lblParentModuleID.Text = value.ToString();
            }
        }
        /// <summary>
        /// Write-only: each assignment sets the grid's data source and binds it at once.
        /// </summary>
        public List<MelviVan.WoWGuildRoster.Business.GuildEntryStat> StatList
        {
            set
            {
                dgStatList.DataSource = value;
                dgStatList.DataBind();
            }
        }
        /// <summary>
        /// Setting an empty string hides the title label rather than showing a blank line.
        /// </summary>
        public string StatListTitle
        {
            set
            {
                lblStatListTitle.Text = value;
                lblStatListTitle.Visible = (value != "");
            }
        }
        #endregion

        #region "Event Handlers & Console Controls"
        #region "Internal Procedures"
        /// <summary>
        /// Rebinds the grid to its current data source, but only when a parent module ID above zero
        /// has been set.
        /// </summary>
        protected void BindDataToDatagrid()
        {
            if (ParentModuleID > 0)
            {
                this.dgStatList.DataBind();
            }
        }
        #endregion
        #region "Event Handlers"
        /// <summary>
        /// Page_Load runs when the control is loaded.
        /// </summary>
        protected void Page_Load(System.Object sender, System.EventArgs e)
        {
            //  Intialize whatever needs to be initialized.
            try
            {
                if (!Page.IsPostBack)
                {
                }
            }
            catch (Exception exc)
            {
                //  Show an error message
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #region "Console Control Events"

        #endregion
        #endregion
        #endregion
    } //  End Class
}   //  End namespace
