    /// <summary>
    /// pSistem_SetPeriode class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_SetPeriode {
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Userid;
        
        protected global::System.Web.UI.WebControls.Image ubtn_Lookup;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Nama;
        
        protected global::System.Web.UI.WebControls.DropDownList uddl_Periode;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_ok;
        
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
