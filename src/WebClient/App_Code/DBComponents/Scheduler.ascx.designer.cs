public partial class GroupInfo_Scheduler {
    
    protected global::System.Web.UI.WebControls.Menu Menu1;
    
    protected global::System.Web.UI.WebControls.Label lblGroupName;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlNodeGroup;
    
    protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    
    protected global::System.Web.UI.WebControls.HiddenField hdnProfileID;
    
    protected global::WPT_DisplayMessage objWPT_DisplayMessage;
    
    protected global::System.Web.UI.WebControls.Button Confirm_Button;
    
    protected global::System.Web.UI.WebControls.Label Label5;
    
    protected global::System.Web.UI.WebControls.TextBox txtOccupancy;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender3;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    
    protected global::System.Web.UI.WebControls.Label Label6;
    
    protected global::System.Web.UI.WebControls.TextBox txtUnOccupancy;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender1;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
    
    protected global::System.Web.UI.WebControls.CheckBox chkIsToDEnabled;
    
    protected global::System.Web.UI.WebControls.Button btnUpdateSetPoint;
    
    protected global::System.Web.UI.WebControls.Panel WPT_ONLY_Panel;
    
    protected global::System.Web.UI.WebControls.Label Label11;
    
    protected global::System.Web.UI.WebControls.Label DB_Occupied_Cool_Above_Label;
    
    protected global::System.Web.UI.WebControls.TextBox DB_Occupied_Cool_Above_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender2;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    
    protected global::System.Web.UI.WebControls.Label DB_Occupied_Heat_Below_Label;
    
    protected global::System.Web.UI.WebControls.TextBox DB_Occupied_Heat_below_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender4;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    
    protected global::System.Web.UI.WebControls.Label Label12;
    
    protected global::System.Web.UI.WebControls.Label DB_Unoccupied_Cool_Above_Label;
    
    protected global::System.Web.UI.WebControls.TextBox DB_Unoccupied_Cool_Above_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender6;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
    
    protected global::System.Web.UI.WebControls.Label DB_Unoccupied_Heat_Below_Label;
    
    protected global::System.Web.UI.WebControls.TextBox DB_Unoccupied_Heat_below_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender5;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
    
    protected global::System.Web.UI.WebControls.CheckBox chkIsToDEnabled_DB;
    
    protected global::System.Web.UI.WebControls.Button Button1;
    
    protected global::System.Web.UI.WebControls.Panel DB_ONLY_Panel;
    
    protected global::System.Web.UI.WebControls.Label Label21;
    
    protected global::System.Web.UI.WebControls.Label Label15;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Occupied_Cool_Above_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_DB_Occupied_Cool_Above_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender7;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Occupied_Heat_Below_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_DB_Occupied_Heat_below_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender8;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
    
    protected global::System.Web.UI.WebControls.Label Label18;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Unoccupied_Cool_Above_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_DB_Unoccupied_Cool_Above_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender9;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Unoccupied_Heat_Below_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_DB_Unoccupied_Heat_below_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender10;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
    
    protected global::System.Web.UI.WebControls.Label Label22;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Occupied_Setpoint_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_Occupied_Setpoint_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender11;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
    
    protected global::System.Web.UI.WebControls.Label HYBRID_Unoccupied_Setpoint_Label;
    
    protected global::System.Web.UI.WebControls.TextBox WPT_Unoccupied_Setpoint_TextBox;
    
    protected global::AjaxControlToolkit.FilteredTextBoxExtender FilteredTextBoxExtender12;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
    
    protected global::System.Web.UI.WebControls.CheckBox chkIsToDEnabled_DB_WPT;
    
    protected global::System.Web.UI.WebControls.Button Button2;
    
    protected global::System.Web.UI.WebControls.Panel WPT_DB_Panel;
    
    protected global::System.Web.UI.WebControls.View View1;
    
    protected global::NodeMonitorTab_SetPointSettings SetPoints1;
    
    protected global::System.Web.UI.WebControls.Button btnUpdateWeekDay;
    
    protected global::System.Web.UI.WebControls.Button btnCancelWeekDay;
    
    protected global::System.Web.UI.WebControls.View Tab1;
    
    protected global::NodeMonitorTab_SetPointSettings SetPoints2;
    
    protected global::System.Web.UI.WebControls.Button btnUpdateWeekEnd;
    
    protected global::System.Web.UI.WebControls.Button btnCancelWeekend;
    
    protected global::System.Web.UI.WebControls.View Tab2;
    
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    protected global::System.Web.UI.WebControls.Label Label2;
    
    protected global::System.Web.UI.WebControls.TextBox txtHolidayDay;
    
    protected global::System.Web.UI.WebControls.ImageButton btnDateView;
    
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    
    protected global::System.Web.UI.WebControls.Label Label3;
    
    protected global::System.Web.UI.WebControls.TextBox txtHolidayRemarks;
    
    protected global::System.Web.UI.WebControls.Button btnAddHoliday;
    
    protected global::System.Web.UI.WebControls.GridView gvHoliday;
    
    protected global::System.Web.UI.WebControls.SqlDataSource WPT;
    
    protected global::System.Web.UI.WebControls.View Tab3;
    
    protected global::System.Web.UI.WebControls.Label Label1;
    
    protected global::System.Web.UI.WebControls.TextBox txtSpecialDayRemarks;
    
    protected global::System.Web.UI.WebControls.Label Label4;
    
    protected global::System.Web.UI.WebControls.TextBox txtSpecialDay;
    
    protected global::System.Web.UI.WebControls.ImageButton btnSpecialDay;
    
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
    
    protected global::NodeMonitorTab_SetPointSettings SetPoints3;
    
    protected global::System.Web.UI.WebControls.Button btnAddSpecialDay;
    
    protected global::System.Web.UI.WebControls.Button btnCancelSpecialDay;
    
    protected global::System.Web.UI.WebControls.GridView gvSpecialDay;
    
    protected global::System.Web.UI.WebControls.View Tab4;
    
    protected global::System.Web.UI.WebControls.MultiView MultiView1;
}
