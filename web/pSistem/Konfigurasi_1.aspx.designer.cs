    /// <summary>
    /// pSistem_Konfigurasi5 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Konfigurasi5 {
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Unitkey;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Kdunit;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Lookup_unit;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nmunit;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Thn;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_thang;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputFile utxt_file;
        
        protected global::System.Web.UI.WebControls.Button ubtn_exec;
        
        protected global::System.Web.UI.WebControls.Label ulbl_Error;
        
        protected global::System.Web.UI.WebControls.GridView GV_Kirim;
        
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
