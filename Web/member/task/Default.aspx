<%@ Page Language="C#" Inherits="member_task_Default" %>
<form runat="server">
<asp:DropDownList ID="drpSolution" runat="server" DataSourceID="SolutionDataSource" DataTextField="sln_Name" DataValueField="sln_Id" AutoPostBack="true" OnDataBound="drpSolution_DataBound" OnSelectedIndexChanged="drpSolution_SelectedIndexChanged" />
<asp:ObjectDataSource ID="SolutionDataSource" runat="server" TypeName="AppFreedom.BLL.SolutionManager" SelectMethod="GetSolutions" OnSelecting="SolutionDataSource_Selecting" />
<asp:DropDownList ID="drpProject" runat="server" DataSourceID="ProjectDataSource" DataTextField="prj_Name" DataValueField="prj_Id" AutoPostBack="true" OnDataBound="drpProject_DataBound" OnSelectedIndexChanged="drpProject_SelectedIndexChanged" />
<asp:ObjectDataSource ID="ProjectDataSource" runat="server" TypeName="AppFreedom.BLL.ProjectManager" SelectMethod="GetProjects" OnSelecting="ProjectDataSource_Selecting">
<SelectParameters><asp:ControlParameter Name="SolutionID" ControlID="drpSolution" /></SelectParameters>
</asp:ObjectDataSource>
<asp:Button ID="btnAddTask" runat="server" Text="Add Task" OnClick="btnAddTask_Click" OnPreRender="btnAddTask_PreRender" />
<asp:GridView ID="grdTasks" runat="server" DataSourceID="TaskDataSource" DataKeyNames="tsk_Id" AutoGenerateColumns="false" OnRowCommand="grdTasks_RowCommand">
<Columns>
<asp:BoundField DataField="tsk_Name" />
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
<asp:TemplateField><ItemTemplate><asp:LinkButton runat="server" CommandName="OpenTask" CommandArgument='<%# Eval("tsk_Id") %>' Text="Open" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:ObjectDataSource ID="TaskDataSource" runat="server" TypeName="AppFreedom.BLL.TaskManager" SelectMethod="GetTasks" UpdateMethod="UpdateTask" DeleteMethod="DeleteTask" OnSelecting="TaskDataSource_Selecting" OnUpdating="TaskDataSource_Updating" OnDeleting="TaskDataSource_Deleting">
<SelectParameters>
<asp:ControlParameter Name="SolutionID" ControlID="drpSolution" />
<asp:ControlParameter Name="ProjectID" ControlID="drpProject" />
</SelectParameters>
<UpdateParameters><asp:Parameter Name="UserId" /></UpdateParameters>
<DeleteParameters><asp:Parameter Name="UserID" /></DeleteParameters>
</asp:ObjectDataSource>
</form>
