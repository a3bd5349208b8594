using System;
using System.Collections;
using System.Data;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing 
{
	/// <summary>
	/// Defines the Applet class for the Manage MoveOutSetup function.
	/// </summary>
	public class ManageMoveOutSetupApplet : Welririx.UI.Web.VisualApplet
	{
		#region ResultCodes and Stuff
		/// <summary>
		/// Result codes reported by this applet's errors.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NOTFOUNDControl = 0;
			public const long NULLComponent = 1;
			public const long FAILEDLoad = 2;
			public const long FAILEDOperation = 3;
			public const long NODATAFound = 4;
		};
		#endregion

		#region Constants

		private const string m_MOVEOUTSETUP									= "MoveOutSetup";
		private const string m_MOVEOUTSETUPMoniker							= "Welririx.Billing.MoveOutSetup";
		private const string m_MOVEOUTSETUPSMoniker							= "Welririx.Billing.MoveOutSetupCollection";
		private const string m_SERVICEREQUESTTYPEMoniker					= "Welririx.CRM.ServiceRequestType"; 

		private const string m_MOVEOUTHELPSMoniker							= "Welririx.Billing.MoveOutHelpCollection";
		private const	string m_MOVEOUTREADINGRULEMoniker					= "Welririx.Billing.MoveOutReadingRule";
		private const string m_MOVEOUTREADINGRULESMoniker					= "Welririx.Billing.MoveOutReadingRuleCollection";

		//FORWARDINGCONTACTINFORMATION
		private const string m_FORWARDINGCONTACTINFORMATIONApplet			= "Welririx.Billing.MoveOutSetupForwardingContactInformationApplet";
		//CONFIRMCONTACTINFORMATION
		private const string m_CONFIRMCONTACTINFORMATIONApplet				= "Welririx.Billing.MoveOutSetupConfirmContactInformationApplet";
		//FORWARDINGINFORMATION
		private const string m_FORWARDINGINFORMATIONApplet					= "Welririx.Billing.MoveOutSetupForwardingInformationApplet";
		//ACCOUNTPREFERENCES
		private const string m_ACCOUNTPREFERENCESApplet						= "Welririx.Billing.MoveOutSetupAccountPreferencesApplet";
		//MOVEOUTINSTRUCTIONS
		private const string m_MOVEOUTINSTRUCTIONSApplet					= "Welririx.Billing.MoveOutSetupMoveOutInstructionsApplet";
		//NEWACCOUNTSERVICES
		private const string m_NEWACCOUNTSERVICESApplet						= "Welririx.Billing.MoveOutSetupNewAccountServicesApplet";

		private const string MODIFYCONFIRMCONTACT_APPLET					= "Welririx.Billing.MoveOutSetupModifyContactConfigurationApplet";
		private const string MODIFYSERVICES_APPLET							= "Welririx.Billing.MoveOutSetupModifyServicesConfigurationApplet";
		private const string CANCELSERVICES_APPLET							= "Welririx.Billing.MoveOutSetupCancelServicesConfigurationApplet";
		private const string CANCELCONFIRMCONTACT_APPLET					= "Welririx.Billing.MoveOutSetupCancelContactConfigurationApplet";

		//Knowledge Base
		private	const string m_KNOWLEDGEBASEApplet							= "Welririx.CRM.CRMKnowledgeBaseSearchApplet";
		private const string m_MOVEOUTSETUPREADINGRULEApplet				= "Welririx.Billing.MoveOutSetupReadingRuleApplet";

		private const string m_MOVEOUTHELPDataTable							= "MoveOutHelp";
		private	const string m_MOVEOUTSETUPDISPLAYSEQUENCEGrid				= "gdDisplaySequence";
		private const string m_MOVEOUTSETUPPage								= "ManageMoveOutSetup.aspx";

		private const string MODIFYMOVEOUTSETUP_PAGE						= "MoveOutModifySetup.ascx";
		private const string CANCELMOVEOUTSETUP_PAGE						= "MoveOutCancelSetup.ascx";

		private const	string m_ESTIMATIONMETHODEditBox					= "ebEstimationMethod";

		//Pre- Post- Start-Cancel Move Out Apps
		private const string m_SERVICEREQUESTCheckBox						= "chkServiceRequest";
		private const string m_ALLOWFUTUREDATECheckBox						= "chkAllowFutureDate";
		private const	string m_SERVICEREQUESTCODEEditBox					= "ebServiceRequestCode";
		private const	string m_AUTOCREATELOGITEMCheckBox					= "ChkAutoCreateLogItem";
		private const string m_LOGITEMEditBox								= "ebLogItem";


		private const string m_TABCONTROL									= "tabPaneMoveOutSetup";

		private const string m_MOVEOUTITIALIZESETUPUserControl				= "MoveOutInitializeSetup.ascx";
		private const string m_MOVEOUTFINALIZESETUPUserControl				= "MoveOutFinalizeSetup.ascx";

		private const	string m_MOVEOUTREADINGRULEGrid						= "gdMoveOutReadingRule";

		private const string MODIFYSECTIONS_GRID							= "gdDisplayModifySequence";
		private const string CANCELSECTIONS_GRID							= "gdDisplayCancelSequence";


		private const string m_SVMOVEOUTSETUPDataSet						= "MoveOutSetup";

		#endregion

		#region Properties
		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/" + m_MOVEOUTSETUPPage;
			}
		}
		#endregion


		#region Overrides
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();

			// Removes the help dataset kept in state, so a later visit starts from the store.
			ClearStateValue(m_MOVEOUTSETUP);	
		}
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			res += base.SetDefaultValues ();
			
			if (res.IsSuccess)
			{
				IMoveOutSetup obj = NewComponent(m_MOVEOUTSETUPMoniker, CurrentUser) as IMoveOutSetup;
				if (obj != null)
				{
					// The component is registered under this ID. InitialLoad and every handler
					// look it up with CompList.GetByID.
					CompList.Add(obj, m_MOVEOUTSETUP);
				}
			}

			return res;
		}
		public override Result InitView ()
		{
			Result res = Result.Success;
			res += base.SetViewPage (this.PageUrl);
			return res;
		}

		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			res += base.InitialLoad ();
			if (res.IsSuccess)
			{	
				res += base.SetViewTabTitle(ServerApplication.Strings.LoadLocalString(m_MOVEOUTSETUP, this));
			}
			
			if (res.IsSuccess)
			{
				IMoveOutSetup obj = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if (obj != null)
				{
					// Loads or creates the single setup record before any tab is rendered.
					res += LoadMoveOutSetup(obj);
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("InitialLoadNullObj", this));
				}
			}
			return res;
		}
		#endregion
		#region Methods

		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveOutDatePromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickMoveOutDatePromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.MODOUTDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickStayingInAreaPromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickStayingInAreaPromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.SAYETINAREAPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveToAddressPromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickMoveToAddressPromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.MOVETOADDRESSPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickCreateAccountPromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickCreateAccountPromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.CREATEACCOUNTPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveInDatePromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickMoveInDatePromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.MOVEINDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Add button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and adds a new row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
        /// FillMoveOutHelp     : Adds a new row with the values retrieved o the grid
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickCopyContactsPromptDelete : Result method when the grid's Delete button is clicked                 
		/// </summary>
		public Result OnClickCopyContactsPromptAdd()
		{
			Result res = Result.Success;
			res += this.AddMoveOutHelp(MoveOutHelpLines.COPYCONTACTSPROMPT);

			return res;
		}

		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveOutDatePromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickMoveOutDatePromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.MODOUTDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickStayingInAreaPromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickStayingInAreaPromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.SAYETINAREAPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveToAddressPromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickMoveToAddressPromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.MOVETOADDRESSPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickCreateAccountPromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickCreateAccountPromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.CREATEACCOUNTPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickMoveInDatePromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickMoveInDatePromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.MOVEINDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Delete button in the grid.
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// CheckClicked		: Verify is the grid has the Delete button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickCopyContactsPromptDelete : Result method when the grid's Delete button is clicked
		/// </summary>
		public Result OnClickCopyContactsPromptDelete()
		{
			Result res = Result.Success;
			res += this.DeleteMoveOutHelp(MoveOutHelpLines.COPYCONTACTSPROMPT);

			return res;
		}

		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickMoveOutDatePromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickMoveOutDatePromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.MODOUTDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickStayingInAreaPromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickStayingInAreaPromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.SAYETINAREAPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickMoveToAddressPromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickMoveToAddressPromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.MOVETOADDRESSPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickCreateAccountPromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickCreateAccountPromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.CREATEACCOUNTPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickMoveInDatePromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickMoveInDatePromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.MOVEINDATEPROMPT);

			return res;
		}
		/// <summary>
		/// This is a result method for the Update button in the grid.
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// CheckClicked		: Verify is the grid has an Update button clicked
		/// GetStateValue		: Will retrieve the data from the Datasource                   
		/// FillMoveOutHelp		: Updates the values of the selected row
		/// BindMoveOutHelp		: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickCopyContactsPromptUpdate : Result method when the grid's Update button is clicked
		/// </summary>
		public Result OnClickCopyContactsPromptUpdate()
		{
			Result res = Result.Success;
			res += this.UpdateMoveOutHelp(MoveOutHelpLines.COPYCONTACTSPROMPT);

			return res;
		}
		/// <summary>
		/// This method is the function to open the knowledge base search applet
		/// OnClickKnowledgeBase : Method for opening the Knowledge Base
		/// </summary>
		/// <returns>Result method that indicates success or error.</returns>
		public Result OnClickKnowledgeBase()
		{
			Result res = Result.Success;
			res += this.CallChildApplet(m_KNOWLEDGEBASEApplet, new EventDelegate(this.OnCloseKnowledgeBase), null);
			
			return res;
		}
		/// <summary>
		/// This method gets call the knowledge base search applet and retrieve the values
		/// OnCloseKnowledgeBase				: Method for retrieving the values altogether with its key
		/// ASSIGN						: Result method to assign the selected primary and foreign key
		/// </summary>
		/// <returns>Result method that indicates success or error.</returns>
		public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
		{
			Result res = Result.Success;

			if(p_objKnowledgeBase != null) 
				if( p_objKnowledgeBase.Length > 0)
					if( p_objKnowledgeBase[0] is GridState)
					{
						GridState gr = (GridState) p_objKnowledgeBase[0];
						int key = Converter.CastToInt(gr.SelectedKey);
						// Selections with a key of 1 or less are rejected and no value is
						// assigned.
						if (key > 1)
						{
							// Set Control Value
							object o = gr.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
							// The description goes into the control that opened the search, and
							// its ID is taken from VContext.SourceID.
							res	+= base.SetControlValueContaining (base.VContext.SourceID, o);

							// Set the knowledge base key in the grid row
							if (res.IsSuccess)
							{
								// The key is set only after the description was placed.
								// SetKnowledgeBaseKey uses the same source ID to find the matching
								// key column.
								res += this.SetKnowledgeBaseKey(key, base.VContext.SourceID);
							}
						}
						else
						{
							res += new Result(this, 3, ResultSeverity.Error, 
								ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValue", this));
						}
					}

			return res;
		}

		/// <summary>
		/// This is a result method for the Configuration Click link
		/// This method retrieve the values from the Display Sequence grid and stores it to a gridstate.  
		/// GetStateValue							: Will retrieve the data from the Dtasource
		/// GetConfigurationID						: Will retrieve the value of the selected row
		/// BindMoveOutHelp							: Will rebind the grid with the values retrieved from the DataSource
        /// OnClickConfigurationLink				: Result method when the link is clicked
        /// OnCloseConfigurationWindows				: Re-load the MoveOut Setup object
		/// </summary>
		public Result OnClickConfigurationLink()
		{
			Result res = Result.Success;
			
			string sSelectedRowID = NullDefault.StringDefault;

			/// Get the configuration id of the selected row from the Display Sequence grid.
			res += this.GetConfigurationID(out sSelectedRowID);

			if (res.IsSuccess)
			{
				IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if(objMoveOutSetup != null)
				{
					// The section ID must match a MoveOutSetupConfiguration name once upper-cased.
					// Enum.Parse throws otherwise, and nothing here catches it.
					MoveOutSetupConfiguration  enumMoveOutSetupConfiguration = (MoveOutSetupConfiguration)Enum.Parse(typeof(MoveOutSetupConfiguration),sSelectedRowID.ToUpper());
					switch(enumMoveOutSetupConfiguration)
					{
						case MoveOutSetupConfiguration.FORWARDINGCONTACTINFORMATION:
							res += base.CallChildApplet(m_FORWARDINGCONTACTINFORMATIONApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows));
							break;
						case MoveOutSetupConfiguration.CONFIRMCONTACTINFORMATION:
							res += base.CallChildApplet(m_CONFIRMCONTACTINFORMATIONApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows));
							break;
						case MoveOutSetupConfiguration.FORWARDINGINFORMATION:
							// The first two sections open without the setup key; the others
							// receive it.
							res += base.CallChildApplet(m_FORWARDINGINFORMATIONApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;			
						case MoveOutSetupConfiguration.ACCOUNTPREFERENCES:
							res += base.CallChildApplet(m_ACCOUNTPREFERENCESApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						case MoveOutSetupConfiguration.MOVEOUTINSTRUCTIONS:
							res += base.CallChildApplet(m_MOVEOUTINSTRUCTIONSApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						case MoveOutSetupConfiguration.NEWACCOUNTSERVICES:
							res += base.CallChildApplet(m_NEWACCOUNTSERVICESApplet, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						default:
							break;
					}				
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("OnClickConfigurationLinkNullObj", this));
				}
			}

			return res;
		}

		/// <summary>
		/// This is a result method
		/// This method retrieve the values from the Display Sequence grid and stores it to a gridstate.  
		/// GetStateValue							: Will retrieve the data from the Dtasource
		/// BindMoveOutHelp							: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickConfigurationLink				: Result method when the link is clicked
		/// OnCloseConfigurationWindows				: Re-load the MoveOut Setup object
		/// </summary>
		public Result OnCloseConfigurationWindows(params object[] p_objUpdateMoveOutSetup)
		{
			Result res = Result.Success;
			
			// Only an "Updated" reply from a child applet triggers the reload. Closing without
			// changes leaves the component as it is.
			if (p_objUpdateMoveOutSetup != null 
				&& p_objUpdateMoveOutSetup.Length > 0
				&& p_objUpdateMoveOutSetup[0].Equals("Updated"))
			{
				// The child configuration applets save their sections to the store themselves.
				// This object may also hold edits made on this page that are not saved yet.
				IMoveOutSetup copyObj = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if(copyObj != null)
				{
					// The page's current values are kept in a fresh copy before the reload.
					// LoadByKey would otherwise overwrite them.
					IMoveOutSetup objMoveOutSetup = NewComponent(m_MOVEOUTSETUPMoniker, CurrentUser) as IMoveOutSetup;
					if (objMoveOutSetup != null)
					{
						res += objMoveOutSetup.CopyFrom(copyObj);
						// A setup that has never been stored has no key to reload from, so the
						// reload is skipped.
						if (res.IsSuccess && copyObj.MoveOutSetupKey != NullDefault.IntDefault)
						{
							res += copyObj.LoadByKey();
						}
						if (res.IsSuccess)
						{
							if (!res.IsNoDataFound)
							{							
								// These fields belong to this page, so the page's unsaved values
								// are put back over the reload. Fields not listed here keep what
								// the child applet stored.
								copyObj.LogType = objMoveOutSetup.LogType;
								copyObj.MaxTenantIntervalDays = objMoveOutSetup.MaxTenantIntervalDays;
								copyObj.MoveOutDatePrompt = objMoveOutSetup.MoveOutDatePrompt;
								copyObj.StayInAreaPrompt = objMoveOutSetup.StayInAreaPrompt;
								copyObj.StayInAreaDefault = objMoveOutSetup.StayInAreaDefault;
								copyObj.MoveToAddressPrompt = objMoveOutSetup.MoveToAddressPrompt;
								copyObj.CreateAccountPrompt = objMoveOutSetup.CreateAccountPrompt;
								copyObj.CreateAccountDefault = objMoveOutSetup.CreateAccountDefault;
								copyObj.MoveInDatePrompt = objMoveOutSetup.MoveInDatePrompt;
								copyObj.CopyContactsPrompt = objMoveOutSetup.CopyContactsPrompt;
								copyObj.CopyContactsDefault = objMoveOutSetup.CopyContactsDefault;
								copyObj.FowardingContactSectionOrder = objMoveOutSetup.FowardingContactSectionOrder;
								copyObj.ConfirmContactSectionOrder = objMoveOutSetup.ConfirmContactSectionOrder;
								copyObj.ForwardingInformationSectionOrder = objMoveOutSetup.ForwardingInformationSectionOrder;
								copyObj.AccountPreferencesSectionOrder = objMoveOutSetup.AccountPreferencesSectionOrder;
								copyObj.MoveOutInstructionsSectionOrder = objMoveOutSetup.MoveOutInstructionsSectionOrder;
								copyObj.NewAccountServicesSectionOrder = objMoveOutSetup.NewAccountServicesSectionOrder;
								copyObj.ConfirmationMessage = objMoveOutSetup.ConfirmationMessage;
								copyObj.ShowMoveInAddressAlerts = objMoveOutSetup.ShowMoveInAddressAlerts;
								copyObj.MaximumDaysPastToAllowModify = objMoveOutSetup.MaximumDaysPastToAllowModify;
								// These members are objects, so their contents are copied rather
								// than the reference being assigned.
								res += copyObj.ModifyLogType.CopyFrom(objMoveOutSetup.ModifyLogType);
								res += copyObj.ModifyConfirmationMessage.CopyFrom(objMoveOutSetup.ModifyConfirmationMessage);
								copyObj.MaximumDaysPastToAllowCancel = objMoveOutSetup.MaximumDaysPastToAllowCancel;
								res += copyObj.CancelLogType.CopyFrom(objMoveOutSetup.CancelLogType);
								res += copyObj.CancelRequestResolution.CopyFrom(objMoveOutSetup.CancelRequestResolution);
								res += copyObj.CancelConfirmationMessage.CopyFrom(objMoveOutSetup.CancelConfirmationMessage);
								res += copyObj.DelinquencyScheme.CopyFrom(objMoveOutSetup.DelinquencyScheme);
							}
							else
							{
								// The reload succeeded but found no record, which is treated as an
								// error so the page does not keep a stale setup.
								res += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, 
									ServerApplication.Strings.LoadLocalString("OnCloseConfigurationWindowsUnabletoLoadRecord", this));
							}
						}
						else
						{
							res += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
								ServerApplication.Strings.LoadLocalString("OnCloseConfigurationWindowsFailedtoLoad", this));
						}
					}
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("OnCloseConfigurationWindowsNullObj", this));
				}
			}

			return res;
		}

		/// <summary>
		/// This is a result method for the Save/Update button
		/// This method retrieve the values from the ModeOutSetup Datasource and updates the selected row.  
		/// GetStateValue						: Will retrieve the data from the Datasource        
		/// CheckDisplaySequenceGridOrder		: Verify if the grid's display sequence.
		/// LoadMoveoutHelp						: Verify that the help prompts were loaded.
		/// BindMoveOutHelp						: Will rebind the grid with the values retrieved from the DataSource
		/// SetStateValue						: Saves the dataset's value to the DataState
		/// </summary>
		public Result OnSaveMoveOutSetup()
		{
			Result res = Result.Success;
			
			/// Validate all the controls in the page.
			if (this.ValidatePageControls())
			{
				IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if(objMoveOutSetup != null)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;
					if (dsMoveOutSetup != null)
					{
						
						/// Check the sequence of the Display Configuration Sequence Grid.
						res += CheckDisplaySequenceGridOrder(ref objMoveOutSetup);

						/// Check the sequence of the Modify Sequence Grid.
						if (res.IsSuccess)
						{
							res += CheckModifyDisplaySequenceGridOrder(ref objMoveOutSetup);
						}

						/// Check the sequence of the Cancel Sequence Grid.
						if (res.IsSuccess)
						{
							res += CheckCancelDisplaySequenceGridOrder(ref objMoveOutSetup);
						}


						// A blank scheme code falls back to scheme key 1, the same key
						// LoadMoveOutSetup gives a newly created setup.
						if (objMoveOutSetup.DelinquencyScheme.Code.Trim().Length == 0)
						{
							objMoveOutSetup.DelinquencyScheme.SchemeKey = 1;
						}

						if (res.IsSuccess)
						{
							res += this.SetMoveOutHelpDisplayOrder(dsMoveOutSetup);
						}

						/// Update the MoveOutSetup
						if (res.IsSuccess)
						{
							// UpdateMoveOutSetup gets the whole help table. The mode column of
							// each row decides what happens to it.
							res += objMoveOutSetup.UpdateMoveOutSetup(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable]);
						}

						/// After updating the MoveOutSetup object, re-call the load method to retrieve updated values.
						if (res.IsSuccess)
						{
							// After saving, the table is refilled from the store. This clears
							// local ADD/DELETE marks, resets every mode to NONE and picks up the
							// stored keys of newly inserted rows.
							res += this.LoadMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable]);
						}
						/// Display a message box stating that the record was successfully update.
						if (res.IsSuccess)
						{
							res += this.DisplayMessage("DataSaved", NullDefault.StringDefault);
						}
						
						/// Bind the Help Prompts grids for the Move Out Date Prompt and other Prompts.
						if (res.IsSuccess)
						{
							res += this.BindMoveOutHelpGrids(dsMoveOutSetup.Tables[0]);
						}

						/// Save the changes to the MoveOutSetup object to the State Value.
						if (res.IsSuccess)
						{
							// The refreshed dataset replaces the saved state, so later edits start
							// from what was saved.
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
					}
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupNullObj", this));
				}
			}

			return res;
		}

		/// <summary>
		/// This is a result method called a grid rearranges.
		/// This method re-arrange the grid and re-set its display order to the sequence changed.
		/// base.GridRearrangeClosed	: Will cause the grid to gather grid row new sequence and make it unsorted.
		/// MoveOutReadingRuleRearrange	: Re-arrange the column of the moveoutreadingrule rows.
		/// SetStateValue				: Re-arrange the column of the moveoutsetup grid.
		/// </summary>
		public override Result GridRearrangeClosed( params object[] args )
		{
			Result res = Result.Success;
			
			res += base.GridRearrangeClosed (args);
			if (res.IsSuccess)
			{
				// Reading-rule order is saved to the store immediately. Help-grid order is only
				// changed in page state and saved on Save.
				if (((GridState)args[0]).ID.Contains(m_MOVEOUTREADINGRULEGrid))
				{
					res += this.MoveOutReadingRuleRearrange();
				}
				else if (!((((GridState)args[0]).ID.Contains(m_MOVEOUTSETUPDISPLAYSEQUENCEGrid))
					 || (((GridState)args[0]).ID.Contains(MODIFYSECTIONS_GRID))
					 || (((GridState)args[0]).ID.Contains(CANCELSECTIONS_GRID))))
				{
					GridState gr = args[0] as GridState;
					if (gr != null)
					{
						DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;
						if (dsMoveOutSetup != null)
						{
							foreach (DataRow dr in gr.Data.Table.Rows)
							{
								// The grid's primary column holds the page-assigned help row ID,
								// so it matches the state table's primary key.
								DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(dr[gr.PrimaryColumn]);
								if (Converter.CastToInt(dr[gr.SortColumn]) != Converter.CastToInt(drMoveOutHelp["gcDisplayOrder"]))
								{
									drMoveOutHelp["gcDisplayOrder"] = dr[gr.SortColumn];
									// A moved row that is still unsaved keeps ADD, so it is
									// inserted and not updated.
									if (Converter.CastToString(drMoveOutHelp["gcMoveOutHelpMode"]) != Converter.CastToString(MoveOutSetupMode.ADD))
									{
										drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
									}
								}
							}
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
					}
				}
			}
			return res;
		}
		public Result OnClickInitializeTab(params object[] p_Keys)
		{
			Result res = Result.Success;
			// The tab's user control is loaded before RenderMoveOutSetup, because rendering looks
			// up labels and grids inside it.
			res += this.FillTab(m_TABCONTROL, "tabPageInitialize", this.PagePath + "/" + m_MOVEOUTITIALIZESETUPUserControl);

			if (res.IsSuccess)
			{
				res += this.RenderMoveOutSetup();
			}
			return res;
		}
		public Result OnClickFinalizeTab(params object[] p_Keys)
		{
			Result res = Result.Success;
			// The reading-rule grid exists only after the Finalize control is loaded.
			res += this.FillTab(m_TABCONTROL, "tabPageFinalize", this.PagePath + "/" + m_MOVEOUTFINALIZESETUPUserControl);
			if (res.IsSuccess)
			{
				res += LoadMoveOutReadingRule();
			}
			return res;
		}

		/// <summary>
		/// This is the result method when the Add button is clicked in the Move Out Reading Rule Grid.
		/// OnClickADDMoveOutReadingRule	: Results method when the Add button is clicked.
		/// CallChildApplet					: Executes the child applet.
		/// OnCloseADDMoveOutReadingRule	: Results method when the child applet is closed, reloads the grid.
		/// </summary>
		public Result OnClickADDMoveOutReadingRule()
		{
			Result res = Result.Success;

			res += this.CallChildApplet(m_MOVEOUTSETUPREADINGRULEApplet, 
				new EventDelegate(this.OnCloseADDMoveOutReadingRule));
			
			return res;
		}
		/// <summary>
		/// This is the callback result method when the Add button is clicked in the Move Out Reading Rule Grid.
		/// OnCloseADDMoveOutReadingRule	: Results method when the child applet is closed, reloads the grid.
		/// LoadMoveOutReadingRule			: Loads the move out reading rule grid.
		/// </summary>
		public Result OnCloseADDMoveOutReadingRule(params object[] p_objADDMoveOutReadingRule)
		{
			Result res = Result.Success;

			res += this.LoadMoveOutReadingRule();
			
			return res;
		}

		/// <summary>
		/// This is the result method when the children applet is invoke for update
		/// OnClickModifyMoveOutReadingRule	: Results method when the Add button is clicked.
		/// CallChildApplet					: Executes the child applet.
		/// OnCloseModifyMoveOutReadingRule	: Results method when the child applet is closed, reloads the grid.
		/// </summary>
		public Result OnClickModifyMoveOutReadingRule(params object[] p_objUpdatedMoveOutReadingRuleKeys)
		{
			Result res = Result.Success;

			// Only the first key passed in is sent to the child applet. Closing it reuses the add
			// callback, which reloads the grid.
			if (p_objUpdatedMoveOutReadingRuleKeys.Length > 0 && p_objUpdatedMoveOutReadingRuleKeys != null)
			{
				res += this.CallChildApplet(m_MOVEOUTSETUPREADINGRULEApplet, new EventDelegate(this.OnCloseADDMoveOutReadingRule), new object[]{Converter.CastToInt(p_objUpdatedMoveOutReadingRuleKeys[0])});
			}
			
			return res;
		}

		/// <summary>
		/// This is a result method for DELETE button in the reading rule.
		/// OnClickDeleteMoveOutReadingRule	: Results method when the DELETE button is clicked.
		/// LoadMoveOutReadingRule			: Results method when the child applet is closed, reloads the grid.
		/// CallChildApplet					: Executes the child applet.
		/// </summary>
		public Result OnClickDeleteMoveOutReadingRule()
		{
			Result res = Result.Success;

			GridState grdMoveOutReadingRule = this.GetControlValueContaining(m_MOVEOUTREADINGRULEGrid) as GridState;
			if (grdMoveOutReadingRule != null)
			{
				IMoveOutReadingRule compMoveOutReadingRule = this.NewComponent(m_MOVEOUTREADINGRULEMoniker) as IMoveOutReadingRule;
				if (compMoveOutReadingRule != null)
				{
					// Only the first deleted key is handled. The rule is loaded first so Delete
					// acts on the stored record.
					compMoveOutReadingRule.MoveOutReadingRuleKey = Converter.CastToInt(grdMoveOutReadingRule.DeletedKeys[0]);
					res += compMoveOutReadingRule.LoadByKey();
					if (res.IsSuccess)
					{
						res += compMoveOutReadingRule.Delete();
					}
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("OnClickDeleteMoveOutReadingRuleNullObj", this));
				}
			}
			if (res.IsSuccess)
			{
				// The grid is reloaded even when no grid state was found, so it always shows the
				// stored rules.
				res += LoadMoveOutReadingRule();
			}

			return res;
		}
		
		/// <returns>Result object with indication of success or error.</returns>
		public Result OnClickDelinquencyScheme()
		{
			Result res = Result.Success;

			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(objMoveOutSetup != null)
			{	
                // The current setup name, group code and scheme code are passed so the popup can
                // open with them already selected.
                res += CallChildApplet("Welririx.Billing.SetupDelinquencySchemesPopupApplet", new EventDelegate( this.OnCloseDelinquencyScheme),
					objMoveOutSetup.DelinquencyScheme.Group.DelinquencySetup.DelinquencySetupName, 
					objMoveOutSetup.DelinquencyScheme.Group.Code,
					objMoveOutSetup.DelinquencyScheme.Code);
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Could not retrieve MoveOutSetup component in OnClickDelinquencyScheme().");
			}

			return res;
		}

		/// <summary>
		/// This is the callback result method for the Delinquency Scheme click link.
		/// Retrieves the keys or codes of the selected popup delinquency scheme and assigns them to the move out set up record.
		/// </summary>
		/// <param name="p_objDelinquencyScheme">Array of objects. The first object is the gridstate that received
		/// the keys or codes from the popup window. The other objects are empty.</param>
		/// <returns>Result object with indication of success or error.</returns>
		public Result OnCloseDelinquencyScheme(params object[] p_objDelinquencyScheme)
		{
			Result res = Result.Success;

			if (p_objDelinquencyScheme != null 
				&& p_objDelinquencyScheme.Length > 0
				&& p_objDelinquencyScheme[0] is GridState)
			{
				GridState grdDelinquencyScheme = (GridState) p_objDelinquencyScheme[0];

				if (grdDelinquencyScheme.SelectedRows.Count > 0)
				{
					IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
					if(objMoveOutSetup != null)
					{
						// All four scheme values come from the first selected row of the popup.
						// With no selection, the setup is left unchanged.
						objMoveOutSetup.DelinquencyScheme.SchemeKey = Converter.CastToInt(grdDelinquencyScheme.SelectedRows[0].Cells["DelinquencyMilestone.Scheme.SchemeKey"].Value);
						objMoveOutSetup.DelinquencyScheme.Code = Converter.CastToString(grdDelinquencyScheme.SelectedRows[0].Cells["DelinquencyMilestone.Scheme.Code"].Value);
						objMoveOutSetup.DelinquencyScheme.Group.Code = Converter.CastToString(grdDelinquencyScheme.SelectedRows[0].Cells["DelinquencyMilestone.Scheme.Group.Code"].Value);
						objMoveOutSetup.DelinquencyScheme.Group.DelinquencySetup.DelinquencySetupName = Converter.CastToString(grdDelinquencyScheme.SelectedRows[0].Cells["DelinquencyMilestone.Scheme.Group.DelinquencySetup.DelinquencySetupName"].Value);
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
							"Could not retrieve MoveOutSetup component in OnCloseDelinquencyScheme().");
					}
				}
			}
			return res;
		}
		/// <summary>
		/// This method checks if a valid delinquency scheme was entered in the Delinquency Scheme edit box,
		/// and assigns the key of the record found to the move out setup record.
		/// </summary>
		public Result OnChangeDelinquencyScheme()
		{
			Result res = Result.Success;

			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if (objMoveOutSetup != null)
			{
				if (objMoveOutSetup.DelinquencyScheme.Code.Trim().Length > 0)
				{
					IDelinquencySchemeCollection compDelinquencySchemes = ServerApplication.NewComponent("Welririx.Billing.DelinquencySchemeCollection", CurrentUser) as IDelinquencySchemeCollection;
					if (compDelinquencySchemes != null)
					{
						// Only the first match is used when several schemes share the code.
						res += compDelinquencySchemes.LoadDelinquencySchemes(objMoveOutSetup.DelinquencyScheme.Code);
						if (compDelinquencySchemes.Count > 0)
						{
							res += objMoveOutSetup.DelinquencyScheme.CopyFrom(compDelinquencySchemes[0]);
						}
						else
						{
							// When no scheme matches the typed code, the typed code is kept so the
							// user still sees it, and all other scheme fields are cleared.
							string sDeliScheme = objMoveOutSetup.DelinquencyScheme.Code;
							res += objMoveOutSetup.DelinquencyScheme.Clear();
							if (res.IsSuccess)
							{
								objMoveOutSetup.DelinquencyScheme.Code = sDeliScheme;
							}
						}
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
							"Could not create DelinquencySchemeCollection component in OnChangeDelinquencyScheme().");
					}
				}
				else
				{
					// A blank code clears the whole scheme. On save this then falls back to scheme
					// key 1.
					res += objMoveOutSetup.DelinquencyScheme.Clear();
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Could not retrieve MoveOutSetup component in OnChangeDelinquencyScheme().");
			}
			return res;
		}

		/// <summary>
		/// This is a result method for the Configuration Click link
		/// This method retrieve the values from the Display Sequence grid and stores it to a gridstate.  
		/// GetStateValue							: Will retrieve the data from the Dtasource
		/// GetConfigurationID						: Will retrieve the value of the selected row
		/// BindMoveOutHelp							: Will rebind the grid with the values retrieved from the DataSource
		/// OnClickConfigurationLink				: Result method when the link is clicked
		/// OnCloseConfigurationWindows				: Re-load the MoveOut Setup object
		/// </summary>
		public Result OnClickModifyConfigurationLink()
		{
			Result res = Result.Success;
			
			string sSelectedRowID = NullDefault.StringDefault;

			/// Get the configuration id of the selected row from the Display Sequence grid.
			res += this.GetConfigurationID(MODIFYSECTIONS_GRID, "gcModifySectionID", out sSelectedRowID);

			if (res.IsSuccess)
			{
				IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if(objMoveOutSetup != null)
				{
					// The section ID must match a ModifyMoveOutSetupConfiguration name once
					// upper-cased, or Enum.Parse throws.
					ModifyMoveOutSetupConfiguration  enumModifyMoveOutSetupConfiguration = (ModifyMoveOutSetupConfiguration)Enum.Parse(typeof(ModifyMoveOutSetupConfiguration),sSelectedRowID.ToUpper());
					switch(enumModifyMoveOutSetupConfiguration)
					{
						case ModifyMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO:
							res += base.CallChildApplet(MODIFYCONFIRMCONTACT_APPLET, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						case ModifyMoveOutSetupConfiguration.SERVICES:
							res += base.CallChildApplet(MODIFYSERVICES_APPLET, 
								new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						default:
							break;
					}				
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						"Null reference to MoveInSetup object in OnClickConfigurationLink().");
				}
			}

			return res;
		}

		
		public Result OnClickModifyTab(params object[] p_Keys)
		{
			Result res = Result.Success;
			// The Modify control has to be loaded first so its sequence grid can be found.
			res += this.FillTab(m_TABCONTROL, "tabPageModify", this.PagePath + "/" + MODIFYMOVEOUTSETUP_PAGE);

			if (res.IsSuccess)
			{
				res += this.RenderDisplayModifySequenceGrid();
			}
			return res;
		}


		public Result OnClickCancelConfigurationLink()
		{
			Result res = Result.Success;
			
			string sSelectedRowID = NullDefault.StringDefault;

			/// Get the configuration id of the selected row from the Display Sequence grid.
			res += this.GetConfigurationID(CANCELSECTIONS_GRID, "gcCancelSectionID", out sSelectedRowID);

			if (res.IsSuccess)
			{
				IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
				if(objMoveOutSetup != null)
				{
					CancelMoveOutSetupConfiguration  enumCancelMoveOutSetupConfiguration = (CancelMoveOutSetupConfiguration)Enum.Parse(typeof(CancelMoveOutSetupConfiguration),sSelectedRowID.ToUpper());
					switch(enumCancelMoveOutSetupConfiguration)
					{
						case CancelMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO:
							res += base.CallChildApplet(CANCELCONFIRMCONTACT_APPLET,  new EventDelegate(this.OnCloseConfigurationWindows),
								objMoveOutSetup.MoveOutSetupKey);
							break;
						case CancelMoveOutSetupConfiguration.SERVICES:
							// The cancel-services applet gets no setup key, unlike the
							// cancel-contact applet.
							res += base.CallChildApplet(CANCELSERVICES_APPLET, 
								new EventDelegate(this.OnCloseConfigurationWindows), null);
							break;
						default:
							break;
					}				
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						"Null reference to MoveOutSetup object in OnClickCancelConfigurationLink().");
				}
			}

			return res;
		}
		public Result OnClickCancelTab(params object[] p_Keys)
		{
			Result res = Result.Success;
			// The Cancel control has to be loaded first so its sequence grid can be found.
			res += this.FillTab(m_TABCONTROL, "tabPageCancel", this.PagePath + "/" + CANCELMOVEOUTSETUP_PAGE);

			if (res.IsSuccess)
			{
				res += this.RenderDisplayCancelSequenceGrid();
			}
			return res;
		}
		#region Common Functions
		/// Bind Functions/Result Methods
		
		/// <summary>
		/// This method retrieve the values from the MoveOutSetup Datasource and deletes an existing row.  
		/// GetStateValue							: Will retrieve the data from the Datasource                   
		/// LoadMoveOutSetup						: Create and Load the default values.
		/// BindMoveOutHelp							: Will rebind the grid with the values retrieved from the DataSource
		/// </summary>
		/// <returns>Result object indicated either success or an error condition.</returns>
		private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result res = Result.Success;

			GridState grdMoveOutSetup = this.GetControlValueContaining(string.Concat("gd", p_eMoveOutLine)) as GridState;
			if (grdMoveOutSetup != null)
			{
				if (grdMoveOutSetup.DeletedKeys.Count > 0)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;
					if (dsMoveOutSetup != null)
					{
						// Only the first deleted key is handled; one delete click is expected to
						// remove one row.
						DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grdMoveOutSetup.DeletedKeys[0]);
						// A row added on this page and never saved can simply be removed. A row
						// that was loaded is only marked DELETE, so the save call can delete the
						// stored record. BindMoveOutHelp filters DELETE rows out, so the grid
						// hides it either way.
						if (drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
						{
							drMoveOutHelp.Delete();
						}
						else
						{
							drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
						}
						dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();

						SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						
						if (res.IsSuccess)
						{
							res += this.BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
			}

			return res;
		}
		/// <summary>
		/// This method retrieve the values from the MoveOutSetup Datasource and updates an existing row.  
		///
		/// GetStateValue							: Will retrieve the data from the Datasource                   
		/// CreateMoveOutHelp						: Create and Load the default values.
		/// LoadMoveOutSetup						: Create and Load the default values.
		/// BindMoveOutHelp							: Will rebind the grid with the values retrieved from the DataSource
		/// </summary>
		/// <returns>Result object indicated either success or an error condition.</returns>
		private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result res = Result.Success;

			GridState grdMoveOutSetup = this.GetControlValueContaining(string.Concat("gd", p_eMoveOutLine)) as GridState;
			if (grdMoveOutSetup != null)
			{
				if (grdMoveOutSetup.UpdatedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;
					if (dsMoveOutSetup != null)
					{
						// The grid's row-ID column has the line name appended, because six grids
						// share one page. The lookup has to use the same suffixed name that
						// BindMoveOutHelp creates.
						DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grdMoveOutSetup.UpdatedRows[0].Cells[string.Concat("gcMoveOutHelpID",p_eMoveOutLine)].Value);

						res += this.FillMoveOutHelp(ref drMoveOutHelp, grdMoveOutSetup.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);
					
						if (res.IsSuccess)
						{
							drMoveOutHelp.AcceptChanges();
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
						if (res.IsSuccess)
						{
							res += this.BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
			}

			return res;
		}
		/// <summary>
		/// SetKnowledgeBaseKey
		/// Will retrieve the state value of the MoveOutSetup Data set.  Then it will retrieve the gridstate
		/// of the grid and get the row that needs to be updated, and update the value of the knowledge base
		/// key.
		/// </summary>
		/// <returns>Result method specifying success or failure of this method.</returns>
		private Result SetKnowledgeBaseKey(int p_iKnowledgeBaseKey, string p_sVContextSourceID)
		{
			Result res = Result.Success;

			GridState grid = null;

			// The source ID has the form "<grid id>!<column id>". Without the second part there is
			// no column to set, and nothing is done.
			string[] sControlIDStrings = p_sVContextSourceID.Split('!');
			if (sControlIDStrings.Length > 1)
			{
				try
				{
					// Retrieve the gridstate with the specified name
					IDictionaryEnumerator it = base.VContext.ControlValues.GetEnumerator();
					while (it.MoveNext())
					{
						if (Converter.CastToString(it.Key).Equals(sControlIDStrings[0]) 
							&& it.Value is GridState)
						{
							grid = (GridState)it.Value;
							break;
						}
					}
				}
				catch
				{
					res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
						ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));					
				}
				if (res.IsSuccess && grid != null)
				{
					// Next we need to construct the id of the knowledge base column so we can update the row
					string sMoveOutSetupKnowledgeBaseKey = sControlIDStrings[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");
					// The key is written to the row being edited, so it is saved with the
					// description set in OnCloseKnowledgeBase.
					res += grid.SetCellValue("_EDITOR_RECORD_", grid.Columns[sMoveOutSetupKnowledgeBaseKey], p_iKnowledgeBaseKey);
				}
			}
			return res;
		}
		/// <returns>Result object with indication of success or error.</returns>
		private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result res = Result.Success;

			GridState grdMoveOutSetup = this.GetControlValueContaining(string.Concat("gd", p_eMoveOutLine)) as GridState;
			if (grdMoveOutSetup != null)
			{
				if (grdMoveOutSetup.AddedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;
					if (dsMoveOutSetup != null)
					{
						DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].NewRow();
						res += this.FillMoveOutHelp(ref drMoveOutHelp, grdMoveOutSetup.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);
						if (res.IsSuccess)
						{
							// A new row sorts after the existing rows of its line because its
							// order equals its ID, which starts at 1000. For example, a row given
							// ID 1004 gets order 1004.
							drMoveOutHelp["gcDisplayOrder"] = drMoveOutHelp["gcMoveOutHelpID"];
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Add(drMoveOutHelp);
							// AcceptChanges clears RowState. From here on the ADD mode set by
							// FillMoveOutHelp is what marks this row for insertion.
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
						if (res.IsSuccess)
						{
							res += this.BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
			}

			return res;
		}

		private Result GetConfigurationID(out string p_sSelectedRowID)
		{
			Result res = Result.Success;

			string sSelectedRowID = NullDefault.StringDefault;
			
			GridState grdMoveOutSetupGrid = this.GetControlValue(this.GetDecoratedName(m_MOVEOUTSETUPDISPLAYSEQUENCEGrid)) as GridState;
			if (grdMoveOutSetupGrid != null)
			{
				// Uses the first selected row, so a row must be selected before the configure link
				// is clicked.
				sSelectedRowID = Converter.CastToString(grdMoveOutSetupGrid.SelectedRows[0].Cells["gcSectionId"].Value);
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("GetConfigurationIDUnabletoFindGrid", this));
			}
			p_sSelectedRowID = sSelectedRowID;

			return res;
		}
		/// <summary>
		/// Gives the live rows of one prompt line consecutive display orders and marks renumbered
		/// loaded rows for update.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(System.Data.DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
		{
			Result res = Result.Success;
			
			int iDisplayOrder = NullDefault.IntDefault;

			try
			{
				// Only rows still live on this line are renumbered; rows marked DELETE are skipped
				// so they do not take up a position.
				DataRow[] dr = p_dtMoveOutHelp.Select("gcMoveOutLine = '" + p_eMoveOutHelpLines + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");
				foreach (DataRow row in dr)
				{
					// Orders become consecutive in their current sorted order. Three rows with
					// orders 3, 7 and 1004 end up one apart in that same sequence, starting one
					// past NullDefault.IntDefault.
					iDisplayOrder++;
					if (!row["gcDisplayOrder"].Equals(iDisplayOrder))
					{
						row["gcDisplayOrder"] = iDisplayOrder;
						// An unchanged loaded row that is renumbered becomes UPDATE so its new
						// order is saved. ADD rows stay ADD, and UPDATE rows are already marked.
						if (row["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
						{
							row["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
						}
					}
				}

				p_dtMoveOutHelp.AcceptChanges();
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
			}
			return res;
		}
		/// <summary>
		/// Renumbers each of the six prompt lines separately, so orders restart for every line.
		/// Each step runs only while the previous ones succeeded.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
		{
			Result res = Result.Success;
			
			//Sets the DisplayOrder of the Move Out Date Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.MODOUTDATEPROMPT);
			}
			//Sets the DisplayOrder of the Stay In Area Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.SAYETINAREAPROMPT);
			}
			//Sets the DisplayOrder of the Move To Address Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.MOVETOADDRESSPROMPT);
			}
			//Sets the DisplayOrder of the Create Account Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.CREATEACCOUNTPROMPT);
			}
			//Sets the DisplayOrder of the Move In Date Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.MOVEINDATEPROMPT);
			}
			//Sets the DisplayOrder of the Copy Contacts Prompt objects
			if (res.IsSuccess)
			{
				res += this.SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.COPYCONTACTSPROMPT);
			}

			return res;
		}

		/// <summary>
		/// This method is call when the Save button is clicked.
		/// Checks if the display sequence has changed, and updates the flags of the property
		/// that is asscociacted to this grid.
		/// </summary>
		/// <returns>Result object with indication of success or error.</returns>
		private Result CheckDisplaySequenceGridOrder(ref IMoveOutSetup p_objMoveOutSetup)
		{
			// Copies the order of each section row in the main sequence grid into the matching
			// section-order property.
			Result res = Result.Success;

			try
			{
				GridState gridMoveOutSetupGrid = this.GetControlValue(this.GetDecoratedName(m_MOVEOUTSETUPDISPLAYSEQUENCEGrid)) as GridState;
				if (gridMoveOutSetupGrid != null && gridMoveOutSetupGrid.DataSource != null)
				{
					foreach (DataRow row in gridMoveOutSetupGrid.Data.Table.Rows)
					{
						// A row whose section ID is not an enum name throws here. The catch below
						// turns that into a failed Result.
						MoveOutSetupConfiguration  enumMoveOutSetupConfiguration = (MoveOutSetupConfiguration)Enum.Parse(typeof(MoveOutSetupConfiguration), Converter.CastToString(row["gcSectionId"]).ToUpper());
						switch(enumMoveOutSetupConfiguration)
						{
							case MoveOutSetupConfiguration.FORWARDINGCONTACTINFORMATION:
								p_objMoveOutSetup.FowardingContactSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							case MoveOutSetupConfiguration.CONFIRMCONTACTINFORMATION:
								p_objMoveOutSetup.ConfirmContactSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							case MoveOutSetupConfiguration.FORWARDINGINFORMATION:
								p_objMoveOutSetup.ForwardingInformationSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							case MoveOutSetupConfiguration.ACCOUNTPREFERENCES:
								p_objMoveOutSetup.AccountPreferencesSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							case MoveOutSetupConfiguration.MOVEOUTINSTRUCTIONS:
								p_objMoveOutSetup.MoveOutInstructionsSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							case MoveOutSetupConfiguration.NEWACCOUNTSERVICES:
								p_objMoveOutSetup.NewAccountServicesSectionOrder = Converter.CastToInt(row["gcSectionOrder"]);
								break;
							default:
								break;
						}
					}
				}
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("CheckDisplaySequenceGridOrderErrorAssigningOrder", this));
			}
			return res;
		}
		private Result RenderDefaultPromptQuestions()
		{
			Result res = Result.Success;

			//Sets the DefaultPromptQuestion of the Move Out Date Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblMoveOutDatePromptExample", "MoveOutDatePrompt");
			}
			//Sets the DefaultPromptQuestion of the Stay in Area Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblPromptQuestionExampleStayingInArea", "StayInAreaPrompt");
			}
			//Sets the DefaultPromptQuestion of the Move to Address Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblPromptQuestionExampleMoveToAddress", "MoveToAddressPrompt");
			}
			//Sets the DefaultPromptQuestion of the Create Account Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblPromptQuestionExampleCreateAccountPrompt", "CreateAccountPrompt");
			}
			//Sets the DefaultPromptQuestion of the Move In Date Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblPromptQuestionExampleMoveInDatePrompt", "MoveInDatePrompt");
			}
			//Sets the DefaultPromptQuestion of the Copy Contacts Prompt label.
			if (res.IsSuccess)
			{
				res += this.SetDefaultPromptQuestion("lblPromptQuestionExampleCopyContactsPrompt", "CopyContactsDefault");
			}
			return res;
		}
		private Result SetDefaultPromptQuestion(string p_sLabelID, string p_sMsgID)
		{
			Result res = Result.Success;
			
			Label lblPrompt = this.FindControl(p_sLabelID) as Label;
			if (lblPrompt != null)
			{
				string sPromptText = NullDefault.StringDefault;
				res += ServerApplication.Strings.LoadLocalString(ref sPromptText, this, p_sMsgID);
				// The example label is changed only when the local string is not empty.
				if (res.IsSuccess && sPromptText.Length > 0)
				{
					lblPrompt.Text = "<font size= 1px>Example : " + sPromptText + "</font>";
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("SetDefaultPromptQuestionUnabletoFindLabel", this));
			}
			return res;
		}
		private Result RenderMoveOutSetup()
		{
			Result res = Result.Success;
			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(objMoveOutSetup != null)
			{
				res += this.RenderDefaultPromptQuestions();
           
				if (res.IsSuccess)
				{
					res += LoadDisplaySequenceGrid(objMoveOutSetup);
				}
				if(res.IsSuccess)
				{
					res += this.SetDropDownBoxValues(objMoveOutSetup);
				}
           
				// A new dataset replaces any earlier state each time the Initialize tab is filled.
				// Unsaved help edits from an earlier visit are therefore dropped.
				DataSet dsMoveOutSetup = new DataSet();
				if (res.IsSuccess)
				{
					// The dataset is saved to state only after the help table is built and bound,
					// so state never holds a half-built table.
					res += this.RenderMoveOutHelpGrids(ref dsMoveOutSetup);
				}
				if (res.IsSuccess)
				{
					this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
				}
			}
			return res;
		}
		private Result SetDropDownBoxValues(IMoveOutSetup p_objMoveOutSetup)
		{
			Result res = Result.Success;

			// Each Yes/No default appears as "Y" or "N" in its drop-down.
			if (p_objMoveOutSetup.StayInAreaDefault)
			{
				res += this.SetControlValue("cboDefaultResponse", "Y");
			}
			else
			{
				res += this.SetControlValue("cboDefaultResponse", "N");
			}
			if (p_objMoveOutSetup.CreateAccountDefault)
			{
				res += this.SetControlValue("cboDefaultResponseCreateAccountPrompt", "Y");
			}
			else
			{
				res += this.SetControlValue("cboDefaultResponseCreateAccountPrompt", "N");
			}
			if (p_objMoveOutSetup.CopyContactsDefault)
			{
				res += this.SetControlValue("cboDefaultResponseCopyContactsPrompt", "Y");
			}
			else
			{
				res += this.SetControlValue("cboDefaultResponseCopyContactsPrompt", "N");
			}

			return res;
		}

		/// <summary>
		/// This method renders the six (6) move out help grids.  Each row that is distinct for each type
		/// of move out prompt are first retrieved and then binded to their respective grids.
		/// CreateMoveOutHelp			: Creates the MoveOutHelp table for the dataset.
		/// LoadMoveOutHelp				: Load the MoveOutHelp grids.
		/// BindMoveOutHelpGrids		: Bind the MoveOutHelp grids.
		/// </summary>
		/// <param name="p_dsMoveOutSetup">Returned Dataset.</param>
		private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
		{
			Result res = Result.Success;

			DataTable dtMoveOutHelp = null;

			res += this.CreateMoveOutHelp(out dtMoveOutHelp);

			if (res.IsSuccess)
			{
				res += this.LoadMoveOutHelp(dtMoveOutHelp);
			}

			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelpGrids(dtMoveOutHelp);
			}

			if (res.IsSuccess)
			{
				p_dsMoveOutSetup.Tables.Add(dtMoveOutHelp);
			}

			return res;
		}
		/// <summary>
		/// This method binds the help prompt grids.
		/// BindMoveOutHelp		: Bind the MoveOutHelp grids.
		/// </summary>
		/// <param name="p_dtMoveOutHelp">MoveOutHelp datatable.</param>
		private Result BindMoveOutHelpGrids(DataTable p_dtMoveOutHelp)
		{
			Result res = Result.Success;

			/// Move Out Date Prompt grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.MODOUTDATEPROMPT);
			}

			/// Staying In Area Prompt grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.SAYETINAREAPROMPT);
			}
			

			/// Move To Address Grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.MOVETOADDRESSPROMPT);
			}

			/// Create Account Prompt Grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.CREATEACCOUNTPROMPT);
			}

			/// Move In Date Prompt Grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.MOVEINDATEPROMPT);
			}

			/// Copy Contacts Prompt Grid is created below.
			if (res.IsSuccess)
			{
				res += this.BindMoveOutHelp(p_dtMoveOutHelp, MoveOutHelpLines.COPYCONTACTSPROMPT);
			}

			return res;
		}
		private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
		{
			Result res = Result.Success;
			// The table is built here and held in page state between postbacks; the help-prompt
			// grids and the save call both read from it.
			p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);
			try
			{
				//Initializes the Unique Column of the DataTable.
				DataColumn [] dcUnique = new DataColumn[1];
				DataColumn dcPK = new DataColumn("gcMoveOutHelpID", System.Type.GetType("System.Int32"));
				dcPK.ReadOnly = true;
				// Each row gets an ID from this page, independent of the stored MoveOutHelpKey.
				// Rows are found by this ID with Rows.Find, and new unsaved rows have no stored
				// key yet.
				dcPK.AutoIncrement = true;
				// IDs start at 1000. AddMoveOutHelp copies a new row's ID into its display order,
				// so the first added row gets order 1000. That puts it after any loaded rows whose
				// order is below 1000.
				dcPK.AutoIncrementSeed = 1000;
				dcPK.AutoIncrementStep = 1;
				dcPK.Unique = true;
				dcUnique[0] = dcPK;

				DataColumn dcMode = new DataColumn("gcMoveOutHelpMode", System.Type.GetType("System.String"));
				// Row state is tracked in this mode column, not in DataRow.RowState. Every edit
				// calls AcceptChanges, which wipes RowState, so this column is the only record of
				// ADD, UPDATE or DELETE that reaches UpdateMoveOutSetup.
				dcMode.DefaultValue= MoveOutSetupMode.NONE;
				
				p_dtMoveOutHelp.Columns.Add(dcPK);
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", System.Type.GetType("System.Int32")));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", System.Type.GetType("System.String")));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", System.Type.GetType("System.Int32")));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", System.Type.GetType("System.String")));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", System.Type.GetType("System.String")));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", System.Type.GetType("System.Int32")));
				p_dtMoveOutHelp.Columns.Add(dcMode);
 
				// Rows.Find in the add, update, delete and rearrange paths needs this primary key
				// to be set.
				p_dtMoveOutHelp.PrimaryKey = dcUnique;
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDataTable", this));
			}

			return res;
		}
		private Result LoadMoveOutHelp(DataTable p_dtMoveOutSetup)
		{
			Result res = Result.Success;
			
			//Create a component for the Move Out Help collection.
			IMoveOutHelpCollection collMoveOutHelp = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker, 
				CurrentUser) as IMoveOutHelpCollection;
			if (collMoveOutHelp != null)
			{
				//Load the Move Out Help Collection.
				res += collMoveOutHelp.Load();

				if (res.IsSuccess)
				{
					//Clear the table that contains the Move Out Help information.
					p_dtMoveOutSetup.Rows.Clear();

					//Fill the data table with the values of each Move Out Help.
					foreach (IMoveOutHelp objMoveOutHelp in collMoveOutHelp)
					{
						// Only the six prompt lines edited on this page go into the table; help
						// lines of other kinds are skipped.
						if (objMoveOutHelp.MoveOutLine == MoveOutHelpLines.MODOUTDATEPROMPT
							|| objMoveOutHelp.MoveOutLine == MoveOutHelpLines.SAYETINAREAPROMPT
							|| objMoveOutHelp.MoveOutLine == MoveOutHelpLines.MOVETOADDRESSPROMPT
							|| objMoveOutHelp.MoveOutLine == MoveOutHelpLines.CREATEACCOUNTPROMPT
							|| objMoveOutHelp.MoveOutLine == MoveOutHelpLines.MOVEINDATEPROMPT
							|| objMoveOutHelp.MoveOutLine == MoveOutHelpLines.COPYCONTACTSPROMPT)
						{
							DataRow dr = p_dtMoveOutSetup.NewRow();
							res += this.FillMoveOutHelp(ref dr, objMoveOutHelp.MoveOutHelpKey, 
								objMoveOutHelp.HelpLinkText, 
								objMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, 
								objMoveOutHelp.KnowledgeBase.Description, 
								objMoveOutHelp.MoveOutLine, 
								objMoveOutHelp.DisplayOrder,
								MoveOutSetupMode.NONE);
							p_dtMoveOutSetup.Rows.Add(dr);
						}
					}

					// AcceptChanges makes the loaded rows the baseline; change tracking is left to
					// the mode column.
					p_dtMoveOutSetup.AcceptChanges();
				}
				else
				{
					res += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
						ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));
			}
			return res;
		}
		/// <summary>
		/// This method binds data to the Move Out Help grid that is based on the move out line of the specific grid.
		/// The data in the datatable that is equal to the specified move out line is binded to the grid.
		/// </summary>
		/// <param name="p_dtMoveOutHelp">The table which contains the move out help values.</param>
		/// <param name="p_eMoveOutLine">The move out line of the current grid.</param>
		/// <returns>Result object with indication of success or error.</returns>
		private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
		{
			Result res = Result.Success;

			DataTable dtBindData = new DataTable();
			// Every column name is suffixed with the line, e.g. gcHelpLinkText plus the line name.
			// This keeps the six prompt grids' column IDs distinct on one page. FillMoveOutHelp
			// and UpdateMoveOutHelp read the same suffixed names.
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcMoveOutHelpID", p_eMoveOutLine), System.Type.GetType("System.Int32")));
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcMoveOutHelpKey", p_eMoveOutLine), System.Type.GetType("System.Int32")));
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcHelpLinkText", p_eMoveOutLine), System.Type.GetType("System.String")));
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcKnowledgeBaseKey", p_eMoveOutLine), System.Type.GetType("System.Int32")));
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcKnowledgeBaseDescription", p_eMoveOutLine), System.Type.GetType("System.String")));
			dtBindData.Columns.Add(new DataColumn(string.Concat("gcDisplayOrder", p_eMoveOutLine), System.Type.GetType("System.Int32")));

			// Rows marked DELETE stay in the state table until save but are never shown. Only rows
			// of this grid's line are bound, sorted by display order.
			foreach (DataRow row in p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'", "gcDisplayOrder asc"))
			{
				dtBindData.Rows.Add(row["gcMoveOutHelpID"], 
					row["gcMoveOutHelpKey"], 
					row["gcHelpLinkText"],
					row["gcKnowledgeBaseKey"],
					row["gcKnowledgeBaseDescription"],
					row["gcDisplayOrder"]);
				
			}
			//// Bind the Move Out Help grid.
			res += this.BindMoveOutHelpGrids(string.Concat("gd", p_eMoveOutLine), dtBindData);

			return res;
		}
		private Result BindMoveOutHelpGrids(string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
		{
			Result res = Result.Success;
			// On the first render the grid exists as a control. On later postbacks it may be
			// reachable only through its GridState, so both are tried before reporting it missing.
			Grid grdMoveOutSetup = this.FindControl(p_sMoveOutGridID) as Grid;
			if (grdMoveOutSetup != null)
			{
				res += grdMoveOutSetup.AddData(p_dtMoveOutDataTable);
			}
			else
			{
				GridState grdState = this.GetControlValueContaining(p_sMoveOutGridID) as GridState;
				if (grdState != null)
				{
					res += grdState.AddData(p_dtMoveOutDataTable);
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
				}
			}
			return res;
		}
		/// <summary>
		/// This method loads the Move Out Setup information for the table.
		/// </summary>
		/// <param name="p_objMoveOutSetup">The MoveOutSetup instance which contains the move out setup information.</param>
		/// <returns>Result object with indication of success or error.</returns>
		private Result LoadMoveOutSetup(IMoveOutSetup p_objMoveOutSetup)
		{
			Result res = Result.Success;

			//Create a component for the Move Out Setup collection.
			IMoveOutSetupCollection collMoveOutSetup = NewComponent(m_MOVEOUTSETUPSMoniker, CurrentUser) as IMoveOutSetupCollection;
			if (collMoveOutSetup != null)
			{
				//Load the Collection.
				res += collMoveOutSetup.Load();
				if (res.IsSuccess)
				{
					// Only the first stored setup record is used; this page edits a single setup.
					if (collMoveOutSetup.Count > 0)
					{
						res += p_objMoveOutSetup.CopyFrom(collMoveOutSetup[0]);
						// LastModifiedDateTime is assigned separately after CopyFrom.
						p_objMoveOutSetup.LastModifiedDateTime = collMoveOutSetup[0].LastModifiedDateTime;
					}
					else
					{
						// With no stored setup, one is created right away with scheme key 1, so
						// later saves and child applets have a key to work with.
						p_objMoveOutSetup.AddedDateTime = ServerApplication.GetDateNow();
						p_objMoveOutSetup.DelinquencyScheme.SchemeKey = 1;
						res += p_objMoveOutSetup.Add();
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("InitViewUnableCreateComponent", this));
			}

			return res;
		}
		/// <summary>
		/// This method fills the DataRow with the container values.
		/// </summary>
		/// <param name="p_drMoveOutHelp">DataRow that will hold the values.</param>
		/// <param name="p_grMoveOutHelp">The container object for the data.</param>
		/// <param name="p_eMoveOutLine">The move out line of the current grid.</param>
		/// <returns>Result object with indication of success or error.</returns>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result res = Result.Success;
			try
			{
				// Cell names carry the move-out line suffix, matching the columns built in
				// BindMoveOutHelp. A missing cell throws, and the catch below turns that into a
				// failed Result.
				int iMoveOutHelpKey = Converter.CastToInt(p_grMoveOutHelp.Cells[string.Concat("gcMoveOutHelpKey",p_eMoveOutLine)].Value);
				string sHelpLinkText = Converter.CastToString(p_grMoveOutHelp.Cells[string.Concat("gcHelpLinkText",p_eMoveOutLine)].Value);
				int iKnowledgeBaseKey = Converter.CastToInt(p_grMoveOutHelp.Cells[string.Concat("gcKnowledgeBaseKey",p_eMoveOutLine)].Value);
				string sKnowledgeBaseDescription = Converter.CastToString(p_grMoveOutHelp.Cells[string.Concat("gcKnowledgeBaseDescription",p_eMoveOutLine)].Value);
				int iDisplayOrder = Converter.CastToInt(p_grMoveOutHelp.Cells[string.Concat("gcDisplayOrder",p_eMoveOutLine)].Value);
				res += this.FillMoveOutHelp(ref p_drMoveOutHelp, iMoveOutHelpKey, sHelpLinkText, iKnowledgeBaseKey, sKnowledgeBaseDescription, p_eMoveOutLine, iDisplayOrder, p_eMoveOutSetupMode);
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}
			return res;
		}
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, int p_iMoveOutHelpKey, string p_sHelpLinkText, int p_iKnowledgeBaseKey, string p_sKnowledgeBaseDescription, MoveOutHelpLines p_eMoveOutLine, int p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result res = Result.Success;
			try
			{
				p_drMoveOutHelp["gcMoveOutHelpKey"] = p_iMoveOutHelpKey;
				p_drMoveOutHelp["gcHelpLinkText"] = p_sHelpLinkText;
				p_drMoveOutHelp["gcKnowledgeBaseKey"] = p_iKnowledgeBaseKey;
				p_drMoveOutHelp["gcKnowledgeBaseDescription"] = p_sKnowledgeBaseDescription;
				p_drMoveOutHelp["gcMoveOutLine"] = p_eMoveOutLine;
				p_drMoveOutHelp["gcDisplayOrder"] = p_iDisplayOrder;

				// A row still in ADD mode keeps that mode when edited. Changing it to UPDATE would
				// send an update for a record that does not exist yet.
				if (!p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
				{
					p_drMoveOutHelp["gcMoveOutHelpMode"] = p_eMoveOutSetupMode;
				}
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}
			return res;
		}
		/// <summary>
		/// This method displays a message box in the browser.
		/// DISPLAYMessage	: the Method needing the message
		/// </summary>
		private Result DisplayMessage( string p_strMsgID, string p_sControlID)
		{
			Result res = Result.Success;
			string p_sDisplayMsg = p_strMsgID;
			res += ServerApplication.Strings.LoadLocalString(ref p_sDisplayMsg, this, 
				p_strMsgID);
			if (res.IsSuccess)
			{
				// An empty control ID shows a status message box. Any other ID attaches the
				// message to that control as a validation message.
				if (p_sControlID == NullDefault.StringDefault)
				{
					res += this.OpenMessageBox(p_sDisplayMsg, CmdShowMessageBox.MessageBoxType.STATUS);
				}
				else
				{
					
					res += base.Page.AddCommand(new CmdSetValidationMsg(p_sControlID, p_sDisplayMsg));
				}

				if (!res.IsSuccess)
				{
					res += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
						ServerApplication.Strings.LoadLocalString("DisplayMessageFailedtoDisplayMessage", this));
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("DisplayMessageUnabletoReadFile", this));
			}
			return res;
		}

		private Result LoadDisplaySequenceGrid(IMoveOutSetup p_objMoveOutSetup)
		{
			Result res = Result.Success;

			DataTable dtDisplaySequence= null;

			res += p_objMoveOutSetup.GetDisplaySequence(ref dtDisplaySequence);
			
			if (res.IsSuccess)
			{
				Grid grdMoveOutSetupGrid = this.FindControl(m_MOVEOUTSETUPDISPLAYSEQUENCEGrid) as Grid;
				if (grdMoveOutSetupGrid != null)
				{
					res += grdMoveOutSetupGrid.AddData(dtDisplaySequence);
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("LoadGridFromDataTableUnabletoFindGrid", this));
				}
			}
			return res;
		}
		private Result LoadMoveOutReadingRule()
		{
			Result res = Result.Success;

			DataTable dtMoveOutReadingRule = new DataTable();
			
			res += this.CreateMoveOutReadingRule(dtMoveOutReadingRule);

			if (res.IsSuccess)
			{
				res += this.FillMoveOutReadingRule(dtMoveOutReadingRule);
			}

			if (res.IsSuccess)
			{
				res += this.BindMoveOutReadingRule(dtMoveOutReadingRule);
			}

			return res;
		}
		private Result CreateMoveOutReadingRule(DataTable p_dtMoveOutReadingRule)
		{
			Result res = Result.Success;

			DataColumn dcPK = new DataColumn("gcMoveOutReadingRuleKey", System.Type.GetType("System.Int32"));
			p_dtMoveOutReadingRule.Columns.Add(dcPK);
			DataColumn [] primaryKeys = new DataColumn[1];
			primaryKeys[0]= p_dtMoveOutReadingRule.Columns["gcMoveOutReadingRuleKey"]; 
			p_dtMoveOutReadingRule.PrimaryKey = primaryKeys;
			p_dtMoveOutReadingRule.Columns.Add(new DataColumn("gcMoveOutReadingRuleDesc", System.Type.GetType("System.String")));
			// The order column is typed as a string, and the rearrange code converts it back with
			// CastToInt.
			p_dtMoveOutReadingRule.Columns.Add(new DataColumn("gcMoveOutReadingRuleOrder", System.Type.GetType("System.String")));

			p_dtMoveOutReadingRule.AcceptChanges();

			return res;
		}
		private Result FillMoveOutReadingRule(DataTable p_dtMoveOutReadingRule)
		{
			Result res = Result.Success;

			IMoveOutReadingRuleCollection collMoveOutReadingRule = NewComponent(m_MOVEOUTREADINGRULESMoniker, CurrentUser) as IMoveOutReadingRuleCollection;
			if (collMoveOutReadingRule != null)
			{
				// Rules are loaded in stored RuleOrder, which is the order they appear in the
				// grid.
				collMoveOutReadingRule.SetOrderBy("RuleOrder");
				res += collMoveOutReadingRule.Load();		
				if (res.IsSuccess)
				{
					string sDescription = NullDefault.StringDefault;
					foreach (IMoveOutReadingRule objMoveOutReadingRule in collMoveOutReadingRule)
					{
						res += GetReadingRuleDescription(objMoveOutReadingRule, out sDescription);
						// A rule whose description comes back empty is left out of the grid. That
						// happens for a RuleDefinition not handled in GetReadingRuleDescription.
						if (res.IsSuccess && sDescription.Length > 0)
						{
							try
							{
								p_dtMoveOutReadingRule.Rows.Add(objMoveOutReadingRule.MoveOutReadingRuleKey, sDescription, 
									objMoveOutReadingRule.RuleOrder);
							}
							catch
							{
								res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
									ServerApplication.Strings.LoadLocalString("FillMoveOutReadingRuleFailedtoLoadDataTable", this));
							}
						}
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("FillMoveOutReadingRuleNullObj", this));
			}

			return res;
		}
		private Result BindMoveOutReadingRule(DataTable p_dtMoveOutReadingRule)
		{
			Result res = Result.Success;
			// The grid is looked up as a control first, then as a grid state on postback. If
			// neither exists, nothing is bound and success is returned.
			object grdMoveOutReadingRule = this.FindControl(m_MOVEOUTREADINGRULEGrid);
			if (grdMoveOutReadingRule != null)
			{
				Grid grdReadingRule = grdMoveOutReadingRule as Grid;
				grdReadingRule.AddData(p_dtMoveOutReadingRule);
			}
			else
			{
				grdMoveOutReadingRule = this.GetControlValueContaining(m_MOVEOUTREADINGRULEGrid);
				if (grdMoveOutReadingRule != null)
				{
					GridState grdState = grdMoveOutReadingRule as GridState;
					grdState.AddData(p_dtMoveOutReadingRule);
				}
			}
			return res;
		}
		/// Result methods for the Meter Reading Rule webpage.
		private Result GetReadingRuleDescription(IMoveOutReadingRule p_objMoveOutReadingRule, out string p_sDescription)
		{
			Result res = Result.Success;
			p_sDescription = NullDefault.StringDefault;
			string sCalculateType = NullDefault.StringDefault;

			// For a days type that is neither business nor calendar, the description gets an empty
			// type word.
			if (p_objMoveOutReadingRule.CalculateDaysType == CalculateDaysType_CB.BUSINESS)
			{
				sCalculateType = ServerApplication.Strings.LoadLocalString("Business", this);
			}
			else if(p_objMoveOutReadingRule.CalculateDaysType == CalculateDaysType_CB.CALENDAR)
			{
				sCalculateType = ServerApplication.Strings.LoadLocalString("Calendar", this);
			}

			if (p_objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.FINDMOSTRECENT)
			{
				p_sDescription = ServerApplication.Strings.LoadLocalString("FindMostRecentReading", this, 
					p_objMoveOutReadingRule.DaysFromMoveOutDate.ToString(), sCalculateType);
			}
			else if (p_objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.FINDOLDEST)
			{
				p_sDescription = ServerApplication.Strings.LoadLocalString("FindOldestReading", this, 
					p_objMoveOutReadingRule.DaysFromMoveOutDate.ToString(), sCalculateType);
			}
            else if (p_objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.CREATEEXCEPTION)
			{
				// This definition's text takes no day count or day type.
				p_sDescription = ServerApplication.Strings.LoadLocalString("CreateException", this);
			}
			return res;
		}
		private Result MoveOutReadingRuleRearrange()
		{
			Result res = Result.Success;
			
			GridState grdReadingRule = this.GetControlValueContaining(m_MOVEOUTREADINGRULEGrid) as GridState;
			if (grdReadingRule != null)
			{
				IMoveOutReadingRule compMoveOutReadingRule = this.NewComponent(m_MOVEOUTREADINGRULEMoniker, CurrentUser) as IMoveOutReadingRule;
				if (compMoveOutReadingRule != null)
				{
					// One component is reused for every row. Clear at the end of each pass resets
					// it before the next key is loaded.
					foreach (DataRow dr in grdReadingRule.Data.Table.Rows)
					{
						compMoveOutReadingRule.MoveOutReadingRuleKey = Converter.CastToInt(dr["gcMoveOutReadingRuleKey"]);
						res += compMoveOutReadingRule.LoadByKey();
						if (res.IsSuccess)
						{
							if (!res.IsNoDataFound)
							{
								// The order is taken from the grid as rearranged. Each rule is
								// stored one at a time, so a failure partway leaves the earlier
								// rules already saved with their new order.
								compMoveOutReadingRule.RuleOrder = Converter.CastToInt(dr["gcMoveOutReadingRuleOrder"]);
								res += compMoveOutReadingRule.Update();
							}
							else
							{
								res += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error,
									ServerApplication.Strings.LoadLocalString("MoveOutReadingRuleRearrangeRecordNotFound", this));
							}
						}
						// Stops at the first failure, so no further rules are written.
						if (!res.IsSuccess)
						{
							break;
						}
						res += compMoveOutReadingRule.Clear();
					}
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						ServerApplication.Strings.LoadLocalString("MoveOutReadingRuleRearrangeNullReadingComponent", this));
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("MoveOutReadingRuleRearrangeGridNotFound", this));
			}
			if (res.IsSuccess)
			{
				// The grid is reloaded from the store so it shows the saved order and
				// descriptions.
				res += this.LoadMoveOutReadingRule();
			}
			
			return res;
		}

		/// <summary>
		/// This method is call when the Save button is clicked.
		/// Checks if the display sequence has changed, and updates the flags of the property
		/// that is asscociacted to this grid.
		/// </summary>
		/// <returns>Result object with indication of success or error.</returns>
		private Result CheckModifyDisplaySequenceGridOrder(ref IMoveOutSetup moveOutSetup)
		{
			Result res = Result.Success;

			try
			{
				GridState gridDisplayModifySequenceGrid = this.GetControlValueContaining(MODIFYSECTIONS_GRID) as GridState;
				if (gridDisplayModifySequenceGrid != null && gridDisplayModifySequenceGrid.DataSource != null)
				{
					foreach (DataRow row in gridDisplayModifySequenceGrid.Data.Table.Rows)
					{
						// The Modify grid's rows carry the section ID and order under their own
						// column names. An unknown ID lands in the catch below.
						ModifyMoveOutSetupConfiguration  enumModifyMoveOutSetupConfiguration = (ModifyMoveOutSetupConfiguration)Enum.Parse(typeof(ModifyMoveOutSetupConfiguration), Converter.CastToString(row["gcModifySectionID"]).ToUpper());
						switch(enumModifyMoveOutSetupConfiguration)
						{
							case ModifyMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO:
								moveOutSetup.ModifyMoveOutContactSectionOrder = Converter.CastToInt(row["gcModifySectionOrder"]);
								break;
							case ModifyMoveOutSetupConfiguration.SERVICES:
								moveOutSetup.ModifyServicesSectionOrder = Converter.CastToInt(row["gcModifySectionOrder"]);
								break;
						}
					}
				}
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Unable to retrieve the gridstate for Modify Display Sequence grid in CheckModifyDisplaySequenceGridOrder().");
			}
			return res;
		}
		private Result GetConfigurationID(string gridID, string columnID, out string selectedRowID)
		{
			Result res = Result.Success;

			// Starts empty, so callers see an empty ID when the grid is missing.
			selectedRowID = NullDefault.StringDefault;
			GridState grd = this.GetControlValueContaining(gridID) as GridState;
			if (grd != null)
			{
				selectedRowID = Converter.CastToString(grd.SelectedRows[0].Cells[columnID].Value);
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					"Unable to retrieve the Display Sequence grid in GetConfigurationID().");
			}
			return res;
		}
		private Result LoadDisplayModifySequenceGrid(IMoveOutSetup moveOutSetup, out DataTable displaySequence)
		{
			Result res = Result.Success;

			displaySequence = new DataTable();
			try
			{
				displaySequence.Columns.Add(new DataColumn("gcModifySectionOrder", System.Type.GetType("System.Int32")));
				displaySequence.Columns.Add(new DataColumn("gcModifyConfigure", System.Type.GetType("System.String")));
				displaySequence.Columns.Add(new DataColumn("gcModifySectionID", System.Type.GetType("System.String")));
				displaySequence.Columns.Add(new DataColumn("gcModifySectionDetails", System.Type.GetType("System.String")));

				displaySequence.Rows.Add(moveOutSetup.ModifyMoveOutContactSectionOrder, ServerApplication.Strings.LoadLocalString("Configure", this), 
					ModifyMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO, ServerApplication.Strings.LoadLocalString("ModifyConfirmContactInfo", this));
				displaySequence.Rows.Add(moveOutSetup.ModifyServicesSectionOrder, ServerApplication.Strings.LoadLocalString("Configure", this), 
					ModifyMoveOutSetupConfiguration.SERVICES, ServerApplication.Strings.LoadLocalString("ModifyServices", this));

				/// Reorder the mode change display sequence dependent on the change in order.
				DataTable copy = displaySequence.Copy();
				DataRow[] sortedRow = copy.Select(NullDefault.StringDefault, "gcModifySectionOrder asc");
				displaySequence.Clear();
				foreach (DataRow row in sortedRow)
				{
					displaySequence.Rows.Add(row.ItemArray);
				}
			}
			catch (Exception e)
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Error loading the display sequence for Modify Sections in LoadDisplaySequenceGrid().", e);
			}

			return res;
		}
		private Result RenderDisplayModifySequenceGrid()
		{
			Result res = Result.Success;

			/// Get the default MoveOutSetup record.
			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(objMoveOutSetup != null)
			{			
				/// Load the configure sequence onto the grid.
				DataTable dtDisplaySequence = null;
				res += this.LoadDisplayModifySequenceGrid(objMoveOutSetup, out dtDisplaySequence);
				if (res.IsSuccess)
				{
					/// Main grid wherein the configure sequence would be set.
					Grid grdDisplaySequence = this.FindControl(MODIFYSECTIONS_GRID) as Grid;
					if (grdDisplaySequence != null)
					{
						res += grdDisplaySequence.AddData(dtDisplaySequence);
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
							"Unable to retrieve the Modify Section grid in RenderDisplayModifySequenceGrid().");
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Unable to retrieve the MoveInSetup component in RenderDisplayModifySequenceGrid().");
			}
			return res;
		}
		private Result CheckCancelDisplaySequenceGridOrder(ref IMoveOutSetup moveOutSetup)
		{
			Result res = Result.Success;

			try
			{
				GridState gridDisplayCancelSequenceGrid = this.GetControlValueContaining(CANCELSECTIONS_GRID) as GridState;
				if (gridDisplayCancelSequenceGrid != null && gridDisplayCancelSequenceGrid.DataSource != null)
				{
					foreach (DataRow row in gridDisplayCancelSequenceGrid.Data.Table.Rows)
					{
						// The Cancel grid's rows are mapped the same way, using the cancel column
						// names.
						CancelMoveOutSetupConfiguration  enumCancelMoveOutSetupConfiguration = (CancelMoveOutSetupConfiguration)Enum.Parse(typeof(CancelMoveOutSetupConfiguration), Converter.CastToString(row["gcCancelSectionID"]).ToUpper());
						switch(enumCancelMoveOutSetupConfiguration)
						{
							case CancelMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO:
								moveOutSetup.CancelConfirmContactSectionOrder = Converter.CastToInt(row["gcCancelSectionOrder"]);
								break;
							case CancelMoveOutSetupConfiguration.SERVICES:
								moveOutSetup.CancelServicesSectionOrder = Converter.CastToInt(row["gcCancelSectionOrder"]);
								break;
						}
					}
				}
			}
			catch
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Unable to retrieve the gridstate for Modify Display Sequence grid in CheckModifyDisplaySequenceGridOrder().");
			}
			return res;
		}
		private Result LoadDisplayCancelSequenceGrid(IMoveOutSetup moveOutSetup, out DataTable displaySequence)
		{
			Result res = Result.Success;

			displaySequence = new DataTable();
			try
			{
				displaySequence.Columns.Add(new DataColumn("gcCancelSectionOrder", System.Type.GetType("System.Int32")));
				displaySequence.Columns.Add(new DataColumn("gcCancelConfigure", System.Type.GetType("System.String")));
				displaySequence.Columns.Add(new DataColumn("gcCancelSectionID", System.Type.GetType("System.String")));
				displaySequence.Columns.Add(new DataColumn("gcCancelSectionDetails", System.Type.GetType("System.String")));

				displaySequence.Rows.Add(moveOutSetup.CancelConfirmContactSectionOrder, ServerApplication.Strings.LoadLocalString("Configure", this), 
					CancelMoveOutSetupConfiguration.CONFIRMATIONCONTACTINFO, ServerApplication.Strings.LoadLocalString("CancelConfirmContactInfo", this));
				displaySequence.Rows.Add(moveOutSetup.CancelServicesSectionOrder, ServerApplication.Strings.LoadLocalString("Configure", this), 
					CancelMoveOutSetupConfiguration.SERVICES, ServerApplication.Strings.LoadLocalString("CancelServices", this));

				/// Reorder the mode change display sequence dependent on the change in order.
				DataTable copy = displaySequence.Copy();
				DataRow[] sortedRow = copy.Select(NullDefault.StringDefault, "gcCancelSectionOrder asc");
				displaySequence.Clear();
				foreach (DataRow row in sortedRow)
				{
					displaySequence.Rows.Add(row.ItemArray);
				}
			}
			catch (Exception e)
			{
				res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Error loading the display sequence for Cancel Sections in LoadDisplaySequenceGrid().", e);
			}

			return res;
		}
		private Result RenderDisplayCancelSequenceGrid()
		{
			Result res = Result.Success;

			/// Get the default MoveOutSetup record.
			IMoveOutSetup objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
			if(objMoveOutSetup != null)
			{			
				/// Load the configure sequence onto the grid.
				DataTable dtDisplaySequence = null;
				res += this.LoadDisplayCancelSequenceGrid(objMoveOutSetup, out dtDisplaySequence);
				if (res.IsSuccess)
				{
					/// Main grid wherein the configure sequence would be set.
					Grid grdDisplaySequence = this.FindControl(CANCELSECTIONS_GRID) as Grid;
					if (grdDisplaySequence != null)
					{
						res += grdDisplaySequence.AddData(dtDisplaySequence);
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
							"Unable to retrieve the Cancel Section grid in RenderDisplayCancelSequenceGrid().");
					}
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Unable to retrieve the MoveOutSetup component in RenderDisplayCancelSequenceGrid().");
			}
			return res;
		}
		#endregion
		#endregion
	}
}
