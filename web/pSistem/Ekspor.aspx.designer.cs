    /// <summary>
    /// pSistem_Ekspor class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Ekspor {
        
        protected global::System.Web.UI.WebControls.Label ulbl_title_filter;
        
        protected global::System.Web.UI.WebControls.Label Label4;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_data;
        
        protected global::System.Web.UI.WebControls.TextBox otxt_Unitkey;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_replace;
        
        protected global::System.Web.UI.WebControls.Label Label2;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdunit;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Lookup;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmunit;
        
        protected global::System.Web.UI.WebControls.Label ulbl_file;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_file;
        
        protected global::System.Web.UI.WebControls.Button Browse;
        
        protected global::System.Web.UI.WebControls.Label Label1;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Thn;
        
        protected global::System.Web.UI.WebControls.Label ulbl_olddb;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_olddb;
        
        protected global::System.Web.UI.WebControls.Label ulbl_newdb;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_newdb;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Replace;
        
        protected global::System.Web.UI.WebControls.Button ubtn_exec;
        
        protected global::System.Web.UI.WebControls.Button ubtn_reset;
        
        protected global::System.Web.UI.WebControls.Label Label5;
        
        protected global::System.Web.UI.WebControls.LinkButton ulink_download;
        
        protected global::System.Web.UI.WebControls.Panel upnl_link;
        
        protected global::System.Web.UI.WebControls.Label ulbl_error;
        
        protected global::System.Web.UI.WebControls.Panel Panel3;
        
        protected global::System.Web.UI.WebControls.Label Label9;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_thang;
        
        protected global::System.Web.UI.WebControls.Button Terima;
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        protected global::System.Web.UI.WebControls.Label Label12;
        
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        
        protected global::System.Web.UI.WebControls.Panel Panel2;
        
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
