/*
 * Builds eight rows of time and temperature text boxes and maps them to and from arrays. The
 * getters skip rows where both boxes are blank, so the two arrays stay aligned row for row. The
 * setters fill rows from the top and clear the rest. The temperature setter converts stored °F to
 * °C when session TempUnitF is "0".
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

/// <summary>
/// The set points of one profile, as rows of a time text box and a temperature text box
/// </summary>
public class NodeMonitorTab_SetPointSettings : System.Web.UI.UserControl
{
    #region Class Members
    private const int intRowCount = 8;
    protected Table tblSetPoints;
    private TextBox[] arrTimeTextBox = new TextBox[intRowCount];
    private TextBox[] arrTempTextBox = new TextBox[intRowCount];
    #endregion

    #region Page Events
    /// <summary>
    /// The boxes are created in OnInit on every request, with the same IDs, so they exist before
    /// ASP.NET loads view state and posted values into them.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        for (int i = 0; i < intRowCount; i++)
        {
            arrTimeTextBox[i] = new TextBox { ID = "txtTime" + i, Columns = 6 };
            arrTempTextBox[i] = new TextBox { ID = "txtTemp" + i, Columns = 4 };
            TableRow row = new TableRow();
            row.Cells.Add(new TableCell());
            row.Cells.Add(new TableCell());
            row.Cells[0].Controls.Add(arrTimeTextBox[i]);
            row.Cells[1].Controls.Add(arrTempTextBox[i]);
            tblSetPoints.Rows.Add(row);
        }
    }
    #endregion

    #region Properties
    /// <summary>
    /// The times of the filled rows, in order (time of day, on 1900-01-01)
    /// </summary>
    public DateTime[] SetPointTime
    {
        get
        {
            List<DateTime> lstTime = new List<DateTime>();
            for (int i = 0; i < intRowCount; i++)
            {
                // A time such as "7:30" becomes 1900-01-01 07:30. A row with only a temperature
                // has a blank time, which TimeSpan.Parse rejects with a FormatException.
                if (isRowFilled(i))
                    lstTime.Add(new DateTime(1900, 1, 1).Add(TimeSpan.Parse(arrTimeTextBox[i].Text)));
            }
            return lstTime.ToArray();
        }
        set
        {
            for (int i = 0; i < intRowCount; i++)
            {
                // With three values, rows 0 to 2 are set and rows 3 to 7 are blanked. Values past
                // the eighth are ignored.
                arrTimeTextBox[i].Text = i < value.Length ? value[i].ToString("HH:mm") : "";
            }
        }
    }

    /// <summary>
    /// The temperatures of the filled rows, in order, in the session's unit (the database holds °F)
    /// </summary>
    public string[] SetPointTemperature
    {
        get
        {
            List<string> lstTemp = new List<string>();
            for (int i = 0; i < intRowCount; i++)
            {
                if (isRowFilled(i))
                    lstTemp.Add(arrTempTextBox[i].Text.Trim());
            }
            return lstTemp.ToArray();
        }
        set
        {
            for (int i = 0; i < intRowCount; i++)
            {
                arrTempTextBox[i].Text = "";
                if (i < value.Length)
                {
                    arrTempTextBox[i].Text = value[i];
                    // For example, "68" °F gives (68 - 32) / 1.8 = 20, shown as "20". A value that
                    // is not an integer string makes int.Parse throw.
                    if (Session["TempUnitF"].ToString() == "0")
                        arrTempTextBox[i].Text = Math.Round((int.Parse(value[i]) - 32) / 1.8).ToString();
                }
            }
        }
    }
    #endregion

    #region Function
    private bool isRowFilled(int intRow)
    {
        // A row counts as filled when either box holds non-blank text.
        return arrTimeTextBox[intRow].Text.Trim() != "" || arrTempTextBox[intRow].Text.Trim() != "";
    }
    #endregion
}
