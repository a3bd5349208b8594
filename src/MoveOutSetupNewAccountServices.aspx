<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupNewAccountServices" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>New Account Services Configuration</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form2" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaNewAccountServices" runat="server" Caption="New Account Services">
			<p><wx:DropDownBox ID="cboServices" runat="server" Caption="Services" /></p>
			Provided services help links
			<wx:Grid ID="gdPROVIDEDSERVICES" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDPROVIDEDSERVICES" SortColumn="gcDisplayOrderPROVIDEDSERVICES"
				AddAction="OnClickProvidedServicesHeadingAdd" UpdateAction="OnClickProvidedServicesHeadingUpdate" DeleteAction="OnClickProvidedServicesHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDPROVIDEDSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyPROVIDEDSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextPROVIDEDSERVICES" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyPROVIDEDSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionPROVIDEDSERVICES" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderPROVIDEDSERVICES" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:GroupArea ID="gaOptionalServicesHeading" runat="server" Caption="Optional Services">
			Optional services help links
			<wx:Grid ID="gdOPTIONALSERVICES" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDOPTIONALSERVICES" SortColumn="gcDisplayOrderOPTIONALSERVICES"
				AddAction="OnClickOptionalServicesHeadingAdd" UpdateAction="OnClickOptionalServicesHeadingUpdate" DeleteAction="OnClickOptionalServicesHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDOPTIONALSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyOPTIONALSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextOPTIONALSERVICES" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyOPTIONALSERVICES" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionOPTIONALSERVICES" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderOPTIONALSERVICES" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveNewAccountServices" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
