<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutSetupReadingRule" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Move Out Reading Rule</title><link rel="stylesheet" href="MoveOutSetup.css" /></head>
<body>
<form id="form1" runat="server">
	<wx:NavigationBar ID="NvMoveOutReadingRule" runat="server" />
	<wx:GroupArea ID="gaMoveOutReadingRule" runat="server" Caption="Meter Reading Rule">
		<p>
			<wx:RadioButton ID="rbMoveOutSetupRuleDaysPrior" runat="server" GroupName="MoveOutReadingRuleKind" Caption="Find the most recent reading within" />
			<wx:EditBox ID="ebMostReadingDaysPrior" runat="server" Numeric="true" />
			<wx:DropDownBox ID="ddbReadingDaysPrior" runat="server" />
			<wx:Label ID="lblDaysPrior" runat="server" Text="days before the move-out date" />
		</p>
		<p>
			<wx:RadioButton ID="rbMoveOutSetupRuleDaysAfterward" runat="server" GroupName="MoveOutReadingRuleKind" Caption="Find the oldest reading within" />
			<wx:EditBox ID="ebMostReadingDaysAfterward" runat="server" Numeric="true" />
			<wx:DropDownBox ID="ddbReadingDaysAfterward" runat="server" />
			<wx:Label ID="lblDaysAfterward" runat="server" Text="days after the move-out date" />
		</p>
		<p>
			<wx:RadioButton ID="rbCreateAccountException" runat="server" GroupName="MoveOutReadingRuleKind" Caption="Create an account exception" />
		</p>
	</wx:GroupArea>
	<wx:Button ID="btnSave" runat="server" Text="Save" Action="OnSaveMoveOutReadingRule" />
	<wx:Button ID="btnClose" runat="server" Text="Close" Action="CloseWindow" />
</form>
</body>
</html>
