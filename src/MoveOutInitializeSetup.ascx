<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Billing.ManageMoveOutInitializeSetup" %>
<%-- Initialize tab of Manage Move Out Setup: setup fields, the delinquency scheme, the section
     display sequence and the six prompts with their help-link grids ("gd" + MoveOutHelpLines name). --%>
<wx:GroupArea ID="gaMoveOutOptions" runat="server" Caption="Move Out Options">
	<p><wx:EditBox ID="ebLogType" runat="server" Caption="Log type" DataField="MoveOutSetup.LogType" /></p>
	<p><wx:EditBox ID="ebMaxTenantIntervalDays" runat="server" Caption="Maximum tenant interval (days)" DataField="MoveOutSetup.MaxTenantIntervalDays" Numeric="true" /></p>
	<p><wx:CheckBox ID="chkShowMoveInAddressAlerts" runat="server" Caption="Show move-in address alerts" DataField="MoveOutSetup.ShowMoveInAddressAlerts" /></p>
	<p>
		<wx:EditBox ID="ebDelinquencyScheme" runat="server" Caption="Delinquency scheme" DataField="MoveOutSetup.DelinquencyScheme.Code" ChangeAction="OnChangeDelinquencyScheme" />
		<wx:Button ID="btnDelinquencyScheme" runat="server" Text="..." Action="OnClickDelinquencyScheme" />
		<wx:EditBox ID="ebDelinquencyGroup" runat="server" Caption="Group" DataField="MoveOutSetup.DelinquencyScheme.Group.Code" Enabled="false" />
		<wx:EditBox ID="ebDelinquencySetupName" runat="server" Caption="Delinquency setup" DataField="MoveOutSetup.DelinquencyScheme.Group.DelinquencySetup.DelinquencySetupName" Enabled="false" />
	</p>
