/*
 * Backs the cancel-contact configuration window and keeps the editable list of help links as a
 * DataTable in applet state between requests. SetDefaultValues registers a MoveOutSetup component
 * in CompList, InitView gives that component its key and opens the modal window, and InitialLoad
 * builds, fills and binds the table, then saves it to state. Each grid add, update or delete event
 * reads the table from state, applies the first changed grid entry, records the change in the
 * gcMoveOutHelpMode column, saves the table back and rebinds the grid. OnSaveCancelContact
 * renumbers display orders, passes the whole table to a MoveOutHelp component, updates the setup
 * and closes the window.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Logging;
using Welririx.Core.Business;

using Welririx.CRM;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


namespace Welririx.Billing
{
    #region MoveOutSetupCancelContactConfigurationApplet class
    /// <summary>
    /// This class provide the necessary data access for the
    /// move out set cancel contact configuration client screen.
    /// </summary>
    public class MoveOutSetupCancelContactConfigurationApplet : ChildVisualApplet
    {
        #region Private Constants
        // Monikers
        private const string MOVEOUTSETUP = "MoveOutSetup";
        /// <summary>
        /// These monikers are passed to NewComponent. MOVEOUTSETUP above is only the CompList ID
        /// under which the setup component is stored and looked up.
        /// </summary>
        private const string MOVEOUTSETUP_MONIKER = "Welririx.Billing.MoveOutSetup";
        private const string MOVEOUTHELP_MONIKER = "Welririx.Billing.MoveOutHelp";
        private const string MOVEOUTHELPS_MONIKER = "Welririx.Billing.MoveOutHelpCollection";
        /// <summary>
        /// This child applet is opened by OnClickKnowledgeBase, and its close callback returns a
        /// GridState for the chosen knowledge base row.
        /// </summary>
        private const string KNOWLEDGEBASE_APPLET = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

        // Controls
        private const string MOVEOUTHELP_DATATABLE = "MoveOutHelp";
        /// <summary>
        /// This name is used as a substring for GetControlValueContaining and as the exact
        /// ControlValues key in SetKnowledgeBaseKey, so it must equal the grid's control ID.
        /// </summary>
        private const string MOVEOUTHELP_GRID = "gdCancelContact";

        // Pages
        private const string PAGE = "MoveOutSetupCancelContactConfiguration.aspx";
        /// <summary>
        /// InitView passes this size to OpenModalWindow.
        /// </summary>
        private const int PAGE_WIDTH = 590;
        private const int PAGE_HEIGHT = 225;
        #endregion

        #region Protected Properties
        protected override string PageUrl
        {
            get
            {
                // Joins the base PagePath and the page file name with a slash; for example, a
                // PagePath of "/Billing" gives
                // "/Billing/MoveOutSetupCancelContactConfiguration.aspx".
                return this.PagePath + "/" + PAGE;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Required by the designer
        /// </summary>
        public MoveOutSetupCancelContactConfigurationApplet()
        {
        }

        #endregion

        #region Protected Methods
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Removes the help table from state along with whatever the base class clears, so no
            // edits from this window are left in state.
            this.ClearStateValue(MOVEOUTHELP_DATATABLE);
        }
        /// <summary>
        /// See base class for more details.
        /// </summary>
        /// <returns>Welririx.Core.Result</returns>
        protected override Result SetDefaultValues()
        {
            Result r = Result.Success;
            r += base.SetDefaultValues();
            if (r.IsSuccess)
            {
                // Registers the setup component under the MOVEOUTSETUP ID. InitView,
                // LoadMoveOutSetup and SaveMoveOutSetup fetch it from there. If creation returns
                // null, nothing is added and those methods later report NULLComponent.
                IMoveOutSetup moveOutSetup = ServerApplication.NewComponent(MOVEOUTSETUP_MONIKER, this.CurrentUser) as IMoveOutSetup;
                if (moveOutSetup != null)
                {
                    this.CompList.Add(moveOutSetup, MOVEOUTSETUP);
                }
            }
            return r;
        }
        /// <summary>
        /// Initializes this page.
        /// It will set the MoveOutSetupKey on the MoveOutSetup BO and open the configuration window.
        /// </summary>
        public Result InitView(int moveOutSetupKey)
        {
            Result r = Result.Success;

            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                // LoadMoveOutSetup calls LoadByKey on this same component, so it depends on the
                // key set here.
                moveOutSetup.MoveOutSetupKey = moveOutSetupKey;
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unabel to retrieve the MoveOutSetup component from complist in InitView().");
            }

            if (r.IsSuccess)
            {
                // The window opens only if the key was set. Its title is the localized string
                // "title".
                r += OpenModalWindow(this.PageUrl, PAGE_WIDTH, PAGE_HEIGHT, ServerApplication.Strings.LoadLocalString("title", this));
            }
            return r;
        }
        /// <summary>
        /// See base class for more details.
        /// </summary>
        /// <returns>Welririx.Core.Result</returns>
        protected override Result InitialLoad()
        {
            Result r = Result.Success;
            r += base.InitialLoad();

            if (r.IsSuccess)
            {
                // The edit handlers below depend on the table that RenderMoveOutHelp leaves in
                // state.
                r += RenderMoveOutHelp();
            }
            return r;
        }
        public Result OnClickKnowledgeBase()
        {
            Result r = Result.Success;
            // No arguments are passed; the selection comes back through OnCloseKnowledgeBase.
            r += CallChildApplet(KNOWLEDGEBASE_APPLET, new EventDelegate(this.OnCloseKnowledgeBase), null);
            return r;
        }
        public Result OnCloseKnowledgeBase(params object[] knowledgeBase)
        {
            Result r = Result.Success;
            // If the child closes without passing a GridState first, nothing changes and success
            // is returned.
            if (knowledgeBase != null && knowledgeBase.Length > 0 && knowledgeBase[0] is GridState)
            {
                GridState kb = (GridState)knowledgeBase[0];
                int knowledgeBaseKey = Converter.CastToInt(kb.SelectedKey);
                // Only keys above 1 are accepted. A key of 1, 0 or below is reported as
                // FAILEDOperation and nothing is written.
                if (knowledgeBaseKey > 1)
                {
                    // The description is written into the control whose ID contains
                    // VContext.SourceID, and the key is then written into the grid's editing row.
                    object knowledgeBaseDescription = kb.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
                    r += this.SetControlValueContaining(this.VContext.SourceID, knowledgeBaseDescription);
                    if (r.IsSuccess)
                    {
                        // This runs only if the description was written, so the key and
                        // description are set together.
                        r += SetKnowledgeBaseKey(knowledgeBaseKey);
                    }
                }
                else
                {
                    r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to retrive the KnowledgeBase Key in OnCloseKnowledgeBase().");
                }
            }
            return r;
        }
        public Result OnClickCancelContactAdd()
        {
            Result r = Result.Success;
            GridState moveOutHelpGrid = this.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                // A missing grid state is an error, but an empty AddedRows list returns success
                // without changing anything.
                if (moveOutHelpGrid.AddedRows.Count > 0)
                {
                    DataTable moveOutHelpData = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpData != null)
                    {
                        DataRow moveOutHelpDataRow = moveOutHelpData.NewRow();
                        // Only the first added grid row is applied for each event. The new row's
                        // gcMoveOutHelpID comes from the column's auto-increment, which starts at
                        // 1000.
                        r += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpGrid.AddedRows[0], MoveOutSetupMode.ADD);
                        if (r.IsSuccess)
                        {
                            // A new row's display order starts as its generated ID, for example
                            // 1000 for the first addition. This sorts it after existing rows with
                            // smaller orders until SetMoveOutHelpDisplayOrder renumbers the rows
                            // on save.
                            moveOutHelpDataRow["gcDisplayOrder"] = moveOutHelpDataRow["gcMoveOutHelpID"];
                            moveOutHelpData.Rows.Add(moveOutHelpDataRow);
                            // AcceptChanges clears the row state, so the pending change is carried
                            // by gcMoveOutHelpMode rather than by DataRowState.
                            moveOutHelpData.AcceptChanges();
                            // The table is written back to state after each edit so the next
                            // request sees the change.
                            this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpData);
                        }
                        if (r.IsSuccess)
                        {
                            r += BindMoveOutHelp(ref moveOutHelpData);
                        }
                    }
                    else
                    {
                        r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelContactAdd().");
                    }
                }
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelContactAdd().");
            }

            return r;
        }
        public Result OnClickCancelContactDelete()
        {
            Result r = Result.Success;
            GridState moveOutHelpGrid = this.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                if (moveOutHelpGrid.DeletedKeys.Count > 0)
                {
                    DataTable moveOutHelpData = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpData != null)
                    {
                        // Finds the row by its gcMoveOutHelpID primary key. Only the first deleted
                        // key is handled.
                        DataRow moveOutHelpDataRow = moveOutHelpData.Rows.Find(moveOutHelpGrid.DeletedKeys[0]);
                        // A row added in this window and not yet saved is removed outright. A
                        // stored row is kept and marked DELETE, so BindMoveOutHelp hides it but
                        // the save still receives it.
                        if (moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                        {
                            moveOutHelpDataRow.Delete();
                        }
                        else
                        {
                            moveOutHelpDataRow["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
                        }
                        // For a removed row, AcceptChanges after Delete drops it from the table
                        // completely.
                        moveOutHelpData.AcceptChanges();
                        this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpData);
                        if (r.IsSuccess)
                        {
                            r += BindMoveOutHelp(ref moveOutHelpData);
                        }
                    }
                    else
                    {
                        r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelContactDelete().");
                    }
                }
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelContactDelete().");
            }

            return r;
        }
        public Result OnClickCancelContactUpdate()
        {
            Result r = Result.Success;
            GridState moveOutHelpGrid = this.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                if (moveOutHelpGrid.UpdatedRows.Count > 0)
                {
                    DataTable moveOutHelpData = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpData != null)
                    {
                        // Finds the table row by the gcMoveOutHelpID value of the first updated
                        // grid row.
                        DataRow moveOutHelpDataRow = moveOutHelpData.Rows.Find(moveOutHelpGrid.UpdatedRows[0].Cells["gcMoveOutHelpID"].Value);
                        // UPDATE is recorded unless the row is already ADD, so a new row edited
                        // before saving is still treated as an addition.
                        r += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpGrid.UpdatedRows[0], MoveOutSetupMode.UPDATE);
                        if (r.IsSuccess)
                        {
                            moveOutHelpDataRow.AcceptChanges();
                            this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpData);
                        }
                        if (r.IsSuccess)
                        {
                            r += BindMoveOutHelp(ref moveOutHelpData);
                        }
                    }
                    else
                    {
                        r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelContactUpdate().");
                    }
                }
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelContactUpdate().");
            }

            return r;
        }
        public Result OnSaveCancelContact()
        {
            Result r = Result.Success;
            // If page validation fails, nothing is saved, success is returned and the window stays
            // open.
            if (this.ValidatePageControls())
            {
                DataTable moveOutHelpData = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                if (moveOutHelpData != null)
                {
                    IMoveOutHelp manMoveOutSetup = this.NewComponent(MOVEOUTHELP_MONIKER, this.CurrentUser) as IMoveOutHelp;
                    if (manMoveOutSetup != null)
                    {
                        // The order matters. Display orders are renumbered first, then the whole
                        // table, including rows marked DELETE, goes to ManageMoveOutHelp, then the
                        // setup is updated. The window closes only if every earlier step
                        // succeeded.
                        r += SetMoveOutHelpDisplayOrder(moveOutHelpData);
                        if (r.IsSuccess)
                        {
                            r += manMoveOutSetup.ManageMoveOutHelp(moveOutHelpData);
                        }
                        if (r.IsSuccess)
                        {
                            r += SaveMoveOutSetup();
                        }
                        if (r.IsSuccess)
                        {
                            r += CloseWindow();
                        }
                    }
                    else
                    {
                        r += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutHelp component in OnSaveCancelContact().");
                    }
                }
                else
                {
                    r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get MoveOutHelp grid in OnClickCancelContactAdd().");
                }
            }
            return r;
        }
        #endregion

        #region Private Methods
        private Result BindMoveOutHelp(ref DataTable moveOutHelpDataTable)
        {
            Result r = Result.Success;
            // The filter hides DELETE rows from the view only; those rows remain in the table for
            // the save. The filter is set again on each bind.
            moveOutHelpDataTable.DefaultView.RowFilter = "gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'";

            // Binds to the server Grid control when it is in the control tree; otherwise binds to
            // the GridState held in control values.
            Grid moveOutHelpGrid = this.FindControl(MOVEOUTHELP_GRID) as Grid;
            if (moveOutHelpGrid != null)
            {
                r += moveOutHelpGrid.AddData(moveOutHelpDataTable);
            }
            else
            {
                GridState moveOutHelpGridState = this.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
                if (moveOutHelpGridState != null)
                {
                    r += moveOutHelpGridState.AddData(moveOutHelpDataTable);
                }
                else
                {
                    r += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to retrieve the MoveOutHelp grid in BindMoveOutHelp().");
                }
            }
            return r;
        }
        private Result CreateMoveOutHelp(out DataTable moveOutHelpDataTable)
        {
            Result r = Result.Success;
            // The out table is assigned before the try, so callers receive a table even if column
            // setup fails.
            moveOutHelpDataTable = new DataTable();
            try
            {
                DataColumn[] primaryKeys = new DataColumn[1];
                // The key column is generated: read-only, unique, counting up by 1 from 1000, and
                // used as the primary key that Rows.Find searches in the delete and update
                // handlers.
                DataColumn moveOutHelpKey = new DataColumn("gcMoveOutHelpID", typeof(int));
                moveOutHelpKey.ReadOnly = true;
                moveOutHelpKey.AutoIncrement = true;
                moveOutHelpKey.AutoIncrementSeed = 1000;
                moveOutHelpKey.AutoIncrementStep = 1;
                moveOutHelpKey.Unique = true;
                primaryKeys[0] = moveOutHelpKey;
                DataColumn moveOutLine = new DataColumn("gcMoveOutLine", typeof(string));
                // A new row defaults to the cancel-contact line and to mode NONE until a fill or
                // an edit changes it.
                moveOutLine.DefaultValue = Converter.CastToString(MoveOutHelpLines.CANCELCONTACT);
                DataColumn moveOutHelpMode = new DataColumn("gcMoveOutHelpMode", typeof(string));
                moveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;
                moveOutHelpDataTable.Columns.Add(moveOutHelpKey);
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
                moveOutHelpDataTable.Columns.Add(moveOutLine);
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
                moveOutHelpDataTable.Columns.Add(moveOutHelpMode);
                moveOutHelpDataTable.PrimaryKey = primaryKeys;
            }
            catch
            {
                r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create MoveOutHelp datatable in CreateMoveOutHelp().");
            }
            return r;
        }
        private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, GridState.GridRow moveOutHelpGridRow, MoveOutSetupMode moveOutHelpMode)
        {
            Result r = Result.Success;
            try
            {
                // Any exception while reading or converting the grid cells is caught and reported
                // as FAILEDOperation.
                int moveOutHelpKey = Converter.CastToInt(moveOutHelpGridRow.Cells["gcMoveOutHelpKey"].Value);
                string helpLinkText = Converter.CastToString(moveOutHelpGridRow.Cells["gcHelpLinkText"].Value);
                int knowledgeBaseKey = Converter.CastToInt(moveOutHelpGridRow.Cells["gcKnowledgeBaseKey"].Value);
                string knowledgeBaseDescription = Converter.CastToString(moveOutHelpGridRow.Cells["gcKnowledgeBaseDescription"].Value);
                int displayOrder = Converter.CastToInt(moveOutHelpGridRow.Cells["gcDisplayOrder"].Value);
                r += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpKey, helpLinkText, knowledgeBaseKey, knowledgeBaseDescription, displayOrder, moveOutHelpMode);
            }
            catch
            {
                r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
            }
            return r;
        }
        private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, int moveOutHelpKey, string helpLinkText, int knowledgeBaseKey, string knowledgeBaseDescription, int displayOrder, MoveOutSetupMode moveOutHelpMode)
        {
            Result r = Result.Success;
            try
            {
                moveOutHelpDataRow["gcMoveOutHelpKey"] = moveOutHelpKey;
                moveOutHelpDataRow["gcHelpLinkText"] = helpLinkText;
                moveOutHelpDataRow["gcKnowledgeBaseKey"] = knowledgeBaseKey;
                moveOutHelpDataRow["gcKnowledgeBaseDescription"] = knowledgeBaseDescription;
                moveOutHelpDataRow["gcDisplayOrder"] = displayOrder;
                // Once a row's mode is ADD it is not overwritten, so an unsaved new row keeps ADD
                // through later edits.
                if (!moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                {
                    moveOutHelpDataRow["gcMoveOutHelpMode"] = moveOutHelpMode;
                }
            }
            catch
            {
                r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
            }
            return r;
        }
        private Result LoadMoveOutHelp(ref DataTable moveOutHelpDataTable)
        {
            Result r = Result.Success;
            // Only CANCELCONTACT help lines are loaded, and each one becomes a table row with mode
            // NONE.
            IMoveOutHelpCollection moveOutHelpCollection = ServerApplication.NewComponent(MOVEOUTHELPS_MONIKER, this.CurrentUser) as IMoveOutHelpCollection;
            if (moveOutHelpCollection != null)
            {
                r += moveOutHelpCollection.LoadMoveOutHelp(MoveOutHelpLines.CANCELCONTACT);
                if (r.IsSuccess)
                {
                    DataRow moveOutHelpDataRow;
                    foreach (IMoveOutHelp moveOutHelp in moveOutHelpCollection)
                    {
                        moveOutHelpDataRow = moveOutHelpDataTable.NewRow();
                        r += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelp.MoveOutHelpKey, moveOutHelp.HelpLinkText, moveOutHelp.KnowledgeBase.KnowledgeBaseKey, moveOutHelp.KnowledgeBase.Description, moveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);
                        // A row is added even if its fill reported a failure, and that failure
                        // still reaches the returned result.
                        moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
                    }
                    // Marks all loaded rows as unchanged, which gives the baseline that later
                    // edits change.
                    moveOutHelpDataTable.AcceptChanges();
                }
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to load MoveOutHelp datatable in LoadMoveOutHelp().");
            }

            return r;
        }
        private Result LoadMoveOutSetup()
        {
            Result r = Result.Success;
            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                // Loads using the MoveOutSetupKey that InitView set on this same component.
                r += moveOutSetup.LoadByKey();
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
            }
            return r;
        }
        private Result RenderMoveOutHelp()
        {
            Result r = Result.Success;
            DataTable moveOutHelpData;
            // Each step runs only if the earlier ones succeeded. The table is stored in state only
            // when all four succeed, so after a failed load the edit handlers find no table and
            // report that state could not be read.
            r += CreateMoveOutHelp(out moveOutHelpData);
            if (r.IsSuccess)
            {
                r += LoadMoveOutHelp(ref moveOutHelpData);
            }
            if (r.IsSuccess)
            {
                r += BindMoveOutHelp(ref moveOutHelpData);
            }
            if (r.IsSuccess)
            {
                r += LoadMoveOutSetup();
            }
            if (r.IsSuccess)
            {
                this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpData);
            }
            return r;
        }
        private Result SaveMoveOutSetup()
        {
            Result r = Result.Success;
            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                // Update is skipped when the component reports no changes.
                if (moveOutSetup.IsDirty())
                {
                    r += moveOutSetup.Update();
                }
            }
            else
            {
                r += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
            }
            return r;
        }
        private Result SetKnowledgeBaseKey(int knowledgeBaseKey)
        {
            Result r = Result.Success;
            GridState moveOutHelpGrid = null;
            try
            {
                // Unlike GetControlValueContaining, this scan matches the key exactly against the
                // grid ID.
                IDictionaryEnumerator enumerator = this.VContext.ControlValues.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (Converter.CastToString(enumerator.Key).Equals(MOVEOUTHELP_GRID) && enumerator.Value is GridState)
                    {
                        moveOutHelpGrid = (GridState)enumerator.Value;
                        break;
                    }
                }
            }
            catch
            {
                r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to set KnowledgeBase Key in SetKnowledgeBaseKey().");
            }
            // If no matching grid state was found, nothing is set and success is returned.
            if (r.IsSuccess && moveOutHelpGrid != null)
            {
                // Writes the key into the grid row identified by "_EDITOR_RECORD_".
                r += moveOutHelpGrid.SetCellValue("_EDITOR_RECORD_", moveOutHelpGrid.Columns["gcKnowledgeBaseKey"], knowledgeBaseKey);
            }
            return r;
        }
        private Result SetMoveOutHelpDisplayOrder(DataTable moveOutHelpDataTable)
        {
            Result r = Result.Success;
            // Counting starts at NullDefault.IntDefault, and the counter is incremented before
            // each use.
            int displayOrder = NullDefault.IntDefault;
            try
            {
                // Rows not marked DELETE are sorted by their current order and renumbered one
                // after another. For example, with the counter at n, orders 2, 5 and 1000 become
                // n+1, n+2 and n+3. Only rows whose order changes are touched; a NONE row among
                // them becomes UPDATE, and ADD rows stay ADD.
                DataRow[] moveOutHelpData = moveOutHelpDataTable.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");
                foreach (DataRow dataRow in moveOutHelpData)
                {
                    displayOrder++;
                    if (!dataRow["gcDisplayOrder"].Equals(displayOrder))
                    {
                        dataRow["gcDisplayOrder"] = displayOrder;
                        if (dataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
                        {
                            dataRow["gcMoveOutHelpMode"] = Converter.CastToString(MoveOutSetupMode.UPDATE);
                        }
                    }
                }
                // Clears the row state again; the modes carry the changes to ManageMoveOutHelp.
                moveOutHelpDataTable.AcceptChanges();
            }
            catch
            {
                r += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to MoveOutHelp display order in SetMoveOutHelpDisplayOrder().");
            }
            return r;
        }
        #endregion

        #region Result Codes
        /// <summary>
        /// Codes used in this class's error results: NULLComponent for a missing component,
        /// FAILEDOperation for caught or rejected operations, and NOTFOUNDControl for a missing
        /// grid or state table.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponent = 0L;
            public const long FAILEDOperation = 1L;
            public const long NOTFOUNDControl = 2L;
        }
        #endregion
    }
    #endregion
}
