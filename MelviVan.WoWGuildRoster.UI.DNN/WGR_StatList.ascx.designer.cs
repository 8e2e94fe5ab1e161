namespace MelviVan.WoWGuildRoster.UI.DNN
{
    public partial class WGR_StatList
    {
        protected System.Web.UI.WebControls.Label lblParentModuleID;
        protected System.Web.UI.WebControls.Label lblStatListTitle;
        protected System.Web.UI.WebControls.DataGrid dgStatList;
    }
}
