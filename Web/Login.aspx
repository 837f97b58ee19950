<%@ Page Language="C#" %>
<html>
<body>
<form runat="server">
<asp:Login ID="Login" runat="server" />
</form>
</body>
</html>
