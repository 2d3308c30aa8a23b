    /// <summary>
    /// pSistem_DefaultError class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_DefaultError {
        
        protected global::System.Web.UI.WebControls.Label label1;
        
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
