// Stand-in for the old Atlas controls that the pages' designers name: the Atlas assemblies are
// not to be had, so these small server-side replacements keep the pages' behaviour without the
// client-side part (no partial rendering, no animation).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI
{
    // renders its child controls
    public class UpdatePanel : PlaceHolder
    {
    }
}

namespace AtlasControlToolkit
{
    // holds its ModalPopupProperties
    public class ModalPopupExtender : PlaceHolder
    {
    }

    // Show() and Hide() show and hide the control named by PopupControlID
    public class ModalPopupProperties : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }

        public void Show() { Popup().Visible = true; }
        public void Hide() { Popup().Visible = false; }

        Control Popup() { return NamingContainer.FindControl(PopupControlID); }
    }

    public class UpdatePanelAnimationExtender : Control
    {
        public string TargetControlID { get; set; }
    }
}
