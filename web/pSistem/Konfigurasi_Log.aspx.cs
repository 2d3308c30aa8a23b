/*
 * Shows diagnostic text in a multi-line box chosen by the id query value. "990" lists the method
 * log entries held in Session["MethodLog"], and "991" flattens the master page's Menu1 into one
 * path per line. PrintMenu walks the menu recursively, prefixing each path with the session's MENU
 * value.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using CoreNET.Common.UI;

public partial class pSistem_Log : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.TextBox1.Text = "";
            this.TextBox1.TextMode = TextBoxMode.MultiLine;
            if (this.Request["id"] == "990")
            {
                ArrayList lMetodes= (ArrayList)Session["MethodLog"];
                // An empty list is stored when none exists, so later readers of MethodLog find
                // one.
                if (lMetodes == null)
                {
                    lMetodes = new ArrayList();
                    Session["MethodLog"] = lMetodes;
                }
                for (int i = 0; i < lMetodes.Count; i++)
                {
                    TextBox1.Text += lMetodes[i] + "\n";
                }
            }
            else if (this.Request["id"] == "991")
            {
                ArrayList lMetodes = new ArrayList();
                Menu m = (Menu)Page.Master.FindControl("Menu1");
                String pre = (string)Session["MENU"]; 
                for (int i = 0; i < m.Items.Count; i++)
                {
                    PrintMenu(pre, m.Items[i], lMetodes);
                }
                for (int i = 0; i < lMetodes.Count; i++)
                {
                    TextBox1.Text += lMetodes[i] + "\n";
                }
            }

        }
    }

    /// <summary>
    /// Inner items add their own path and pass it down, while leaves add their path without
    /// recursing. With pre "M", item "A" and child "B", the list gets "M&gt;A" and then
    /// "M&gt;A&gt;B".
    /// </summary>
    private void PrintMenu(String pre, MenuItem item, ArrayList list)
    {
        if (item.ChildItems.Count == 0)
        {
            list.Add(pre+">"+item.Text);
            return;
        }
        else
        {
            pre = pre+ ">"+item.Text;
            list.Add(pre);
        }
        for (int i = 0; i < item.ChildItems.Count; i++)
        {
            PrintMenu(pre, item.ChildItems[i], list);
        }

    }

    /// <summary>
    /// Clears the text box and the error label; any failure is shown in the label and as a page
    /// message.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            this.TextBox1.Text = "";
            this.ulbl_error.Text = "";
        }
        catch (Exception err)
        {
            ulbl_error.Text = UtilityUI.GetExceptionMessage(err);
            UtilityUI.AddMessage(this.Page, err);
        }

    }
}
