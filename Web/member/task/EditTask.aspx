<%@ Page Language="C#" Inherits="member_task_EditTask" %>
<head runat="server" />
<form runat="server">
<asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="labSolution" runat="server" />
<asp:Label ID="labProject" runat="server" />
<asp:TextBox ID="txtComment" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:GridView ID="grdComments" runat="server" DataSourceID="CommentDataSource" />
<asp:ObjectDataSource ID="CommentDataSource" runat="server" TypeName="AppFreedom.BLL.TaskManager" SelectMethod="GetComments" OnSelecting="CommentDataSource_Selecting" />
</form>
