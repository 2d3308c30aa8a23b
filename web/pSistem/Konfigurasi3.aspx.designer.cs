    /// <summary>
    /// pSistem_Konfigurasi3 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Konfigurasi3 {
        
        protected global::System.Web.UI.WebControls.Label ulbl_title;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Userid;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nama;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Unitkey;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdunit;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup_unit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmunit;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_TahapFrom;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Tahap;
        
        protected global::System.Web.UI.WebControls.CheckBox uchk_Transfer;
        
        protected global::System.Web.UI.WebControls.Calendar ucal_Tgl;
        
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
