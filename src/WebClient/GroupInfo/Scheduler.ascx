<%@ Control Language="C#" Inherits="GroupInfo_Scheduler" %>
<%@ Register Src="~/NodeMonitorTab/SetPointSettings.ascx" TagPrefix="uc" TagName="SetPointSettings" %>
<%@ Register Src="~/UserControls/WPT_DisplayMessage.ascx" TagPrefix="uc" TagName="DisplayMessage" %>
<%@ Register TagPrefix="wc" Namespace="WebClient" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Menu ID="Menu1" runat="server" Orientation="Horizontal" RenderingMode="Table" OnMenuItemClick="Menu1_MenuItemClick" StaticMenuItemStyle-HorizontalPadding="8">
    <Items>
        <asp:MenuItem Text="Node Group Settings" Value="0" />
        <asp:MenuItem Text="Week Day Schedule" Value="1" />
        <asp:MenuItem Text="Week End Schedule" Value="2" />
        <asp:MenuItem Text="Holidays" Value="3" />
        <asp:MenuItem Text="Special Days" Value="4" />
    </Items>
</asp:Menu>
<p>
    <asp:Label ID="lblGroupName" runat="server" Text="Node Group" AssociatedControlID="ddlNodeGroup" />
    <asp:DropDownList ID="ddlNodeGroup" runat="server" DataSourceID="SqlDataSource1" DataTextField="NodeGroupName" DataValueField="GroupValue"
        AutoPostBack="true" OnSelectedIndexChanged="ddlNodeGroup_SelectedIndexChanged" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:WPT %>" ProviderName="<%$ ConnectionStrings:WPT.ProviderName %>"
        SelectCommand="SELECT NodeGroupName, NodeGroupID || ';' || CASE GroupType WHEN 0 THEN 'WPT_GROUP' WHEN 1 THEN 'DB_GROUP' ELSE 'WPT_DB_GROUP' END AS GroupValue FROM NodeGroupType ORDER BY NodeGroupID" />
    <asp:HiddenField ID="hdnProfileID" runat="server" Value="0" />
    <asp:Button ID="Confirm_Button" runat="server" OnClick="btnConfirm_Click" CausesValidation="false" style="display:none" />
