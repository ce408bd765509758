<%@ Page Language="C#" MasterPageFile="~/Site.master" Title="Scheduler" %>
<%@ Register Src="~/GroupInfo/Scheduler.ascx" TagPrefix="uc" TagName="Scheduler" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Scheduler ID="Scheduler1" runat="server" />
</asp:Content>
