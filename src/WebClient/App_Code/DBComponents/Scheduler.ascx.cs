/*
 * Lets a user edit a node group's heating and cooling set points, week day and week end schedules,
 * holidays and special days. The dropdown's values have the form "id;type". The numeric part keys
 * every database and business-layer call. The type part picks the boxes that displayGroupSetPoint
 * fills and the save path that UpdateScheduleSetPoint takes, while UpdateUI picks the visible
 * panel from the group type the business layer reports. A MultiView holds five views, and the
 * active view index decides which profile type is loaded into which
 * NodeMonitorTab_SetPointSettings editor. Stored temperatures are Fahrenheit; when Session
 * TempUnitF is "0" the boxes show Celsius and every save converts back, while hdnProfileID carries
 * the edited profile across postbacks with "0" meaning none.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class GroupInfo_Scheduler : System.Web.UI.UserControl
{
    #region Class Members
    WPT_Common objCommon = new WPT_Common();
    /// <summary>
    /// Most handlers and refresh methods re-read this from the dropdown through getNodeGroupID
    /// before using it, so it holds the group of the latest such call within the current request.
    /// </summary>
    public int g_NodeGroupID; // this is used in the SubMenu user control for refreshing the page for the new group
    protected NodeMonitorTab_SetPointSettings objSetPointSettings;
    /// <summary>
    /// Created anew with the control on every request, so flags set on it, such as SpecialDayFlag
    /// and SpecialDay in btnAddSpecialDay_Click, last only for that one request.
    /// </summary>
    WPT_BusinessLayer objBusinessLayer = new WPT_BusinessLayer();
    // For database connection 
    DBComponents objDBComponent = new DBComponents();
    #endregion
    #region Properties
    /// <summary>
    /// Hides the inherited Profile member with the same context profile cast to DefaultProfile; the
    /// cast throws if the profile is of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    /// <summary>
    /// Hides the inherited ApplicationInstance with the running application cast to the site's
    /// global_asax class, giving typed access to it.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    #endregion
    #region Page Events
    /// <summary>
    /// Runs the first-request setup: it selects the first menu item and view 0, binds the group
    /// list, then shows the panel for the selected group. Postbacks skip all of it, so handlers
    /// such as Menu1_MenuItemClick and ddlNodeGroup_SelectedIndexChanged do the refreshing then.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Menu1.Items[0].Selected = true;
            this.MultiView1.ActiveViewIndex = 0;
            ddlNodeGroup.DataBind();
            if (ddlNodeGroup.Items.Count > 0)
            {
                // Values look like "7;DB_GROUP". The length check keeps very short values away
                // from Split, whose element [1] must exist. UpdateUI uses this type text only when
                // the business layer reports no known group type.
                if (ddlNodeGroup.SelectedValue.Length > 2)
                    this.UpdateUI(ddlNodeGroup.SelectedValue.Split(';')[1]);
                
            }
        }
    }
    /// <summary>
    /// This pre_render event cannot be called within PostBack ( Ajax can do )
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void Page_PreRender(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // PreRender runs after Page_Load, so the dropdown is already bound and its selection
            // gives the group whose set points view 0 shows.
            g_NodeGroupID = getNodeGroupID();
            if (MultiView1.ActiveViewIndex == 0)
            {
                displayGroupSetPoint(g_NodeGroupID);
            } // end if
            // When TempUnitF is "0" the set-point boxes hold Celsius values, so every label is
            // switched to °C; otherwise the labels keep their markup text. Session["TempUnitF"]
            // must be set before the control loads, as ToString on a missing key throws.
            if (Session["TempUnitF"].ToString() == "0")
            {
                //changing labels in group info page
                Label5.Text = "Occupied Setpoint (°C)";
                Label6.Text = "Unoccupied Setpoint (°C)";

                //changing labels in Mixed DB+WPT Group page
                DB_Occupied_Cool_Above_Label.Text = "Cool Above(°C)";
                DB_Occupied_Heat_Below_Label.Text = "Heat Below(°C)";
                DB_Unoccupied_Cool_Above_Label.Text = "Cool Above(°C)";
                DB_Unoccupied_Heat_Below_Label.Text = "Heat Below(°C)";

                // changing lables in WPT Panel for DB+WPT Group
                HYBRID_Occupied_Cool_Above_Label.Text = "Cool Above(°C)";
                HYBRID_Occupied_Heat_Below_Label.Text = "Heat Below(°C)";
                HYBRID_Unoccupied_Cool_Above_Label.Text = "Cool Above(°C)";
                HYBRID_Unoccupied_Heat_Below_Label.Text = "Heat Below(°C)";
                HYBRID_Occupied_Setpoint_Label.Text = "Occupied Setpoint (°C)";
                HYBRID_Unoccupied_Setpoint_Label.Text = "Unoccupied Setpoint (°C)";
            }
        }
    }
    #endregion

    #region Button Event Handlers
    /// <summary>
    /// Action to start when any menu button ( WeekDay , WeekEnd Schedule or Holiday Schedule are clicked)
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">MenuEventArgs</param>
    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {
        // The clicked menu item's Value must be integer text that names a view index, or int.Parse
        // throws.
        this.MultiView1.ActiveViewIndex = int.Parse(e.Item.Value);
        // Hides any message left over from the previous view before the new one is shown.
        this.objWPT_DisplayMessage.Visible = false;
        // Reapplies the panel for the selected group, with the same "id;type" length guard as
        // Page_Load.
        if (ddlNodeGroup.Items.Count > 0)
        {
            if (ddlNodeGroup.SelectedValue.Length > 2)
                this.UpdateUI(ddlNodeGroup.SelectedValue.Split(';')[1]);
            
        }
    }
    /// <summary>
    /// Action to start when the view (Node Group Settings /WeekDay/ WeekEnd /Holiday Schedule) are changed
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void MultiView1_ActiveViewChanged(object sender, EventArgs e)
    {
        // Rebinds the group list before reading the selection, since the profile and grid lookups
        // below all go through getNodeGroupID.
        ddlNodeGroup.DataBind();
        // Views 1 and 2 are the week day and week end editors. The group's profile of the matching
        // type is looked up and its ID kept in hdnProfileID, which the update buttons later send
        // to UpdateProfile. Other views reset it to "0", so no stale ID reaches them.
        if (this.MultiView1.ActiveViewIndex == 1 ||this.MultiView1.ActiveViewIndex == 2)
        {
            hdnProfileID.Value = getProfileID(getNodeGroupID()).ToString();
            displaySetPointValue(hdnProfileID.Value);
        }
        else
        {
            hdnProfileID.Value = "0";
        }
        // View 3 lists holidays. View 4 lists special days and resets its form to add mode through
        // InitSpecialDayPage.
        if (this.MultiView1.ActiveViewIndex == 3)
        {
            refreshHolidayGrid();
        }
        else if (this.MultiView1.ActiveViewIndex == 4)
        {
            refreshSpecialdayGrid();
            InitSpecialDayPage();
        }

    }
    /// <summary>
    /// Action to start when the Button with the text 'Go' is clicked
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnScheduleGo_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Update of the Profile
    /// Note - The Controller will receive only those profiles with changes
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnUpdateWeekDay_Click(object sender, EventArgs e)
    {
        try
        {
            // Reads the edited times and temperatures from the week day editor. They go to
            // UpdateProfile as two arrays whose entries pair up by index.
            DateTime[] arrSetPointTime = SetPoints1.SetPointTime;
            string[] arrSetPointTemp = SetPoints1.SetPointTemperature;
            // Saves as profile type 1 named "Week Day", the type getProfileID maps view 1 to, for
            // the profile in hdnProfileID. A false result shows an error and keeps the message
            // control visible; any exception ends in displayException.
            if (objBusinessLayer.UpdateProfile(hdnProfileID.Value, "Week Day", 1, getNodeGroupID(), arrSetPointTime, arrSetPointTemp, Session["UserID"].ToString()))
            {
                objWPT_DisplayMessage.Message = "Successfully Updated.";
                objWPT_DisplayMessage.DisplayMessageBox();
                objWPT_DisplayMessage.Visible = false;
            }
            else
            {
                objWPT_DisplayMessage.Message = "Failed to Update.";
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
            }

        }
        catch (Exception ex)
        {
            displayException(ex);

        }

    }
    /// <summary>
    /// Update of the Profile
    /// Note - The Controller will receive only those profiles with changes
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnUpdateWeekEnd_Click(object sender, EventArgs e)
    {
        try
        {
            DateTime[] arrSetPointTime = SetPoints2.SetPointTime;
            string[] arrSetPointTemp = SetPoints2.SetPointTemperature;
            // Same flow as the week day save, with the week end editor and profile type 2.
            if (objBusinessLayer.UpdateProfile(hdnProfileID.Value, "Week End", 2, getNodeGroupID(), arrSetPointTime, arrSetPointTemp, Session["UserID"].ToString()))
            {
                objWPT_DisplayMessage.Message = "Successfully Updated.";
                objWPT_DisplayMessage.DisplayMessageBox();
                objWPT_DisplayMessage.Visible = false;
            }
            else
            {
                objWPT_DisplayMessage.Message = "Failed to Update.";
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
            }

        }
        catch (Exception ex)
        {
            displayException(ex);
        }

    }
    #region SpecialDay
    protected void btnAddSpecialDay_Click(object sender, EventArgs e)
    {
        try
        {
            // Special days use the third editor, and its arrays are read before any validation.
            DateTime[] arrSetPointTime = SetPoints3.SetPointTime;
            string[] arrSetPointTemp = SetPoints3.SetPointTemperature;
            DateTime specialDay = new DateTime();
            bool addSuccess = false;
            string strMessage = "";

            // The button reads "Update" only after a grid row was picked in
            // gvSpecialDay_SelectedIndexChanged. In add mode the hidden ID is reset to "0", so a
            // profile ID left by another view is not sent.
            if (btnAddSpecialDay.Text != "Update")
                hdnProfileID.Value = "0";
            
            // Flags the business layer for a special-day save before UpdateProfile runs; the date
            // itself is set only once it parses.
            objBusinessLayer.SpecialDayFlag = true;

            // Saving needs a non-blank date text, non-empty remarks and a date that parses.
            // Otherwise addSuccess stays false and the error branch below runs without any save
            // call.
            if (txtSpecialDay.Text.Trim() != "" && txtSpecialDayRemarks.Text != "" && DateTime.TryParse(txtSpecialDay.Text, out specialDay))
            {
                objBusinessLayer.SpecialDay = specialDay;

                // Profile type 4 matches view 4. The remarks text goes in the slot where the week
                // day and week end saves pass their profile names.
                addSuccess = objBusinessLayer.UpdateProfile(hdnProfileID.Value, txtSpecialDayRemarks.Text, 4, getNodeGroupID(), arrSetPointTime, arrSetPointTemp, Session["UserID"].ToString());

                if (addSuccess)
                {
                    objWPT_DisplayMessage.Message = "Successfully Added/Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    // After a success the grid is rebound and the form returns to add mode.
                    // InitSpecialDayPage also clears all three set-point editors and binds the
                    // grid again.
                    refreshSpecialdayGrid();
                    hdnProfileID.Value = "0";
                    objWPT_DisplayMessage.Visible = false;
                    btnAddSpecialDay.Text = "Add";
                    InitSpecialDayPage();
                }
            }
            // The error text starts from the business layer's message. It is replaced by a field
            // message when the date does not parse or the trimmed remarks are empty, and the date
            // check wins. Example: an empty date box yields "Failed to Add.Invalid Date".
            if (!addSuccess)
            {
                strMessage = objBusinessLayer.ErrorMessage;
                if (!DateTime.TryParse(txtSpecialDay.Text, out specialDay))
                {
                    strMessage = "Invalid Date";
                }
                else if (txtSpecialDayRemarks.Text.Trim() == "")
                {
                    strMessage = " Special day remarks are required";
                }

                objWPT_DisplayMessage.Message = "Failed to Add." + strMessage;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
            }
        }
        catch (Exception ex)
        {
            displayException(ex);
        }
    }


    protected void gvSpecialDay_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Each data row gets a browser confirm on its delete button. The ProfileName field is
            // run through JavaScriptStringEncode so quotes in it cannot end the script string, and
            // returning false from onclick stops the postback.
            ImageButton ibtnDelete = (ImageButton)e.Row.FindControl("linkbtnDelete");
            ibtnDelete.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record " +
                HttpUtility.JavaScriptStringEncode(Convert.ToString(DataBinder.Eval(e.Row.DataItem, "ProfileName"))) + "')");
        }
    }
    protected void gvSpecialDay_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Deletes only for the Delete command and only when Session SecurityLevel is "9"; at any
        // other level the click passes through and nothing is deleted. The command argument must
        // be the profile ID as integer text.
        if (e.CommandName == "Delete" && Session["SecurityLevel"].ToString() == "9")
        {
            int profileID = Convert.ToInt32(e.CommandArgument);
            bool deleteResult = objDBComponent.DeleteSpecialday(profileID);

            if (deleteResult)
            {
                // On a successful delete the form is reset and the grid is rebound without the
                // removed row.
                InitSpecialDayPage();
            }

        }
    }


    /// <summary>
    /// For a Delete command, GridView raises RowDeleting after RowCommand. This handler rebinds the
    /// grid, which is bound in code, and having a handler keeps GridView from throwing for an
    /// unhandled RowDeleting.
    /// </summary>
    protected void gvSpecialDay_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        refreshSpecialdayGrid();
    }
    protected void gvSpecialDay_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected row's data key holds the profile ID. Cells 2 and 3 are read as remarks and
        // date, so this depends on the grid's column order, and DateTime.Parse throws if cell 3
        // holds no date.
        int profileID = Convert.ToInt32(gvSpecialDay.SelectedDataKey.Value.ToString());

        string strRemarks = gvSpecialDay.SelectedRow.Cells[2].Text;
        DateTime specialDay = DateTime.Parse(gvSpecialDay.SelectedRow.Cells[3].Text);

        // Loads the picked special day into the form. View 4 is active here, so
        // displaySetPointValue fills SetPoints3 with its set points.
        hdnProfileID.Value = profileID.ToString();
        txtSpecialDayRemarks.Text = strRemarks;
        txtSpecialDay.Text = specialDay.ToShortDateString();
        displaySetPointValue(hdnProfileID.Value);

        // With the button reading "Update", btnAddSpecialDay_Click keeps hdnProfileID, so the next
        // save edits this profile instead of adding one.
        btnAddSpecialDay.Text = "Update";
        objWPT_DisplayMessage.Visible = false;
    }

    /// <summary>
    /// The grid is bound in code, so a page change needs an explicit rebind after the new index is
    /// set.
    /// </summary>
    protected void gvSpecialDay_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvSpecialDay.PageIndex = e.NewPageIndex;
        refreshSpecialdayGrid();
    }

    /// <summary>
    /// Returns the special-day view to add mode: clears all three editors, rebinds the grid,
    /// empties both fields, and sets the hidden ID to "0" and the button to "Add".
    /// </summary>
    private void InitSpecialDayPage()
    {
        setDefaultSettings();
        refreshSpecialdayGrid();
        txtSpecialDay.Text = "";
        txtSpecialDayRemarks.Text = "";
        hdnProfileID.Value = "0";
        btnAddSpecialDay.Text = "Add";
    }
    protected void btnCancelSpecialDay_Click(object sender, EventArgs e)
    {
        InitSpecialDayPage();
    }
    #endregion
    #region Holiday

    /// <summary>
    /// Same manual paging as the special-day grid.
    /// </summary>
    protected void gvHoliday_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvHoliday.PageIndex = e.NewPageIndex;
        refreshHolidayGrid();
    }
    protected void gvHoliday_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Same delete prompt as the special-day grid, showing the holiday's Remarks field.
            ImageButton ibtnDelete = (ImageButton)e.Row.FindControl("linkbtnDelete");
            ibtnDelete.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record " +
                HttpUtility.JavaScriptStringEncode(Convert.ToString(DataBinder.Eval(e.Row.DataItem, "Remarks"))) + "')");
        }

    }
    protected void gvHoliday_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Same "9" security-level gate as special days. The grid is not rebound here but in
        // gvHoliday_OnRowDeleting, which GridView raises after this command handler.
        if (e.CommandName == "Delete" && Session["SecurityLevel"].ToString() == "9")
        {
            int holidayID = Convert.ToInt32(e.CommandArgument);
            objDBComponent.DeleteHoliday(holidayID);
        }

    }


    protected void gvHoliday_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        refreshHolidayGrid();
    }

    protected void btnAddHoliday_Click(object sender, EventArgs e)
    {
        string errMessage = "";
        bool addSuccess = false;
        DateTime holiday = new DateTime();
        try
        {
            // A holiday needs a non-blank date, non-blank trimmed remarks and a date that parses.
            // AddHoliday reports its own failure text through errMessage.
            if (txtHolidayDay.Text.Trim() != "" && txtHolidayRemarks.Text.Trim() != "" && DateTime.TryParse(txtHolidayDay.Text, out holiday))
            {

                addSuccess = objDBComponent.AddHoliday(txtHolidayRemarks.Text, holiday, Session["UserID"].ToString(), getNodeGroupID(), ref errMessage);
            }
            else if (!DateTime.TryParse(txtHolidayDay.Text, out holiday))
            {
                errMessage = "Invalid Date";
            }
            else if (txtHolidayRemarks.Text.Trim() == "")
            {
                errMessage = " Holiday, remarks are required";
            }
            if (addSuccess)
            {
                objWPT_DisplayMessage.Message = "Successfully Added.";
                objWPT_DisplayMessage.DisplayMessageBox();
                objWPT_DisplayMessage.Visible = false;
                // Rebinding also empties both input boxes, ready for the next holiday.
                this.refreshHolidayGrid();
            }
            else
            {
                objWPT_DisplayMessage.Message = "Failed to Add." + errMessage;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
            }
        }
        catch (Exception ex)
        {
            displayException(ex);
        }
    }

    #endregion
    /// <summary>
    /// to update the groups set point
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>   

    protected void btnUpdateSetPoint_Click(object sender, EventArgs e)
    {
        try
        {
            // Save for WPT-only groups: takes the group, checks the two typed setpoints against
            // limits, then saves through UpdateScheduleSetPoint.
            g_NodeGroupID = getNodeGroupID();
            int intOccupancy = 0;
            int intUnOccupancy = 0;
            int intIsToDEnabled = 0;
            // TryParse leaves 0 for text that is not a whole number. In Celsius mode the value is
            // also converted: 22 becomes Math.Round(22*1.8+32) = Math.Round(71.6) = 72.
            int.TryParse(txtOccupancy.Text, out intOccupancy);
            int.TryParse(txtUnOccupancy.Text, out intUnOccupancy);

            if (Session["TempUnitF"].ToString() == "0") //for Celsius
            {
                int occupancy = 0;
                int.TryParse(txtOccupancy.Text, out occupancy);
                intOccupancy = Int16.Parse(Convert.ToString(Math.Round((occupancy * 1.8) + 32)));
                int unOccupancy = 0;
                int.TryParse(txtUnOccupancy.Text, out unOccupancy);
                intUnOccupancy = Int16.Parse(Convert.ToString(Math.Round((unOccupancy * 1.8) + 32)));
            }

            if (chkIsToDEnabled.Checked)
            {
                intIsToDEnabled = 1;
            }
            string errMsg = "";
            // Both limit checks get the text as typed, in the unit shown. The first failure shows
            // its error and returns before anything is saved.
            if (!(objBusinessLayer.ValidateWPTToFixLimits(txtOccupancy.Text, ref errMsg, false)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }
            if (!(objBusinessLayer.ValidateWPTToFixLimits(txtUnOccupancy.Text, ref errMsg, false)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }

            // With time-of-day off, the occupancy state is brought in line first through
            // UpdateNodeOccState. A failed save returns at once, leaving the error
            // UpdateScheduleSetPoint showed; a successful save is followed by a message chosen by
            // the occupancy result.
            if (intIsToDEnabled == 0)
            {
                bool isOccupancyUpdate = UpdateNodeOccState(g_NodeGroupID, intIsToDEnabled);
                if (!UpdateScheduleSetPoint())
                    return;
                if (isOccupancyUpdate)
                {
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    objWPT_DisplayMessage.Message = "Failed to Update.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }


            }
            else
            {
                // With time-of-day on, both setpoints are checked against the group through
                // ValidateSetTemp. The && stops at the first failure, so errMsg holds that check's
                // text.
                if (objBusinessLayer.ValidateSetTemp(g_NodeGroupID, txtOccupancy.Text, ref errMsg) && objBusinessLayer.ValidateSetTemp(g_NodeGroupID, txtUnOccupancy.Text, ref errMsg))
                {
                    UpdateScheduleSetPoint();
                }
                else
                {
                    objWPT_DisplayMessage.Message = errMsg;
                    // Instead of failing, the message is offered for confirmation. The ID must
                    // match the rendered client ID of Confirm_Button, whose handler
                    // btnConfirm_Click saves without these checks; renaming the button, this
                    // control's instance or its content placeholder changes that ID.
                    objWPT_DisplayMessage.ConfirmButtonID = "ctl00_ContentPlaceHolder1_Scheduler1_Confirm_Button";
                    objWPT_DisplayMessage.DisplayConfirmMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
            }


        }
        catch (Exception ex)
        {
            displayException(ex);

        }

    }

    /// <summary>
    /// Reads the group's stored row to decide whether its occupancy state needs resetting. Only
    /// when the stored row has time-of-day on and the caller passes 0 does it ask the business
    /// layer to set occupancy state 0, returning that call's result. Every other case returns true,
    /// and a group with no stored row returns false.
    /// </summary>
    private bool UpdateNodeOccState(int NodeGroupID, int IsToDEnabled_Current)
    {
        objWPT_DisplayMessage.Log("Enter UpdateNodeOccState()", "", "Scheduler.ascx.cs");
        bool isOCCUpdate = false;
        DataSet ds = objDBComponent.GetNodeGroupDetailsAndSchedule(NodeGroupID);
        DataView dvNodeGroup = ds.Tables[0].DefaultView;
        if (ds.Tables[0].Rows.Count == 0)
        {
            return isOCCUpdate;
        }
        DataRowView rowNodeGroup = dvNodeGroup[0];
        string nodegroupID = rowNodeGroup["NodeGroupID"].ToString();
        // bool.Parse needs the stored value as "True" or "False" text; a null column gives empty
        // text and throws.
        bool IsToDEnabled_past = bool.Parse(rowNodeGroup["IsToDEnabled"].ToString());
        if (int.Parse(nodegroupID) == NodeGroupID && IsToDEnabled_past != false && IsToDEnabled_Current == 0)
        {

            // to update the occuapncy state only if the node group is WPT and is in occupied state and the ToD enabled check box is unchecked 
            // if it is unchecked with the past ToD enabled true, then update occupancy state,else return true
            isOCCUpdate = objBusinessLayer.UpdateOccState(0, NodeGroupID);

        }
        else
        {
            isOCCUpdate = true;
        }
        objWPT_DisplayMessage.Log("Exit UpdateNodeOccState()", "", "Scheduler.ascx.cs");
        return isOCCUpdate;



    }
    /// <summary>
    /// btnUpdateSetPoint clik to update the set points for nodes in DB group
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>    
    protected void btnUpdateSetPoint_DB_ONLY_Click(object sender, EventArgs e)
    {
        try
        {
            // Save for DB-only groups, where each pair of boxes is a heat-below and a cool-above
            // limit.
            g_NodeGroupID = getNodeGroupID();
            int intIsToDEnabled_DB = 0;
            // Each box is parsed here as double and as decimal, so non-numeric text throws and
            // ends in displayException with the generic failure message.
            double dblOccupancyCoolToSet = Double.Parse(DB_Occupied_Cool_Above_TextBox.Text);
            double dblOccupancyHeatToSet = Double.Parse(DB_Occupied_Heat_below_TextBox.Text);
            double dblUnoccupancyCoolToSet = Double.Parse(DB_Unoccupied_Cool_Above_TextBox.Text);
            double dblUnoccupancyHeatToSet = Double.Parse(DB_Unoccupied_Heat_below_TextBox.Text);
            int intOccupancyTempToSet = (int)(Math.Truncate((decimal.Parse(DB_Occupied_Cool_Above_TextBox.Text) + decimal.Parse(DB_Occupied_Heat_below_TextBox.Text)) / 2));
            int intUnoccupancyTempToSet = (int)(Math.Truncate((decimal.Parse(DB_Unoccupied_Cool_Above_TextBox.Text) + decimal.Parse(DB_Unoccupied_Heat_below_TextBox.Text)) / 2));

            /// Changing the C values to F if context has taken F values
            if (Session["TempUnitF"].ToString() == "0")
            {
                string strOccCoolToSet = DB_Occupied_Cool_Above_TextBox.Text;
                string strOccHeatToSet = DB_Occupied_Heat_below_TextBox.Text;
                int intOccCoolToSet = (int)(Math.Round(int.Parse(strOccCoolToSet) * 1.8));
                int intOccHeatToSet = (int)(Math.Round(int.Parse(strOccHeatToSet) * 1.8));
                int intOccupancyToSet = (intOccCoolToSet + 32 + (intOccHeatToSet + 32)) / 2;

                string strUnOccCoolToSet = DB_Unoccupied_Cool_Above_TextBox.Text;
                string strUnOccHeatToSet = DB_Unoccupied_Heat_below_TextBox.Text;
                int intUnOccCoolToSet = (int)(Math.Round(int.Parse(strUnOccCoolToSet) * 1.8));
                int intUnOccHeatToSet = (int)(Math.Round(int.Parse(strUnOccHeatToSet) * 1.8));
                int intUnOccupancyToSet = (intUnOccCoolToSet + 32 + (intUnOccHeatToSet + 32)) / 2;
            }

            if (chkIsToDEnabled_DB.Checked)
            {
                intIsToDEnabled_DB = 1;
            }

            string errMsg = "";
            // The limit checks take heat, then cool, as whole numbers, so int.Parse rejects text
            // like "72.5", which also ends in the catch. The occupied pair is checked before the
            // unoccupied one, and the first failure stops the save.
            if (!(objBusinessLayer.ValidateDBToFixLimits(int.Parse(DB_Occupied_Heat_below_TextBox.Text), int.Parse(DB_Occupied_Cool_Above_TextBox.Text), ref errMsg)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }
            if (!(objBusinessLayer.ValidateDBToFixLimits(int.Parse(DB_Unoccupied_Heat_below_TextBox.Text), int.Parse(DB_Unoccupied_Cool_Above_TextBox.Text), ref errMsg)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }

            // Same time-of-day split as the WPT-only save.
            if (intIsToDEnabled_DB == 0)
            {
                bool isOccupancyUpdate = UpdateNodeOccState(g_NodeGroupID, intIsToDEnabled_DB);
                if (!UpdateScheduleSetPoint())
                    return;
                if (isOccupancyUpdate)
                {
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    objWPT_DisplayMessage.Message = "Failed to Update.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
            }
            else
            {
                int intOccupiedSetpoint = 0;
                int intUnOccupiedSetpoint = 0;
                int intOccupiedSetpointToD = 0;
                int intUnOccupiedSetpointToD = 0;

                // With time-of-day on, both pairs are checked against the group's limits, heat
                // then cool. The business layer fills the set-point outputs, but the save below
                // works out its own values from the boxes; a failure goes to the same confirm box
                // as the WPT save.
                if (objBusinessLayer.ValidateDBSetpointToLimits(g_NodeGroupID,
                    0,
                    int.Parse(DB_Occupied_Heat_below_TextBox.Text),
                     int.Parse(DB_Occupied_Cool_Above_TextBox.Text),
                    ref intOccupiedSetpoint, ref intOccupiedSetpointToD, ref errMsg)
                    &&
                     objBusinessLayer.ValidateDBSetpointToLimits(g_NodeGroupID, 0,
                    int.Parse(DB_Unoccupied_Heat_below_TextBox.Text),
                     int.Parse(DB_Unoccupied_Cool_Above_TextBox.Text),
                    ref intUnOccupiedSetpoint, ref intUnOccupiedSetpointToD, ref errMsg))
                {
                    UpdateScheduleSetPoint();
                }
                else
                {
                    objWPT_DisplayMessage.Message = errMsg;
                    objWPT_DisplayMessage.ConfirmButtonID = "ctl00_ContentPlaceHolder1_Scheduler1_Confirm_Button";
                    objWPT_DisplayMessage.DisplayConfirmMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
            }

        }
        catch (Exception ex)
        {
            displayException(ex);

        }

    }

    #endregion

    #region Function
    /// <summary>
    /// Returns the numeric part of the selected "id;type" value, or 0 when nothing is selected.
    /// Example: "12;DB_GROUP" gives 12. int.Parse throws if the part before ';' is not an integer.
    /// </summary>
    private int getNodeGroupID()
    {
        if (ddlNodeGroup.SelectedValue != "")
            return int.Parse(ddlNodeGroup.SelectedValue.Split(';')[0]);
        else
            return 0;
    }

    /// <summary>
    /// Default settings for Profile
    /// </summary>
    private void setDefaultSettings()
    {
        // Initialized with an empty array so that we are sure that it has at least a valid array
        DateTime[] arrSetPointTime = new DateTime[0];
        string[] arrSetPointTemp = new string[0];

        // The same two empty arrays go to all three editors, so this clears the week day, week end
        // and special-day schedules at once.
        this.SetPoints1.SetPointTime = arrSetPointTime;
        this.SetPoints1.SetPointTemperature = arrSetPointTemp;

        this.SetPoints2.SetPointTime = arrSetPointTime;
        this.SetPoints2.SetPointTemperature = arrSetPointTemp;

        this.SetPoints3.SetPointTime = arrSetPointTime;
        this.SetPoints3.SetPointTemperature = arrSetPointTemp;

    }

    /// <summary>
    /// Maps the active view to a profile type: views 1 to 4 give types 1 to 4, and view 0 gives 0.
    /// The business layer then returns the profile ID for that type and group.
    /// </summary>
    private int getProfileID(int intNodeGroupID)
    {
        int intGetProfileID = 0;
        int intProfileType = 0;
        switch (MultiView1.ActiveViewIndex)
        {
            case 1:
                intProfileType = 1;
                break;
            case 2:
                intProfileType = 2;
                break;
            case 3:
                intProfileType = 3;
                break;
            case 4:
                intProfileType = 4;
                break;
        }
        intGetProfileID = objBusinessLayer.GetProfileID(intProfileType, intNodeGroupID);
        return intGetProfileID;
    }
    /// <summary>
    /// Display the Set Point Values for the Node Group
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    private void displayGroupSetPoint(int intNodeGroupID)
    {
        // The set-point row is fetched before the selection check. txtOccupancy and txtUnOccupancy
        // are always cleared first, so those boxes never show a previous group's values.
        DataTable table = objDBComponent.GetNodeGroupSetPoint(intNodeGroupID);
        txtOccupancy.Text = "";
        txtUnOccupancy.Text = "";
        if (ddlNodeGroup.SelectedValue == "")
        {
            return;
        }
        // Branches on the type part of the selected value, and only the first row of the table is
        // used.
        string currentDBGroup = ddlNodeGroup.SelectedValue.Split(';')[1];
        if (table.Rows.Count > 0)
        {
            if (currentDBGroup == "DB_GROUP")
            {

                chkIsToDEnabled_DB.Checked = false;

                int intdbOccupancySpan = 0;
                int intdbUnOccupancySpan = 0;
                int intdbOccupancy = 0;
                int intdbUnOccupancy = 0;
                // A null column leaves its value at 0.
                if (!table.Rows[0].IsNull("OccupiedDBSpan"))
                    intdbOccupancySpan = Int32.Parse(table.Rows[0]["OccupiedDBSpan"].ToString());
                if (!table.Rows[0].IsNull("UnoccupiedDBSpan"))
                    intdbUnOccupancySpan = Int32.Parse(table.Rows[0]["UnoccupiedDBSpan"].ToString());
                if (!table.Rows[0].IsNull("OccupiedDBTemp"))
                    intdbOccupancy = Int32.Parse(table.Rows[0]["OccupiedDBTemp"].ToString());
                if (!table.Rows[0].IsNull("UnoccupiedDBTemp"))
                    intdbUnOccupancy = Int32.Parse(table.Rows[0]["UnoccupiedDBTemp"].ToString());

                // The group stores a midpoint temperature and a span. Cool is the midpoint plus
                // half the span rounded up, and heat is cool minus the span. Example: temp 72 with
                // span 5 gives (144+5+1)/2 = 75 and 75-5 = 70; span 4 gives 149/2 = 74 and 70.
                // Saving 75 and 70 gets back midpoint 72 and span 5.
                DB_Occupied_Cool_Above_TextBox.Text = ((((2 * intdbOccupancy) + intdbOccupancySpan) + 1) / 2).ToString();
                DB_Occupied_Heat_below_TextBox.Text = (int.Parse(DB_Occupied_Cool_Above_TextBox.Text) - intdbOccupancySpan).ToString();
                DB_Unoccupied_Cool_Above_TextBox.Text = ((((2 * intdbUnOccupancy) + intdbUnOccupancySpan) + 1) / 2).ToString();
                DB_Unoccupied_Heat_below_TextBox.Text = (int.Parse(DB_Unoccupied_Cool_Above_TextBox.Text) - intdbUnOccupancySpan).ToString();
                if (Session["TempUnitF"].ToString() == "0")
                {
                    intdbUnOccupancy = (int)Math.Round((intdbUnOccupancy - 32) / 1.8);
                    string strOccCoolToDisplay = DB_Occupied_Cool_Above_TextBox.Text;
                    string strOccHeatToDisplay = DB_Occupied_Heat_below_TextBox.Text;
                    string strUnOccCoolToDisplay = DB_Unoccupied_Cool_Above_TextBox.Text;
                    string strUnOccHeatToDisplay = DB_Unoccupied_Heat_below_TextBox.Text;

                    // For Celsius display each Fahrenheit limit is converted and rounded:
                    // (75-32)/1.8 = 23.9 gives 24 and (70-32)/1.8 = 21.1 gives 21.
                    // UpdateScheduleSetPoint turns these back into 75 and 70.
                    DB_Occupied_Cool_Above_TextBox.Text = ((int)(Math.Round((int.Parse(strOccCoolToDisplay) - 32) / 1.8))).ToString();
                    DB_Occupied_Heat_below_TextBox.Text = ((int)(Math.Round((int.Parse(strOccHeatToDisplay) - 32) / 1.8))).ToString();
                    DB_Unoccupied_Cool_Above_TextBox.Text = ((int)(Math.Round((int.Parse(strUnOccCoolToDisplay) - 32) / 1.8))).ToString();
                    DB_Unoccupied_Heat_below_TextBox.Text = ((int)(Math.Round((int.Parse(strUnOccHeatToDisplay) - 32) / 1.8))).ToString();
                }

                // The checkbox was cleared above, so it ends checked only when the stored value is
                // non-null and true.
                if (!table.Rows[0].IsNull("IsToDEnabled") && bool.Parse(table.Rows[0]["IsToDEnabled"].ToString()) == true)
                {
                    chkIsToDEnabled_DB.Checked = true;
                }
            }
            else if (currentDBGroup == "WPT_DB_GROUP")
            {

                chkIsToDEnabled_DB_WPT.Checked = false;

                int intdbOccupancySpan = 0;
                int intdbUnOccupancySpan = 0;
                int intdbOccupancy = 0;
                int intdbUnOccupancy = 0;
                if (!table.Rows[0].IsNull("OccupiedDBSpan"))
                    intdbOccupancySpan = Int32.Parse(table.Rows[0]["OccupiedDBSpan"].ToString());
                if (!table.Rows[0].IsNull("UnoccupiedDBSpan"))
                    intdbUnOccupancySpan = Int32.Parse(table.Rows[0]["UnoccupiedDBSpan"].ToString());
                if (!table.Rows[0].IsNull("OccupiedDBTemp"))
                    intdbOccupancy = Int32.Parse(table.Rows[0]["OccupiedDBTemp"].ToString());
                if (!table.Rows[0].IsNull("UnoccupiedDBTemp"))
                    intdbUnOccupancy = Int32.Parse(table.Rows[0]["UnoccupiedDBTemp"].ToString());
                // The mixed group fills its DB limit pairs with the same midpoint-and-span formula
                // and Celsius conversion as the DB-only branch.
                WPT_DB_Occupied_Cool_Above_TextBox.Text = ((((2 * intdbOccupancy) + intdbOccupancySpan) + 1) / 2).ToString();
                WPT_DB_Occupied_Heat_below_TextBox.Text = (int.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text) - intdbOccupancySpan).ToString();
                WPT_DB_Unoccupied_Cool_Above_TextBox.Text = ((((2 * intdbUnOccupancy) + intdbUnOccupancySpan) + 1) / 2).ToString();
                WPT_DB_Unoccupied_Heat_below_TextBox.Text = (int.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text) - intdbUnOccupancySpan).ToString();
                if (Session["TempUnitF"].ToString() == "0")
                {
                    string strOccCoolToDisplay = WPT_DB_Occupied_Cool_Above_TextBox.Text;
                    string strOccHeatToDisplay = WPT_DB_Occupied_Heat_below_TextBox.Text;
                    string strUnOccCoolToDisplay = WPT_DB_Unoccupied_Cool_Above_TextBox.Text;
                    string strUnOccHeatToDisplay = WPT_DB_Unoccupied_Heat_below_TextBox.Text;

                    WPT_DB_Occupied_Cool_Above_TextBox.Text = ((int)(Math.Round((int.Parse(strOccCoolToDisplay) - 32) / 1.8))).ToString();
                    WPT_DB_Occupied_Heat_below_TextBox.Text = ((int)(Math.Round((int.Parse(strOccHeatToDisplay) - 32) / 1.8))).ToString();
                    WPT_DB_Unoccupied_Cool_Above_TextBox.Text = ((int)(Math.Round((int.Parse(strUnOccCoolToDisplay) - 32) / 1.8))).ToString();
                    WPT_DB_Unoccupied_Heat_below_TextBox.Text = ((int)(Math.Round((int.Parse(strUnOccHeatToDisplay) - 32) / 1.8))).ToString();
                }

                // The WPT setpoints come straight from the stored temperatures, converted to
                // Celsius when needed. A null column leaves the box as it was.
                if (!table.Rows[0].IsNull("OccupancyTemp"))
                {
                    WPT_Occupied_Setpoint_TextBox.Text = table.Rows[0]["OccupancyTemp"].ToString();
                    if (Session["TempUnitF"].ToString() == "0")
                    {
                        WPT_Occupied_Setpoint_TextBox.Text = Math.Round((int.Parse(table.Rows[0]["OccupancyTemp"].ToString()) - 32) / 1.8).ToString();
                    }
                }
                if (!table.Rows[0].IsNull("UnOccupancyTemp"))
                {
                    WPT_Unoccupied_Setpoint_TextBox.Text = table.Rows[0]["UnOccupancyTemp"].ToString();
                    if (Session["TempUnitF"].ToString() == "0")
                    {
                        WPT_Unoccupied_Setpoint_TextBox.Text = Math.Round((int.Parse(table.Rows[0]["UnOccupancyTemp"].ToString()) - 32) / 1.8).ToString();
                    }
                }

                if (!table.Rows[0].IsNull("IsToDEnabled") && bool.Parse(table.Rows[0]["IsToDEnabled"].ToString()) == true)
                {
                    chkIsToDEnabled_DB_WPT.Checked = true;
                }

                // A setpoint box reading "0" falls back to the stored DB midpoint, or to 72
                // occupied and 80 unoccupied when that midpoint is also 0.
                if (WPT_Occupied_Setpoint_TextBox.Text == "0")
                {
                    if (intdbOccupancy == 0)
                    {
                        intdbOccupancy = 72;
                    }
                    WPT_Occupied_Setpoint_TextBox.Text = intdbOccupancy.ToString();
                }
                if (WPT_Unoccupied_Setpoint_TextBox.Text == "0")
                {
                    if (intdbUnOccupancy == 0)
                    {
                        intdbUnOccupancy = 80;
                    }
                    WPT_Unoccupied_Setpoint_TextBox.Text = intdbUnOccupancy.ToString();
                }
                // Each DB limit box reading "0" is filled from the matching WPT setpoint box.
                if (WPT_DB_Occupied_Cool_Above_TextBox.Text == "0")
                {
                    if (WPT_Occupied_Setpoint_TextBox.Text == "0")
                    {
                        WPT_DB_Occupied_Cool_Above_TextBox.Text = "75";
                    }
                    else
                    {
                        WPT_DB_Occupied_Cool_Above_TextBox.Text = WPT_Occupied_Setpoint_TextBox.Text;
                    }
                }
                if (WPT_DB_Occupied_Heat_below_TextBox.Text == "0")
                {
                    if (WPT_Occupied_Setpoint_TextBox.Text == "0")
                    {
                        WPT_DB_Occupied_Heat_below_TextBox.Text = "70";
                    }
                    else
                    {
                        WPT_DB_Occupied_Heat_below_TextBox.Text = WPT_Occupied_Setpoint_TextBox.Text;
                    }
                }
                if (WPT_DB_Unoccupied_Cool_Above_TextBox.Text == "0")
                {
                    if (WPT_Unoccupied_Setpoint_TextBox.Text == "0")
                    {
                        WPT_DB_Unoccupied_Cool_Above_TextBox.Text = "80";
                    }
                    else
                    {
                        WPT_DB_Unoccupied_Cool_Above_TextBox.Text = WPT_Unoccupied_Setpoint_TextBox.Text;
                    }
                }
                if (WPT_DB_Unoccupied_Heat_below_TextBox.Text == "0")
                {
                    if (WPT_Unoccupied_Setpoint_TextBox.Text == "0")
                    {
                        WPT_DB_Unoccupied_Heat_below_TextBox.Text = "60";
                    }
                    else
                    {
                        WPT_DB_Unoccupied_Heat_below_TextBox.Text = WPT_Unoccupied_Setpoint_TextBox.Text;
                    }
                }

            }
            else
            {
                // WPT-only groups show the two stored temperatures, converted to Celsius when
                // needed, and the time-of-day flag.
                chkIsToDEnabled.Checked = false;
                if (!table.Rows[0].IsNull("OccupancyTemp"))
                {
                    txtOccupancy.Text = table.Rows[0]["OccupancyTemp"].ToString();
                    if (Session["TempUnitF"].ToString() == "0")
                    {
                        txtOccupancy.Text = Math.Round((int.Parse(table.Rows[0]["OccupancyTemp"].ToString()) - 32) / 1.8).ToString();
                    }
                }
                if (!table.Rows[0].IsNull("UnOccupancyTemp"))
                {
                    txtUnOccupancy.Text = table.Rows[0]["UnOccupancyTemp"].ToString();
                    if (Session["TempUnitF"].ToString() == "0")
                    {
                        txtUnOccupancy.Text = Math.Round((int.Parse(table.Rows[0]["UnOccupancyTemp"].ToString()) - 32) / 1.8).ToString();
                    }
                }
                if (!table.Rows[0].IsNull("IsToDEnabled") && bool.Parse(table.Rows[0]["IsToDEnabled"].ToString()) == true)
                {
                    chkIsToDEnabled.Checked = true;
                }
            }

        }
        else
        {
            // With no stored row, every set-point box on all three panels is emptied, while the
            // checkboxes keep their state.
            WPT_DB_Occupied_Cool_Above_TextBox.Text = "";
            WPT_DB_Occupied_Heat_below_TextBox.Text = "";
            WPT_DB_Unoccupied_Cool_Above_TextBox.Text = "";
            WPT_DB_Unoccupied_Heat_below_TextBox.Text = "";
            WPT_Occupied_Setpoint_TextBox.Text = "";
            WPT_Unoccupied_Setpoint_TextBox.Text = "";

            DB_Occupied_Cool_Above_TextBox.Text = "";
            DB_Occupied_Heat_below_TextBox.Text = "";
            DB_Unoccupied_Cool_Above_TextBox.Text = "";
            DB_Unoccupied_Heat_below_TextBox.Text = "";
            txtOccupancy.Text = "";
            txtUnOccupancy.Text = "";
        }
        table.Dispose();
    }
    /// <summary>
    /// Display the Set Point Values for the Selected Profile
    /// </summary>
    /// <param name="ProfileID">string</param>
    /// <returns>bool</returns>
    private bool displaySetPointValue(string ProfileID)
    {
        // Returns false for profile ID "0" without touching any editor. int.Parse throws on
        // non-integer text.
        int intProfileID = int.Parse(ProfileID);
        if (intProfileID == 0)
            return false;

        DateTime[] arrSetPointTime;
        string[] arrSetPointTemp;
        // Each row becomes one time and one temperature at the same index; no rows gives two empty
        // arrays.
        DataSet ds = objDBComponent.GetProfileSetPointData(intProfileID);
        int intSetPointCount = ds.Tables[0].Rows.Count;
        if (intSetPointCount > 0)
        {
            arrSetPointTime = new DateTime[intSetPointCount];
            arrSetPointTemp = new string[intSetPointCount];
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                // The time column is cast straight to DateTime, so a null time throws.
                arrSetPointTime[j] = (DateTime)(ds.Tables[0].Rows[j]["SetPointTime"]);
                arrSetPointTemp[j] = ds.Tables[0].Rows[j]["SetPointTemperature"].ToString();
            }
        }
        else
        {
            arrSetPointTime = new DateTime[0];
            arrSetPointTemp = new string[0];
        }

        // The active view, not the profile's type, decides which editor gets the arrays, and views
        // 3 and 4 also rebind their grids. Any non-zero ID returns true, even on view 0, where
        // nothing is filled.
        switch (MultiView1.ActiveViewIndex)
        {
            case 1:
                SetPoints1.SetPointTime = arrSetPointTime;
                SetPoints1.SetPointTemperature = arrSetPointTemp;
                break;
            case 2:
                SetPoints2.SetPointTime = arrSetPointTime;
                SetPoints2.SetPointTemperature = arrSetPointTemp;
                break;
            case 3:
                refreshHolidayGrid();
                break;
            case 4:
                refreshSpecialdayGrid();
                SetPoints3.SetPointTime = arrSetPointTime;
                SetPoints3.SetPointTemperature = arrSetPointTemp;
                break;
        }
        return true;
    }
    /// <summary>
    /// Display the exception caught
    /// </summary>
    /// <param name="ex">Exception</param>
    private void displayException(Exception ex)
    {
        // Shows the generic "Failed to Update." error whatever the flag holds; the exception's own
        // text is not displayed.
        if (Session["ExceptionDisplayFlag"].ToString() == "1")
        {
            objWPT_DisplayMessage.Message = "Failed to Update.";
        }
        else
        {
            objWPT_DisplayMessage.Message = "Failed to Update.";
        }
        objWPT_DisplayMessage.DisplayError();
        objWPT_DisplayMessage.Visible = true;
    }
    /// <summary>
    /// Refresh the Holiday Schedule Grid
    /// </summary>
    private void refreshHolidayGrid()
    {
        // Table 0 of the combined holiday and special-day result feeds the holiday grid, and the
        // input boxes are cleared too.
        g_NodeGroupID = getNodeGroupID();

        DataSet ds = objDBComponent.GetHolidayAndSpecialDay(g_NodeGroupID);
        gvHoliday.DataSource = ds.Tables[0];
        // Clearing DataSourceID lets the grid bind to the DataSource set in code, since GridView
        // throws on DataBind when both are set.
        gvHoliday.DataSourceID = null;
        gvHoliday.DataBind();

        txtHolidayDay.Text = "";
        txtHolidayRemarks.Text = "";
    }
    /// <summary>
    /// Refresh the SpecialDay Schedule Grid
    /// </summary>
    private void refreshSpecialdayGrid()
    {
        g_NodeGroupID = getNodeGroupID();
        DataSet ds = objDBComponent.GetHolidayAndSpecialDay(g_NodeGroupID);
        // Table 1 of the same combined result holds the special days.
        gvSpecialDay.DataSource = ds.Tables[1];
        gvSpecialDay.DataSourceID = null;
        gvSpecialDay.DataBind();
    }
    #endregion

    /// <summary>
    /// A group change refreshes the panel, then whatever the active view shows. View 0 gets the set
    /// points, view 3 the holidays and view 4 a reset special-day form. Views 1 and 2 get the
    /// group's profile of matching type, loaded into cleared editors.
    /// </summary>
    protected void ddlNodeGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        int profileID = 0;
        int intNodeGroupID = getNodeGroupID();

        if (ddlNodeGroup.SelectedValue != "")
            this.UpdateUI(ddlNodeGroup.SelectedValue.Split(';')[1]);
        
        switch (MultiView1.ActiveViewIndex)
        {
            case 0:
                displayGroupSetPoint(intNodeGroupID);
                break;
            case 3:
                refreshHolidayGrid();
                break;
            case 4:
                setDefaultSettings();
                refreshSpecialdayGrid();
                InitSpecialDayPage();
                break;
            default:
                setDefaultSettings();
                profileID = getProfileID(intNodeGroupID);
                hdnProfileID.Value = profileID.ToString();
                displaySetPointValue(profileID.ToString());
                break;

        }
        // UpdateUI clears the message only on view 0. This second clear, which runs after it,
        // leaves UpdateUI's caution about unreported nodes visible on view 0 alone.
        if (MultiView1.ActiveViewIndex != 0)
        {
            objWPT_DisplayMessage.Message = "";
            objWPT_DisplayMessage.Visible = false;
        }
    }
    /// <summary>
    /// The week day and week end cancel buttons delete the group's stored profile of type 1 or 2,
    /// not just the unsaved edits.
    /// </summary>
    protected void btnCancelWeekDay_Click(object sender, EventArgs e)
    {
        deleteProfileData(1);
    }
    protected void btnCancelWeekend_Click(object sender, EventArgs e)
    {
        deleteProfileData(2);
    }

    private void deleteProfileData(int profileTypeID)
    {
        try
        {
            string strMessage = "";
            // On success the editor for that type is emptied; a type other than 1 or 2 changes no
            // editor.
            if (objDBComponent.DeleteProfile(getNodeGroupID(), profileTypeID, Session["UserID"].ToString(), ref strMessage))
            {
                objWPT_DisplayMessage.Message = "Successfully Cleared.";
                objWPT_DisplayMessage.DisplayMessageBox();
                objWPT_DisplayMessage.Visible = false;
                // Clear the arrays

                DateTime[] arrSetPointTime = new DateTime[0];
                string[] arrSetPointTemp = new string[0];
                switch (profileTypeID)
                {
                    case 1:
                        this.SetPoints1.SetPointTime = arrSetPointTime;
                        this.SetPoints1.SetPointTemperature = arrSetPointTemp;
                        break;
                    case 2:
                        this.SetPoints2.SetPointTime = arrSetPointTime;
                        this.SetPoints2.SetPointTemperature = arrSetPointTemp;
                        break;
                }
            }
            else
            {
                objWPT_DisplayMessage.Message = "Failed to Clear." + strMessage;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
            }
        }
        catch (Exception ex)
        {
            displayException(ex);
        }
    }

    /// <summary>
    /// Chooses which of the three set-point panels is visible. A GetGroupType result of 0, 1 or 2
    /// replaces the passed type with WPT, DB or mixed, and -1 picks the mixed panel and shows a
    /// caution. Any other result keeps the passed type: empty changes nothing, and an unknown
    /// non-empty type falls back to the WPT-only panel.
    /// </summary>
    private void UpdateUI(string GroupType)
    {
        // On view 0 the previous message is cleared first, so only the caution below, if any,
        // remains.
        if (MultiView1.ActiveViewIndex == 0)
        {
            objWPT_DisplayMessage.Message = "";
            objWPT_DisplayMessage.Visible = false;
        }
        g_NodeGroupID = getNodeGroupID();

        int intnodeGroupType = objBusinessLayer.GetGroupType(g_NodeGroupID);

        if (intnodeGroupType == 0)
        {
            GroupType = "WPT_GROUP";
        }
        if (intnodeGroupType == 1)
        {
            GroupType = "DB_GROUP";
        }
        if (intnodeGroupType == 2)
        {
            GroupType = "WPT_DB_GROUP";
        }
        // The caution is shown as an error and stays visible alongside the mixed panel.
        if (intnodeGroupType == -1)
        {
            GroupType = "WPT_DB_GROUP";
            objWPT_DisplayMessage.Message = "Caution: one or more nodes in this group has not reported to the Green Box Controller yet.  It is recommended to establish communication with all nodes prior to configuring schedules.";
            objWPT_DisplayMessage.Visible = true;
            objWPT_DisplayMessage.DisplayError();
        }
        if (GroupType != "")
        {
            if (GroupType == "DB_GROUP")
            {
                DB_ONLY_Panel.Visible = true;
                WPT_ONLY_Panel.Visible = false;
                WPT_DB_Panel.Visible = false;
            }
            else if (GroupType == "WPT_DB_GROUP")
            {
                DB_ONLY_Panel.Visible = false;
                WPT_ONLY_Panel.Visible = false;
                WPT_DB_Panel.Visible = true;
            }
            else if (GroupType == "WPT_GROUP")
            {
                DB_ONLY_Panel.Visible = false;
                WPT_ONLY_Panel.Visible = true;
                WPT_DB_Panel.Visible = false;
            }
            else
            {
                DB_ONLY_Panel.Visible = false;
                WPT_ONLY_Panel.Visible = true;
                WPT_DB_Panel.Visible = false;
            }
        }
    }

    /// <summary>
    /// the mixed panel- btnUpdateSetPoint button click action to save db and wpt setPoints
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnUpdateSetPoint_DB_WPT_Click(object sender, EventArgs e)
    {
        // Save for mixed groups: two DB limit pairs plus the two WPT setpoints. They are checked
        // in the order occupied DB, unoccupied DB, occupied WPT, unoccupied WPT, and the first
        // failure stops the save.
        try
        {
            g_NodeGroupID = getNodeGroupID();

            int intIsToDEnabled_DB = 0;
            // These parses turn non-numeric text into an exception, handled by displayException
            // before any check runs.
            double dblOccupancyCoolToSet = Double.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text);
            double dblOccupancyHeatToSet = double.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text);
            double dblUnoccupancyCoolToSet = Double.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text);
            double dblUnoccupancyHeatToSet = double.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text);
            int intOccupancyTempToSet = (int)(Math.Truncate((decimal.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text) + decimal.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text)) / 2));
            int intUnoccupancyTempToSet = (int)(Math.Truncate((decimal.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text) + decimal.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text)) / 2));
            double WPT_OccToSet = Double.Parse(WPT_Occupied_Setpoint_TextBox.Text);
            double WPT_UnOccToSet = double.Parse(WPT_Unoccupied_Setpoint_TextBox.Text);

            /// Changing the C values to F if context has taken F values
            if (Session["TempUnitF"].ToString() == "0")
            {
                string strDBOccCoolToSet = WPT_DB_Occupied_Cool_Above_TextBox.Text;
                string strDBOccHeatToSet = WPT_DB_Occupied_Heat_below_TextBox.Text;
                int intDBOccCoolToSet = (int)(Math.Round(int.Parse(strDBOccCoolToSet) * 1.8));
                int intDBOccHeatToSet = (int)(Math.Round(int.Parse(strDBOccHeatToSet) *1.8));
                int intDBOccupancyToSet = (intDBOccCoolToSet + 32 + (intDBOccHeatToSet + 32)) / 2;

                string strDBUnOccCoolToSet = WPT_DB_Unoccupied_Cool_Above_TextBox.Text;
                string strDBUnOccHeatToSet = WPT_DB_Unoccupied_Heat_below_TextBox.Text;
                int intDBUnOccCoolToSet = (int)(Math.Round(int.Parse(strDBUnOccCoolToSet) * 1.8));
                int intDBUnOccHeatToSet = (int)(Math.Round(int.Parse(strDBUnOccHeatToSet) * 1.8));
                int intDBUnOccupancyToSet = (intDBUnOccCoolToSet + 32 + (intDBUnOccHeatToSet + 32)) / 2;
            }

            if (chkIsToDEnabled_DB_WPT.Checked)
            {
                intIsToDEnabled_DB = 1;
            }

            string errMsg = "";
            if (!(objBusinessLayer.ValidateDBToFixLimits(int.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text), int.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text), ref errMsg)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }
            if (!(objBusinessLayer.ValidateDBToFixLimits(int.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text), int.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text), ref errMsg)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }
            if (!(objBusinessLayer.ValidateWPTToFixLimits(WPT_Occupied_Setpoint_TextBox.Text, ref errMsg, false)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }
            if (!(objBusinessLayer.ValidateWPTToFixLimits(WPT_Unoccupied_Setpoint_TextBox.Text, ref errMsg, false)))
            {
                objWPT_DisplayMessage.Message = "Failed to update. " + errMsg;
                objWPT_DisplayMessage.DisplayError();
                objWPT_DisplayMessage.Visible = true;
                return;
            }

            // Same time-of-day split as the other two saves.
            if (intIsToDEnabled_DB == 0)
            {
                bool isOccupancyUpdate = UpdateNodeOccState(g_NodeGroupID, intIsToDEnabled_DB);
                if (!UpdateScheduleSetPoint())
                    return;
                if (isOccupancyUpdate)
                {
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    objWPT_DisplayMessage.Message = "Failed to Update.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
            }
            else
            {
                int intOccupiedSetpoint = 0;
                int intUnOccupiedSetpoint = 0;
                int intOccupiedSetpointToD = 0;
                int intUnOccupiedSetpointToD = 0;

                // With time-of-day on, all four group checks must pass, WPT setpoints first. The
                // && stops at the first failure, whose text goes to the confirm box.
                if (objBusinessLayer.ValidateSetTemp(g_NodeGroupID, WPT_Occupied_Setpoint_TextBox.Text, ref errMsg) &&
                    objBusinessLayer.ValidateSetTemp(g_NodeGroupID, WPT_Unoccupied_Setpoint_TextBox.Text, ref errMsg) &&
                    objBusinessLayer.ValidateDBSetpointToLimits(g_NodeGroupID,
                    0,
                    int.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text),
                     int.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text),
                    ref intOccupiedSetpoint, ref intOccupiedSetpointToD, ref errMsg)
                    &&
                     objBusinessLayer.ValidateDBSetpointToLimits(g_NodeGroupID, 0,
                    int.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text),
                     int.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text),
                    ref intUnOccupiedSetpoint, ref intUnOccupiedSetpointToD, ref errMsg))
                {
                    UpdateScheduleSetPoint();
                }
                else
                {
                    objWPT_DisplayMessage.Message = errMsg;
                    objWPT_DisplayMessage.ConfirmButtonID = "ctl00_ContentPlaceHolder1_Scheduler1_Confirm_Button";
                    objWPT_DisplayMessage.DisplayConfirmMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
            }

        }
        catch (Exception ex)
        {
            displayException(ex);

        }
    }
    /// <summary>
    /// btnConfirm button click event - calls UpdateScheduleSetPoint method if confirm button is clicked
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // Saves after the user confirms a time-of-day warning, skipping the checks that raised it.
        // It still uses the type and boxes of the currently selected group.
        UpdateScheduleSetPoint();
    }
    /// <summary>
    /// Saves the visible panel's values for the selected group and shows the result itself, so
    /// callers only decide what to do on false. The branch follows the type part of the dropdown
    /// value, and an unrecognised type saves nothing and returns false. Exceptions are shown
    /// through displayException, logged with their message, and also return false.
    /// </summary>
    private bool UpdateScheduleSetPoint()
    {
        string strNodeGroupType = ddlNodeGroup.SelectedValue.Split(';')[1];
        g_NodeGroupID = getNodeGroupID();

        objWPT_DisplayMessage.Log("Enter UpdateScheduleSetPoint()", "", "Scheduler.ascx.cs");
        string strErrMessage = "";
        bool bResult = false;
        try
        {
            if (strNodeGroupType == "DB_GROUP")
            {
                int intIsToDEnabled_DB = 0;
                // In Fahrenheit the span is cool minus heat and the midpoint is truncated.
                // Example: 75 and 70 give span 5 and 145/2 = 72.5, truncated to 72.
                double dblOccupancySpanToSet = Double.Parse(DB_Occupied_Cool_Above_TextBox.Text) - Double.Parse(DB_Occupied_Heat_below_TextBox.Text);
                double dblUnoccupancySpanToSet = Double.Parse(DB_Unoccupied_Cool_Above_TextBox.Text) - Double.Parse(DB_Unoccupied_Heat_below_TextBox.Text);
                int intOccupancyToSet = (int)(Math.Truncate((decimal.Parse(DB_Occupied_Cool_Above_TextBox.Text) + decimal.Parse(DB_Occupied_Heat_below_TextBox.Text)) / 2));
                int intUnOccupancyToSet = (int)(Math.Truncate((decimal.Parse(DB_Unoccupied_Cool_Above_TextBox.Text) + decimal.Parse(DB_Unoccupied_Heat_below_TextBox.Text)) / 2));

                /// Changing the C values to F if context has taken F values
                if (Session["TempUnitF"].ToString() == "0")
                {
                    // In Celsius each limit is converted and rounded before the span and midpoint
                    // are taken with integer arithmetic. Example: 24 and 21 become 75 and 70,
                    // giving span 5 and midpoint 72, matching what displayGroupSetPoint showed.
                    string strOccCoolToSet = DB_Occupied_Cool_Above_TextBox.Text;
                    string strOccHeatToSet = DB_Occupied_Heat_below_TextBox.Text;
                    dblOccupancySpanToSet = (int)(Math.Round(int.Parse(strOccCoolToSet) * 1.8)) + 32 - ((int)(Math.Round(int.Parse(strOccHeatToSet) * 1.8)) + 32);
                    intOccupancyToSet = ((int)(Math.Round(int.Parse(strOccCoolToSet) * 1.8)) + 32 + ((int)(Math.Round(int.Parse(strOccHeatToSet) * 1.8)) + 32)) / 2;

                    string strUnOccCoolToSet = DB_Unoccupied_Cool_Above_TextBox.Text;
                    string strUnOccHeatToSet = DB_Unoccupied_Heat_below_TextBox.Text;
                    dblUnoccupancySpanToSet = (int)(Math.Round(int.Parse(strUnOccCoolToSet) * 1.8)) + 32 - ((int)(Math.Round(int.Parse(strUnOccHeatToSet) * 1.8)) + 32);
                    intUnOccupancyToSet = ((int)(Math.Round(int.Parse(strUnOccCoolToSet) * 1.8)) + 32 + ((int)(Math.Round(int.Parse(strUnOccHeatToSet) * 1.8)) + 32)) / 2;
                }

                if (chkIsToDEnabled_DB.Checked)
                {
                    intIsToDEnabled_DB = 1;
                }

                // Sends the midpoints and the spans, with the spans truncated to int. A false
                // result that comes back with no message is reported as an invalid setpoint.
                if (objDBComponent.UpdateNodeGroupSetPoint_DB(g_NodeGroupID, intOccupancyToSet, intUnOccupancyToSet, Session["UserID"].ToString(), intIsToDEnabled_DB, ref strErrMessage, (int)dblOccupancySpanToSet, (int)dblUnoccupancySpanToSet))
                {
                    bResult = true;
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    if (strErrMessage == "") strErrMessage = "Invalid Setpoint Value.";
                    objWPT_DisplayMessage.Message = "Failed to Update." + strErrMessage;
                    objWPT_DisplayMessage.DisplayError();
                    objWPT_DisplayMessage.Visible = true;
                }

            }
            else if (strNodeGroupType == "WPT_DB_GROUP")
            {
                int intIsToDEnabled_DB = 0;
                // Mixed groups work out the DB midpoints and spans exactly as the DB-only branch
                // does.
                double dblDBOccSpanToSet = Double.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text) - Double.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text);
                double dblDBUnOccSpanToSet = Double.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text) - Double.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text);
                int intDBOccupancyToSet = (int)(Math.Truncate((decimal.Parse(WPT_DB_Occupied_Cool_Above_TextBox.Text) + decimal.Parse(WPT_DB_Occupied_Heat_below_TextBox.Text)) / 2));
                int intDBUnOccupancyToSet = (int)(Math.Truncate((decimal.Parse(WPT_DB_Unoccupied_Cool_Above_TextBox.Text) + decimal.Parse(WPT_DB_Unoccupied_Heat_below_TextBox.Text)) / 2));
                double WPT_OccToSet = double.Parse(WPT_Occupied_Setpoint_TextBox.Text);
                double WPT_UnOccToSet = double.Parse(WPT_Unoccupied_Setpoint_TextBox.Text);

                /// Changing the C values to F if context has taken F values
                if (Session["TempUnitF"].ToString() == "0")
                {
                    string strDBOccCoolToSet = WPT_DB_Occupied_Cool_Above_TextBox.Text;
                    string strDBOccHeatToSet = WPT_DB_Occupied_Heat_below_TextBox.Text;
                    dblDBOccSpanToSet = (int)(Math.Round(int.Parse(strDBOccCoolToSet) * 1.8)) + 32 - ((int)(Math.Round(int.Parse(strDBOccHeatToSet) * 1.8)) + 32);
                    intDBOccupancyToSet = ((int)(Math.Round(int.Parse(strDBOccCoolToSet) * 1.8)) + 32 + ((int)(Math.Round(int.Parse(strDBOccHeatToSet) * 1.8)) + 32)) / 2;

                    string strDBUnOccCoolToSet = WPT_DB_Unoccupied_Cool_Above_TextBox.Text;
                    string strDBUnOccHeatToSet = WPT_DB_Unoccupied_Heat_below_TextBox.Text;
                    dblDBUnOccSpanToSet = (int)(Math.Round(int.Parse(strDBUnOccCoolToSet) * 1.8)) + 32 - ((int)(Math.Round(int.Parse(strDBUnOccHeatToSet) * 1.8)) + 32);
                    intDBUnOccupancyToSet = ((int)(Math.Round(int.Parse(strDBUnOccCoolToSet) * 1.8)) + 32 + ((int)(Math.Round(int.Parse(strDBUnOccHeatToSet) * 1.8)) + 32)) / 2;

                    // The WPT setpoints convert on their own: 22 gives round(39.6) + 32 = 72.
                    WPT_OccToSet = (int)(Math.Round(WPT_OccToSet * 1.8)) + 32;
                    WPT_UnOccToSet = (int)(Math.Round(WPT_UnOccToSet * 1.8)) + 32;

                }

                if (chkIsToDEnabled_DB_WPT.Checked)
                {
                    intIsToDEnabled_DB = 1;
                }

                strErrMessage = "";
                // One call stores the WPT setpoints, the DB spans and midpoints, and the
                // time-of-day flag together.
                if (objDBComponent.UpdateNodeGroupSetPoint_Mixed(g_NodeGroupID, (int)WPT_OccToSet, (int)WPT_UnOccToSet, Session["UserID"].ToString(), intIsToDEnabled_DB, ref strErrMessage, (int)dblDBOccSpanToSet, (int)dblDBUnOccSpanToSet, intDBOccupancyToSet, intDBUnOccupancyToSet))
                {
                    bResult = true;
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    objWPT_DisplayMessage.Message = "Failed to Update." + strErrMessage;
                    objWPT_DisplayMessage.DisplayError();
                    objWPT_DisplayMessage.Visible = true;
                }
            }
            else if (strNodeGroupType == "WPT_GROUP")
            {
                int intOccupancyToSet = 0;
                int intUnOccupancyToSet = 0;
                int intIsToDEnabled = 0;
                // Non-numeric boxes give 0 here rather than an exception.
                Int32.TryParse(txtOccupancy.Text, out intOccupancyToSet);
                Int32.TryParse(txtUnOccupancy.Text, out intUnOccupancyToSet);

                if (Session["TempUnitF"].ToString() == "0")
                {
                    int intOccupancy = 0;
                    Int32.TryParse(txtOccupancy.Text, out intOccupancy);
                    // Int16.Parse bounds the converted value, so a result beyond its range throws
                    // into the catch.
                    intOccupancyToSet = Int16.Parse(Convert.ToString(Math.Round((intOccupancy * 1.8) + 32)));
                    int intUnOccupancy = 0;
                    Int32.TryParse(txtUnOccupancy.Text, out intUnOccupancy);
                    intUnOccupancyToSet = Int16.Parse(Convert.ToString(Math.Round((intUnOccupancy * 1.8) + 32)));
                }

                if (chkIsToDEnabled.Checked)
                {
                    intIsToDEnabled = 1;
                }
                strErrMessage = "";
                if (objDBComponent.UpdateNodeGroupSetPoint(g_NodeGroupID, intOccupancyToSet, intUnOccupancyToSet, Session["UserID"].ToString(), intIsToDEnabled, ref strErrMessage))
                {
                    bResult = true;
                    objWPT_DisplayMessage.Message = "Successfully Updated.";
                    objWPT_DisplayMessage.DisplayMessageBox();
                    objWPT_DisplayMessage.Visible = false;
                }
                else
                {
                    objWPT_DisplayMessage.Message = "Failed to Update." + strErrMessage;
                    objWPT_DisplayMessage.DisplayError();
                    objWPT_DisplayMessage.Visible = true;
                }

            }
            // Logged only when no exception occurs; the catch writes its own log line.
            objWPT_DisplayMessage.Log("Exit UpdateScheduleSetPoint()", "", "Scheduler.ascx.cs");
        }
        catch (Exception ex)
        {
            displayException(ex);
            objWPT_DisplayMessage.Log("Exception in UpdateScheduleSetPoint()-" + ex.Message, "", "Scheduler.ascx.cs");
        }
        return bResult;
    }

}
