<%@ Page Language="C#" %>
<form runat="server">
<asp:Login ID="Login" runat="server" />
</form>
