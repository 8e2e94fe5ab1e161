namespace MelviVan.WoWGuildRoster.UI.DNN {
	public partial class WGR_CharList {
		protected global::System.Web.UI.WebControls.Label lblParentModuleID;
		protected global::System.Web.UI.WebControls.Label lblParentPortalID;
		protected global::System.Web.UI.WebControls.Label lblSectionLoadType;
		protected global::System.Web.UI.WebControls.CheckBox chbShowMainsOnly;
		protected global::System.Web.UI.WebControls.CheckBox chbArmoryStyleCols;
		protected global::System.Web.UI.WebControls.Label lblMinLevel;
		protected global::System.Web.UI.WebControls.Label lblMaxLevel;
		protected global::System.Web.UI.WebControls.Label lblRowsize;
		protected global::System.Web.UI.WebControls.Image imgSectionImage;
		protected global::System.Web.UI.WebControls.Label lblDisplayTitle;
		protected global::System.Web.UI.WebControls.Label lblSectionTitle;
		protected global::System.Web.UI.WebControls.Label lblSectionSep;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnPagerTop;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnResults;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnPagerBottom;
	}
}
