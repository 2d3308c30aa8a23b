    /// <summary>
    /// pSistem_Database1 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Database1 {
        
        protected global::System.Web.UI.WebControls.Label ulbl_olddb;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_olddb;
        
        protected global::System.Web.UI.WebControls.Label ulbl_file;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_file;
        
        protected global::System.Web.UI.WebControls.Label ulbl_newdb;
        
        protected global::System.Web.UI.WebControls.TextBox utxt_newdb;
        
        protected global::System.Web.UI.WebControls.Button ubtn_exec;
        
        protected global::System.Web.UI.WebControls.Label ulbl_error;
        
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
