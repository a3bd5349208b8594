<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutFinalizeSetup" %>
<%-- Finalize tab of Manage Move Out Setup: the meter reading rules. Add and Open show the reading
     rule dialog; Delete and reordering are stored at once. --%>
<wx:GroupArea ID="GroupArea1" runat="server" Caption="Meter Reading Rules">
	<wx:Grid ID="gdMoveOutReadingRule" runat="server" PrimaryColumn="gcMoveOutReadingRuleKey" SortColumn="gcMoveOutReadingRuleOrder" AllowReorder="true"
		AddAction="OnClickADDMoveOutReadingRule" OpenAction="OnClickModifyMoveOutReadingRule" DeleteAction="OnClickDeleteMoveOutReadingRule">
		<wx:GridColumn ID="gcMoveOutReadingRuleKey" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutReadingRuleDesc" runat="server" HeaderText="Reading rule" />
		<wx:GridColumn ID="gcMoveOutReadingRuleOrder" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
