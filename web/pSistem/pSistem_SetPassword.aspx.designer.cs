    /// <summary>
    /// pSistem_SetPassword class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_SetPassword {
        
        protected global::System.Web.UI.WebControls.TextBox utxt_Pwd;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_NewPwd;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_UlangPwd;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_ubah;
        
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
