<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutCancelSetup" %>
<%-- Cancel tab of Manage Move Out Setup: the cancel options, the order of the two cancel sections
     (their Configure links open the section dialogs) and the confirmation message. --%>
<wx:GroupArea ID="gaCancelMoveOutOptions" runat="server" Caption="Cancel Move Out Options">
	<p><wx:EditBox ID="ebCancelLogType" runat="server" Caption="Log type" DataField="MoveOutSetup.CancelLogType.Code" /></p>
	<p><wx:EditBox ID="ebCancelReadingRequest" runat="server" Caption="Reading request resolution" DataField="MoveOutSetup.CancelRequestResolution.Code" /></p>
	<p><wx:EditBox ID="ebCancelMaximumDays" runat="server" Caption="Maximum days past to allow cancel" DataField="MoveOutSetup.MaximumDaysPastToAllowCancel" Numeric="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaCancelMoveOutSections" runat="server" Caption="Display Sequence">
	<wx:Grid ID="gdDisplayCancelSequence" runat="server" SortColumn="gcCancelSectionOrder" AllowReorder="true">
		<wx:GridColumn ID="gcCancelSectionOrder" runat="server" HeaderText="Order" />
		<wx:GridColumn ID="gcCancelConfigure" runat="server" HeaderText="Configure" LinkAction="OnClickCancelConfigurationLink" />
		<wx:GridColumn ID="gcCancelSectionID" runat="server" HeaderText="Section" Visible="false" />
		<wx:GridColumn ID="gcCancelSectionDetails" runat="server" HeaderText="Section" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaCancelConfirmationMessage" runat="server" Caption="Confirmation Message">
	<wx:HTMLComments ID="htmlCancelConfirmationMessage" runat="server" DataField="MoveOutSetup.CancelConfirmationMessage.Text" />
</wx:GroupArea>
