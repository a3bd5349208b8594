<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupCancelContactConfiguration" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Cancel Contact Information Configuration</title><link rel="stylesheet" href="MoveOutSetup.css" /></head>
<body>
<form id="form1" runat="server">
	<wx:NavigationBar ID="NavigationBar1" runat="server" />
	<wx:GroupArea ID="gaCancelContact" runat="server" Caption="Help Links">
		<wx:Grid ID="gdCancelContact" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpID" SortColumn="gcDisplayOrder"
			AddAction="OnClickCancelContactAdd" UpdateAction="OnClickCancelContactUpdate" DeleteAction="OnClickCancelContactDelete">
			<wx:GridColumn ID="gcMoveOutHelpID" runat="server" Visible="false" />
			<wx:GridColumn ID="gcMoveOutHelpKey" runat="server" Visible="false" />
			<wx:GridColumn ID="gcHelpLinkText" runat="server" HeaderText="Help Link Text" Editable="true" />
			<wx:GridColumn ID="gcKnowledgeBaseKey" runat="server" Visible="false" />
			<wx:GridColumn ID="gcKnowledgeBaseDescription" runat="server" HeaderText="Knowledge Base Article" LookupAction="OnClickKnowledgeBase" />
			<wx:GridColumn ID="gcDisplayOrder" runat="server" Visible="false" />
		</wx:Grid>
	</wx:GroupArea>
	<wx:Button ID="btnSave" runat="server" Text="Save" Action="OnSaveCancelContact" />
	<wx:Button ID="btnClose" runat="server" Text="Close" Action="CloseWindow" />
</form>
</body>
</html>
