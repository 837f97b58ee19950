<%@ Page Language="C#" Inherits="member_project_Default" %>
<form runat="server">
<asp:DropDownList ID="drpSolution" runat="server" DataSourceID="SolutionDataSource" DataTextField="sln_Name" DataValueField="sln_Id" AutoPostBack="true" OnDataBound="drpSolution_DataBound" OnSelectedIndexChanged="drpSolution_SelectedIndexChanged" />
<asp:ObjectDataSource ID="SolutionDataSource" runat="server" TypeName="AppFreedom.BLL.SolutionManager" SelectMethod="GetSolutions" OnSelecting="SolutionDataSource_Selecting" />
<asp:TextBox ID="txtNewProject" runat="server" />
<asp:Button ID="btnAddProject" runat="server" Text="Add Project" OnClick="btnAddProject_Click" OnPreRender="btnAddProject_PreRender" />
<asp:GridView ID="grdProjects" runat="server" DataSourceID="ProjectDataSource" DataKeyNames="prj_Id" AutoGenerateColumns="false" OnRowCommand="grdProjects_RowCommand">
<Columns>
<asp:BoundField DataField="prj_Name" />
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
<asp:TemplateField><ItemTemplate><asp:LinkButton runat="server" CommandName="GoToTasks" CommandArgument='<%# Eval("prj_Id") %>' Text="Tasks" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ProjectDataSource" runat="server" TypeName="AppFreedom.BLL.ProjectManager" SelectMethod="GetProjects" UpdateMethod="UpdateProject" DeleteMethod="DeleteProject" OldValuesParameterFormatString="original_{0}" OnSelecting="ProjectDataSource_Selecting" OnUpdating="ProjectDataSource_Updating" OnDeleting="ProjectDataSource_Deleting">
<SelectParameters><asp:ControlParameter Name="SolutionID" ControlID="drpSolution" /></SelectParameters>
<UpdateParameters><asp:Parameter Name="UserId" /></UpdateParameters>
<DeleteParameters><asp:Parameter Name="UserID" /></DeleteParameters>
</asp:ObjectDataSource>
</form>
