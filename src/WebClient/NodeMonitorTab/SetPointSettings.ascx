<%@ Control Language="C#" Inherits="NodeMonitorTab_SetPointSettings" %>
<asp:Table ID="tblSetPoints" runat="server">
    <asp:TableHeaderRow>
        <asp:TableHeaderCell Text="Time (HH:mm)" />
        <asp:TableHeaderCell Text="Set Point" />
    </asp:TableHeaderRow>
</asp:Table>
