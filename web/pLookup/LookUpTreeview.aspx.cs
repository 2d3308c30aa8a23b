/*
 * Creates the business object named by key0 and copies onto it each non-null property of
 * Session["LookupPar"] that it also has, matched by name. It then passes the rows of the Query
 * view to Show with the five columns, the fifth also serving as the level column.
 */
using System;
using System.Reflection;
using eko.FlexDataAccess.Persistent;

// LookUpTreeview.aspx?key0=<BO name>&key1..key5=<columns>&Level=n&Query=<view key>&RET_...: the view of
// <key0>Control, filtered by Session["LookupPar"], indented by its level column (key5)
public partial class pLookup_LookUpTreeview : LookUpPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // GetType with true throws when no such type exists, so an unknown key0 fails the request
        // rather than yielding null.
        PersistentObject bo = (PersistentObject)Activator.CreateInstance(Type.GetType("Usadi.Valid49.BO." + Request["key0"] + "Control", true));
        object par = Session["LookupPar"];
        if (par != null)
            foreach (PropertyInfo p in par.GetType().GetProperties())
            {
                PropertyInfo q = bo.GetType().GetProperty(p.Name);
                if (q != null && p.GetValue(par, null) != null)
                    q.SetValue(bo, p.GetValue(par, null), null);
            }
        string[] cols = { Request["key1"], Request["key2"], Request["key3"], Request["key4"], Request["key5"] };
        Show(bo.View(Request["Query"]), cols, cols[4], Request["Level"]);
    }
}
