<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Manage Move Out Setup</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<%-- Each tab page's Action fills it with its user control (FillTab); the first runs on first show. --%>
		<wx:TabPane ID="tabPaneMoveOutSetup" runat="server">
			<wx:TabPage ID="tabPageInitialize" runat="server" Caption="Initialize" Action="OnClickInitializeTab" />
			<wx:TabPage ID="tabPageFinalize" runat="server" Caption="Finalize" Action="OnClickFinalizeTab" />
			<wx:TabPage ID="tabPageModify" runat="server" Caption="Modify" Action="OnClickModifyTab" />
			<wx:TabPage ID="tabPageCancel" runat="server" Caption="Cancel" Action="OnClickCancelTab" />
		</wx:TabPane>
		<p>
			<wx:Button ID="btnSave" runat="server" Text="Save" Action="OnSaveMoveOutSetup" />
		</p>
	</form>
</body>
</html>
