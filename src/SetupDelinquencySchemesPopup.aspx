<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
	<title>Delinquency Schemes</title>
	<link rel="stylesheet" href="MoveOutSetup.css" />
</head>
<body>
	<form id="form1" runat="server">
		<wx:NavigationBar ID="NavigationBar1" runat="server" />
		<p><wx:Label ID="lblCurrentScheme" runat="server" /></p>
		<%-- Data columns are named as the caller reads them (DelinquencyMilestone.Scheme.*);
		     the scheme code is the select link. --%>
		<wx:Grid ID="gdDelinquencySchemes" runat="server" PrimaryColumn="DelinquencyMilestone.Scheme.SchemeKey">
			<wx:GridColumn ID="gcSchemeKey" runat="server" DataField="DelinquencyMilestone.Scheme.SchemeKey" Visible="false" />
			<wx:GridColumn ID="gcSchemeCode" runat="server" HeaderText="Scheme" DataField="DelinquencyMilestone.Scheme.Code" LinkAction="OnSelectDelinquencyScheme" />
			<wx:GridColumn ID="gcGroupCode" runat="server" HeaderText="Group" DataField="DelinquencyMilestone.Scheme.Group.Code" />
			<wx:GridColumn ID="gcDelinquencySetupName" runat="server" HeaderText="Delinquency setup" DataField="DelinquencyMilestone.Scheme.Group.DelinquencySetup.DelinquencySetupName" />
		</wx:Grid>
		<p>
			<wx:Button ID="btnClose" runat="server" Text="Close" Action="CloseWindow" />
		</p>
	</form>
</body>
</html>
