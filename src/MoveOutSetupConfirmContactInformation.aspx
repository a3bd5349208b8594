<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupConfirmContactInformation" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Confirm Contact Information for New Account Configuration</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaConfirmContactHeading" runat="server" Caption="Confirm Contact Information">
			Help links
			<wx:Grid ID="gdConfirmContactHeading" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDConfirmContactHeading" SortColumn="gcDisplayOrderConfirmContactHeading"
				AddAction="OnClickConfirmContactHeadingAdd" UpdateAction="OnClickConfirmContactHeadingUpdate" DeleteAction="OnClickConfirmContactHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDConfirmContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyConfirmContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextConfirmContactHeading" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyConfirmContactHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionConfirmContactHeading" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderConfirmContactHeading" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:GroupArea ID="gaSeasonalAddressHeading" runat="server" Caption="Seasonal Address">
			Help links
			<wx:Grid ID="gdSeasonalAddressHeading" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDSeasonalAddressHeading" SortColumn="gcDisplayOrderSeasonalAddressHeading"
				AddAction="OnClickSeasonalAddressHeadingAdd" UpdateAction="OnClickSeasonalAddressHeadingUpdate" DeleteAction="OnClickSeasonalAddressHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDSeasonalAddressHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeySeasonalAddressHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextSeasonalAddressHeading" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeySeasonalAddressHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionSeasonalAddressHeading" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderSeasonalAddressHeading" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveConfirmContactHeading" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
