<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupForwardingInformation" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Forwarding Information Configuration</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaForwardingInformationHeading" runat="server" Caption="Forwarding Information">
			<p><wx:Label ID="lblMoveOutDatePromptExample" runat="server" /></p>
			<wx:Grid ID="gdMOVEOUTFORWARD" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDMOVEOUTFORWARD" SortColumn="gcDisplayOrderMOVEOUTFORWARD"
				AddAction="OnClickForwardingInformationHeadingAdd" UpdateAction="OnClickForwardingInformationHeadingUpdate" DeleteAction="OnClickForwardingInformationHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDMOVEOUTFORWARD" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyMOVEOUTFORWARD" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextMOVEOUTFORWARD" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyMOVEOUTFORWARD" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionMOVEOUTFORWARD" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderMOVEOUTFORWARD" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveForwardingInformationHeading" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
