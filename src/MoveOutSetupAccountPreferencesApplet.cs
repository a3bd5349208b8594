using System;
using System.Web;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CRM;

namespace Welririx.Billing
{
    public class MoveOutSetupAccountPreferencesApplet : ChildVisualApplet
    {
        #region Constant Members

        //the component monikers
        private const string m_MOVEOUTSETUP = "MoveOutSetup"; // GUI Id for the component
        private const string m_MOVEOUTSETUPMoniker = "Welririx.Billing.MoveOutSetup";
        private const string m_MOVEOUTHELPSMoniker = "Welririx.Billing.MoveOutHelpCollection";

		//other applet references
		private const string m_KNOWLEDGEBASEApplet = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

        //Identifiers for data tables
        private const string m_MOVEOUTHELPDataTable = "MoveOutHelp";

        //PAGE VARIABLES
        protected override string PageUrl { get { return base.PagePath + "/MoveOutSetupAccountPreferences.aspx"; } }
        private const string m_PAGEUrl = "MoveOutSetupAccountPreferences.aspx";
        private const string m_PAGETitle = "Account Preferences for New Account Configuration";
        private const int m_PAGEWidth = 750;
        private const int m_PAGEHeight = 470;

        //V4 DataSets
        private const string m_SVMOVEOUTSETUPDataSet = "MoveOutSetup";

        #endregion

        public MoveOutSetupAccountPreferencesApplet() : base()
		{
        }

        #region Override Methods

        /// <summary>
        /// The default implementation creates the move out setup component and adds it to the component list.
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result l_eResult = Result.Success;

            // Call the SetDefaultValues() method in the base class
            l_eResult += base.SetDefaultValues();
            
            //create an empty move out setup component to initialize when required
            if (l_eResult.IsSuccess) 
            {
                // If the component cannot be created it is not added. InitView then reports a null
                // component error rather than failing here.
                IMoveOutSetup l_objMoveOutSetup = ServerApplication.NewComponent(m_MOVEOUTSETUPMoniker, this.CurrentUser) as IMoveOutSetup;
                
                if (l_objMoveOutSetup != null) 
                {
                    //add to our component list
                    (this.CompList).Add(l_objMoveOutSetup, m_MOVEOUTSETUP);
                }
            }
            return l_eResult;
        }
        
        /// <summary>
        /// This applet clears the move out setup state value
        /// </summary>
        protected override void CleanUpStateSettings() 
        {
            // Call the CleanUpStateSettings() method in the base class
            base.CleanUpStateSettings();

            // The working dataset is removed from state when the applet is cleaned up, so a
            // reopened view starts again from the database.
            this.ClearStateValue(m_MOVEOUTSETUP);
        }

        #endregion

