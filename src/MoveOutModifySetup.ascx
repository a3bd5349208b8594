<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.MoveOutModifySetup" %>
<%-- Modify tab of Manage Move Out Setup: the modify options, the order of the two modify sections
     (their Configure links open the section dialogs) and the confirmation message. --%>
<wx:GroupArea ID="gaModifyMoveOutOptions" runat="server" Caption="Modify Move Out Options">
	<p><wx:EditBox ID="ebModifyLogType" runat="server" Caption="Log type" DataField="MoveOutSetup.ModifyLogType.Code" /></p>
	<p><wx:EditBox ID="ebModifyMaximumDays" runat="server" Caption="Maximum days past to allow modify" DataField="MoveOutSetup.MaximumDaysPastToAllowModify" Numeric="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaModifyMoveOutSections" runat="server" Caption="Display Sequence">
	<wx:Grid ID="gdDisplayModifySequence" runat="server" SortColumn="gcModifySectionOrder" AllowReorder="true">
		<wx:GridColumn ID="gcModifySectionOrder" runat="server" HeaderText="Order" />
		<wx:GridColumn ID="gcModifyConfigure" runat="server" HeaderText="Configure" LinkAction="OnClickModifyConfigurationLink" />
		<wx:GridColumn ID="gcModifySectionID" runat="server" HeaderText="Section" Visible="false" />
		<wx:GridColumn ID="gcModifySectionDetails" runat="server" HeaderText="Section" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaModifyConfirmationMessage" runat="server" Caption="Confirmation Message">
	<wx:HTMLComments ID="htmlModifyConfirmationMessage" runat="server" DataField="MoveOutSetup.ModifyConfirmationMessage.Text" />
</wx:GroupArea>
