    /// <summary>
    /// pSistem_Download2 class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Download2 {
        
        protected global::System.Web.UI.WebControls.GridView ugrv_list;
        
        protected global::System.Web.UI.WebControls.Label ulbl_error;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
        
        protected global::AtlasControlToolkit.ModalPopupProperties MPP1;
        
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
