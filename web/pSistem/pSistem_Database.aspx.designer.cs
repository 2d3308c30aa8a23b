    /// <summary>
    /// pSistem_Database class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Database {
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_data;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_format;
        
        protected global::System.Web.UI.WebControls.Panel PnlFormat;
        
        protected global::System.Web.UI.WebControls.TextBox otxt_Unitkey;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdunit;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Lookup;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmunit;
        
        protected global::System.Web.UI.WebControls.Panel PnlUnit;
        
        protected global::System.Web.UI.WebControls.Label ulbl_file;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputFile utxt_file;
        
        protected global::System.Web.UI.WebControls.Panel PnlFile;
        
        protected global::System.Web.UI.WebControls.Label Label6;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Thn;
        
        protected global::System.Web.UI.WebControls.Label Label7;
        
        protected global::System.Web.UI.WebControls.Calendar ucal_Tgl;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_kdgaji;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_bulan;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_dbinter;
        
        protected global::System.Web.UI.WebControls.Panel Pnldbinter;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_olddb;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_newdb;
        
        protected global::System.Web.UI.WebControls.Panel Pnldbrkpd;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Replace1;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_delin;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_copy;
        
        protected global::System.Web.UI.WebControls.Label Label11;
        
        protected global::System.Web.UI.WebControls.Button ubtn_exec;
        
        protected global::System.Web.UI.WebControls.Button ubtn_reset;
        
        protected global::System.Web.UI.WebControls.LinkButton ulink_download;
        
        protected global::System.Web.UI.WebControls.Panel upnl_link;
        
        protected global::System.Web.UI.WebControls.Label ulbl_error;
        
        protected global::System.Web.UI.WebControls.Panel Panel3;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_thang;
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
