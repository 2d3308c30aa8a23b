    /// <summary>
    /// pSistem_Konfigurasi class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Konfigurasi {
        
        protected global::System.Web.UI.WebControls.Label ulbl_title;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Userid;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nama;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Tahap;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Transfer;
        
        protected global::System.Web.UI.WebControls.Panel upnl_tahap;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_NewPwd;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_UlangPwd;
        
        protected global::System.Web.UI.WebControls.Panel upnl_pwdnew;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_ok;
        
        protected global::System.Web.UI.WebControls.Label ulbl_Error;
        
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
