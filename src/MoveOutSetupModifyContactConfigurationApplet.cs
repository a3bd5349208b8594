/*
 * Edits the list of help links shown for the modify-contact move-out line in a modal window, and
 * saves that list together with a move-out setup record. The setup component is created in
 * SetDefaultValues, keyed in InitView and loaded during InitialLoad, which also builds a DataTable
 * of help rows and keeps it in applet state. The add, update and delete handlers each read the
 * posted grid, change that stored table, record the change in the gcMoveOutHelpMode column and
 * rebind the grid. Save renumbers the display order, hands the whole table to
 * IMoveOutHelp.ManageMoveOutHelp, updates the setup if it changed and closes the window.
 */
using Welririx.Billing.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.WebServices.Extensions;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System;
using System.Collections;
using System.Data;

namespace Welririx.Billing
{
    /// <summary>
    /// Child applet behind the modal page; every handler reports problems by adding a Core.Result
    /// rather than throwing.
    /// </summary>
    public class MoveOutSetupModifyContactConfigurationApplet : ChildVisualApplet
    {
        /// <summary>
        /// ID under which the setup component is stored in and fetched from CompList.
        /// </summary>
        private const string MOVEOUTSETUP = "MoveOutSetup";

        private const string MOVEOUTSETUP_MONIKER = "Welririx.Billing.MoveOutSetup";
        private const string MOVEOUTHELP_MONIKER = "Welririx.Billing.MoveOutHelp";
        private const string MOVEOUTHELPS_MONIKER = "Welririx.Billing.MoveOutHelpCollection";

        /// <summary>
        /// Child applet opened to pick a knowledge base entry for a help row.
        /// </summary>
        private const string KNOWLEDGEBASE_APPLET = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

        /// <summary>
        /// State key of the working help DataTable, shared by every handler between postbacks.
        /// </summary>
        private const string MOVEOUTHELP_DATATABLE = "MoveOutHelp";
        /// <summary>
        /// ID of the help grid on the page; its column names match the DataTable columns built in
        /// CreateMoveOutHelp.
        /// </summary>
        private const string MOVEOUTHELP_GRID = "gdModifyContact";

        private const string PAGE = "MoveOutSetupModifyContactConfiguration.aspx";

        /// <summary>
        /// Size in pixels of the modal window opened by InitView.
        /// </summary>
        private const int PAGE_WIDTH = 590;
        private const int PAGE_HEIGHT = 225;

        protected override string PageUrl
        {
            get { return PagePath + "/MoveOutSetupModifyContactConfiguration.aspx"; }
        }

        public MoveOutSetupModifyContactConfigurationApplet() { }

        /// <summary>
        /// Drops the stored help table so a later session starts from a fresh load.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            ClearStateValue(MOVEOUTHELP_DATATABLE);
        }

        /// <summary>
        /// Puts an empty setup component into CompList. InitView, LoadMoveOutSetup and
        /// SaveMoveOutSetup all fetch it by MOVEOUTSETUP, so this has to run first.
        /// </summary>
        protected override Core.Result SetDefaultValues()
        {
            Core.Result result = Core.Result.Success;

            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // If the component cannot be created, nothing is added and no error is raised; the
                // later lookups then report NULLComponent.
                IMoveOutSetup moveOutSetup1 = ServerApplication.NewComponent(MOVEOUTSETUP_MONIKER, base.CurrentUser) as IMoveOutSetup;
                if (moveOutSetup1 != null)
                {
                    this.CompList.Add(moveOutSetup1, MOVEOUTSETUP);
                }
            }

