/*
 * Drives a modal dialog for editing the forwarding-information help lines of a move-out setup.
 * SetDefaultValues registers the setup component, InitView loads it by key and opens the dialog
 * page, and InitialLoad builds an in-memory MoveOutHelp table, binds it to the grid and saves the
 * DataSet in state. The add, update and delete handlers, and the rearrange callback, edit that
 * saved table and tag rows in a mode column instead of writing through. The add, update and delete
 * handlers also rebind the grid. OnSaveForwardingInformationHeading renumbers display order and
 * hands the whole table to the component in one call.
 */
using System;
using System.Data;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Keeps the working help rows in a DataSet held in state between postbacks, so each handler
    /// fetches it with GetStateValue, and the add, update and delete paths store it back with
    /// SaveStateValue after changing it.
    /// </summary>
    public class MoveOutSetupForwardingInformationApplet : ChildVisualApplet
    {
        #region Constants
        /// <summary>
        /// Serves as the CompList ID of the setup component; it has the same text as
        /// m_SVMOVEOUTSETUPDataSet, the state key of the working DataSet.
        /// </summary>
        private const string m_MOVEOUTSETUP = "MoveOutSetup";
        private const string m_MOVEOUTSETUPMoniker = "Welririx.Billing.MoveOutSetup";
        /// <summary>
        /// Moniker of the help collection that LoadMoveOutHelp creates and loads.
        /// </summary>
        private const string m_MOVEOUTHELPSMoniker = "Welririx.Billing.MoveOutHelpCollection";
        private const string m_KNOWLEDGEBASEApplet = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";
        /// <summary>
        /// CreateMoveOutHelp gives the in-memory table this name, and the other methods look the
        /// table up by it in the DataSet.
        /// </summary>
        private const string m_MOVEOUTHELPDataTable = "MoveOutHelp";

        // Properties for the Forwarding Information Web Dialog
        private const string m_PAGEUrl = "MoveOutSetupForwardingInformation.aspx";
        private const string m_PAGETitle = "Forwarding Information Configuration";
        /// <summary>
        /// Width and height are passed to OpenModalWindow in InitView together with the title.
        /// </summary>
        private const int m_PAGEWidth = 725;
        private const int m_PAGEHeight = 390;
        /// <summary>
        /// State key under which InitialLoad stores the working DataSet and the handlers read it
        /// back.
        /// </summary>
        private const string m_SVMOVEOUTSETUPDataSet = "MoveOutSetup";
        #endregion

        #region Enums
        /// <summary>
        /// Error codes attached to the Results this applet creates, so a missing control, a missing
        /// component, a failed load and a failed operation can be told apart.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NOTFOUNDControl = 0;
            public const long NULLComponent = 1;
            public const long FAILEDLoad = 2;
            public const long FAILEDOperation = 3;
        }
        #endregion

        #region Construct, Destruct & Misc Event Handlers
        public MoveOutSetupForwardingInformationApplet() { }
        /// <summary>
        /// Joins the base PagePath with the dialog page name; InitView opens this address in the
        /// modal window.
        /// </summary>
        protected override string PageUrl { get { return PagePath + "/" + m_PAGEUrl; } }

        /// <summary>
        /// Creates the setup component only after the base defaults succeed, and registers it in
        /// CompList under m_MOVEOUTSETUP. If creation yields null, nothing is registered and the
        /// result stays successful; InitView and the save handler report NULLComponent later.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result l_res = Result.Success;
            l_res = l_res + base.SetDefaultValues();

            if (l_res.IsSuccess)
            {
                IMoveOutSetup l_objMoveOutSetup = ServerApplication.NewComponent(m_MOVEOUTSETUPMoniker, CurrentUser) as IMoveOutSetup;
                if (l_objMoveOutSetup != null)
                {
                    CompList.Add(l_objMoveOutSetup, m_MOVEOUTSETUP);
                }
            }

            return l_res;
        }

        /// <summary>
        /// m_MOVEOUTSETUP has the same text as m_SVMOVEOUTSETUPDataSet, so this call also clears
        /// the state value that holds the working DataSet.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            ClearStateValue(m_MOVEOUTSETUP);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Needs SetDefaultValues to have registered the component first. It sets the key, loads
        /// the setup and opens the modal page only when the load succeeded, so a failed load leaves
        /// the dialog closed and returns the error.
        /// </summary>
        public Result InitView(int p_iMoveOutSetupKey)
        {
            Result l_res = Result.Success;

            IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

            if (l_objMoveOutSetup != null)
            {
                l_objMoveOutSetup.MoveOutSetupKey = p_iMoveOutSetupKey;
                l_res = l_res + l_objMoveOutSetup.LoadByKey();
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("InitViewNullObj", this));
            }

            //Opens the template which is a basic div with code to open and close it.

            if (l_res.IsSuccess)
            {
                l_res = l_res + OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
            }

            return l_res;
        }

        /// <summary>
        /// Runs the base load, then the prompt label, then the grid, each only if everything before
        /// it succeeded. The DataSet is stored in state only at the end, so after a failure no
        /// DataSet exists and the later handlers report missing state.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result l_res = Result.Success;

            l_res = l_res + base.InitialLoad();

            if (l_res.IsSuccess)
            {
                // Render Default Prompt Questions
                l_res = l_res + RenderDefaultPromptQuestions();
            }

            DataSet l_dsMoveOutSetup = new DataSet();
            if (l_res.IsSuccess)
            {
                // Render Move Out Help Grids
                l_res = l_res + RenderMoveOutHelpGrids(ref l_dsMoveOutSetup);
            }

            if (l_res.IsSuccess)
            {
                // Save the Move Out Setup DataSet in State Value
                SaveStateValue(m_SVMOVEOUTSETUPDataSet, l_dsMoveOutSetup);
            }

            return l_res;
        }

        /// <summary>
        /// Renumbers display order first so the component receives consecutive orders. The table is
        /// then passed to UpdateMoveOutSetup even if renumbering reported an error, and the dialog
        /// closes with "Updated" only when every step succeeded. With no DataSet in state, nothing
        /// is sent and no error is added.
        /// </summary>
        public Result OnSaveForwardingInformationHeading()
        {
            Result l_res = Result.Success;

            IMoveOutSetup l_objMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as  IMoveOutSetup;

            if (l_objMoveOutSetup != null)
            {
                DataSet l_dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;
                if (l_dsMoveOutSetup != null)
                {
                    if (l_res.IsSuccess)
                    {
                        // Set Move Out Help Display Order
                        l_res = l_res + SetMoveOutHelpDisplayOrder(l_dsMoveOutSetup);

                    }

                    // The DataSet built in InitialLoad holds only the MoveOutHelp table, so index
                    // 0 reaches the table that was just renumbered. Rows marked DELETE are still
                    // in it and are passed along with the others.
                    l_res = l_res + l_objMoveOutSetup.UpdateMoveOutSetup(l_dsMoveOutSetup.Tables[0]);

                    if (l_res.IsSuccess)
                    {
                        l_res = l_res + CloseModalView(true, "Updated");
                    }
                }
            }
            else
            {
                l_res += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
            }

            return l_res;
        }

        /// <summary>
        /// The add, delete and update handlers route to helpers that take the line as a parameter.
        /// Here the line is always MOVEOUTFORWARD, which also forms the grid ID "gdMOVEOUTFORWARD".
        /// </summary>
        public Result OnClickForwardingInformationHeadingAdd()
        {
            Result l_res = Result.Success;

            // Add Move Out Help
            l_res += AddMoveOutHelp(MoveOutHelpLines.MOVEOUTFORWARD);

            return l_res;

        }

        public Result OnClickForwardingInformationHeadingDelete()
        {
            Result l_res = Result.Success;

            // Delete Move Out Help
            l_res += DeleteMoveOutHelp(MoveOutHelpLines.MOVEOUTFORWARD);

            return l_res;

        }

        public Result OnClickForwardingInformationHeadingUpdate()
        {
            Result l_res = Result.Success;

            // Update Move Out Help
            l_res += UpdateMoveOutHelp(MoveOutHelpLines.MOVEOUTFORWARD);

            return l_res;

        }

        /// <summary>
        /// Opens the knowledge base search as a child applet; OnCloseKnowledgeBase is called with
        /// the user's selection when that applet closes.
        /// </summary>
        public Result OnClickKnowledgeBase()
        {
            Result res = Result.Success;

            res = res + CallChildApplet(m_KNOWLEDGEBASEApplet, new Welririx.UI.Web.Events.EventDelegate(OnCloseKnowledgeBase), null);

            return res;
        }

        /// <summary>
        /// If no argument is given, or the first one is not a GridState, nothing changes and
        /// success is returned. Otherwise the chosen description goes into the control that started
        /// the search (VContext.SourceID). If that works, SetKnowledgeBaseKey writes the matching
        /// key into the key column.
        /// </summary>
        public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
        {
            Result l_res = Result.Success;

            if (p_objKnowledgeBase != null && p_objKnowledgeBase.Length > 0 && p_objKnowledgeBase[0] is GridState)
            {
                GridState l_grSelectedKnowledgeBase = (GridState)p_objKnowledgeBase[0];

                int l_iKnowledgeBaseKey = Converter.CastToInt(l_grSelectedKnowledgeBase.SelectedKey);

                // Only keys greater than 1 are accepted; any other key adds FAILEDOperation and
                // writes nothing.
                if (l_iKnowledgeBaseKey > 1)
                {

                    // The description is read from the first selected row only.
                    object l_objKnowledgeBaseDescription = l_grSelectedKnowledgeBase.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
                    l_res = l_res + SetControlValueContaining(VContext.SourceID, l_objKnowledgeBaseDescription);

                    if (l_res.IsSuccess)
                    {
                        l_res += SetKnowledgeBaseKey(l_iKnowledgeBaseKey, VContext.SourceID);
                    }
                }
                else
                {
                    l_res = l_res + new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                                ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValues", this));
                }
            }

            return l_res;
        }

        /// <summary>
        /// After the base class applies a drag reorder, copies each grid row's new display order
        /// back into the state table, matching rows by gcMoveOutHelpID. A changed row becomes
        /// UPDATE unless it is marked ADD, in which case it keeps ADD.
        /// </summary>
        public override Result GridRearrangeClosed(params object[] args)
        {
            Result l_res = Result.Success;

            l_res = l_res + base.GridRearrangeClosed(args);

            if (l_res.IsSuccess)
            {
                DataSet l_dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

                if (l_dsMoveOutSetup != null)
                {
                    // Strips the two-character grid prefix to get the line suffix. For
                    // "gdMOVEOUTFORWARD" this yields "MOVEOUTFORWARD", which then rebuilds the
                    // grid ID and the suffixed column names.
                    string l_sGridID = (((GridState)args[0]).ID.Substring(2));

                    GridState l_GeGridToBeReArranged = GetControlValueContaining("gd" + l_sGridID) as GridState;

                    if (l_GeGridToBeReArranged != null)
                    {
                        DataRow[] l_drResults;

                        foreach (DataRow dr in l_GeGridToBeReArranged.Data.Table.Rows)
                        {
                            // Looks up the non-deleted state row with the same ID; the code takes
                            // the first match, so each grid row is expected to have exactly one.
                            l_drResults = l_dsMoveOutSetup.Tables[0].Select("gcMoveOutHelpID = '" +
                                dr["gcMoveOutHelpID" + l_sGridID]
                                + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'");


                            // Only differing orders are written, so rows that did not move keep
                            // their current mode.
                            if (Converter.CastToInt(dr["gcDisplayOrder" + l_sGridID])
                                != Converter.CastToInt(l_drResults[0]["gcDisplayOrder"]))
                            {
                                l_drResults[0]["gcDisplayOrder"] = dr["gcDisplayOrder" + l_sGridID];
                                if (l_drResults[0]["gcMoveOutHelpMode"].ToString() != Converter.CastToString(MoveOutSetupMode.ADD))
                                {
                                    l_drResults[0]["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
                                }
                            }
                        }
                    }
                }
            }

            return l_res;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Selects the MoveOutHelp table by name and renumbers its forwarding line through the
        /// overload below.
        /// </summary>
        private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
        {
            Result l_res = Result.Success;

            if (l_res.IsSuccess)
            {
                l_res = l_res + SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.MOVEOUTFORWARD);
            }

            return l_res;
        }
        /// <summary>
        /// Sorts the line's non-deleted rows by gcDisplayOrder and rewrites their orders as
        /// consecutive values starting one above NullDefault.IntDefault. This closes gaps left by
        /// deletions and replaces the large ID-based orders given to new rows: for orders 2, 5 and
        /// 1003, the three rows get three consecutive numbers in that same sequence. Rows whose
        /// order changes move from NONE to UPDATE, while ADD and UPDATE rows keep their mode. Any
        /// exception becomes FAILEDOperation.
        /// </summary>
        private Result SetMoveOutHelpDisplayOrder(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
        {
            Result l_res = Result.Success;
            int l_iDisplayOrderCounter = NullDefault.IntDefault;

            try
            {
                DataRow[] l_drResults = p_dtMoveOutHelp.Select(
                     "gcMoveOutLine = '" + p_eMoveOutHelpLines +
                     "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

                foreach (DataRow dr in l_drResults)
                {
                    l_iDisplayOrderCounter = l_iDisplayOrderCounter + 1;
                    // Equals compares the boxed cell value with the boxed counter, so only rows
                    // whose stored number differs are touched.
                    if (!dr["gcDisplayOrder"].Equals(l_iDisplayOrderCounter))
                    {
                        dr["gcDisplayOrder"] = l_iDisplayOrderCounter;

                        if (dr["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
                        {
                            dr["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
                        }
                    }
                }

                // Commits the renumbering so DataRowState stays Unchanged; the pending work is
                // carried by gcMoveOutHelpMode, not by row state.
                p_dtMoveOutHelp.AcceptChanges();
            }
            catch
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
            }
            return l_res;
        }

        /// <summary>
        /// Builds the schema, fills it with the forwarding rows, binds it to the grid, and only
        /// then adds it to the DataSet, so after any failure the DataSet stays empty.
        /// </summary>
        private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
        {
            Result l_res = Result.Success;

            DataTable l_dtMoveOutHelp = null;

            // Start with creating the structure
            l_res = l_res + CreateMoveOutHelp(out l_dtMoveOutHelp);

            // Populate the dataTable from DataSource
            if (l_res.IsSuccess)
            {
                l_res = l_res + LoadMoveOutHelp(ref l_dtMoveOutHelp);
            }

            // Bind dataTable to Forwarding Information Grid
            if (l_res.IsSuccess)
            {
                l_res = l_res + BindMoveOutHelp(l_dtMoveOutHelp, MoveOutHelpLines.MOVEOUTFORWARD);
            }

            // Add local dataTable to dataSet
            if (l_res.IsSuccess)
            {
                p_dsMoveOutSetup.Tables.Add(l_dtMoveOutHelp);
            }

            return l_res;
        }

        /// <summary>
        /// Reads a grid row's cells, whose names carry the line as a suffix ("gcHelpLinkText" +
        /// MOVEOUTFORWARD gives "gcHelpLinkTextMOVEOUTFORWARD"), and passes the values to the
        /// field-level overload. A missing cell or any exception while reading becomes
        /// FAILEDOperation.
        /// </summary>
        private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
        {
            Result l_res = Result.Success;

            try
            {
                int l_iMoveOutHelpKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
                string l_sHelpLinkText = Converter.CastToString(p_grMoveOutHelp.Cells["gcHelpLinkText" + p_eMoveOutLine].Value);
                int l_iKnowledgeBaseKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
                string l_sKnowledgeBaseDescription = Converter.CastToString(p_grMoveOutHelp.Cells["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
                int l_iDisplayOrder = Converter.CastToInt(p_grMoveOutHelp.Cells["gcDisplayOrder" + p_eMoveOutLine].Value);

                l_res = l_res + FillMoveOutHelp(ref p_drMoveOutHelp, l_iMoveOutHelpKey, l_sHelpLinkText, l_iKnowledgeBaseKey,
                                     l_sKnowledgeBaseDescription, p_eMoveOutLine, l_iDisplayOrder, p_eMoveOutSetupMode);
            }
            catch
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
            }

            return l_res;
        }

        /// <summary>
        /// Copies the values into the row and sets the given mode, except that a row already marked
        /// ADD keeps ADD, so editing a row added in this dialog does not turn it into UPDATE. A
        /// fresh NewRow carries the column default NONE, so it takes whatever mode is passed.
        /// </summary>
        private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, int p_iMoveOutHelpKey, string p_sHelpLinkText, int p_iKnowledgeBaseKey,
                                      string p_sKnowledgeBaseDescription, MoveOutHelpLines p_eMoveOutLine, int p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
        {
            Result l_res = Result.Success;

            try
            {
                p_drMoveOutHelp["gcMoveOutHelpKey"] = p_iMoveOutHelpKey;
                p_drMoveOutHelp["gcHelpLinkText"] = p_sHelpLinkText;
                p_drMoveOutHelp["gcKnowledgeBaseKey"] = p_iKnowledgeBaseKey;
                p_drMoveOutHelp["gcKnowledgeBaseDescription"] = p_sKnowledgeBaseDescription;
                p_drMoveOutHelp["gcMoveOutLine"] = p_eMoveOutLine;
                p_drMoveOutHelp["gcDisplayOrder"] = p_iDisplayOrder;

                if (!p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                {
                    p_drMoveOutHelp["gcMoveOutHelpMode"] = p_eMoveOutSetupMode;

                }
            }
            catch
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
            }

            return l_res;
        }

        /// <summary>
        /// Builds the empty schema. gcMoveOutHelpID is a read-only auto-increment primary key local
        /// to this table, separate from the stored gcMoveOutHelpKey, and it is the value that grids
        /// and Rows.Find use to match rows.
        /// </summary>
        private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
        {
            Result l_res = Result.Success;

            p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);

            try
            {
                DataColumn[] l_dcKeyColumns = new DataColumn[1];

                DataColumn l_dcMoveOutHelpID = new DataColumn("gcMoveOutHelpID", typeof(int));
                l_dcMoveOutHelpID.ReadOnly = true;
                l_dcMoveOutHelpID.AutoIncrement = true;
                // IDs start at 1000 and step by 1: the first loaded row gets 1000, the next 1001,
                // and rows added later continue the sequence.
                l_dcMoveOutHelpID.AutoIncrementSeed = 1000;
                l_dcMoveOutHelpID.AutoIncrementStep = 1;
                l_dcMoveOutHelpID.Unique = true;

                l_dcKeyColumns[0] = l_dcMoveOutHelpID;

                DataColumn l_dcMode = new DataColumn("gcMoveOutHelpMode", typeof(string));
                // Rows start in mode NONE. The handlers change the mode to ADD, UPDATE or DELETE,
                // and the Select filters and FillMoveOutHelp compare against this column.
                l_dcMode.DefaultValue = MoveOutSetupMode.NONE;

                p_dtMoveOutHelp.Columns.Add(l_dcMoveOutHelpID);
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", typeof(string)));
                p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
                p_dtMoveOutHelp.Columns.Add(l_dcMode);

                p_dtMoveOutHelp.PrimaryKey = l_dcKeyColumns;
            }
            catch
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDataTable", this));
            }

            return l_res;
        }

        /// <summary>
        /// Loads the whole help collection but copies only MOVEOUTFORWARD entries, each in mode
        /// NONE. Failing to create the collection gives NULLComponent and a failed Load gives
        /// FAILEDLoad.
        /// </summary>
        private Result LoadMoveOutHelp(ref DataTable p_dtMoveOutSetup)
        {
            Result l_res = Result.Success;

            IMoveOutHelpCollection l_objMoveOutHelps = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker, CurrentUser) as IMoveOutHelpCollection;

            if (l_objMoveOutHelps != null)
            {
                l_res = l_res + l_objMoveOutHelps.Load();

                if (l_res.IsSuccess)
                {

                    foreach (IMoveOutHelp l_objMoveOutHelp in l_objMoveOutHelps)
                    {
                        if (l_objMoveOutHelp.MoveOutLine == MoveOutHelpLines.MOVEOUTFORWARD)
                        {

                            // Get a prototype row
                            DataRow l_drMoveOutSetup;

                            // Add a new row
                            l_drMoveOutSetup = p_dtMoveOutSetup.NewRow();

                            // Fill in the row with the individual MoveOutHelp message
                            l_res = l_res + FillMoveOutHelp(ref l_drMoveOutSetup, l_objMoveOutHelp.MoveOutHelpKey, l_objMoveOutHelp.HelpLinkText,
                                                            l_objMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, l_objMoveOutHelp.KnowledgeBase.Description,
                                                            l_objMoveOutHelp.MoveOutLine, l_objMoveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);

                            // The row is added whatever FillMoveOutHelp returned; any error from
                            // it travels in the returned Result.
                            p_dtMoveOutSetup.Rows.Add(l_drMoveOutSetup);
                        }
                    }
                }
                else
                {
                    l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
                }
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));
            }

            return l_res;
        }

        /// <summary>
        /// Projects the line's non-deleted rows into a new table whose column names carry the line
        /// as a suffix, matching the grid's column IDs, and binds it to grid "gd" + line. Rows
        /// marked DELETE vanish from the grid but stay in the state table until save.
        /// </summary>
        private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_res = Result.Success;

            DataTable l_dtMoveOutDataTable = new DataTable();

            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcMoveOutHelpID" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcMoveOutHelpKey" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcHelpLinkText" + p_eMoveOutLine, typeof(string)));
            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof(int)));
            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof(string)));
            l_dtMoveOutDataTable.Columns.Add(new DataColumn("gcDisplayOrder" + p_eMoveOutLine, typeof(int)));

            DataRow[] l_drMoveOutHelp = p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE +
                                                              "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'");
            foreach (DataRow dr in l_drMoveOutHelp)
            {
                l_dtMoveOutDataTable.Rows.Add(new object[] { dr["gcMoveOutHelpID"], dr["gcMoveOutHelpKey"], dr["gcHelpLinkText"], dr["gcKnowledgeBaseKey"],
                                                         dr["gcKnowledgeBaseDescription"], dr["gcDisplayOrder"] });
            }

            l_res = l_res + BindMoveOutHelpGrids("gd" + p_eMoveOutLine, l_dtMoveOutDataTable);

            return l_res;
        }

        /// <summary>
        /// Prefers the server Grid control when the page's controls exist; otherwise it falls back
        /// to the grid state value with that ID, and reports NOTFOUNDControl when neither is found.
        /// </summary>
        private Result BindMoveOutHelpGrids(string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
        {
            Result l_res = Result.Success;

            // Find the Grid in the Applet
            Grid l_grMoveOutHelpGrid = FindControl(p_sMoveOutGridID) as Grid;

            if (l_grMoveOutHelpGrid != null)
            {
                l_res = l_res + l_grMoveOutHelpGrid.AddData(p_dtMoveOutDataTable);
            }
            else
            {
                GridState l_grMoveOutHelpGridState = GetControlValueContaining(p_sMoveOutGridID) as GridState;

                if (l_grMoveOutHelpGridState != null)
                {
                    l_res = l_res + l_grMoveOutHelpGridState.AddData(p_dtMoveOutDataTable);
                }
                else
                {
                    l_res = l_res + new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
                }
            }
            return l_res;
        }

        /// <summary>
        /// Handles only the first deleted key, and does nothing when there is none. A row marked
        /// ADD is removed outright. Any other row is kept and marked DELETE, so UpdateMoveOutSetup
        /// still receives it on save.
        /// </summary>
        private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_res = Result.Success;

            GridState l_GeGridMoveOutHelps = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

            if (l_GeGridMoveOutHelps != null)
            {
                if (l_GeGridMoveOutHelps.DeletedKeys.Count > 0)
                {
                    DataSet l_dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

                    if (l_dsMoveOutSetup != null)
                    {
                        // Get the DataRow that needs to be deleted
                        DataRow l_drMoveOutHelp = l_dsMoveOutSetup.Tables[MoveOutSetupForwardingInformationApplet.m_MOVEOUTHELPDataTable].Rows.Find(l_GeGridMoveOutHelps.DeletedKeys[0]);

                        // If the row has not been pushed to the DSMO (NO changes) PLUS IT IS NOT A CHANGED ROW, REMOVE IT COMPLETELLY
                        if (l_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                        {
                            // Delete on an Unchanged row marks it Deleted, and the AcceptChanges
                            // below then removes it from the table for good.
                            l_drMoveOutHelp.Delete();
                        }
                        else
                        {
                            // All row changes are saved at the end when the user actually saves the Move Out Setup
                            l_drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
                        }

                        // This saves the dataSet state ready for user save
                        l_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();

                        SaveStateValue(m_SVMOVEOUTSETUPDataSet, l_dsMoveOutSetup);

                        // Display the grid
                        if (l_res.IsSuccess)
                        {
                            l_res = l_res + BindMoveOutHelp(l_dsMoveOutSetup.Tables[MoveOutSetupForwardingInformationApplet.m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
            }

            return l_res;
        }

        /// <summary>
        /// Applies only the first updated grid row, found in the state table through its
        /// gcMoveOutHelpID cell. The UPDATE mode passed in is ignored for rows still marked ADD,
        /// because FillMoveOutHelp keeps ADD.
        /// </summary>
        private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_res = Result.Success;

            GridState l_GeGridMoveOutHelps = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

            if (l_GeGridMoveOutHelps != null)
            {
                if (l_GeGridMoveOutHelps.UpdatedRows.Count > 0)
                {
                    DataSet l_dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

                    if (l_dsMoveOutSetup != null)
                    {
                        // Get the DataRow in which the values will be inserted
                        DataRow l_drMoveOutSetup = l_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(
                            l_GeGridMoveOutHelps.UpdatedRows[0].Cells["gcMoveOutHelpID" + p_eMoveOutLine].Value);

                        // Fill in the updated information in the DataRow
                        l_res = l_res + FillMoveOutHelp(ref l_drMoveOutSetup, l_GeGridMoveOutHelps.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);

                        // NOTE : RowState is OVERIDDEN ... because it is already set to UPDATED ... even though the LocalDataTable has NEW mode
                        if (l_res.IsSuccess)
                        {
                            // This saves the dataSet information
                            l_drMoveOutSetup.AcceptChanges();

                            // This saves the dataSet state ready for user save
                            SaveStateValue(m_SVMOVEOUTSETUPDataSet, l_dsMoveOutSetup);
                        }

                        // Rebind the grids to display the changes
                        if (l_res.IsSuccess)
                        {
                            l_res = l_res + BindMoveOutHelp(l_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
            }

            return l_res;

        }

        /// <summary>
        /// Copies the first added grid row into a new state row marked ADD; the row's ID comes from
        /// the auto-increment column when NewRow is called.
        /// </summary>
        private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
        {
            Result l_res = Result.Success;

            GridState l_GeGridMoveOutHelps = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

            if (l_GeGridMoveOutHelps != null)
            {
                if (l_GeGridMoveOutHelps.AddedRows.Count > 0)
                {
                    DataSet l_dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

                    if (l_dsMoveOutSetup != null)
                    {
                        // Get the new row
                        DataRow l_drMoveOutSetup = l_dsMoveOutSetup.Tables[MoveOutSetupForwardingInformationApplet.m_MOVEOUTHELPDataTable].NewRow();

                        // Fill in the new row with the Added information
                        l_res = l_res + FillMoveOutHelp(ref l_drMoveOutSetup, l_GeGridMoveOutHelps.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);

                        if (l_res.IsSuccess)
                        {
                            // Need to set to the MoveOutHelpID as the Display Order in case the row is deleted before the changes are saved.
                            // In which case order comes out 1 - 3 , 2 NULL , 3-1 and 4-2. This is to help with the Action - SetMoveOutHelpDisplayOrder which handles
                            // the a case where Display Order might not be in sequential order.
                            l_drMoveOutSetup["gcDisplayOrder"] = l_drMoveOutSetup["gcMoveOutHelpID"];

                            // Add the changed row to tblMoveOutHelp
                            l_dsMoveOutSetup.Tables[MoveOutSetupForwardingInformationApplet.m_MOVEOUTHELPDataTable].Rows.Add(l_drMoveOutSetup);

                            // This saves the dataSet information
                            l_dsMoveOutSetup.Tables[MoveOutSetupForwardingInformationApplet.m_MOVEOUTHELPDataTable].AcceptChanges();

                            // This saves the dataSet state ready for user save
                            SaveStateValue(m_SVMOVEOUTSETUPDataSet, l_dsMoveOutSetup);
                        }

                        // Rebind the grids to display the changes
                        if (l_res.IsSuccess)
                        {
                            l_res = l_res + BindMoveOutHelp(l_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
                        }
                    }
                    else
                    {
                        l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                            ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
                    }
                }
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
            }

            return l_res;

        }

        /// <summary>
        /// Finds the grid named by the part of the source ID before '!' and writes the key into its
        /// row being edited ("_EDITOR_RECORD_"). For
        /// "gdMOVEOUTFORWARD!gcKnowledgeBaseDescriptionMOVEOUTFORWARD", the key goes into column
        /// "gcKnowledgeBaseKeyMOVEOUTFORWARD". Without a '!' or a matching GridState, nothing is
        /// written and success is returned.
        /// </summary>
        private Result SetKnowledgeBaseKey(int p_iKnowledgeBaseKey, string p_sVContextSourceID)
        {
            Result l_res = Result.Success;

            GridState l_grMoveOutHelps = null;

            string[] l_aStrKeyValue = p_sVContextSourceID.Split('!');

            if (l_aStrKeyValue.Length > 1)
            {
                #region Find Grid
                try
                {
                    IDictionaryEnumerator l_ideEnumerator = VContext.ControlValues.GetEnumerator();
                    // Walks the control values and stops at the first entry whose key equals the
                    // grid ID and whose value is a GridState; an exception during the walk becomes
                    // FAILEDOperation.
                    while (l_ideEnumerator.MoveNext())
                    {
                        if (Converter.CastToString(l_ideEnumerator.Key) == l_aStrKeyValue[0])
                        {
                            if (l_ideEnumerator.Value is GridState)
                            {
                                l_grMoveOutHelps = (GridState)l_ideEnumerator.Value;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    l_res = l_res + new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                        ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));
                }
                #endregion

                if (l_res.IsSuccess && l_grMoveOutHelps != null)
                {
                    // Map the Knowledge Base Description column to the matching Knowledge Base Key column
                    string l_strWhichLine = l_aStrKeyValue[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");

                    // Set KnowledgeBaseKey
                    l_res = l_res + l_grMoveOutHelps.SetCellValue("_EDITOR_RECORD_", l_grMoveOutHelps.Columns[l_strWhichLine], p_iKnowledgeBaseKey);
                }
            }
            return l_res;
        }

        private Result RenderDefaultPromptQuestions()
        {
            Result l_res = Result.Success;

            // Set Forwarding Information Prompt Question - MoveOutDateExample
            l_res = l_res + SetDefaultPromptQuestion("lblMoveOutDatePromptExample", "ForwardingInformationPrompt");

            return l_res;
        }

        /// <summary>
        /// Loads the localized message by ID and shows it in the label as a small "Example : "
        /// line. An empty message leaves the label unchanged, and a missing label gives
        /// NOTFOUNDControl.
        /// </summary>
        private Result SetDefaultPromptQuestion(string p_sLabelID, string p_sMsgID)
        {
            Result l_res = Result.Success;

            // Set Prompt Question
            Label l_lblMoveOutDatePromptExample = FindControl(p_sLabelID) as Label;

            if (l_lblMoveOutDatePromptExample != null)
            {
                string l_sMsgDefValue = NullDefault.StringDefault;

                l_res = l_res + ServerApplication.Strings.LoadLocalString(ref l_sMsgDefValue, this, p_sMsgID);

                if (l_res.IsSuccess && l_sMsgDefValue.Length > 0)
                {
                    l_lblMoveOutDatePromptExample.Text = "<font size= 1px>" +
                                                         "Example : " + l_sMsgDefValue + "</font>";
                }
            }
            else
            {
                l_res = l_res + new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                    ServerApplication.Strings.LoadLocalString("SetDefaultPromptQuestionUnabletoFindLabel", this));
            }

            return l_res;
        }

        #endregion
    }
}
