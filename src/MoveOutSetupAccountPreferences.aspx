<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupAccountPreferences" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Account Preferences for New Account Configuration</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form2" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<wx:GroupArea ID="gaAccountPreferencesHeading" runat="server" Caption="Account Preferences">
			Help links
			<wx:Grid ID="gdAccountPreferencesHeading" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDAccountPreferencesHeading" SortColumn="gcDisplayOrderAccountPreferencesHeading"
				AddAction="OnClickAccountPreferencesHeadingAdd" UpdateAction="OnClickAccountPreferencesHeadingUpdate" DeleteAction="OnClickAccountPreferencesHeadingDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDAccountPreferencesHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyAccountPreferencesHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextAccountPreferencesHeading" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyAccountPreferencesHeading" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionAccountPreferencesHeading" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderAccountPreferencesHeading" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:GroupArea ID="gaDirectDebitPrompt" runat="server" Caption="Direct Debit">
			<p><wx:Label ID="lblDirectDebitPromptExample" runat="server" /></p>
			Help links
			<wx:Grid ID="gdDirectDebitPrompt" runat="server" Editable="true" AllowReorder="true"
				PrimaryColumn="gcMoveOutHelpIDDirectDebitPrompt" SortColumn="gcDisplayOrderDirectDebitPrompt"
				AddAction="OnClickDirectDebitPromptAdd" UpdateAction="OnClickDirectDebitPromptUpdate" DeleteAction="OnClickDirectDebitPromptDelete">
				<wx:GridColumn ID="gcMoveOutHelpIDDirectDebitPrompt" runat="server" Visible="false" />
				<wx:GridColumn ID="gcMoveOutHelpKeyDirectDebitPrompt" runat="server" Visible="false" />
				<wx:GridColumn ID="gcHelpLinkTextDirectDebitPrompt" runat="server" HeaderText="Help link text" Editable="true" />
				<wx:GridColumn ID="gcKnowledgeBaseKeyDirectDebitPrompt" runat="server" Visible="false" />
				<wx:GridColumn ID="gcKnowledgeBaseDescriptionDirectDebitPrompt" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
				<wx:GridColumn ID="gcDisplayOrderDirectDebitPrompt" runat="server" Visible="false" />
			</wx:Grid>
		</wx:GroupArea>
		<wx:Button ID="BtnSave" runat="server" Text="Save" Action="OnSaveAccountPreferencesHeading" />
		<wx:Button ID="BtnClose" runat="server" Text="Close" Action="CloseWindow" />
	</form>
</body>
</html>
