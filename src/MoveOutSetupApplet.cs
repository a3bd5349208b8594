/*
 * Runs a modal page where users edit the help entries shown under the provided-services and
 * optional-services lines of a move-out setup, and saves them through an IMoveOutSetup component.
 * On first load, the help entries of those two lines are copied into one in-memory DataTable kept
 * in page state. Per-line copies with suffixed column names are bound to the grids "gd" plus each
 * line name. The add, update, delete and rearrange handlers edit the state table, tag each row
 * with a mode and then rebind the affected grid. Save renumbers display orders and hands the whole
 * table to the component; two enums with matching members close the file.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Services;

namespace Welririx.Billing
{
    // *********************************************************************
    /// <summary>
    /// This class provides the definition for the MoveOutSetupNewAccountServicesApplet class.
    /// </summary>
    // *********************************************************************
    public class MoveOutSetupNewAccountServicesApplet : ChildVisualApplet
    {
        #region Module specific members
        
        /// <summary>
        /// Used as two keys in two separate stores: the component's ID in CompList and the
        /// page-state key for the edited DataSet.
        /// </summary>
        private const string        m_MOVEOUTSETUP                      = "MoveOutSetup";
        
        /// <summary>
        /// Monikers passed to ServerApplication.NewComponent to create the setup component and the
        /// help collection.
        /// </summary>
        private const string        m_MOVEOUTSETUPMoniker               = "Welririx.Billing.MoveOutSetup";
        private const string        m_MOVEOUTHELPSMoniker               = "Welririx.Billing.MoveOutHelpCollection";
        
        /// <summary>
        /// Child applet opened by OnClickKnowledgeBase; its selection comes back through
        /// OnCloseKnowledgeBase.
        /// </summary>
        private const string        m_KNOWLEDGEBASEApplet               = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";
        
        /// <summary>
        /// Name of the single DataTable built by CreateMoveOutHelp. The renumbering, add, update
        /// and delete helpers look the table up by this name inside the state DataSet.
        /// </summary>
        private const string        m_MOVEOUTHELPDataTable              = "MoveOutHelp";
        
        /// <summary>
        /// ID of the drop-down that FillServicesDropDownBoxes fills with service category names.
        /// </summary>
        private const string        m_MOVEOUTSETUSERVICESDropDownBox    = "cboServices";

        /// <summary>
        /// Page settings InitView uses to open the modal window; PageUrl prefixes the page name
        /// with PagePath.
        /// </summary>
        private const   string      m_PAGEUrl                           = "MoveOutSetupNewAccountServices.aspx";
        private const   string      m_PAGETitle                         = "New Account Services Configuration";
        private const   int         m_PAGEWidth                         = 745;
        private const   int         m_PAGEHeight                        = 470;
        
        private const string        m_SVMOVEOUTSETUPDataSet             = m_MOVEOUTSETUP;
        #endregion

        #region Applet overrides
        protected override string PageUrl
        {
            // Joins the two parts with a slash, e.g. a PagePath of "/Billing" gives
            // "/Billing/MoveOutSetupNewAccountServices.aspx".
            get { return this.PagePath + "/" + m_PAGEUrl;}
        }
        #endregion
        /// <summary>
        /// Codes carried by the error Results this applet builds. NOTFOUNDControl marks a grid that
        /// cannot be found, NULLComponent a missing component and FAILEDLoad a failed collection
        /// load. FAILEDOperation covers caught exceptions and other failed steps.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NOTFOUNDControl           = 0;
            public const long NULLComponent             = 1;
            public const long FAILEDLoad                = 2;
            public const long FAILEDOperation           = 3;
        }
        #region Constructors
        public MoveOutSetupNewAccountServicesApplet()
        {
        }
        #endregion

        #region Applet Overloaded Methods

        /// <summary>
        /// Registers the move-out setup component in CompList after the base defaults succeed.
        /// InitView and OnSaveNewAccountServices find it there under m_MOVEOUTSETUP.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // create and add the move out setup component
                IMoveOutSetup objMoveOutSetup = ServerApplication.NewComponent(m_MOVEOUTSETUPMoniker, this.CurrentUser) as IMoveOutSetup;
                // When NewComponent returns null, nothing is registered and the result stays
                // successful. The missing component only surfaces later, as a NULLComponent error
                // from InitView or the save handler.
                if (objMoveOutSetup != null)
                {
                    CompList.Add(objMoveOutSetup, m_MOVEOUTSETUP);
                }
            }

            return result;
        }

        /// <summary>
        /// After the base cleanup, removes the DataSet that InitialLoad saved in page state.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            ClearStateValue(m_MOVEOUTSETUP);
        }
        
        // -------------------------------------------------------------------------
        /// <summary>
        /// Initializes the view with the move out setup.
        /// </summary>
        /// <param name="p_iMoveOutSetupKey">the move out setup key</param>
        /// <returns>Result</returns>
        // -------------------------------------------------------------------------
        public Result InitView(int p_iMoveOutSetupKey)
        {
            // Loads the setup by key before opening the window, so a missing component or a failed
            // load keeps the window from opening.
            Result res = Result.Success;

            IMoveOutSetup moMoveOutSetup = this.CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

            // load the object
            if (moMoveOutSetup != null)
            {
                // The key is assigned first so that LoadByKey loads the setup it names.
                moMoveOutSetup.MoveOutSetupKey = p_iMoveOutSetupKey;
                res += moMoveOutSetup.LoadByKey();
            }
            else
            {
                res += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("InitViewNullObj", this));
            }
            
            if (res.IsSuccess)
            {
                // Opens PageUrl as a 745 by 470 modal window with the title from m_PAGETitle.
                res += this.OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
            }

            return res;
        }

        /// <summary>
        /// After the base load, fills the services drop-down, builds the help DataSet and binds
        /// both grids. It then saves the DataSet in page state, where every later handler reads and
        /// rewrites it.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            
            result += base.InitialLoad();
            
            if (result.IsSuccess)
            {
                // The drop-down is filled before the grids; a failure here skips the grid build
                // and the state save.
                result += FillServicesDropDownBoxes ();
            }
            
            // Starts empty; RenderMoveOutHelpGrids adds the help table to it. It holds exactly
            // that one table when saved, which is why the save handler can use Tables[0].
            DataSet objMoveOutSetup = new DataSet ();
            
            if (result.IsSuccess)
            {
                result += RenderMoveOutHelpGrids (ref objMoveOutSetup);
            }
            
            if (result.IsSuccess)
            {
                // Saved only on success. If any step failed, no DataSet is in state, and the add,
                // update, delete, rearrange and save handlers find null.
                SaveStateValue (m_MOVEOUTSETUP, objMoveOutSetup);
            }

            return result;
        }
        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Renumbers the display orders of both lines and passes the state table, with each row's
        /// mode, to UpdateMoveOutSetup. It closes the modal view with true and "Updated" only when
        /// every step succeeded.
        /// </summary>
        public Result OnSaveNewAccountServices()
        {
            Result result = Result.Success;
            
            IMoveOutSetup objMoveOutSetup = CompList.GetByID (m_MOVEOUTSETUP) as IMoveOutSetup;
            
            if (objMoveOutSetup != null)
            {
                DataSet objMoveOutSetupDataSet =  GetStateValue (m_MOVEOUTSETUP) as DataSet;
                
                // When page state holds no DataSet, nothing is saved, the window stays open and
                // the result is still success.
                if (objMoveOutSetupDataSet != null)
                {
                    if (result.IsSuccess)
                    {
                        // Renumbering first turns gaps and large orders, such as those given to
                        // newly added rows, into consecutive numbers before the rows are sent.
                        result += this.SetMoveOutHelpDisplayOrder (objMoveOutSetupDataSet);
                    }

                    // Tables[0] is the MoveOutHelp table, the only table InitialLoad adds. Rows
                    // marked DELETE are still present in it and go to the component along with the
                    // added, updated and unchanged rows.
                    result += objMoveOutSetup.UpdateMoveOutSetup (objMoveOutSetupDataSet.Tables [0]);
                    
                    if (result.IsSuccess)
                    {
                        result += CloseModalView (true, "Updated");
                    }
                }
            }
            else
            {
                result += new Result (this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnSaveMoveOutSetupAddressNullComponent", this));
            }
            
            return result;
        }

        /// <summary>
        /// Each grid button handler passes its line to a shared helper: AddMoveOutHelp,
        /// DeleteMoveOutHelp or UpdateMoveOutHelp. Each helper reads the GridState named "gd" plus
        /// the line name.
        /// </summary>
        public Result OnClickProvidedServicesHeadingAdd()
        {
            Result result = Result.Success;
			
            result += AddMoveOutHelp (MoveOutHelpLines.PROVIDEDSERVICES);

            return result;
        }

        public Result OnClickProvidedServicesHeadingDelete()
        {
            Result result = Result.Success;

            result += DeleteMoveOutHelp (MoveOutHelpLines.PROVIDEDSERVICES);

            return result;
        }

        public Result OnClickProvidedServicesHeadingUpdate()
        {
            Result result = Result.Success;
			
            result += UpdateMoveOutHelp (MoveOutHelpLines.PROVIDEDSERVICES);

            return result;
        }
        
        /// <summary>
        /// The same three handlers for the optional-services line, with OPTIONALSERVICES as the
        /// grid suffix.
        /// </summary>
        public Result OnClickOptionalServicesHeadingAdd()
        {
            Result result = Result.Success;
			
            result += AddMoveOutHelp (MoveOutHelpLines.OPTIONALSERVICES);

            return result;
        }

        public Result OnClickOptionalServicesHeadingDelete()
        {
            Result result = Result.Success;

            result += DeleteMoveOutHelp (MoveOutHelpLines.OPTIONALSERVICES);

            return result;
        }
        
        public Result OnClickOptionalServicesHeadingUpdate()
        {
            Result result = Result.Success;
			
            result += UpdateMoveOutHelp (MoveOutHelpLines.OPTIONALSERVICES);
            
            return result;
        }

        /// <summary>
        /// Opens the knowledge base search applet as a child; OnCloseKnowledgeBase receives its
        /// selection when it closes.
        /// </summary>
        public Result OnClickKnowledgeBase()
        {
            Result result = Result.Success;
            
            result += this.CallChildApplet (m_KNOWLEDGEBASEApplet, new EventDelegate (OnCloseKnowledgeBase), null);
            
            return result;
        }

        /// <summary>
        /// Event handler for when the knowledgebase applet is closed
        /// </summary>
        /// <param name="p_objKnowledgeBase">the selected knowledge base</param>
        /// <returns>Result</returns>
        public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
        {
            // Copies the chosen knowledge base entry into the grid row that started the search.
            // The description goes into the source control and the key goes into the matching key
            // column.
            Result result = Result.Success;
            
            // When no arguments come back, or the first is not a GridState, the handler changes
            // nothing and returns success.
            if (p_objKnowledgeBase != null && p_objKnowledgeBase.Length > 0 && p_objKnowledgeBase[0] is GridState)
            {
                GridState laKnowledgeBase = (GridState)p_objKnowledgeBase [0];
                
                int p_iKnowledgeBaseKey = Welririx.Core.Converter.CastToInt (laKnowledgeBase.SelectedKey);

                // Only keys greater than 1 are accepted; 0, 1 or a negative key raises a
                // FAILEDOperation error and leaves the row unchanged.
                if (p_iKnowledgeBaseKey > 1)
                {
                    // Reads the description from the first selected row, through the search grid's
                    // "KnowledgeBase.Description" column.
                    object objKnowledgeBaseDescription = laKnowledgeBase.SelectedRows [0].Cells["KnowledgeBase.Description"].Value;
                    
                    // VContext.SourceID names the control that started the search;
                    // SetKnowledgeBaseKey splits it to find the grid and column.
                    result += SetControlValueContaining (this.VContext.SourceID, objKnowledgeBaseDescription);

                    if (result.IsSuccess)
                    {
                        // The key is written only after the description was set successfully.
                        result += SetKnowledgeBaseKey (p_iKnowledgeBaseKey, this.VContext.SourceID);
                    }
                }
                else
                {
                    result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnCloseKnowledgeBaseUnabletoAssignValues", this));
                }
            }
            
            return result;
        }

        /// <summary>
        /// Runs after a grid's rows are rearranged. It copies each row's new display order from the
        /// grid into the state table, so the order survives later rebinds and the save.
        /// </summary>
        public override Result GridRearrangeClosed(params object[] args)
        {
            Result result = Result.Success;
            
            result += base.GridRearrangeClosed (args);
            
            if (result.IsSuccess)
            {
                DataSet objMoveOutSetup = GetStateValue (m_MOVEOUTSETUP) as DataSet;
                
                if (objMoveOutSetup != null)
                {
                    // Drops the first two characters of the grid ID, e.g. "gdOPTIONALSERVICES"
                    // becomes "OPTIONALSERVICES". That suffix names both the grid and its columns.
                    string sGridType = ((GridState)args[0]).ID.Substring (2);
                    
                    // Looks the grid up again by its full ID to read its rows from the control
                    // values.
                    GridState laHeadingGrid =  GetControlValueContaining ("gd" + sGridType) as GridState;
                    
                    if (laHeadingGrid != null)
                    {
                        foreach (DataRow drHeadingRow in laHeadingGrid.Data.Table.Rows)
                        {
                            // Matches each grid row to its table row through the ID column,
                            // skipping rows marked DELETE. The ID is the auto-increment value that
                            // BindMoveOutHelp copied into the grid.
                            DataRow [] drMoveOutHelp = objMoveOutSetup.Tables [0].Select ("gcMoveOutHelpID = '" + drHeadingRow ["gcMoveOutHelpID" + sGridType] + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'");
                            
                            // Only a changed order touches the row. A row marked ADD keeps ADD so
                            // it is still treated as new, and any other row becomes UPDATE. For
                            // example, a loaded row moved from order 3 to order 1 is marked
                            // UPDATE.
                            if (Converter.CastToInt (drHeadingRow ["gcDisplayOrder" + sGridType]) != Converter.CastToInt (drMoveOutHelp [0] ["gcDisplayOrder"]))
                            {
                                drMoveOutHelp [0] ["gcDisplayOrder"] = drHeadingRow ["gcDisplayOrder" + sGridType];
                                
                                if (drMoveOutHelp [0] ["gcMoveOutHelpMode"].ToString () != Converter.CastToString (MoveOutSetupMode.ADD))
                                {
									drMoveOutHelp [0] ["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
								}
                            }
                        }
                    }
                }
            }
            
            return result;
        }
        #endregion
        #region Private methods
        
        /// <summary>
        /// Renumbers the provided-services and optional-services lines separately, so each line's
        /// orders count up on their own.
        /// </summary>
        private Result SetMoveOutHelpDisplayOrder (DataSet p_dsMoveOutSetup)
        {
            Result result = Result.Success;

            if (result.IsSuccess)
            {
                result += SetMoveOutHelpDisplayOrder (p_dsMoveOutSetup.Tables [MoveOutSetupNewAccountServicesApplet.m_MOVEOUTHELPDataTable], MoveOutHelpLines.PROVIDEDSERVICES);
            }
            
            if (result.IsSuccess)
            {
                result += SetMoveOutHelpDisplayOrder (p_dsMoveOutSetup.Tables [MoveOutSetupNewAccountServicesApplet.m_MOVEOUTHELPDataTable], MoveOutHelpLines.OPTIONALSERVICES);
            }
            
            return result;
        }

        /// <summary>
        /// Fills the "cboServices" drop-down with the name of every MoveServiceCategory member
        /// except PREPAIDDOLLARSALD, using the name as both text and value. Any exception, such as
        /// a control that is missing or of another type, becomes a FAILEDOperation result.
        /// </summary>
        private Result FillServicesDropDownBoxes ()
        {
            Result result = Result.Success;

            try
            {
                if (result.IsSuccess)
                {
                    string [] sMoveServicesCategories = Enum.GetNames (typeof (MoveServiceCategory));

                    DropDownBox cboServices = (DropDownBox)this.FindControl (MoveOutSetupNewAccountServicesApplet.m_MOVEOUTSETUSERVICESDropDownBox);
                    
                    foreach (string eMoveServiceCategory in sMoveServicesCategories)
                    {
                        // Parses each name back to its enum value so it can be compared with the
                        // excluded member.
                        if ((MoveServiceCategory)Enum.Parse (typeof (MoveServiceCategory), eMoveServiceCategory) != 
                             MoveServiceCategory.PREPAIDDOLLARSALD)
                        {
                            cboServices.Items.Add (new DropDownItem (eMoveServiceCategory, eMoveServiceCategory, NullDefault.StringDefault));
                        }
                    }
                }
                else
                {
                    result += new Result (this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("FillDropDownBoxesForMoveOutContactSectionPageUnabletoLoadObj", this));
                }
            } 
            catch
            {
                result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
                                      ServerApplication.Strings.LoadLocalString ("FillDropDownBoxesForMoveOutContactSectionPageFailedtoLoadDropDown", this));
            }
			                
            return result;
        }

        /// <summary>
        /// Renumbers the non-deleted rows of one line in their current order. For example, orders
        /// 5, 2 and 1003 sort to 2, 5, 1003 and are rewritten as three consecutive values counting
        /// up from NullDefault.IntDefault plus one.
        /// </summary>
        private Result SetMoveOutHelpDisplayOrder (DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
        {
            Result result = Result.Success;

            int iDisplayOrder = NullDefault.IntDefault;

            try
            {
                // The filter and sort compare enum names as text because gcMoveOutLine and
                // gcMoveOutHelpMode are string columns.
                DataRow [] drMoveOutHelp = p_dtMoveOutHelp.Select ("gcMoveOutLine = '" + p_eMoveOutHelpLines + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");
             
                foreach (DataRow drMoveOutHelp_Grid in drMoveOutHelp)
                {
                    iDisplayOrder++;
                    // Equals compares the boxed cell value with the int, so only rows whose stored
                    // order differs are rewritten.
                    if (!drMoveOutHelp_Grid ["gcDisplayOrder"].Equals (iDisplayOrder))
                    {
                        drMoveOutHelp_Grid ["gcDisplayOrder"] = iDisplayOrder;
                        
                        // Only NONE rows become UPDATE. ADD rows keep ADD so they are still sent
                        // as new, and UPDATE rows are already marked.
                        if (drMoveOutHelp_Grid ["gcMoveOutHelpMode"].Equals (Converter.CastToString (MoveOutSetupMode.NONE)))
                        {
                            drMoveOutHelp_Grid ["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
                        }
                    }
                }
                
                // Commits the row edits. The pending change for each row is carried by
                // gcMoveOutHelpMode, not by the DataRow's own RowState, which AcceptChanges
                // resets.
                p_dtMoveOutHelp.AcceptChanges ();
            }
            catch
            {
                result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
            }

            return result;
        }        
        
        // ---------------------------------------------------------------------
        /// <summary>
        /// Render the move out help grids on the move out setup page.
        /// </summary>
        /// <param name="p_dsMoveOutSetup"></param>
        /// <returns></returns>
        // ---------------------------------------------------------------------
        private Result RenderMoveOutHelpGrids (ref DataSet p_dsMoveOutSetup)
        {
            // Creates the empty table, loads the help entries, binds the provided-services grid
            // and then the optional-services grid. Only then does it add the table to the caller's
            // DataSet. A failure at any step skips the rest and leaves the DataSet without the
            // table.
            Result result = Result.Success;

            DataTable dtMoveOutHelp = null;

            result += CreateMoveOutHelp (out dtMoveOutHelp);

            if (result.IsSuccess)
            {
                result += LoadMoveOutHelp (ref dtMoveOutHelp);
            }

            if (result.IsSuccess)
            {
                // Each line gets its own grid, fed from the same table filtered by line.
                result += BindMoveOutHelp (dtMoveOutHelp, MoveOutHelpLines.PROVIDEDSERVICES);
            }

            if (result.IsSuccess)
            {
                result += BindMoveOutHelp (dtMoveOutHelp, MoveOutHelpLines.OPTIONALSERVICES);
            }

            if (result.IsSuccess)
            {
                p_dsMoveOutSetup.Tables.Add (dtMoveOutHelp);
            }

            return result;
        }
        
        // ------------------------------------------------------------------
        /// <summary>
        /// This function fills a move out help datarow with the suppiled
        /// move out help grid row.
        /// </summary>
        /// <param name="p_drMoveOutHelp">the move out help datarow</param>
        /// <param name="p_grMoveOutHelp">The specific move out help grid row to fill from</param>
        /// <param name="p_eMoveOutLine">the move out line the move out help exists under</param>
        /// <param name="p_eMoveOutSetupMode">the specific mode to flag the row with</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------------------
        private Result FillMoveOutHelp (ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
        {
            Result result = Result.Success;

            try
            {
                // Cell names carry the line suffix, e.g. "gcHelpLinkTextPROVIDEDSERVICES",
                // matching the grid columns that BindMoveOutHelp creates.
                int p_iMoveOutHelpKey                   = Converter.CastToInt (p_grMoveOutHelp.Cells ["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
                string p_sHelpLinkText                  = Converter.CastToString (p_grMoveOutHelp.Cells ["gcHelpLinkText" + p_eMoveOutLine].Value);
                int p_iKnowledgeBaseKey                 = Converter.CastToInt (p_grMoveOutHelp.Cells ["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
                string p_sKnowledgeBaseDescription      = Converter.CastToString (p_grMoveOutHelp.Cells ["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
                int p_iDisplayOrder                     = Converter.CastToInt (p_grMoveOutHelp.Cells ["gcDisplayOrder" + p_eMoveOutLine].Value);

                // A missing cell or a failed cast throws into the catch below and returns a
                // FAILEDOperation result.
                result += FillMoveOutHelp (ref p_drMoveOutHelp, 
                                            p_iMoveOutHelpKey, 
                                            p_sHelpLinkText, 
                                            p_iKnowledgeBaseKey, 
                                            p_sKnowledgeBaseDescription, 
                                            p_eMoveOutLine, 
                                            p_iDisplayOrder, 
                                            p_eMoveOutSetupMode);
            }
            catch
            {
                result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("FillMoveOutHelpUnabletoFillDatatRow", this));
            }

            return result;
        }

        // ------------------------------------------------------------------
        /// <summary>
        /// This function fills a move out help datarow with the suppiled
        /// parameters.
        /// </summary>
        /// <param name="p_drMoveOutHelp">Datarow of the form of the MoveOutHelp Dataset</param>
        /// <param name="p_iMoveOutHelpKey">the move out help key</param>
        /// <param name="p_sHelpLinkText">the help link text</param>
        /// <param name="p_iKnowledgeBaseKey">the knowledge base key</param>
        /// <param name="p_sKnowledgeBaseDescription">The knowledge base description</param>
        /// <param name="p_eMoveOutLine">the move out line</param>
        /// <param name="p_iDisplayOrder">the display order</param>
        /// <param name="p_eMoveOutSetupMode">the move out setup mode</param>
        /// <returns>Result</returns>
        // -------------------------------------------------------------------
        private Result FillMoveOutHelp (ref DataRow p_drMoveOutHelp, int p_iMoveOutHelpKey, string p_sHelpLinkText, int p_iKnowledgeBaseKey, string p_sKnowledgeBaseDescription, MoveOutHelpLines p_eMoveOutLine, int p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
        {
            // Writes every field of a help row and sets its mode. It is used for freshly loaded
            // rows and for rows added or updated from a grid.
            Result result = Result.Success;

            try
            {
                p_drMoveOutHelp ["gcMoveOutHelpKey"]                = p_iMoveOutHelpKey;
                p_drMoveOutHelp ["gcHelpLinkText"]                  = p_sHelpLinkText;
                p_drMoveOutHelp ["gcKnowledgeBaseKey"]              = p_iKnowledgeBaseKey;
                p_drMoveOutHelp ["gcKnowledgeBaseDescription"]      = p_sKnowledgeBaseDescription;
                // The enum value is stored in a string column and kept as its name text, which the
                // filters elsewhere compare against.
                p_drMoveOutHelp ["gcMoveOutLine"]                   = p_eMoveOutLine;
                p_drMoveOutHelp ["gcDisplayOrder"]                  = p_iDisplayOrder;
                
                // A row already marked ADD keeps ADD even when updated, so an entry added and then
                // edited before saving is still sent as new. A row fresh from NewRow holds the
                // default NONE and takes the requested mode.
                if (!p_drMoveOutHelp ["gcMoveOutHelpMode"].Equals (Converter.CastToString (MoveOutSetupMode.ADD)))
                {
                    p_drMoveOutHelp ["gcMoveOutHelpMode"]               = p_eMoveOutSetupMode;
                }
            }
            catch
            {
                result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("FillMoveOutHelpUnabletoFillDataRow", this));
            }

            return result;
        }
        
        // ------------------------------------------------------
        /// <summary>
        /// This function creates the form of the MoveOutHelp 
        /// DataSet for use with the two grids.
        /// </summary>
        /// <param name="p_dtMoveOutHelp">An output MoveOutHelp DataSet form that has
        /// no data associated..  The form is used for the two
        /// move out help grids.</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result CreateMoveOutHelp (out DataTable p_dtMoveOutHelp)
        {
            // Defines the one table shared by both lines. It has an auto-increment ID as primary
            // key, plus the help key, link text, knowledge base key and description, line, display
            // order and mode columns.
            Result result = Result.Success;

            // Created before the try so the out parameter is assigned even when column setup
            // throws.
            p_dtMoveOutHelp = new DataTable (m_MOVEOUTHELPDataTable);

            try
            {
                DataColumn[] keys = new DataColumn[1];
                // The ID is local to this page: it starts at 1000 and rises by 1 per new row, so
                // three loaded rows get 1000, 1001 and 1002. Grids carry it so that Rows.Find can
                // map a grid row back to its table row.
                DataColumn dcMoveOutHelpID = new DataColumn ("gcMoveOutHelpID", typeof (int));
                dcMoveOutHelpID.ReadOnly = true;
                dcMoveOutHelpID.AutoIncrement = true;
                dcMoveOutHelpID.AutoIncrementSeed = 1000;
                dcMoveOutHelpID.AutoIncrementStep = 1;
                dcMoveOutHelpID.Unique = true;
                keys[0] = dcMoveOutHelpID;

                DataColumn dcMoveOutHelpMode = new DataColumn ("gcMoveOutHelpMode", typeof (string));
                // New rows start as NONE, the mode for unchanged entries.
                dcMoveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;

                p_dtMoveOutHelp.Columns.Add (dcMoveOutHelpID);
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcMoveOutHelpKey", typeof (int)));
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcHelpLinkText", typeof (string)));
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcKnowledgeBaseKey", typeof (int)));
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcKnowledgeBaseDescription", typeof (string)));
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcMoveOutLine", typeof (string)));
                p_dtMoveOutHelp.Columns.Add (new DataColumn ("gcDisplayOrder", typeof (int)));
                p_dtMoveOutHelp.Columns.Add (dcMoveOutHelpMode);
                // The primary key is what lets Rows.Find look rows up by ID in the delete and
                // update helpers.
                p_dtMoveOutHelp.PrimaryKey = keys;
            }
            catch
            {
                result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("CreateMoveOutHelpUnabletoCreateDataTable", this));
            }

            return result;
        }
        
        // ------------------------------------------------------
        /// <summary>
        /// This function loads the supplied MoveOutHelp DataTable
        /// that is of the form of the MoveOutHelp DataSet.
        /// </summary>
        /// <param name="p_dtMoveOutSetup">The supplied MoveOutHelp DataTable.</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result LoadMoveOutHelp (ref DataTable p_dtMoveOutSetup)
        {
            // Loads the whole help collection and copies only entries on the provided-services and
            // optional-services lines into the table, each marked NONE.
            Result result = Result.Success;

            IMoveOutHelpCollection objMoveOutHelpCollection = ServerApplication.NewComponent (m_MOVEOUTHELPSMoniker, this.CurrentUser) as IMoveOutHelpCollection;
            
            if (objMoveOutHelpCollection != null)
            {
                result += objMoveOutHelpCollection.Load ();
                
                if (result.IsSuccess)
                {
                    foreach (IMoveOutHelp objMoveOutHelp in objMoveOutHelpCollection)
                    {
                        if (objMoveOutHelp.MoveOutLine == MoveOutHelpLines.PROVIDEDSERVICES ||
                            objMoveOutHelp.MoveOutLine == MoveOutHelpLines.OPTIONALSERVICES)
                        {
                            // NewRow gives the row its next auto-increment ID before it is filled
                            // and added.
                            DataRow drMoveOutSetup = p_dtMoveOutSetup.NewRow ();

                            result += FillMoveOutHelp (ref drMoveOutSetup, objMoveOutHelp.MoveOutHelpKey, objMoveOutHelp.HelpLinkText, 
                                                                           objMoveOutHelp.KnowledgeBase.KnowledgeBaseKey,
                                                                           objMoveOutHelp.KnowledgeBase.Description,
                                                                           objMoveOutHelp.MoveOutLine,
                                                                           objMoveOutHelp.DisplayOrder,
                                                                           MoveOutSetupMode.NONE);
                            
                            p_dtMoveOutSetup.Rows.Add (drMoveOutSetup);
                        }
                    }
                }
                else
                {
                    // Reached when Load returned a failure; that failure stays in the result and a
                    // FAILEDLoad error is added to it.
                    result += new Result (this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("LoadMoveOutHelpUnabletoLoadCollection", this));
                }
            }
            else
            {
                result += new Result (this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("LoadMoveOutHelpUnabletoCreateCollection", this));
            }

            return result;
        }

        // ------------------------------------------------------
        /// <summary>
        /// This function binds a form based upon the MoveOutHelp DataSet
        /// where only those record rows whose MoveOutLine match the
        /// specified value are added to the new DataTable which is bound
        /// to the specified grid.
        /// </summary>
        /// <param name="p_dtMoveOutHelp">The source MoveOutHelp DataTable.</param>
        /// <param name="p_eMoveOutLine">The prefix and filter of the grid</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result BindMoveOutHelp (DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
        {
            // Builds a per-line copy of the table whose column names carry the line name, e.g.
            // "gcDisplayOrderOPTIONALSERVICES". It binds that copy to the grid named "gd" plus the
            // same line name.
            Result result = Result.Success;

            DataTable dtMoveOutSetup = new DataTable ();

            dtMoveOutSetup.Columns.Add (new DataColumn ("gcMoveOutHelpID" + p_eMoveOutLine, typeof (int)));
            dtMoveOutSetup.Columns.Add (new DataColumn ("gcMoveOutHelpKey" + p_eMoveOutLine, typeof (int)));
            dtMoveOutSetup.Columns.Add (new DataColumn ("gcHelpLinkText" + p_eMoveOutLine, typeof (string)));
            dtMoveOutSetup.Columns.Add (new DataColumn ("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof (int)));
            dtMoveOutSetup.Columns.Add (new DataColumn ("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof (string)));
            dtMoveOutSetup.Columns.Add (new DataColumn ("gcDisplayOrder" + p_eMoveOutLine, typeof (int)));

            // Rows marked DELETE stay in the state table for the save but are left out of the
            // grid.
            DataRow[] drMoveOutSetup = p_dtMoveOutHelp.Select ("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND " +
                                                               "gcMoveOutLine = '" + p_eMoveOutLine + "'");

            foreach (DataRow drHeading in drMoveOutSetup)
            {
                // Values are added by position, so their order must match the column order above.
                dtMoveOutSetup.Rows.Add (drHeading ["gcMoveOutHelpID"], drHeading ["gcMoveOutHelpKey"], drHeading ["gcHelpLinkText"],
                                         drHeading ["gcKnowledgeBaseKey"], drHeading ["gcKnowledgeBaseDescription"], drHeading ["gcDisplayOrder"]);
            }

            // Builds the grid ID the same way the add, update and delete helpers do when they read
            // the grid back.
            result += BindMoveOutHelpGrids ("gd" + p_eMoveOutLine, dtMoveOutSetup);

            return result;
        }
        
        // ------------------------------------------------------
        /// <summary>
        /// This function binds the supplied DataTable of the form 
        /// of MoveOutHelp record selection into the specified Grid or 
        /// GridState control.
        /// </summary>
        /// <param name="p_sMoveOutGridID">The id of the Grid or GridState to bind to</param>
        /// <param name="p_dtMoveOutDataTable">The MoveOutHelp record Datatable selection</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result BindMoveOutHelpGrids (string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
        {
            // Binds to a server Grid control when one is found on the page, otherwise to the
            // GridState in the control values. If neither exists, it returns NOTFOUNDControl.
            Result result = Result.Success;

            Grid grMoveOutHelp = FindControl (p_sMoveOutGridID) as Grid;

            if (grMoveOutHelp != null)
            {
                result += grMoveOutHelp.AddData (p_dtMoveOutDataTable);
            }
            else
            {
                GridState grMoveOutHelpState = GetControlValueContaining (p_sMoveOutGridID) as GridState;
                if (grMoveOutHelpState != null)
                {
                    result += grMoveOutHelpState.AddData (p_dtMoveOutDataTable);
                }
                else
                {
                    result += new Result (this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("BindMoveOutHelpGridsUnabletoFindGrid", this));
                }
            }
			
            return result;
        }
        
        // ------------------------------------------------------
        /// <summary>
        /// This function deletes a MoveOutHelp record from the 
        /// DataSet.
        /// </summary>
        /// <param name="p_eMoveOutLine">the move out help line</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result DeleteMoveOutHelp (MoveOutHelpLines p_eMoveOutLine)
        {
            // Handles only the first entry of the grid's DeletedKeys. When the grid reports no
            // deletions, nothing happens and success is returned.
            Result result = Result.Success;

            GridState grMoveOutHelp = GetControlValueContaining ("gd" + p_eMoveOutLine) as GridState;

            if (grMoveOutHelp != null)
            {
                if (grMoveOutHelp.DeletedKeys.Count > 0)
                {
                    DataSet dsMoveOutSetup = GetStateValue (m_MOVEOUTSETUP) as DataSet;
                    
                    if (dsMoveOutSetup != null)
                    {
                        // DeletedKeys holds values from the grid's ID column, which equal the
                        // table's primary key.
                        DataRow drMoveOutHelp = dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].Rows.Find (grMoveOutHelp.DeletedKeys [0]);

                        // An ADD row is removed outright, because Delete followed by AcceptChanges
                        // drops it from the table. Any other row stays in the table marked DELETE
                        // and is passed to UpdateMoveOutSetup on save.
                        if (drMoveOutHelp ["gcMoveOutHelpMode"].Equals (Converter.CastToString (MoveOutSetupMode.ADD)))
                        {
                            drMoveOutHelp.Delete ();
                        }
                        else
                        {
                            drMoveOutHelp ["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
                        }

                        dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].AcceptChanges ();
                        
                        // Writes the DataSet back to state; BindMoveOutHelp then redraws the grid
                        // without the row.
                        SaveStateValue (m_MOVEOUTSETUP, dsMoveOutSetup);
                        
                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp (dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesDeleteUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                result += new Result (this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
            }

            return result;
        }

        // ------------------------------------------------------
        /// <summary>
        /// This function updates a MoveOutHelp record from the 
        /// DataSet.
        /// </summary>
        /// <param name="p_eMoveOutLine">the move out help line</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result UpdateMoveOutHelp (MoveOutHelpLines p_eMoveOutLine)
        {
            // Handles only the first of the grid's UpdatedRows; when there are none, nothing
            // happens and success is returned.
            Result result = Result.Success;

            GridState grMoveOutHelp = GetControlValueContaining ("gd" + p_eMoveOutLine) as GridState;

            if (grMoveOutHelp != null)
            {
                if (grMoveOutHelp.UpdatedRows.Count > 0)
                {
                    DataSet dsMoveOutSetup = GetStateValue (m_MOVEOUTSETUP) as DataSet;
                    
                    if (dsMoveOutSetup != null)
                    {
                        // Finds the table row through the grid's suffixed ID column, e.g.
                        // "gcMoveOutHelpIDPROVIDEDSERVICES".
                        DataRow drMoveOutHelp = dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].Rows.Find (grMoveOutHelp.UpdatedRows [0].Cells["gcMoveOutHelpID" + p_eMoveOutLine].Value);

                        // Copies every field from the grid row and marks the row UPDATE, unless it
                        // is already ADD.
                        result += FillMoveOutHelp (ref drMoveOutHelp, grMoveOutHelp.UpdatedRows [0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);
                        
                        if (result.IsSuccess)
                        {
                            // State is saved only when the fill succeeded; the grid is redrawn
                            // from the state table afterwards.
                            drMoveOutHelp.AcceptChanges ();
                        
                            SaveStateValue (m_MOVEOUTSETUP, dsMoveOutSetup);
                        }
                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp (dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                result += new Result (this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
            }

            return result;
        }
        // ------------------------------------------------------
        /// <summary>
        /// This function adds a MoveOutHelp record to the 
        /// DataSet.
        /// </summary>
        /// <param name="p_eMoveOutLine">the move out help line</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result AddMoveOutHelp (MoveOutHelpLines p_eMoveOutLine)
        {
            // Takes the first of the grid's AddedRows into a new table row marked ADD. When the
            // grid reports no added rows, nothing happens.
            Result result = Result.Success;

            GridState grMoveOutHelp = GetControlValueContaining ("gd" + p_eMoveOutLine) as GridState;

            if (grMoveOutHelp != null)
            {
                if (grMoveOutHelp.AddedRows.Count > 0)
                {
                    DataSet dsMoveOutSetup = GetStateValue (m_MOVEOUTSETUP) as DataSet;
                    
                    
                    if (dsMoveOutSetup != null)
                    {
                        DataRow drMoveOutHelp = dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].NewRow ();
                    
                        result += FillMoveOutHelp (ref drMoveOutHelp, grMoveOutHelp.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);
                    
                        if (result.IsSuccess)
                        {
                            // NewRow has already given the row its auto-increment ID, so the new
                            // entry's order equals its ID. For example, after five rows (1000 to
                            // 1004) the next entry gets 1005, placing it after lower orders until
                            // the line is renumbered on save.
                            drMoveOutHelp ["gcDisplayOrder"] = drMoveOutHelp ["gcMoveOutHelpID"];
                            
                            dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].Rows.Add (drMoveOutHelp);
                            // Commits the insert; the ADD mode, not the RowState, records that the
                            // row is new.
                            dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable].AcceptChanges ();
                        
                            SaveStateValue (m_MOVEOUTSETUP, dsMoveOutSetup);
                        }
                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp (dsMoveOutSetup.Tables [m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesAddUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                result += new Result (this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("OnClickOptionalServicesAddUnabletoGetGrid", this));
            }

            return result;
        }
        
        // ------------------------------------------------------
        /// <summary>
        /// This function sets the knowledge base key in the grid.
        /// </summary>
        /// <param name="p_iKnowledgeBaseKey">the knowledge base key</param>
        /// <param name="p_sVContextSourceID">the context source id from the viewcontext</param>
        /// <returns>Result</returns>
        // ------------------------------------------------------
        private Result SetKnowledgeBaseKey (int p_iKnowledgeBaseKey, string p_sVContextSourceID)
        {
            // Writes the knowledge base key into the grid that started the search. The source ID
            // is split on '!': the first part names the grid's entry in VContext.ControlValues and
            // the second names the description column.
            Result result = Result.Success;
            
            GridState grHeading = null;
            
            // split the SourceID
            string [] sSourceID = p_sVContextSourceID.Split ('!');
    
            // A source ID without '!' names no grid cell, so nothing is set and success is
            // returned.
            if (sSourceID.Length > 1)
            {
                try
                {
                    // find the grid that has the control
                    IDictionaryEnumerator itor = VContext.ControlValues.GetEnumerator();
                    
                    // Scans the control values for the first GridState whose key equals the grid
                    // part of the source ID.
                    while (itor.MoveNext())
                    {
                        if (Converter.CastToString(itor.Key).Equals(sSourceID [0]))
                        {
                            if (itor.Value is GridState)
                            {
                                grHeading = (GridState)itor.Value;

                                break;
                            }
                        }
                    }
                }
                catch
                {
                    result += new Result (this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString ("SetKnowledgeBaseKeyErrorSettingKey", this));
                }
                // When no matching GridState was found, nothing is written and success is
                // returned.
                if (result.IsSuccess && grHeading != null)
                {
                    // Derives the key column from the description column, e.g.
                    // "gcKnowledgeBaseDescriptionPROVIDEDSERVICES" becomes
                    // "gcKnowledgeBaseKeyPROVIDEDSERVICES".
                    String sColumn = sSourceID [1].Replace ("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");
                    // Writes the key to the grid's "_EDITOR_RECORD_" row, the row the description
                    // was set on through the source control.
                    result += grHeading.SetCellValue("_EDITOR_RECORD_", grHeading.Columns[sColumn], p_iKnowledgeBaseKey);
                }
            }
            
            return result;
        }
        #endregion

    } // End of Class MoveOutSetupNewAccountServicesApplet

    // *********************************************************************
    /// <summary>
    /// Enum used to indicate what grids should be made available on the 
    /// cancel move out setup screen.
    /// </summary>
    // *********************************************************************
    public enum CancelMoveOutSetupConfiguration
    {
        /// <summary>
        /// Indicates that the move out confirmation screen should
        /// be displayed.
        /// </summary>
        CONFIRMATIONCONTACTINFO	= 0,
        /// <summary>
        /// Indicates that the move out contact screen should
        /// be displayed.
        /// </summary>
        SERVICES	= 1,
    }

    // *********************************************************************
    /// <summary>
    /// Enum used to indicate what grids should be made available on the 
    /// move out setup screen.
    /// </summary>
    // *********************************************************************
    public enum ModifyMoveOutSetupConfiguration
    {
        /// <summary>
        /// Indicates that the move out confirmation screen should
        /// be displayed.
        /// </summary>
        CONFIRMATIONCONTACTINFO	= 0,
        /// <summary>
        /// Indicates that the move out contact screen should
        /// be displayed.
        /// </summary>
        SERVICES	= 1,
    }
}
