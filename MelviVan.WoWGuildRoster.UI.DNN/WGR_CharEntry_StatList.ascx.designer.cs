namespace MelviVan.WoWGuildRoster.UI.DNN
{
    public partial class WGR_CharEntry_StatList
    {
        protected System.Web.UI.WebControls.Label lblParentModuleID;
        protected System.Web.UI.WebControls.Label lblStatType;

        protected System.Web.UI.WebControls.Table tblBaseStats;
        protected System.Web.UI.WebControls.Label lblLbl_bStr;
        protected System.Web.UI.WebControls.Label lblVal_bStr;
        protected System.Web.UI.WebControls.Label lblLbl_bAgi;
        protected System.Web.UI.WebControls.Label lblVal_bAgi;
        protected System.Web.UI.WebControls.Label lblLbl_bSta;
        protected System.Web.UI.WebControls.Label lblVal_bSta;
        protected System.Web.UI.WebControls.Label lblLbl_bInt;
        protected System.Web.UI.WebControls.Label lblVal_bInt;
        protected System.Web.UI.WebControls.Label lblLbl_bSpi;
        protected System.Web.UI.WebControls.Label lblVal_bSpi;
        protected System.Web.UI.WebControls.Label lblLbl_bArmor;
        protected System.Web.UI.WebControls.Label lblVal_bArmor;

        protected System.Web.UI.WebControls.Table tblMelee;
        protected System.Web.UI.WebControls.Label lblLbl_mWeapSk;
        protected System.Web.UI.WebControls.Label lblVal_mWeapSk;
        protected System.Web.UI.WebControls.Label lblLbl_mDmg;
        protected System.Web.UI.WebControls.Label lblVal_mDmg;
        protected System.Web.UI.WebControls.Label lblLbl_mSpd;
        protected System.Web.UI.WebControls.Label lblVal_mSpd;
        protected System.Web.UI.WebControls.Label lblLbl_mPower;
        protected System.Web.UI.WebControls.Label lblVal_mPower;
        protected System.Web.UI.WebControls.Label lblLbl_mHR;
        protected System.Web.UI.WebControls.Label lblVal_mHR;
        protected System.Web.UI.WebControls.Label lblLbl_mCritCh;
        protected System.Web.UI.WebControls.Label lblVal_mCritCh;

        protected System.Web.UI.WebControls.Table tblRanged;
        protected System.Web.UI.WebControls.Label lblLbl_rWeapSk;
        protected System.Web.UI.WebControls.Label lblVal_rWeapSk;
        protected System.Web.UI.WebControls.Label lblLbl_rDmg;
        protected System.Web.UI.WebControls.Label lblVal_rDmg;
        protected System.Web.UI.WebControls.Label lblLbl_rSpd;
        protected System.Web.UI.WebControls.Label lblVal_rSpd;
        protected System.Web.UI.WebControls.Label lblLbl_rPower;
        protected System.Web.UI.WebControls.Label lblVal_rPower;
        protected System.Web.UI.WebControls.Label lblLbl_rHR;
        protected System.Web.UI.WebControls.Label lblVal_rHR;
        protected System.Web.UI.WebControls.Label lblLbl_rCritCh;
        protected System.Web.UI.WebControls.Label lblVal_rCritCh;

        protected System.Web.UI.WebControls.Table tblSpell;
        protected System.Web.UI.WebControls.Label lblLbl_sBnsDmg;
        protected System.Web.UI.WebControls.Label lblVal_sBnsDmg;
        protected System.Web.UI.WebControls.Label lblLbl_sBnsHeal;
        protected System.Web.UI.WebControls.Label lblVal_sBnsHeal;
        protected System.Web.UI.WebControls.Label lblLbl_sHR;
        protected System.Web.UI.WebControls.Label lblVal_sHR;
        protected System.Web.UI.WebControls.Label lblLbl_sCritCh;
        protected System.Web.UI.WebControls.Label lblVal_sCritCh;
        protected System.Web.UI.WebControls.Label lblLbl_sPen;
        protected System.Web.UI.WebControls.Label lblVal_sPen;
        protected System.Web.UI.WebControls.Label lblLbl_sManaReg;
        protected System.Web.UI.WebControls.Label lblVal_sManaReg;

        protected System.Web.UI.WebControls.Table tblDefense;
        protected System.Web.UI.WebControls.Label lblLbl_dArmor;
        protected System.Web.UI.WebControls.Label lblVal_dArmor;
        protected System.Web.UI.WebControls.Label lblLbl_dDefense;
        protected System.Web.UI.WebControls.Label lblVal_dDefense;
        protected System.Web.UI.WebControls.Label lblLbl_dDodge;
        protected System.Web.UI.WebControls.Label lblVal_dDodge;
        protected System.Web.UI.WebControls.Label lblLbl_dParry;
        protected System.Web.UI.WebControls.Label lblVal_dParry;
        protected System.Web.UI.WebControls.Label lblLbl_dBlock;
        protected System.Web.UI.WebControls.Label lblVal_dBlock;
        protected System.Web.UI.WebControls.Label lblLbl_dResil;
        protected System.Web.UI.WebControls.Label lblVal_dResil;
    }
}