            return result;
        }

        /// <summary>
        /// Entry point for the parent. It stores the setup key on the component (it is loaded later
        /// in LoadMoveOutSetup) and then opens the modal page. The window is not opened if the
        /// component is missing.
        /// </summary>
        public Core.Result InitView(int moveOutSetupKey)
        {
            Core.Result result = Core.Result.Success;

            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                moveOutSetup.MoveOutSetupKey = moveOutSetupKey;
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unabel to retrieve the MoveOutSetup component from complist in InitView().");
            }

            if (result.IsSuccess)
            {
                // The window title comes from the local string resource "title".
                result += base.OpenModalWindow(PageUrl, PAGE_WIDTH, PAGE_HEIGHT, ServerApplication.Strings.LoadLocalString("title", this));
            }

            return result;
        }

        /// <summary>
        /// First load of the page: builds, fills and binds the help table once the base load has
        /// succeeded.
        /// </summary>
        protected override Core.Result InitialLoad()
        {
            Core.Result result = Core.Result.Success;

            result += base.InitialLoad();

            if (result.IsSuccess)
            {
                result += RenderMoveOutHelp();
            }

            return result;
        }

        /// <summary>
        /// Opens the knowledge base search; OnCloseKnowledgeBase is called back when it closes.
        /// </summary>
        public Core.Result OnClickKnowledgeBase()
        {
            Core.Result result = Core.Result.Success;

            result += base.CallChildApplet(KNOWLEDGEBASE_APPLET, new EventDelegate(OnCloseKnowledgeBase), null);

            return result;
        }

        /// <summary>
        /// Callback from the knowledge base applet. It expects the selected grid state as the first
        /// argument; when no arguments come back, or the first one is not a GridState, it does
        /// nothing and returns success.
        /// </summary>
        public Core.Result OnCloseKnowledgeBase(params object[] knowledgeBase)
        {
            Core.Result result = Core.Result.Success;

            if ((knowledgeBase != null) && (knowledgeBase.Length > 0) && (knowledgeBase[0] is GridState))
            {
                GridState knowledgeBaseGrid = (GridState)knowledgeBase[0];

                int knowledgeBaseKey = Converter.CastToInt(knowledgeBaseGrid.SelectedKey);

                // Only keys above 1 count as a selection; 0 or 1 gives a FAILEDOperation error and
                // nothing is written.
                if (knowledgeBaseKey > 1)
                {
                    // Takes the description from the first selected row. This assumes SelectedRows
                    // is not empty whenever the key is above 1.
                    object knowledgeBaseDescription = knowledgeBaseGrid.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;

                    // Shows the description in the control that raised the event, then puts the
                    // key into the grid's editor record.
                    result += base.SetControlValueContaining(base.VContext.SourceID, knowledgeBaseDescription);

                    if (result.IsSuccess)
                    {
                        result += SetKnowledgeBaseKey(knowledgeBaseKey);
                    }
                }
                else
                {
                    result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to retrive the KnowledgeBase Key in OnCloseKnowledgeBase().");
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a row from the grid to the stored table. Only AddedRows[0] is used. An empty
        /// AddedRows does nothing and returns success.
        /// </summary>
        public Core.Result OnClickModifyContactAdd()
        {
            Core.Result result = Core.Result.Success;

            GridState moveOutHelpGrid = base.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                if (moveOutHelpGrid.AddedRows.Count > 0)
                {
                    DataTable moveOutHelpDataTable = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpDataTable != null)
                    {
                        // NewRow gives the next auto-increment gcMoveOutHelpID, starting at 1000
                        // and going up by 1.
                        DataRow moveOutHelpDataRow = moveOutHelpDataTable.NewRow();

                        // Fill marks the new row ADD, because its mode column does not already
                        // hold ADD.
                        result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpGrid.AddedRows[0], MoveOutSetupMode.ADD);

                        if (result.IsSuccess)
                        {
                            // The new row's display order is set to its ID. For example, the first
                            // added row gets ID 1000 and display order 1000, so it sorts after
                            // rows with lower orders until SetMoveOutHelpDisplayOrder renumbers
                            // everything on save.
                            moveOutHelpDataRow["gcDisplayOrder"] = moveOutHelpDataRow["gcMoveOutHelpID"];

                            moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
                            // AcceptChanges clears RowState, so from here on only
                            // gcMoveOutHelpMode records what happened to the row.
                            moveOutHelpDataTable.AcceptChanges();

                            this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
                        }

                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp(ref moveOutHelpDataTable);
                        }
                    }
                    else
                    {
                        result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyContactAdd().");
                    }
                }
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyContactAdd().");
            }

            return result;
        }

        /// <summary>
        /// Removes or marks the first deleted grid key in the stored table. Rows.Find works because
        /// gcMoveOutHelpID is the primary key.
        /// </summary>
        public Core.Result OnClickModifyContactDelete()
        {
            Core.Result result = Core.Result.Success;

            GridState moveOutHelpGrid = base.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                if (moveOutHelpGrid.DeletedKeys.Count > 0)
                {
                    DataTable moveOutHelpDataTable = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpDataTable != null)
                    {
                        DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(moveOutHelpGrid.DeletedKeys[0]);

                        // A row marked ADD exists only in this table, so it is deleted outright.
                        // Any other row is kept and marked DELETE, so the save can act on it while
                        // BindMoveOutHelp hides it.
                        if (moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                        {
                            moveOutHelpDataRow.Delete();
                        }
                        else
                        {
                            moveOutHelpDataRow["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
                        }

                        // Commits the Delete(), which physically removes an ADD row from the table
                        // before it is stored.
                        moveOutHelpDataTable.AcceptChanges();

                        this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);

                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp(ref moveOutHelpDataTable);
                        }
                    }
                    else
                    {
                        result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyContactDelete().");
                    }
                }
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyContactDelete().");
            }

            return result;
        }

        /// <summary>
        /// Copies the first updated grid row back into the stored row with the same
        /// gcMoveOutHelpID.
        /// </summary>
        public Core.Result OnClickModifyContactUpdate()
        {
            Core.Result result = Core.Result.Success;

            GridState moveOutHelpGrid = base.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
            if (moveOutHelpGrid != null)
            {
                if (moveOutHelpGrid.UpdatedRows.Count > 0)
                {
                    DataTable moveOutHelpDataTable = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                    if (moveOutHelpDataTable != null)
                    {
                        DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(moveOutHelpGrid.UpdatedRows[0].Cells["gcMoveOutHelpID"].Value);

                        // The mode becomes UPDATE unless the row is ADD. An added row that is
                        // later edited therefore stays ADD and is still handled as new when saved.
                        result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpGrid.UpdatedRows[0], MoveOutSetupMode.UPDATE);

                        if (result.IsSuccess)
                        {
                            moveOutHelpDataRow.AcceptChanges();
                            this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
                        }

                        if (result.IsSuccess)
                        {
                            result += BindMoveOutHelp(ref moveOutHelpDataTable);
                        }
                    }
                    else
                    {
                        result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyContactUpdate().");
                    }
                }
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyContactUpdate().");
            }

            return result;
        }

        /// <summary>
        /// Saves everything. If page validation fails it returns success and does nothing. The
        /// steps run in order (renumber, save help rows, update setup, close), and each step runs
        /// only if the previous one succeeded.
        /// </summary>
        public Core.Result OnSaveModifyContact()
        {
            Core.Result result = Core.Result.Success;

            if (base.ValidatePageControls())
            {
                DataTable moveOutHelpDataTable = this.GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
                if (moveOutHelpDataTable != null)
                {
                    IMoveOutHelp moveOutHelp = base.NewComponent(MOVEOUTHELP_MONIKER, base.CurrentUser) as IMoveOutHelp;
                    if (moveOutHelp != null)
                    {
                        // Renumbering runs first, so the rows passed to ManageMoveOutHelp already
                        // carry their final display order and mode.
                        result += SetMoveOutHelpDisplayOrder(moveOutHelpDataTable);

                        if (result.IsSuccess)
                        {
                            // The whole table is passed on, including rows marked DELETE that the
                            // grid does not show.
                            result += moveOutHelp.ManageMoveOutHelp(moveOutHelpDataTable);
                        }

                        if (result.IsSuccess)
                        {
                            result += SaveMoveOutSetup();
                        }

                        if (result.IsSuccess)
                        {
                            result += CloseWindow();
                        }
                    }
                    else
                    {
                        result += new Core.Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutHelp component in OnSaveModifyContact().");
                    }
                }
                else
                {
                    result += new Core.Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get MoveOutHelp grid in OnClickModifyContactAdd().");
                }
            }

            return result;
        }

        /// <summary>
        /// Rebinds the grid to the table through its default view. It uses the Grid control when
        /// the page has one; otherwise it uses the GridState found among the posted control values.
        /// </summary>
        private Core.Result BindMoveOutHelp(ref DataTable moveOutHelpDataTable)
        {
            Core.Result result = Core.Result.Success;

            // Hides rows marked DELETE from the grid without removing them from the table.
            moveOutHelpDataTable.DefaultView.RowFilter = "gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'";

            Grid moveOutHelpGrid = base.FindControl(MOVEOUTHELP_GRID) as Grid;
            if (moveOutHelpGrid != null)
            {
                result += moveOutHelpGrid.AddData(moveOutHelpDataTable);
            }
            else
            {
                GridState moveOutHelpGridState = base.GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
                if (moveOutHelpGridState != null)
                {
                    result += moveOutHelpGridState.AddData(moveOutHelpDataTable);
                }
                else
                {
                    result += new Core.Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to retrieve the MoveOutHelp grid in BindMoveOutHelp().");
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the empty schema of the help table. Any exception leaves an empty table behind
        /// and returns FAILEDOperation.
        /// </summary>
        private Core.Result CreateMoveOutHelp(out DataTable moveOutHelpDataTable)
        {
            Core.Result result = Core.Result.Success;

            moveOutHelpDataTable = new DataTable();

            try
            {
                DataColumn[] primaryKey = new DataColumn[1];

                DataColumn gcMoveOutHelpID = new DataColumn("gcMoveOutHelpID", typeof(int));

                // Client-side IDs are generated from 1000 upward. They key rows for Find and for
                // the grid; the stored key is kept separately in gcMoveOutHelpKey.
                gcMoveOutHelpID.ReadOnly = true;
                gcMoveOutHelpID.AutoIncrement = true;
                gcMoveOutHelpID.AutoIncrementSeed = 1000;
                gcMoveOutHelpID.AutoIncrementStep = 1;
                gcMoveOutHelpID.Unique = true;

                primaryKey[0] = gcMoveOutHelpID;

                DataColumn gcMoveOutLine = new DataColumn("gcMoveOutLine", typeof(string));

                // Every row belongs to the modify-contact help line unless it is set otherwise.
                gcMoveOutLine.DefaultValue = Converter.CastToString(MoveOutHelpLines.MODIFY_CONTACT);

                DataColumn gcMoveOutHelpMode = new DataColumn("gcMoveOutHelpMode", typeof(string));

                // Rows start as NONE, meaning unchanged since loading.
                gcMoveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;

                moveOutHelpDataTable.Columns.Add(gcMoveOutHelpID);
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
                moveOutHelpDataTable.Columns.Add(gcMoveOutLine);
                moveOutHelpDataTable.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
                moveOutHelpDataTable.Columns.Add(gcMoveOutHelpMode);

                // Setting the primary key is what makes Rows.Find by gcMoveOutHelpID possible in
                // the delete and update handlers.
                moveOutHelpDataTable.PrimaryKey = primaryKey;
            }
            catch
            {
                result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create MoveOutHelp datatable in CreateMoveOutHelp().");
            }

            return result;
        }

        /// <summary>
        /// Reads the editable cells of a posted grid row, converts them to typed values and passes
        /// them to the overload below. A missing cell or a failed conversion gives FAILEDOperation.
        /// </summary>
        private Core.Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, GridState.GridRow moveOutHelpGridRow, MoveOutSetupMode moveOutHelpMode)
        {
            Core.Result result = Core.Result.Success;

            try
            {
                int moveOutHelpKey = Converter.CastToInt(moveOutHelpGridRow.Cells["gcMoveOutHelpKey"].Value);
                string helpLinkText = Converter.CastToString(moveOutHelpGridRow.Cells["gcHelpLinkText"].Value);
                int knowledgeBaseKey = Converter.CastToInt(moveOutHelpGridRow.Cells["gcKnowledgeBaseKey"].Value);
                string knowledgeBaseDescription = Converter.CastToString(moveOutHelpGridRow.Cells["gcKnowledgeBaseDescription"].Value);
                int displayOrder = Converter.CastToInt(moveOutHelpGridRow.Cells["gcDisplayOrder"].Value);

                result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpKey, helpLinkText, knowledgeBaseKey, knowledgeBaseDescription, displayOrder, moveOutHelpMode);
            }
            catch
            {
                result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
            }

            return result;
        }

        /// <summary>
        /// Writes the values into the row and sets the mode. A row already marked ADD keeps ADD
        /// whatever mode is passed in.
        /// </summary>
        private Core.Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, int moveOutHelpKey, string helpLinkText, int knowledgeBaseKey, string knowledgeBaseDescription, int displayOrder, MoveOutSetupMode moveOutHelpMode)
        {
            Core.Result result = Core.Result.Success;

            try
            {
                moveOutHelpDataRow["gcMoveOutHelpKey"] = moveOutHelpKey;
                moveOutHelpDataRow["gcHelpLinkText"] = helpLinkText;
                moveOutHelpDataRow["gcKnowledgeBaseKey"] = knowledgeBaseKey;
                moveOutHelpDataRow["gcKnowledgeBaseDescription"] = knowledgeBaseDescription;
                moveOutHelpDataRow["gcDisplayOrder"] = displayOrder;

                if (!moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
                {
                    moveOutHelpDataRow["gcMoveOutHelpMode"] = moveOutHelpMode;
                }
            }
            catch
            {
                result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
            }

            return result;
        }

        /// <summary>
        /// Fills the table with the saved help entries for the modify-contact line, one row per
        /// entry, each with mode NONE.
        /// </summary>
        private Core.Result LoadMoveOutHelp(ref DataTable moveOutHelpDataTable)
        {
            Core.Result result = Core.Result.Success;

            IMoveOutHelpCollection moveOutHelps = ServerApplication.NewComponent(MOVEOUTHELPS_MONIKER, CurrentUser) as IMoveOutHelpCollection;
            if (moveOutHelps != null)
            {
                result += moveOutHelps.LoadMoveOutHelp(MoveOutHelpLines.MODIFY_CONTACT);

                if (result.IsSuccess)
                {
                    foreach (IMoveOutHelp moveOutHelp in moveOutHelps)
                    {
                        DataRow moveOutHelpDataRow = moveOutHelpDataTable.NewRow();

                        // Each entry's key and description are read through its KnowledgeBase
                        // object.
                        result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelp.MoveOutHelpKey, moveOutHelp.HelpLinkText, moveOutHelp.KnowledgeBase.KnowledgeBaseKey, moveOutHelp.KnowledgeBase.Description, moveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);

                        moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
                    }

                    // Marks all loaded rows as unchanged, so RowState says nothing about later
                    // edits.
                    moveOutHelpDataTable.AcceptChanges();
                }
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to load MoveOutHelp datatable in LoadMoveOutHelp().");
            }

            return result;
        }

        /// <summary>
        /// Loads the setup record for the key set in InitView.
        /// </summary>
        private Core.Result LoadMoveOutSetup()
        {
            Core.Result result = Core.Result.Success;

            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                result += moveOutSetup.LoadByKey();
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
            }

            return result;
        }

        /// <summary>
        /// Initial pipeline: create the schema, load the entries, bind the grid, then load the
        /// setup. Each step runs only if the previous one succeeded.
        /// </summary>
        private Core.Result RenderMoveOutHelp()
        {
            Core.Result result = Core.Result.Success;

            DataTable moveOutHelpDataTable = null;

            result += CreateMoveOutHelp(out moveOutHelpDataTable);

            if (result.IsSuccess)
            {
                result += LoadMoveOutHelp(ref moveOutHelpDataTable);
            }

            if (result.IsSuccess)
            {
                result += BindMoveOutHelp(ref moveOutHelpDataTable);
            }

            if (result.IsSuccess)
            {
                result += LoadMoveOutSetup();
            }

            if (result.IsSuccess)
            {
                // The table is stored only on full success. After a failure, later handlers find
                // no table and report their "Unable to get state values" error.
                this.SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
            }

            return result;
        }

        /// <summary>
        /// Writes the setup component back only when it reports changes; otherwise it returns
        /// success without calling Update.
        /// </summary>
        private Core.Result SaveMoveOutSetup()
        {
            Core.Result result = Core.Result.Success;

            IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
            if (moveOutSetup != null)
            {
                if (moveOutSetup.IsDirty())
                {
                    result += moveOutSetup.Update();
                }
            }
            else
            {
                result += new Core.Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
            }

            return result;
        }

        /// <summary>
        /// Puts the chosen knowledge base key into the help grid's editor record. It scans the
        /// posted control values for an exact match on the grid ID. If no match is found, nothing
        /// is set and success is returned.
        /// </summary>
        private Core.Result SetKnowledgeBaseKey(int knowledgeBaseKey)
        {
            Core.Result result = Core.Result.Success;

            GridState moveOutHelpGridState = null;

            try
            {
                IDictionaryEnumerator chvs = base.VContext.ControlValues.GetEnumerator();
                while (chvs.MoveNext())
                {
                    if (Converter.CastToString(chvs.Key).Equals(MOVEOUTHELP_GRID) && (chvs.Value is GridState))
                    {
                        moveOutHelpGridState = (GridState)chvs.Value;
                        break;
                    }
                }
            }
            catch
            {
                result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to set KnowledgeBase Key in SetKnowledgeBaseKey().");
            }

            if (result.IsSuccess && moveOutHelpGridState != null)
            {
                // "_EDITOR_RECORD_" targets the row currently being edited, not a stored data row.
                result += moveOutHelpGridState.SetCellValue("_EDITOR_RECORD_", moveOutHelpGridState.Columns["gcKnowledgeBaseKey"], knowledgeBaseKey);
            }

            return result;
        }

        /// <summary>
        /// Renumbers every row not marked DELETE into a consecutive sequence, following their
        /// current gcDisplayOrder.
        /// </summary>
        private Core.Result SetMoveOutHelpDisplayOrder(DataTable moveOutHelpDataTable)
        {
            Core.Result result = Core.Result.Success;

            // Counting starts one above NullDefault.IntDefault, since the value is increased
            // before it is used.
            int displayOrder = NullDefault.IntDefault;

            try
            {
                // Sorting ascending keeps the relative order. With start value s, rows with orders
                // 2, 5 and 1000 become s+1, s+2 and s+3.
                DataRow[] moveOutHelpDataRows = moveOutHelpDataTable.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

                foreach (DataRow moveOutHelpDataRow in moveOutHelpDataRows)
                {
                    displayOrder++;

                    // Only rows whose number actually changes are touched.
                    if (!moveOutHelpDataRow["gcDisplayOrder"].Equals(displayOrder))
                    {
                        moveOutHelpDataRow["gcDisplayOrder"] = displayOrder;

                        // A renumbered unchanged row becomes UPDATE so the save persists its new
                        // order; ADD and UPDATE rows keep their mode.
                        if (moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
                        {
                            moveOutHelpDataRow["gcMoveOutHelpMode"] = Converter.CastToString(MoveOutSetupMode.UPDATE);
                        }
                    }
                }
                moveOutHelpDataTable.AcceptChanges();
            }
            catch
            {
                result += new Core.Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to MoveOutHelp display order in SetMoveOutHelpDisplayOrder().");
            }

            return result;
        }

        #region " Structures "

        /// <summary>
        /// Result codes used by this applet's error results.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponent = 0;
            public const long FAILEDOperation = 1;
            public const long NOTFOUNDControl = 2;
        }

        #endregion
    }
}