        /// <summary>
        /// Classic implementation of View initialization for the Move Out Setup Account Preferences Applet.
        /// </summary>
        /// <param name="p_iMoveOutSetupKey">MoveOutSetupKey</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        public Result InitView(int p_iMoveOutSetupKey) 
        {
            Result l_eResult = Result.Success;

            // Get the component object from the component list, using its constant ID specified at
            // the top of the class.
            IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

            if (l_objMoveOutSetup != null)
            {
                //Set the Move Out Setup Key and Load it
                l_objMoveOutSetup.MoveOutSetupKey = p_iMoveOutSetupKey;
                // The view is opened only after the load succeeds, so a failed load never shows an
                // empty window.
                l_eResult += l_objMoveOutSetup.LoadByKey();
            }
            else
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("InitViewNullObj", this));
            }

            if (l_eResult.IsSuccess)
            {
                l_eResult += this.OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
            }
            return l_eResult;
        }

        #region InitialLoad & Render Methods

        protected override Result InitialLoad()
        {
            Result l_eResult = Result.Success;

            // Call the base implementation to do some initial loading, as per 
            // specified in the base class - ChildVisualApplet
            l_eResult += base.InitialLoad();

            if (l_eResult.IsSuccess)
            {
                // Render the Example Text Control
                l_eResult += RenderDefaultPromptQuestions();
            }

            //create a dataset on the stack to store and pass the tables to the states saving mechanism
            DataSet l_dsMoveOutSetup = new DataSet();
            
            // Render the Move Out Help Grids
            if (l_eResult.IsSuccess)
            {
                l_eResult += RenderMoveOutHelpGrids(ref l_dsMoveOutSetup);
            }

            if (l_eResult.IsSuccess)
            {
                // The dataset is kept in state so that the add, update, delete and rearrange
                // handlers on later requests all work on the same table.
                this.SaveStateValue(m_MOVEOUTSETUP, l_dsMoveOutSetup);
            }

            return l_eResult;
        }

        #endregion
        
        #region Save, OnClick Methods

        /// <summary>
        /// This method is called when the save button is clicked. It takes the changes made on the 
        /// applet and saves them into database.
        /// </summary>
        public Result OnSaveAccountPreferencesHeading()
        {
            Result l_eResult = Result.Success;

            // Get Current MoveOutSetup Component
            IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;
            if (l_objMoveOutSetup != null)
            {
                //get the values from our state table
                DataSet l_dsOptionalServices = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

                // If the state value is missing, the method returns success without saving or
                // closing the window.
                if (l_dsOptionalServices != null)
                {
                    // set display order of the Move Out Help
                    if (l_eResult.IsSuccess)
                    {
                        // Display orders are renumbered before the table is passed on, so the
                        // stored orders are contiguous per line.
                        l_eResult += SetMoveOutHelpDisplayOrder(l_dsOptionalServices);
                    }

                    if (l_eResult.IsSuccess)
                    {
                        // Tables[0] is the MoveOutHelp table, the only table added to this dataset
                        // in InitialLoad.
                        l_eResult += l_objMoveOutSetup.UpdateMoveOutSetup(l_dsOptionalServices.Tables[0]);
                    }

                    if (l_eResult.IsSuccess)
                    {
                        l_eResult += this.CloseModalView(true, "Updated");
                    }
                }
            }
            else
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
            }

            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Add button from the Account Preferences for New Accounts Grid
        /// </summary>
        /// <remarks>
        /// Adds a new row on the Account Preferences for New Accounts Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickAccountPreferencesHeadingAdd()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += AddMoveOutHelp(MoveOutHelpLines.AccountPreferencesHeading);

            // return the result
            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Delete button from the Account Preferences for New Accounts Grid
        /// </summary>
        /// <remarks>
        /// Deletes the selected row from the Account Preferences for New Accounts Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickAccountPreferencesHeadingDelete()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += DeleteMoveOutHelp(MoveOutHelpLines.AccountPreferencesHeading);

            // return the results
            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Update button from the Account Preferences for New Accounts Grid
        /// </summary>
        /// <remarks>
        /// Updates the selected row from the Account Preferences for New Accounts Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickAccountPreferencesHeadingUpdate()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += UpdateMoveOutHelp(MoveOutHelpLines.AccountPreferencesHeading);

            // return the results
            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Add button from the Direct Debit Prompt Grid
        /// </summary>
        /// <remarks>
        /// Adds a new row on the Direct Debit Prompt Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickDirectDebitPromptAdd()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += AddMoveOutHelp(MoveOutHelpLines.DirectDebitPrompt);

            // return the result
            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Delete button from the Direct Debit Prompt Grid
        /// </summary>
        /// <remarks>
        /// Deletes the selected row from the Direct Debit Prompt Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickDirectDebitPromptDelete()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += DeleteMoveOutHelp(MoveOutHelpLines.DirectDebitPrompt);

            // return the results
            return l_eResult;
        }

        /// <summary>
        /// Fires when user clicks on the Update button from the Direct Debit Prompt Grid
        /// </summary>
        /// <remarks>
        /// Updates the selected row from the Direct Debit Prompt Grid
        /// </remarks>
        /// <returns></returns>
        public Result OnClickDirectDebitPromptUpdate()
        {
            Result l_eResult = Result.Success;

            // Update Move Out Help Grid
            l_eResult += UpdateMoveOutHelp(MoveOutHelpLines.DirectDebitPrompt);

            // return the results
            return l_eResult;
        }
        /// <summary>
        /// This method is fired when an 'Knowledge Base Description' in the Move Out Help Grid
        /// gets selected.
        /// </summary>
        public Result OnClickKnowledgeBase()
        {
            Result l_eResult = Result.Success;

			// open the CRM Knowledge Base applet
			l_eResult += base.CallChildApplet(m_KNOWLEDGEBASEApplet, new EventDelegate( this.OnCloseKnowledgeBase ), null );

            //return result object to the system.
            return l_eResult;
        }

        public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
        {
			Result l_eResult = Result.Success;

			if ((p_objKnowledgeBase != null) && (p_objKnowledgeBase.Length > 0))
			{
                if (p_objKnowledgeBase[0] is GridState)
                {
                    GridState l_grdKnowledgeBase = (GridState)p_objKnowledgeBase[0];
                    int l_iKnowledgeBaseKey = Converter.CastToInt(l_grdKnowledgeBase.SelectedKey);

                    // The key is only accepted when it is greater than 1. Any lower value,
                    // including a failed cast, takes the error branch instead of assigning the
                    // description.
                    if (l_iKnowledgeBaseKey > 1)
                    {
                        object l_objKnowledgeBaseDescription = l_grdKnowledgeBase.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
                        // SourceID names the grid cell that opened the knowledge base search, so
                        // the description is written back to that cell.
                        l_eResult += this.SetControlValueContaining((string)base.VContext.SourceID, l_objKnowledgeBaseDescription);

                        if (l_eResult.IsSuccess)
                        {
                            l_eResult += this.SetKnowledgeBaseKey(l_iKnowledgeBaseKey, (string)base.VContext.SourceID);
                        }
                    }
                    else
                        l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
                            ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValues", this));
                }
			}
			return l_eResult;
		}		
        #endregion

        #region Grid Methods

        /// <summary>
        /// Update the display order of the records from the grid.
        /// </summary>
        /// <param name="args">[0] : A GridState object containing the required parameters</param>
        /// <remarks>
        /// This method does not need to add a result message to itself.
        /// This is done in subsequent methods.
        /// </remarks>
        public override Result GridRearrangeClosed(params object[] args)
        {
            Result l_eResult = Result.Success;

            // Call the GridRearrangeClosed() method in the base class
            l_eResult += base.GridRearrangeClosed(args);

            if (l_eResult.IsSuccess)
            {
                //get the dataset
                DataSet l_dsMoveOutHelp = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

                if (l_dsMoveOutHelp != null)
                {
                    //get a reference to the grid state object
                    string l_sGridID = ((GridState)args[0]).ID.Substring(2);
                    GridState l_grdMoveOutHelp = this.GetControlValueContaining("gd" + l_sGridID) as GridState;

                    if (l_grdMoveOutHelp != null)
                    {
                        foreach (DataRow l_drMoveOutHelpSource in (l_grdMoveOutHelp.Data).Table.Rows)
                        {
                            //MoveOutHelp DataTable
                            DataRow [] l_drMoveOutHelpTarget = l_dsMoveOutHelp.Tables[0].Select("gcMoveOutHelpID = '" + l_drMoveOutHelpSource["gcMoveOutHelpID" + l_sGridID] + 
                                                                                                "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'");

                            //get the display order from the source/datagrid
                            int l_iMoveOutHelpDisplayOrder = Converter.CastToInt(l_drMoveOutHelpSource["gcDisplayOrder" + l_sGridID]);
                            
                            //display order is changed
                            if (l_iMoveOutHelpDisplayOrder != Converter.CastToInt(l_drMoveOutHelpTarget[0]["gcDisplayOrder"]))
                            {
                                //set the display order from the source/grid
                                l_drMoveOutHelpTarget[0]["gcDisplayOrder"] = l_drMoveOutHelpSource["gcDisplayOrder" + l_sGridID];

                                //if the mode is ADDED then do not update it coz it is going to be INSERT
                                if (l_drMoveOutHelpTarget[0]["gcMoveOutHelpMode"].ToString() != Converter.CastToString(MoveOutSetupMode.ADD))
                                    l_drMoveOutHelpTarget[0]["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
                            }
                        }
                    }
                }
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will update the display order of all the records in the MoveOutHelp Table
        /// </summary>
        /// <param name="p_dsMoveOutSetup">MoveOutSetup Dataset that contains MoveOutHelp table</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
        {
            Result l_eResult = Result.Success;

            // List 1: Set DisplayOrder for Account Preferences for New Accounts Grid
            if (l_eResult.IsSuccess)
            {
                l_eResult += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.AccountPreferencesHeading);
            }

            if (l_eResult.IsSuccess)
            {
                l_eResult += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.DirectDebitPrompt);
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will update the display order of all the records in the MoveOutHelp Table
        /// </summary>
        /// <param name="p_dtMoveOutHelp">MoveOutHelp Table containing the records to be re-arranged</param>
        /// <param name="p_eMoveOutHelpLines">MoveOutHelpLines - Account Preferences/Direct Debit Prompt</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result SetMoveOutHelpDisplayOrder(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
        {
            Result l_eResult = Result.Success;

            // The counter is pre-incremented before its first use, so numbering starts at one more
            // than NullDefault.IntDefault.
            int l_iMoveOutHelpDisplayOrder = NullDefault.IntDefault;
            try
            {
                // Rows marked DELETE are left out, so the surviving rows in each line are
                // renumbered 1..n with no gaps. The sort on gcDisplayOrder keeps the order the
                // user arranged, including new rows that carry their ID as order.
                DataRow[] l_drMoveOutHelpTable = p_dtMoveOutHelp.Select("gcMoveOutLine = '" + p_eMoveOutHelpLines + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");
                foreach (DataRow l_drMoveOutHelpDataRow in l_drMoveOutHelpTable)
                {
                    l_iMoveOutHelpDisplayOrder++;
                    if (!l_drMoveOutHelpDataRow["gcDisplayOrder"].Equals(l_iMoveOutHelpDisplayOrder))
                    {
                        l_drMoveOutHelpDataRow["gcDisplayOrder"] = l_iMoveOutHelpDisplayOrder;
                        // Only rows still in NONE mode are promoted to UPDATE. ADD rows stay ADD
                        // so they are still inserted, and UPDATE rows are already marked.
                        if (l_drMoveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
                        {
                            l_drMoveOutHelpDataRow["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
                        }
                    }
                }

                // AcceptChanges only commits the DataRow edits. The pending database action is
                // carried in gcMoveOutHelpMode, not in DataRowState.
                p_dtMoveOutHelp.AcceptChanges();
            }
            catch (Exception)
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
            }

            return l_eResult;
        }
        
        /// <summary>
        /// This method will render all the required Move Out Help Grids for this Applet
        /// </summary>
        ///<param name="p_dsMoveOutSetup">MoveOutSetup DataSet that will hold the all required tables needed by Move Out Setup Applet</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
        {
            Result l_eResult = Result.Success;

            DataTable l_dtMoveOutHelp = null;
            l_eResult += this.CreateMoveOutHelp(out l_dtMoveOutHelp); 
     
            if (l_eResult.IsSuccess)
            {
                l_eResult += LoadMoveOutHelp(ref l_dtMoveOutHelp);
            }

            if (l_eResult.IsSuccess)
            {
                l_eResult += BindMoveOutHelp(l_dtMoveOutHelp, MoveOutHelpLines.AccountPreferencesHeading);
            }

            if (l_eResult.IsSuccess)
            {
                l_eResult += BindMoveOutHelp(l_dtMoveOutHelp, MoveOutHelpLines.DirectDebitPrompt);
            }
                      
            if (l_eResult.IsSuccess)
            {
                p_dsMoveOutSetup.Tables.Add(l_dtMoveOutHelp);
            }

            return l_eResult;
        }
        
        /// <summary>
        /// This method will fill the DraMoveOutHelp with informations from the general section part of the Move Out Setup Applet
        /// </summary>
        /// <param name="p_drMoveOutHelp">MoveOutHelp Row that will be filled in.</param>
        /// <param name="p_grMoveOutHelp">MoveOutHelp Row from the Move Out Help Data Grid</param>
        /// <param name="p_eMoveOutLine">MoveOutHelpLine - Account Preferences/Direct Debit Prompt</param>
        /// <param name="p_eMoveOutSetupMode">Mode of the row</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp,
                                        GridState.GridRow p_grMoveOutHelp,
                                        MoveOutHelpLines p_eMoveOutLine,
                                        MoveOutSetupMode p_eMoveOutSetupMode) 
        {
            Result l_eResult = Result.Success;

            try
            {
                int l_iMoveOutHelpKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
                string l_sHelpLinkText = Converter.CastToString(p_grMoveOutHelp.Cells["gcHelpLinkText" + p_eMoveOutLine].Value);
                int l_iKnowledgeBaseKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
                string l_sKnowledgeBaseDescription = Converter.CastToString(p_grMoveOutHelp.Cells["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
                int l_iDisplayOrder = Converter.CastToInt(p_grMoveOutHelp.Cells["gcDisplayOrder" + p_eMoveOutLine].Value);

                l_eResult += FillMoveOutHelp(ref p_drMoveOutHelp, l_iMoveOutHelpKey, l_sHelpLinkText, l_iKnowledgeBaseKey, l_sKnowledgeBaseDescription, p_eMoveOutLine, l_iDisplayOrder, p_eMoveOutSetupMode);
            }
            catch (Exception)
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will fill the DraMoveOutHelp with informations from the general section part of the Move Out Setup Applet
        /// </summary>
        /// <param name="p_drMoveOutHelp">MoveOutHelp Row that will be filled in.</param>
        /// <param name="p_iMoveOutHelpKey">MoveOutHelpKey</param>
        /// <param name="p_sHelpLinkText">Content of the Link</param>
        /// <param name="p_iKnowledgeBaseKey">KnowledgeBaseKey</param>
        /// <param name="p_sKnowledgeBaseDescription">Knowledge Base Description</param>
        /// <param name="p_eMoveOutLine">MoveOutHelpLine - Account Preferences/Direct Debit Prompt</param>
        /// <param name="p_iDisplayOrder">DisplayOrder</param>
        /// <param name="p_eMoveOutSetupMode">Mode of the row</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp,
                                        int p_iMoveOutHelpKey,
                                        string p_sHelpLinkText,
                                        int p_iKnowledgeBaseKey,
                                        string p_sKnowledgeBaseDescription,
                                        MoveOutHelpLines p_eMoveOutLine,
                                        int p_iDisplayOrder,
                                        MoveOutSetupMode p_eMoveOutSetupMode) 
        {
            Result l_eResult = Result.Success;

            try
            {
                // The row's own gcMoveOutHelpID is not set here. It is filled by the
                // auto-increment column when NewRow is called on the state table.
                p_drMoveOutHelp["gcMoveOutHelpKey"] = p_iMoveOutHelpKey;
                p_drMoveOutHelp["gcHelpLinkText"] = p_sHelpLinkText;
                p_drMoveOutHelp["gcKnowledgeBaseKey"] = p_iKnowledgeBaseKey;
                p_drMoveOutHelp["gcKnowledgeBaseDescription"] = p_sKnowledgeBaseDescription;
                p_drMoveOutHelp["gcMoveOutLine"] = p_eMoveOutLine;
                p_drMoveOutHelp["gcDisplayOrder"] = p_iDisplayOrder;
                // A row already in ADD mode keeps ADD even when an update is passed, so an edit
                // made before saving still produces an insert rather than an update.
                if (!p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                    p_drMoveOutHelp["gcMoveOutHelpMode"] = p_eMoveOutSetupMode;
            }
            catch (Exception)
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
            }

            return l_eResult;
        }
        
        /// <summary>
        /// This method will create the MoveOutHelp table.
        /// </summary>
        /// <param name="p_dtMoveOutHelp">MoveOutHelp table created by this method.</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
        {
            Result l_eResult = Result.Success;

            p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);
            try
            {
                DataColumn[] l_dcMoveOutHelpPrimaryKey = new DataColumn[1];
                // gcMoveOutHelpID is a session-only identity used to match grid rows to state
                // rows. It is independent of gcMoveOutHelpKey, which comes from the database and
                // is 0 or empty for rows not yet saved.
                DataColumn l_dcMoveOutHelpID = new DataColumn("gcMoveOutHelpID", typeof(int));
                l_dcMoveOutHelpID.ReadOnly = true;
                l_dcMoveOutHelpID.AutoIncrement = true;
                l_dcMoveOutHelpID.AutoIncrementSeed = 1000;
                l_dcMoveOutHelpID.AutoIncrementStep = 1;
                l_dcMoveOutHelpID.Unique = true;
                l_dcMoveOutHelpPrimaryKey[0] = l_dcMoveOutHelpID;
                    
                DataColumn l_dcMoveOutHelpMode = new DataColumn("gcMoveOutHelpMode", typeof(string));
                // Every row starts in NONE mode. The save step reads the mode (NONE, ADD, UPDATE,
                // DELETE) to decide which statement each row needs.
                l_dcMoveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;
                    
                p_dtMoveOutHelp.Columns.Add(l_dcMoveOutHelpID);
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(l_dcMoveOutHelpMode);

                p_dtMoveOutHelp.PrimaryKey = l_dcMoveOutHelpPrimaryKey;
            }
            catch (Exception)
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDataTable", this));
            }
            return l_eResult;
        }

        /// <summary>
        /// This method will load MoveOutHelp Collection from database and fill MoveOutHelp table
        /// </summary>
        /// <param name="p_dtMoveOutSetup">MoveOutHelp table that will be filled after succesfull invocation of this method.</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result LoadMoveOutHelp(ref DataTable p_dtMoveOutSetup)
        {
            Result l_eResult = Result.Success;

            IMoveOutHelpCollection l_colMoveOutHelps = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker, this.CurrentUser) as IMoveOutHelpCollection;
            
            if (l_colMoveOutHelps != null)
            {
                l_eResult += l_colMoveOutHelps.Load();
                if (l_eResult.IsSuccess)
                {
                    foreach (IMoveOutHelp l_objMoveOutHelp in l_colMoveOutHelps) 
                    {
                        // Only the two lines shown on this screen are loaded, so the save step
                        // receives no rows for any other line.
                        if ((l_objMoveOutHelp.MoveOutLine == MoveOutHelpLines.AccountPreferencesHeading) || (l_objMoveOutHelp.MoveOutLine == MoveOutHelpLines.DirectDebitPrompt))
                        {
                            DataRow l_drMoveOutHelp = p_dtMoveOutSetup.NewRow();
                            l_eResult += FillMoveOutHelp(ref l_drMoveOutHelp, 
                                                        l_objMoveOutHelp.MoveOutHelpKey,
                                                        l_objMoveOutHelp.HelpLinkText,
                                                        l_objMoveOutHelp.KnowledgeBase.KnowledgeBaseKey,
                                                        l_objMoveOutHelp.KnowledgeBase.Description,
                                                        l_objMoveOutHelp.MoveOutLine,
                                                        l_objMoveOutHelp.DisplayOrder,
                                                        MoveOutSetupMode.NONE);
                            // Once one row fails to fill, no further rows are added, because the
                            // accumulated result stays failed.
                            if (l_eResult.IsSuccess)
                            {
                                p_dtMoveOutSetup.Rows.Add(l_drMoveOutHelp);
                            }
                        }
                    }
                }
                else
                {
                    l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
                }
            }
            else
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will bind the account preferences and direct debit prompt grids
        /// </summary>
        /// <param name="p_dtMoveOutHelp">The collection of Move Out Help applets</param>
        /// <param name="p_eMoveOutLine">Type - Account Preferences/Direct Debit Prompt</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_eResult = Result.Success;

            DataTable l_dtMoveOutHelpDataTable = new DataTable();

            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcMoveOutHelpID" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcMoveOutHelpKey" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcHelpLinkText" + p_eMoveOutLine, typeof(string)));
            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof(string)));
            l_dtMoveOutHelpDataTable.Columns.Add(new DataColumn("gcDisplayOrder" + p_eMoveOutLine, typeof(int)));
            // Each grid shows only its own line's rows and hides rows pending deletion. The grid
            // is re-bound after every change so it reflects the state table.
            DataRow[] l_drMoveOutHelpRows = p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'");
            foreach (DataRow l_drMoveOutHelpRow in l_drMoveOutHelpRows)
            {
                l_dtMoveOutHelpDataTable.Rows.Add(
                    l_drMoveOutHelpRow["gcMoveOutHelpID"],
                    l_drMoveOutHelpRow["gcMoveOutHelpKey"],
                    l_drMoveOutHelpRow["gcHelpLinkText"],
                    l_drMoveOutHelpRow["gcKnowledgeBaseKey"],
                    l_drMoveOutHelpRow["gcKnowledgeBaseDescription"],
                    l_drMoveOutHelpRow["gcDisplayOrder"]
                );
            }

            l_eResult += BindMoveOutHelpGrids("gd" + p_eMoveOutLine, l_dtMoveOutHelpDataTable);

            return l_eResult;
        }

        /// <summary>
        /// This method will bind the Move Out Help grids
        /// </summary>
        /// <param name="p_sMoveOutGridID">MoveOut Grid ID</param>
        /// <param name="p_dtMoveOutDataTable">Data that will be binded to the specified grid</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result BindMoveOutHelpGrids(string p_sMoveOutGridID,
                                            DataTable p_dtMoveOutDataTable) 
        {
            Result l_eResult = Result.Success;

            // Bind Move Out Help grid
            Grid l_grdMoveOutHelp = FindControl(p_sMoveOutGridID) as Grid;
            // On first render the Grid control exists on the page. On later requests only its
            // GridState in the control values is available, so the data is pushed there instead.
            if (l_grdMoveOutHelp != null) 
            {
                l_eResult += l_grdMoveOutHelp.AddData(p_dtMoveOutDataTable);
            }
            else
            {
                //get a reference
                GridState l_gsMoveOutHelp = this.GetControlValueContaining(p_sMoveOutGridID) as GridState;
                if (l_gsMoveOutHelp != null)
                {
                    l_eResult += l_gsMoveOutHelp.AddData(p_dtMoveOutDataTable);
                }
                else
                {
                    l_eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
                }
            }
            return l_eResult;
        }
        
        /// <summary>
        /// This method will delete the selected row from the move out help grid
        /// </summary>
        /// <param name="p_eMoveOutLine">MoveOutHelpLines</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_eResult = Result.Success;

            GridState l_gsMoveOutHelp = this.GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;
            if (l_gsMoveOutHelp != null)
            {
                if (l_gsMoveOutHelp.DeletedKeys.Count > 0)
                {
                    //get our state table
                    DataSet l_dsMoveOutHelp = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

                    if (l_dsMoveOutHelp != null)
                    {
                        //find the row and update the mode to be deleted - but if the mode is ADD
                        //then just remove the row because it means we have not inserted the row yet
                        DataRow l_drMoveOutHelp = l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].Rows.Find(l_gsMoveOutHelp.DeletedKeys[0]);
                        // A row still in ADD mode has never been saved, so it is removed outright.
                        // Any other row is kept and marked DELETE so the save can issue the
                        // delete.
                        if (l_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                            l_drMoveOutHelp.Delete();
                        else
                            l_drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;

                        // Accepting changes here makes the Delete() above physically remove the
                        // ADD row before the table is stored back in state.
                        l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();

                        this.SaveStateValue(m_MOVEOUTSETUP, l_dsMoveOutHelp);

                        // Bind the grid
                        if (l_eResult.IsSuccess)
                        {
                            l_eResult += BindMoveOutHelp(l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetStateValue", this));
                    }
                }
            } 
            else 
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will update the selected row from the move out help grid
        /// </summary>
        /// <param name="p_eMoveOutLine">MoveOutHelpLines</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_eResult = Result.Success;

            GridState l_gsMoveOutHelp = this.GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;
            if (l_gsMoveOutHelp != null)
            {
                // With no updated rows the click does nothing and returns success.
                if (l_gsMoveOutHelp.UpdatedRows.Count > 0)
                {
                    //get our state table
                    DataSet l_dsMoveOutHelp = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

                    if (l_dsMoveOutHelp != null)
                    {
                        // The hidden ID column for each grid is suffixed with the line name, for
                        // example gcMoveOutHelpIDDirectDebitPrompt. The same suffix is used on
                        // every grid column, which is why BindMoveOutHelp builds its columns the
                        // same way.
                        DataRow l_drMoveOutHelp = l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].Rows.Find(l_gsMoveOutHelp.UpdatedRows[0].Cells["gcMoveOutHelpID" + p_eMoveOutLine].Value);
                        l_eResult += this.FillMoveOutHelp(ref l_drMoveOutHelp, l_gsMoveOutHelp.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);
                        if (l_eResult.IsSuccess)
                        {
                            // Only this row's changes are accepted. The pending action is tracked
                            // in gcMoveOutHelpMode.
                            l_drMoveOutHelp.AcceptChanges();
                            this.SaveStateValue(m_MOVEOUTSETUP, l_dsMoveOutHelp);
                        }

                        // Bind the grid
                        if (l_eResult.IsSuccess)
                        {
                            l_eResult += BindMoveOutHelp(l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
                    }
                }
            } 
            else 
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
            }

            return l_eResult;
        }

        /// <summary>
        /// This method will add a blank entry to the move out help grid
        /// </summary>
        /// <param name="p_eMoveOutLine">MoveOutHelpLines - Account Preferences/Direct Debit Prompt</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_eResult = Result.Success;

            GridState l_gsMoveOutHelp = this.GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;
            if (l_gsMoveOutHelp != null)
            {
                // With no added rows the click does nothing and returns success.
                if (l_gsMoveOutHelp.AddedRows.Count > 0)
                {
                    //get our state table
                    DataSet l_dsMoveOutHelp = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

                    if (l_dsMoveOutHelp != null)
                    {
                        // Create a new row
                        DataRow l_drMoveOutHelp = l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].NewRow();

                        // Fill the row with the details from the grid row
                        l_eResult += this.FillMoveOutHelp(ref l_drMoveOutHelp, l_gsMoveOutHelp.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);

                        // Add the row to the Data table
                        if (l_eResult.IsSuccess)
                        {
                            // A new row takes its auto-increment gcMoveOutHelpID (seeded at 1000)
                            // as its display order, so it sorts after every loaded row. For
                            // example, loaded rows at orders 1-3 and a new row with ID 1000 order
                            // as 1, 2, 3, 1000. SetMoveOutHelpDisplayOrder renumbers them to 1-4
                            // on save.
                            l_drMoveOutHelp["gcDisplayOrder"] = l_drMoveOutHelp["gcMoveOutHelpID"];
                            l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].Rows.Add(l_drMoveOutHelp);
                            l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
                            this.SaveStateValue(m_MOVEOUTSETUP, l_dsMoveOutHelp);
                        }

                        // Bind the grid
                        if (l_eResult.IsSuccess)
                        {
                            l_eResult += BindMoveOutHelp(l_dsMoveOutHelp.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
                    }
                }
            } 
            else 
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
            }

            return l_eResult;
        }
        
        /// <summary>
        /// This method sets the KnowledgeBaseKey on the specified grid row based on the
        /// source ID
        /// </summary>
        /// <param name="p_iKnowledgeBaseKey">Key of the selected Knowledge Base</param>
        /// <param name="p_sVContextSourceID">VContext Source ID</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result SetKnowledgeBaseKey(int p_iKnowledgeBaseKey, string p_sVContextSourceID)
        {
            Result l_eResult = Result.Success;

            //get a reference to the grid that called the knowledge base applet and the 
            //identifier that was passed in
            GridState l_gsMoveOutHelp = null;
            // SourceID is expected in the form "gridID!columnID". Without the '!' separator
            // nothing is set and success is returned.
            string [] l_sIdentifiers = p_sVContextSourceID.Split('!');
            if (l_sIdentifiers.Length > 1)
            {
                try
                {
                    IDictionaryEnumerator l_objEnum = base.VContext.ControlValues.GetEnumerator();
                    while (l_objEnum.MoveNext())
                    {
                        if (Converter.CastToString(l_objEnum.Key).Equals(l_sIdentifiers[0]) && l_objEnum.Value is GridState)
                        {
                            l_gsMoveOutHelp = (GridState)l_objEnum.Value;
                            break;
                        }
                    }
                }
                catch(Exception)
                {
                    l_eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));
                }

                if (l_eResult.IsSuccess && l_gsMoveOutHelp != null)
                {
                    // The description column named in SourceID is mapped to the matching key
                    // column of the same line, so the hidden key is stored alongside the visible
                    // description.
                    string l_sKnowledgeBaseKeyIdentifier = l_sIdentifiers[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");
                    // "_EDITOR_RECORD_" targets the row currently being edited in the grid, not a
                    // saved row.
                    l_eResult += l_gsMoveOutHelp.SetCellValue("_EDITOR_RECORD_", l_gsMoveOutHelp.Columns[l_sKnowledgeBaseKeyIdentifier], p_iKnowledgeBaseKey);
                }
            }

            return l_eResult;
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// This method will load all the default prompt questions and their example
        /// texts from the Server Strings file. It will load into the following labels :
        ///     (a) lblDirectDebitPromptExample : Example for the Direct Debit Prompt Question
        /// </summary>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result RenderDefaultPromptQuestions()
        {
            Result l_eResult = Result.Success;    // the result, without errors to begin with
            
            l_eResult += SetDefaultPromptQuestion("lblDirectDebitPromptExample", "DirectDebitPrompt");

            return l_eResult;
        }

        /// <summary>
        /// This method sets the default prompt question in the given Label with the corresponding Example 
        /// Text taken from the Server Strings file.
        /// </summary>
        /// <param name="p_sLabelID">Label ID that will hold the default Example</param>
        /// <param name="p_sMsgID">Server string id for the Example Text (Should be the same as the Prompt 
        /// Text for which the Example has to be displayed).</param>
        /// <returns>A result object to signal failure/success/warnings.</returns>
        private Result SetDefaultPromptQuestion(string p_sLabelID, string p_sMsgID)
        {
            Result l_eResult = Result.Success;

            // Search for the label control to set the text
            Label l_lblPromptMsg = this.FindControl(p_sLabelID) as Label;

            // Getting the example text from the server string file
            // Set the example text into this label
            if (l_lblPromptMsg != null)
            {
                string l_sExampleText = NullDefault.StringDefault;
                l_eResult += ServerApplication.Strings.LoadLocalString(ref l_sExampleText, this, p_sMsgID);
                // The label keeps its existing text when the string is missing or empty.
                if (l_eResult.IsSuccess && l_sExampleText.Length > 0)
                {
                    // Set the default Prompt's Example Text into this Label
                    l_lblPromptMsg.Text = "<font size= 1px>Example : " + l_sExampleText + "</font>";
                }
            }
            else
            {
                l_eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("SetDefaultPromptQuestionUnabletoFindLabel", this));
            }

            return l_eResult;
        }

        #endregion

		/// <summary>
		/// These values are the result codes this applet attaches to the errors it reports.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NOTFOUNDControl = 0;
			public const long NULLComponent = 1;
			public const long FAILEDLoad = 2;
			public const long FAILEDOperation = 3;
		}
	}
}
