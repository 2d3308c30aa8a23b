    /// <summary>
    /// pSistem_Download class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// </remarks>
    public partial class pSistem_Download {
        
        protected global::System.Web.UI.WebControls.Label ulbl_file;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
        
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
        
        protected global::System.Web.UI.WebControls.Label ulbl_error;
        
        protected global::System.Web.UI.WebControls.Panel pnlUpload;
        
        protected global::System.Web.UI.WebControls.Label ulbl_title_list;
        
        protected global::System.Web.UI.WebControls.GridView ugrv_list;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Add;
        
        protected global::System.Web.UI.WebControls.HiddenField utxt_Param;
        
        protected global::System.Web.UI.WebControls.ImageButton ubtn_Delete;
        
        protected global::Microsoft.Web.UI.UpdatePanel UpdatePanel2;
        
        protected global::System.Web.UI.WebControls.Panel upnl_form_filter;
        
        protected global::System.Web.UI.WebControls.Label ulbl_title_form;
        
        protected global::Microsoft.Web.UI.UpdatePanel UpdatePanel1;
        
        protected global::System.Web.UI.WebControls.Panel upnl_form_detil;
        
        protected global::System.Web.UI.WebControls.Button hiddenButton;
        
        protected global::AtlasControlToolkit.ModalPopupProperties MPP1;
        
        protected global::AtlasControlToolkit.ModalPopupExtender MPE;
        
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
