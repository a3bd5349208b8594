<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupMoveOutInstructions" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Move Out Instructions for Services Configuration</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form2" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaMoveOutInstructionsHeading" runat="server" Caption="Move Out Instructions">
			<p><wx:DropDownBox ID="cboServices" runat="server" Caption="Services" /></p>
			<wx:Grid ID="gdMoveOutHeading" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDMoveOutHeading" SortColumn="gcDisplayOrderMoveOutHeading"
				AddAction="OnClickMoveOutInstructionsHeadingAdd" UpdateAction="OnClickMoveOutInstructionsHeadingUpdate" DeleteAction="OnClickMoveOutInstructionsHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDMoveOutHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyMoveOutHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextMoveOutHeading" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyMoveOutHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionMoveOutHeading" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderMoveOutHeading" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveMoveOutInstructionsHeading" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
