<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupModifyServicesConfiguration" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1"><title>Modify Services Configuration</title><link rel="stylesheet" href="MoveOutSetup.css" /></head>
<body>
<form id="form1" runat="server">
	<wx:NavigationBar ID="NavigationBar1" runat="server" />
	<wx:GroupArea ID="gaModifyServices" runat="server" Caption="Help Links">
		<wx:Grid ID="gdModifyServices" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpID" SortColumn="gcDisplayOrder"
			AddAction="OnClickModifyServicesAdd" UpdateAction="OnClickModifyServicesUpdate" DeleteAction="OnClickModifyServicesDelete">
			<wx:GridColumn ID="gcMoveOutHelpID" runat="server" Visible="false" />
			<wx:GridColumn ID="gcMoveOutHelpKey" runat="server" Visible="false" />
			<wx:GridColumn ID="gcHelpLinkText" runat="server" HeaderText="Help Link Text" Editable="true" />
			<wx:GridColumn ID="gcKnowledgeBaseKey" runat="server" Visible="false" />
			<wx:GridColumn ID="gcKnowledgeBaseDescription" runat="server" HeaderText="Knowledge Base Article" LookupAction="OnClickKnowledgeBase" />
			<wx:GridColumn ID="gcDisplayOrder" runat="server" Visible="false" />
		</wx:Grid>
	</wx:GroupArea>
	<wx:Button ID="btnSave" runat="server" Text="Save" Action="OnSaveModifyServices" />
	<wx:Button ID="btnClose" runat="server" Text="Close" Action="CloseWindow" />
</form>
</body>
</html>
