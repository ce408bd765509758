using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebClient
{
    /// <summary>
    /// A GridView whose Delete command works as in ASP.NET: RowDeleting gets the index of the row clicked,
    /// and CommandArgument is left to the page (the Scheduler's grids carry the record's ID there).
    /// Mono's GridView takes CommandArgument as the row index, and fails on an ID.
    /// </summary>
    public class IDCommandGridView : GridView
    {
        protected override bool OnBubbleEvent(object source, EventArgs e)
        {
            GridViewCommandEventArgs args = e as GridViewCommandEventArgs;
            if (args == null || args.CommandName != "Delete")
                return base.OnBubbleEvent(source, e);
            OnRowCommand(args);
            OnRowDeleting(new GridViewDeleteEventArgs(((GridViewRow)((Control)args.CommandSource).NamingContainer).RowIndex));
            return true;
        }
    }
}
