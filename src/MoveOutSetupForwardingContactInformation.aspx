<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupForwardingContactInformation" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Forwarding Contact Information</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaForwardingContactHeading" runat="server" Caption="Forwarding Contact Help Links">
			<wx:Grid ID="gdForwardingContactHeading" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDForwardingContactHeading" SortColumn="gcDisplayOrderForwardingContactHeading"
				AddAction="OnClickForwardingContactHeadingAdd" UpdateAction="OnClickForwardingContactHeadingUpdate" DeleteAction="OnClickForwardingContactHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDForwardingContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyForwardingContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextForwardingContactHeading" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyForwardingContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionForwardingContactHeading" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderForwardingContactHeading" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveForwardingContactHeading" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