</p>
<uc:DisplayMessage ID="objWPT_DisplayMessage" runat="server" />
<asp:MultiView ID="MultiView1" runat="server" OnActiveViewChanged="MultiView1_ActiveViewChanged">
    <asp:View ID="View1" runat="server">
        <asp:Panel ID="WPT_ONLY_Panel" runat="server">
            <table>
                <tr>
                    <td><asp:Label ID="Label5" runat="server" Text="Occupied Setpoint (°F)" /></td>
                    <td><asp:TextBox ID="txtOccupancy" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender3" runat="server" TargetControlID="txtOccupancy" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtOccupancy" ErrorMessage="*" ValidationGroup="WPT" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label6" runat="server" Text="Unoccupied Setpoint (°F)" /></td>
                    <td><asp:TextBox ID="txtUnOccupancy" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender1" runat="server" TargetControlID="txtUnOccupancy" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" ControlToValidate="txtUnOccupancy" ErrorMessage="*" ValidationGroup="WPT" /></td>
                </tr>
            </table>
            <asp:CheckBox ID="chkIsToDEnabled" runat="server" Text="ToD Enabled" />
            <asp:Button ID="btnUpdateSetPoint" runat="server" Text="Update" OnClick="btnUpdateSetPoint_Click" ValidationGroup="WPT" />
        </asp:Panel>
        <asp:Panel ID="DB_ONLY_Panel" runat="server">
            <table>
                <tr><td colspan="2"><asp:Label ID="Label11" runat="server" Text="Occupied" Font-Bold="true" /></td></tr>
                <tr>
                    <td><asp:Label ID="DB_Occupied_Cool_Above_Label" runat="server" Text="Cool Above(°F)" /></td>
                    <td><asp:TextBox ID="DB_Occupied_Cool_Above_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender2" runat="server" TargetControlID="DB_Occupied_Cool_Above_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DB_Occupied_Cool_Above_TextBox" ErrorMessage="*" ValidationGroup="DB" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="DB_Occupied_Heat_Below_Label" runat="server" Text="Heat Below(°F)" /></td>
                    <td><asp:TextBox ID="DB_Occupied_Heat_below_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender4" runat="server" TargetControlID="DB_Occupied_Heat_below_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="DB_Occupied_Heat_below_TextBox" ErrorMessage="*" ValidationGroup="DB" /></td>
                </tr>
                <tr><td colspan="2"><asp:Label ID="Label12" runat="server" Text="Unoccupied" Font-Bold="true" /></td></tr>
                <tr>
                    <td><asp:Label ID="DB_Unoccupied_Cool_Above_Label" runat="server" Text="Cool Above(°F)" /></td>
                    <td><asp:TextBox ID="DB_Unoccupied_Cool_Above_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender6" runat="server" TargetControlID="DB_Unoccupied_Cool_Above_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="DB_Unoccupied_Cool_Above_TextBox" ErrorMessage="*" ValidationGroup="DB" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="DB_Unoccupied_Heat_Below_Label" runat="server" Text="Heat Below(°F)" /></td>
                    <td><asp:TextBox ID="DB_Unoccupied_Heat_below_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender5" runat="server" TargetControlID="DB_Unoccupied_Heat_below_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="DB_Unoccupied_Heat_below_TextBox" ErrorMessage="*" ValidationGroup="DB" /></td>
                </tr>
            </table>
            <asp:CheckBox ID="chkIsToDEnabled_DB" runat="server" Text="ToD Enabled" />
            <asp:Button ID="Button1" runat="server" Text="Update" OnClick="btnUpdateSetPoint_DB_ONLY_Click" ValidationGroup="DB" />
        </asp:Panel>
        <asp:Panel ID="WPT_DB_Panel" runat="server">
            <table>
                <tr><td colspan="2"><asp:Label ID="Label21" runat="server" Text="DB Nodes" Font-Bold="true" /></td></tr>
                <tr><td colspan="2"><asp:Label ID="Label15" runat="server" Text="Occupied" /></td></tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Occupied_Cool_Above_Label" runat="server" Text="Cool Above(°F)" /></td>
                    <td><asp:TextBox ID="WPT_DB_Occupied_Cool_Above_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender7" runat="server" TargetControlID="WPT_DB_Occupied_Cool_Above_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="WPT_DB_Occupied_Cool_Above_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Occupied_Heat_Below_Label" runat="server" Text="Heat Below(°F)" /></td>
                    <td><asp:TextBox ID="WPT_DB_Occupied_Heat_below_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender8" runat="server" TargetControlID="WPT_DB_Occupied_Heat_below_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="WPT_DB_Occupied_Heat_below_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
                <tr><td colspan="2"><asp:Label ID="Label18" runat="server" Text="Unoccupied" /></td></tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Unoccupied_Cool_Above_Label" runat="server" Text="Cool Above(°F)" /></td>
                    <td><asp:TextBox ID="WPT_DB_Unoccupied_Cool_Above_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender9" runat="server" TargetControlID="WPT_DB_Unoccupied_Cool_Above_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="WPT_DB_Unoccupied_Cool_Above_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Unoccupied_Heat_Below_Label" runat="server" Text="Heat Below(°F)" /></td>
                    <td><asp:TextBox ID="WPT_DB_Unoccupied_Heat_below_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender10" runat="server" TargetControlID="WPT_DB_Unoccupied_Heat_below_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="WPT_DB_Unoccupied_Heat_below_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
                <tr><td colspan="2"><asp:Label ID="Label22" runat="server" Text="WPT Nodes" Font-Bold="true" /></td></tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Occupied_Setpoint_Label" runat="server" Text="Occupied Setpoint (°F)" /></td>
                    <td><asp:TextBox ID="WPT_Occupied_Setpoint_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender11" runat="server" TargetControlID="WPT_Occupied_Setpoint_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="WPT_Occupied_Setpoint_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="HYBRID_Unoccupied_Setpoint_Label" runat="server" Text="Unoccupied Setpoint (°F)" /></td>
                    <td><asp:TextBox ID="WPT_Unoccupied_Setpoint_TextBox" runat="server" Columns="4" />
                        <ajaxToolkit:FilteredTextBoxExtender ID="FilteredTextBoxExtender12" runat="server" TargetControlID="WPT_Unoccupied_Setpoint_TextBox" FilterType="Numbers" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" ControlToValidate="WPT_Unoccupied_Setpoint_TextBox" ErrorMessage="*" ValidationGroup="Mixed" /></td>
                </tr>
            </table>
            <asp:CheckBox ID="chkIsToDEnabled_DB_WPT" runat="server" Text="ToD Enabled" />
            <asp:Button ID="Button2" runat="server" Text="Update" OnClick="btnUpdateSetPoint_DB_WPT_Click" ValidationGroup="Mixed" />
        </asp:Panel>
    </asp:View>
    <asp:View ID="Tab1" runat="server">
        <uc:SetPointSettings ID="SetPoints1" runat="server" />
        <asp:Button ID="btnUpdateWeekDay" runat="server" Text="Update" OnClick="btnUpdateWeekDay_Click" />
        <asp:Button ID="btnCancelWeekDay" runat="server" Text="Clear" OnClick="btnCancelWeekDay_Click" />
    </asp:View>
    <asp:View ID="Tab2" runat="server">
        <uc:SetPointSettings ID="SetPoints2" runat="server" />
        <asp:Button ID="btnUpdateWeekEnd" runat="server" Text="Update" OnClick="btnUpdateWeekEnd_Click" />
        <asp:Button ID="btnCancelWeekend" runat="server" Text="Clear" OnClick="btnCancelWeekend_Click" />
    </asp:View>
    <asp:View ID="Tab3" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="Date" AssociatedControlID="txtHolidayDay" />
        <asp:TextBox ID="txtHolidayDay" runat="server" Columns="10" />
        <asp:ImageButton ID="btnDateView" runat="server" AlternateText="Calendar" ImageUrl="~/Images/calendar.svg" />
        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtHolidayDay" PopupButtonID="btnDateView" Format="MM/dd/yyyy" />
        <asp:Label ID="Label3" runat="server" Text="Remarks" AssociatedControlID="txtHolidayRemarks" />
        <asp:TextBox ID="txtHolidayRemarks" runat="server" MaxLength="100" />
        <asp:Button ID="btnAddHoliday" runat="server" Text="Add" OnClick="btnAddHoliday_Click" />
        <wc:IDCommandGridView ID="gvHoliday" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" EmptyDataText="No holidays."
            OnPageIndexChanging="gvHoliday_PageIndexChanging" OnRowDataBound="gvHoliday_RowDataBound" OnRowCommand="gvHoliday_RowCommand" OnRowDeleting="gvHoliday_OnRowDeleting">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="linkbtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("HolidayID") %>' AlternateText="Delete" ImageUrl="~/Images/delete.svg" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="HolidayDate" HeaderText="Date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
            </Columns>
        </wc:IDCommandGridView>
        <asp:SqlDataSource ID="WPT" runat="server" ConnectionString="<%$ ConnectionStrings:WPT %>" ProviderName="<%$ ConnectionStrings:WPT.ProviderName %>" />
    </asp:View>
    <asp:View ID="Tab4" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Remarks" AssociatedControlID="txtSpecialDayRemarks" />
        <asp:TextBox ID="txtSpecialDayRemarks" runat="server" MaxLength="100" />
        <asp:Label ID="Label4" runat="server" Text="Date" AssociatedControlID="txtSpecialDay" />
        <asp:TextBox ID="txtSpecialDay" runat="server" Columns="10" />
        <asp:ImageButton ID="btnSpecialDay" runat="server" AlternateText="Calendar" ImageUrl="~/Images/calendar.svg" />
        <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtSpecialDay" PopupButtonID="btnSpecialDay" Format="MM/dd/yyyy" />
        <uc:SetPointSettings ID="SetPoints3" runat="server" />
        <asp:Button ID="btnAddSpecialDay" runat="server" Text="Add" OnClick="btnAddSpecialDay_Click" />
        <asp:Button ID="btnCancelSpecialDay" runat="server" Text="Cancel" OnClick="btnCancelSpecialDay_Click" />
        <wc:IDCommandGridView ID="gvSpecialDay" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" DataKeyNames="ProfileID" EmptyDataText="No special days."
            OnPageIndexChanging="gvSpecialDay_PageIndexChanging" OnRowDataBound="gvSpecialDay_RowDataBound" OnRowCommand="gvSpecialDay_RowCommand"
            OnRowDeleting="gvSpecialDay_OnRowDeleting" OnSelectedIndexChanged="gvSpecialDay_SelectedIndexChanged">
            <Columns>
                <asp:CommandField ShowSelectButton="true" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="linkbtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ProfileID") %>' AlternateText="Delete" ImageUrl="~/Images/delete.svg" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ProfileName" HeaderText="Remarks" />
                <asp:BoundField DataField="SpecialDay" HeaderText="Date" DataFormatString="{0:d}" />
            </Columns>
        </wc:IDCommandGridView>
    </asp:View>
</asp:MultiView>
