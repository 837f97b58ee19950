<%@ Page Language="C#" Inherits="member_solution_Default" %>
<form runat="server">
<asp:TextBox ID="txtNewSolution" runat="server" />
<asp:Button ID="btnAddSolution" runat="server" Text="Add Solution" OnClick="btnAddSolution_Click" />
<asp:GridView ID="grdSolutions" runat="server" DataSourceID="SolutionDataSource" DataKeyNames="sln_Id" AutoGenerateColumns="false" OnRowCommand="grdSolutions_RowCommand">
<Columns>
<asp:BoundField DataField="sln_Name" />
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
<asp:TemplateField><ItemTemplate><asp:LinkButton runat="server" CommandName="GoToProjects" CommandArgument='<%# Eval("sln_Id") %>' Text="Projects" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:ObjectDataSource ID="SolutionDataSource" runat="server" TypeName="AppFreedom.BLL.SolutionManager" SelectMethod="GetSolutions" UpdateMethod="UpdateSolution" DeleteMethod="DeleteSolution" OnSelecting="SolutionDataSource_Selecting" OnUpdating="SolutionDataSource_Updating" OnDeleting="SolutionDataSource_Deleting">
<UpdateParameters><asp:Parameter Name="UserId" /></UpdateParameters>
<DeleteParameters><asp:Parameter Name="UserId" /></DeleteParameters>
</asp:ObjectDataSource>
</form>