</wx:GroupArea>
<wx:GroupArea ID="gaDisplaySequence" runat="server" Caption="Display Sequence">
	<wx:Grid ID="gdDisplaySequence" runat="server" SortColumn="gcSectionOrder" AllowReorder="true">
		<wx:GridColumn ID="gcSectionOrder" runat="server" HeaderText="Order" />
		<wx:GridColumn ID="gcConfigure" runat="server" HeaderText="Configure" LinkAction="OnClickConfigurationLink" />
		<wx:GridColumn ID="gcSectionId" runat="server" HeaderText="Section" Visible="false" />
		<wx:GridColumn ID="gcSectionDetails" runat="server" HeaderText="Section" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaMoveOutDatePrompt" runat="server" Caption="Move Out Date Prompt">
	<p><wx:EditBox ID="ebMoveOutDatePrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.MoveOutDatePrompt" /></p>
	<p><wx:Label ID="lblMoveOutDatePromptExample" runat="server" /></p>
	<wx:Grid ID="gdMODOUTDATEPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDMODOUTDATEPROMPT" SortColumn="gcDisplayOrderMODOUTDATEPROMPT" AllowReorder="true"
		AddAction="OnClickMoveOutDatePromptAdd" UpdateAction="OnClickMoveOutDatePromptUpdate" DeleteAction="OnClickMoveOutDatePromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDMODOUTDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeyMODOUTDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextMODOUTDATEPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeyMODOUTDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionMODOUTDATEPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderMODOUTDATEPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaStayInAreaPrompt" runat="server" Caption="Stay In Area Prompt">
	<p><wx:EditBox ID="ebStayInAreaPrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.StayInAreaPrompt" /></p>
	<p><wx:Label ID="lblPromptQuestionExampleStayingInArea" runat="server" /></p>
	<p><wx:DropDownBox ID="cboDefaultResponse" runat="server" Caption="Default response" Options="Y=Yes;N=No" DataField="MoveOutSetup.StayInAreaDefault" /></p>
	<wx:Grid ID="gdSAYETINAREAPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDSAYETINAREAPROMPT" SortColumn="gcDisplayOrderSAYETINAREAPROMPT" AllowReorder="true"
		AddAction="OnClickStayingInAreaPromptAdd" UpdateAction="OnClickStayingInAreaPromptUpdate" DeleteAction="OnClickStayingInAreaPromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDSAYETINAREAPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeySAYETINAREAPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextSAYETINAREAPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeySAYETINAREAPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionSAYETINAREAPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderSAYETINAREAPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaMoveToAddressPrompt" runat="server" Caption="Move To Address Prompt">
	<p><wx:EditBox ID="ebMoveToAddressPrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.MoveToAddressPrompt" /></p>
	<p><wx:Label ID="lblPromptQuestionExampleMoveToAddress" runat="server" /></p>
	<wx:Grid ID="gdMOVETOADDRESSPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDMOVETOADDRESSPROMPT" SortColumn="gcDisplayOrderMOVETOADDRESSPROMPT" AllowReorder="true"
		AddAction="OnClickMoveToAddressPromptAdd" UpdateAction="OnClickMoveToAddressPromptUpdate" DeleteAction="OnClickMoveToAddressPromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDMOVETOADDRESSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeyMOVETOADDRESSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextMOVETOADDRESSPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeyMOVETOADDRESSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionMOVETOADDRESSPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderMOVETOADDRESSPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaCreateAccountPrompt" runat="server" Caption="Create Account Prompt">
	<p><wx:EditBox ID="ebCreateAccountPrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.CreateAccountPrompt" /></p>
	<p><wx:Label ID="lblPromptQuestionExampleCreateAccountPrompt" runat="server" /></p>
	<p><wx:DropDownBox ID="cboDefaultResponseCreateAccountPrompt" runat="server" Caption="Default response" Options="Y=Yes;N=No" DataField="MoveOutSetup.CreateAccountDefault" /></p>
	<wx:Grid ID="gdCREATEACCOUNTPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDCREATEACCOUNTPROMPT" SortColumn="gcDisplayOrderCREATEACCOUNTPROMPT" AllowReorder="true"
		AddAction="OnClickCreateAccountPromptAdd" UpdateAction="OnClickCreateAccountPromptUpdate" DeleteAction="OnClickCreateAccountPromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDCREATEACCOUNTPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeyCREATEACCOUNTPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextCREATEACCOUNTPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeyCREATEACCOUNTPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionCREATEACCOUNTPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderCREATEACCOUNTPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaMoveInDatePrompt" runat="server" Caption="Move In Date Prompt">
	<p><wx:EditBox ID="ebMoveInDatePrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.MoveInDatePrompt" /></p>
	<p><wx:Label ID="lblPromptQuestionExampleMoveInDatePrompt" runat="server" /></p>
	<wx:Grid ID="gdMOVEINDATEPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDMOVEINDATEPROMPT" SortColumn="gcDisplayOrderMOVEINDATEPROMPT" AllowReorder="true"
		AddAction="OnClickMoveInDatePromptAdd" UpdateAction="OnClickMoveInDatePromptUpdate" DeleteAction="OnClickMoveInDatePromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDMOVEINDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeyMOVEINDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextMOVEINDATEPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeyMOVEINDATEPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionMOVEINDATEPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderMOVEINDATEPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaCopyContactsPrompt" runat="server" Caption="Copy Contacts Prompt">
	<p><wx:EditBox ID="ebCopyContactsPrompt" runat="server" Caption="Prompt question" DataField="MoveOutSetup.CopyContactsPrompt" /></p>
	<p><wx:Label ID="lblPromptQuestionExampleCopyContactsPrompt" runat="server" /></p>
	<p><wx:DropDownBox ID="cboDefaultResponseCopyContactsPrompt" runat="server" Caption="Default response" Options="Y=Yes;N=No" DataField="MoveOutSetup.CopyContactsDefault" /></p>
	<wx:Grid ID="gdCOPYCONTACTSPROMPT" runat="server" Editable="true" PrimaryColumn="gcMoveOutHelpIDCOPYCONTACTSPROMPT" SortColumn="gcDisplayOrderCOPYCONTACTSPROMPT" AllowReorder="true"
		AddAction="OnClickCopyContactsPromptAdd" UpdateAction="OnClickCopyContactsPromptUpdate" DeleteAction="OnClickCopyContactsPromptDelete">
		<wx:GridColumn ID="gcMoveOutHelpIDCOPYCONTACTSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcMoveOutHelpKeyCOPYCONTACTSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcHelpLinkTextCOPYCONTACTSPROMPT" runat="server" HeaderText="Help link text" Editable="true" />
		<wx:GridColumn ID="gcKnowledgeBaseKeyCOPYCONTACTSPROMPT" runat="server" Visible="false" />
		<wx:GridColumn ID="gcKnowledgeBaseDescriptionCOPYCONTACTSPROMPT" runat="server" HeaderText="Knowledge base article" LookupAction="OnClickKnowledgeBase" />
		<wx:GridColumn ID="gcDisplayOrderCOPYCONTACTSPROMPT" runat="server" Visible="false" />
	</wx:Grid>
</wx:GroupArea>
<wx:GroupArea ID="gaConfirmationMessage" runat="server" Caption="Confirmation Message">
	<wx:HTMLComments ID="htmlConfirmationMessage" runat="server" DataField="MoveOutSetup.ConfirmationMessage" />
</wx:GroupArea>
