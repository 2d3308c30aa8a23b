    /// <summary>
    /// pSistem_Konfigurasi4 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Konfigurasi4 {
        
        protected global::System.Web.UI.WebControls.Label ulbl_title;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Unitkey;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdunit;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Lookup_unit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmunit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdkegunit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nukeg;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup_keg;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmkegunit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdkegunit2;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nukeg2;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup_keg2;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmkegunit2;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Transfer;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Delete;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_ok;
        
        protected global::System.Web.UI.WebControls.Label ulbl_Error;
        
        protected global::System.Web.UI.WebControls.ListBox ulist_status;
        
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
