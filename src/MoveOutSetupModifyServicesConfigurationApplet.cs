/*
 * Lets a user edit the move-out help entries (link text, knowledge base, display order) in a modal
 * page and save them along with the move-out setup. SetDefaultValues puts a MoveOutSetup component
 * into CompList, and InitView sets its key and opens the page. InitialLoad then builds a working
 * DataTable, fills it from the help collection, binds it to the grid, loads the setup and stores
 * the table in applet state. The add, delete and update handlers each read that table from state,
 * mark the affected row's gcMoveOutHelpMode, store the table again and rebind the grid.
 * OnSaveModifyServices renumbers the rows, passes the table to ManageMoveOutHelp, updates the
 * setup and closes the window.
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

namespace Welririx.Billing
{
	/// <summary>
	/// This applet class contains the methods that deliver the server side logic related to to the MoveOutSetup.
	/// </summary>
	public class MoveOutSetupModifyServicesConfigurationApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region Private Members
		/// <summary>
		/// Key for the MoveOutSetup component in CompList; SetDefaultValues, InitView,
		/// LoadMoveOutSetup and SaveMoveOutSetup all look the component up by this value.
		/// </summary>
		private const string MOVEOUTSETUP							= "MoveOutSetup";

		private const string MOVEOUTSETUP_MONIKER					= "Welririx.Billing.MoveOutSetup";

		/// <summary>
		/// The single-help moniker is used to create the saving component, and the collection
		/// moniker is used to load the existing entries.
		/// </summary>
		private const string MOVEOUTHELP_MONIKER					= "Welririx.Billing.MoveOutHelp";
		private const string MOVEOUTHELPS_MONIKER					= "Welririx.Billing.MoveOutHelpCollection";



		/// <summary>
		/// Child applet opened by OnClickKnowledgeBase; when it closes, control returns to
		/// OnCloseKnowledgeBase.
		/// </summary>
		private const string KNOWLEDGEBASE_APPLET					= "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

		/// <summary>
		/// State key of the working DataTable that is kept between postbacks and cleared in
		/// CleanUpStateSettings.
		/// </summary>
		private const string MOVEOUTHELP_DATATABLE					= "MoveOutHelp";
		/// <summary>
		/// Grid control ID, also used as the key when searching posted control values.
		/// </summary>
		private const string MOVEOUTHELP_GRID						= "gdModifyServices";

		private const string PAGE									=  "MoveOutSetupModifyServicesConfiguration.aspx";
		private const int PAGE_WIDTH								= 590;
		private const int PAGE_HEIGHT								= 350;

		// Error codes
		public struct ResultCodesApplet
		{
			public const long NULLComponent							= 0;
			public const long FAILEDOperation						= 1;
			public const long NOTFOUNDControl						= 2;
		}
		#endregion

		/// <summary>
		/// Property that returns the URL of the page of this applet.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				// Produces the modal page address that InitView opens, using the size below.
				return base.PagePath + "/" + PAGE;
			}
		}

		/// <summary>
		/// Constructor for the class.
		/// </summary>
		public MoveOutSetupModifyServicesConfigurationApplet() : base()
		{
		}

		#region Initialization Functions
		/// <summary>
		/// This method Clears DataTable state values.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			// Drops the stored help table, so the next InitialLoad rebuilds it from the
			// collection.
			ClearStateValue(MOVEOUTHELP_DATATABLE);
		}
        
		/// <summary>
		/// Creates object you need, like components, that the logic will use.
		/// </summary>
		/// <returns>Success or Failure</returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			// Results accumulate with +=, so any failure from the base class stops the component
			// from being created.
			result += base.SetDefaultValues();

			if (result.IsSuccess)
			{
				// If the cast yields null, nothing is added here and no error is raised; InitView,
				// LoadMoveOutSetup and SaveMoveOutSetup then report NULLComponent.
				IMoveOutSetup moveOutSetup = ServerApplication.NewComponent(MOVEOUTSETUP_MONIKER, this.CurrentUser) as IMoveOutSetup;
				
				if (moveOutSetup != null)
				{
					this.CompList.Add(moveOutSetup, MOVEOUTSETUP);
				}
			}

			return result;
		}
		#endregion

		#region Page Initialization Functions
		/// <summary>
		/// Re-initializes the MoveOutSetup component and opens MoveOutSetupModifyServicesConfiguration.aspx.
		/// </summary>
		/// <param name="moveOutSetupKey">A MoveOutSetup key.</param>
		/// <returns>Success or Failure.</returns>
		public Result InitView(int moveOutSetupKey)
		{
			Result result            = Result.Success;

			IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				// LoadMoveOutSetup later calls LoadByKey on this component, so the key must be set
				// here before the page loads.
				moveOutSetup.MoveOutSetupKey = moveOutSetupKey;
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unabel to retrieve the MoveOutSetup component from complist in InitView().");
			}

			// The modal window opens only when the component was found and keyed.
			if (result.IsSuccess)
			{
				result += OpenModalWindow(PageUrl, PAGE_WIDTH, PAGE_HEIGHT, ServerApplication.Strings.LoadLocalString("title", this));
			}

			return result;
		}

		/// <summary>
		/// Renders MoveOutHelp into the MoveOutHelp grid.
		/// </summary>
		/// <returns>Success or failure.</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();
			if (result.IsSuccess)
			{
				// Runs only after the base load succeeds; it builds, fills, binds and stores the
				// help table.
				result += RenderMoveOutHelp();
			}
			
			return result;
		}
		#endregion

		#region MoveOut Help
		/// <summary>
		/// Calls the KnowledgeBase Applet (CRMKnowledgeBaseSearchApplet) to search knowledge bases.
		/// </summary>
		/// <returns>Success or failure.</returns>
		public Result OnClickKnowledgeBase()
		{
			Result result = Result.Success;
			// Passes OnCloseKnowledgeBase as the close callback and no start arguments.
			result += CallChildApplet(KNOWLEDGEBASE_APPLET, new EventDelegate(OnCloseKnowledgeBase), null);
			return result;
		}

		/// <summary>
		/// Sets the KnowledgeBase Description and KnowledgeBase Key on the MoveOutHelp grid.
		/// </summary>
		/// <param name="knowledgeBase">data returned from the Knowledge Base search.</param>
		/// <returns>Success or failure.</returns>
		public Result OnCloseKnowledgeBase(params object[] knowledgeBase)
		{
			Result result = Result.Success;

			// Only a GridState in the first argument is handled; any other input returns Success
			// and changes nothing.
			if (knowledgeBase != null && knowledgeBase.Length > 0 && knowledgeBase[0] is GridState)
			{
				GridState grid = (GridState)knowledgeBase[0];

				int knowledgeBaseKey = Converter.CastToInt(grid.SelectedKey);
				// A selected key of 1 or below counts as no usable selection and is reported as
				// FAILEDOperation.
				if (knowledgeBaseKey > 1)
				{
					// Takes the description from the first selected row and writes it into the
					// control matched by VContext.SourceID.
					object knowledgeBaseDescription = grid.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
					result += SetControlValueContaining(VContext.SourceID, knowledgeBaseDescription);
					if (result.IsSuccess)
					{
						// The key is written into the grid only after the description was set
						// successfully.
						result += SetKnowledgeBaseKey(knowledgeBaseKey);
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to retrive the KnowledgeBase Key in OnCloseKnowledgeBase().");
				}
			}

			return result;
		}
		#endregion

		#region Modify Services grid operations
		/// <summary>
		/// Sets flags accordingly to indicate that a row was added to the MoveOutHelp grid.
		/// </summary>
		/// <returns>Success or failure.</returns>
		public Result OnClickModifyServicesAdd()
		{
			Result result = Result.Success;
			GridState moveOutHelpGrid = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			if (moveOutHelpGrid != null)
			{
				// Only the first added row is processed; when no rows were added, the method
				// returns Success without touching state.
				if (moveOutHelpGrid.AddedRows.Count > 0)
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;

					if (moveOutHelpDataTable != null)
					{
						// NewRow gives the row the next value from the auto-increment
						// gcMoveOutHelpID column.
						DataRow moveOutHelpNewDataRow = moveOutHelpDataTable.NewRow();
						// A new row's mode starts as NONE, so FillMoveOutHelp sets it to ADD.
						result += FillMoveOutHelp(ref moveOutHelpNewDataRow, moveOutHelpGrid.AddedRows[0], MoveOutSetupMode.ADD);
						if (result.IsSuccess)
						{
							// The display order temporarily equals the row ID;
							// SetMoveOutHelpDisplayOrder renumbers it on save. For example, with
							// numbering from 1, orders 1, 2, 3 and a new 1003 become 1, 2, 3, 4.
							moveOutHelpNewDataRow["gcDisplayOrder"] = moveOutHelpNewDataRow["gcMoveOutHelpID"];
							moveOutHelpDataTable.Rows.Add(moveOutHelpNewDataRow);

							// Resets row states, so the pending action is recorded only in
							// gcMoveOutHelpMode and not in RowState.
							moveOutHelpDataTable.AcceptChanges();

							SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
						}
					

						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyServicesAdd().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyServicesAdd().");
			}

			return result;
		}

		/// <summary>
		/// Sets flags accordingly to indicate that a row was deleted from the MoveOutHelp grid.
		/// </summary>
		/// <returns>Success or failure.</returns>
		public Result OnClickModifyServicesDelete()
		{
			Result result = Result.Success;
			GridState moveOutHelpGrid = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			if (moveOutHelpGrid != null)
			{
				// Only the first deleted key is processed.
				if (moveOutHelpGrid.DeletedKeys.Count > 0)
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;

					if (moveOutHelpDataTable != null)
					{
						// Find searches by the primary key gcMoveOutHelpID that CreateMoveOutHelp
						// set.
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(moveOutHelpGrid.DeletedKeys[0]);
						// A row added in this session is removed outright. Other rows stay in the
						// table marked DELETE, so ManageMoveOutHelp receives them, while the
						// grid's row filter hides them.
						if (moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
						{
							moveOutHelpDataRow.Delete();
						}
						else
						{
							moveOutHelpDataRow["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
						}

						// For a row on which Delete was called, AcceptChanges removes it from the
						// table.
						moveOutHelpDataTable.AcceptChanges();

						SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);

						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyServicesDelete().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyServicesDelete().");
			}

			return result;
		}

		/// <summary>
		/// Sets flags accordingly to indicate that a row was updated on the MoveOutHelp grid.
		/// </summary>
		/// <returns>Success or failure.</returns>
		public Result OnClickModifyServicesUpdate()
		{
			Result result = Result.Success;
			GridState moveOutHelpGrid = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			if (moveOutHelpGrid != null)
			{
				// Only the first updated row is processed; its gcMoveOutHelpID cell locates the
				// matching table row.
				if (moveOutHelpGrid.UpdatedRows.Count > 0)
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;

					if (moveOutHelpDataTable != null)
					{
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(moveOutHelpGrid.UpdatedRows[0].Cells["gcMoveOutHelpID"].Value);
						// UPDATE applies only to rows not already marked ADD, so a new row that is
						// then edited is still inserted.
						result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpGrid.UpdatedRows[0], MoveOutSetupMode.UPDATE);
						if (result.IsSuccess)
						{
							moveOutHelpDataRow.AcceptChanges();
							
							SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
						}

						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickModifyServicesUpdate().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickModifyServicesUpdate().");
			}

			return result;
		}
		#endregion

		/// <summary>
		/// Saves rows in DataTable (MoveOutHelp) to the database via adds, updates, and deletes.
		/// </summary>
		/// <returns>Success or Failure.</returns>
		public Result OnSaveModifyServices()
		{
			Result result = Result.Success;

			// When page validation fails, nothing is saved and Success is returned.
			if (ValidatePageControls())
			{
				DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
				if (moveOutHelpDataTable != null)
				{
					IMoveOutHelp moveOutHelp = NewComponent(MOVEOUTHELP_MONIKER, this.CurrentUser) as IMoveOutHelp;
					if (moveOutHelp != null)
					{
						// Rows are renumbered before ManageMoveOutHelp receives the table. The
						// setup is saved next, and the window closes only if every earlier step
						// succeeded.
						result += SetMoveOutHelpDisplayOrder(moveOutHelpDataTable);
						if (result.IsSuccess)
						{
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
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutHelp component in OnSaveModifyServices().");
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get MoveOutHelp grid in OnClickModifyServicesAdd().");
				}
			}

			return result;
		}

		#region Helper Functions
		/// <summary>
		/// Binds the MoveOutHelp DataTable to the MoveOutHelp grid.
		/// </summary>
		/// <param name="moveOutHelpDataTable">The MoveOutHelp DataTable.</param>
		/// <returns>Success or failure.</returns>
		private Result BindMoveOutHelp(ref DataTable moveOutHelpDataTable)
		{
			Result result = Result.Success;

			// The view filter hides rows marked DELETE, so the grid shows only rows that are kept
			// or pending.
			moveOutHelpDataTable.DefaultView.RowFilter = string.Concat("gcMoveOutHelpMode <> '", MoveOutSetupMode.DELETE,"'");

			// Binds to the Grid control when it exists on the page; otherwise it binds to the
			// posted GridState for the same ID.
			Grid moveOutHelpGridFind = FindControl(MOVEOUTHELP_GRID) as Grid;
			if (moveOutHelpGridFind != null)
			{
				result += moveOutHelpGridFind.AddData(moveOutHelpDataTable);
			}
			else
			{
				GridState moveOutHelpGridState = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
				if (moveOutHelpGridState != null)
				{
					result += moveOutHelpGridState.AddData(moveOutHelpDataTable);
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to retrieve the MoveOutHelp grid in BindMoveOutHelp().");
				}
			}

			return result;
		}

		/// <summary>
		/// Creates the MoveOutHelp datatable.
		/// </summary>
		/// <param name="moveOutHelpDataTable">The MoveOutHelp datatable.</param>
		/// <returns>Success or failure.</returns>
		private Result CreateMoveOutHelp(out DataTable moveOutHelpDataTable)
		{
			Result result        = Result.Success;
			// The table is created before the try block, so the out parameter is always assigned,
			// even when a later step fails.
			moveOutHelpDataTable = new DataTable();

			try
			{
				//
				// Add Primary Key
				//
				DataColumn[] colsPrimaryKey				= new DataColumn[1];

				// Local row ID used as the primary key: read-only and auto-incremented from 1000
				// in steps of 1, so rows get 1000, 1001, and so on. It is separate from
				// gcMoveOutHelpKey.
				DataColumn colMoveOutHelpID				= new DataColumn("gcMoveOutHelpID", typeof(int));
				colMoveOutHelpID.ReadOnly				= true;
				colMoveOutHelpID.AutoIncrement			= true;
				colMoveOutHelpID.AutoIncrementSeed		= 1000;
				colMoveOutHelpID.AutoIncrementStep		= 1;
				colMoveOutHelpID.Unique					= true;
				colsPrimaryKey[0]						= colMoveOutHelpID;

				DataColumn colMoveOutHelpLine			= new DataColumn("gcMoveOutLine", typeof(string));
				// New rows default to all move-out lines.
				colMoveOutHelpLine.DefaultValue			= Converter.CastToString(MoveOutHelpLines.All);

				DataColumn colMoveOutHelpMode			= new DataColumn("gcMoveOutHelpMode", typeof(string));
				// The NONE default is what lets FillMoveOutHelp and SetMoveOutHelpDisplayOrder
				// tell untouched rows apart.
				colMoveOutHelpMode.DefaultValue			= MoveOutSetupMode.NONE;

				//
				// Add columns
				//
				moveOutHelpDataTable.Columns.Add(colMoveOutHelpID);
				moveOutHelpDataTable.Columns.Add("gcMoveOutHelpKey", typeof(int));
				moveOutHelpDataTable.Columns.Add("gcHelpLinkText", typeof(string));
				moveOutHelpDataTable.Columns.Add("gcKnowledgeBaseKey", typeof(int));
				moveOutHelpDataTable.Columns.Add("gcKnowledgeBaseDescription", typeof(string));
				moveOutHelpDataTable.Columns.Add(colMoveOutHelpLine);
				moveOutHelpDataTable.Columns.Add("gcDisplayOrder", typeof(int));
				moveOutHelpDataTable.Columns.Add(colMoveOutHelpMode);
				// The primary key is required for the Rows.Find calls in the delete and update
				// handlers.
				moveOutHelpDataTable.PrimaryKey = colsPrimaryKey;
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create MoveOutHelp datatable in CreateMoveOutHelp().");
			}

			return result;
		}
		
		/// <summary>
		/// Fills MoveOutHelp DataTable.
		/// </summary>
		/// <param name="moveOutHelpDataRow">The DataRow to fill.</param>
		/// <param name="moveOutHelpGridRow">The GridRow with the MoveOutHelp.</param>
		/// <param name="moveOutHelpMode">The mode used to fill the MoveOutHelp DataRow.</param>
		/// <returns>Success or failure.</returns>
		private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, GridState.GridRow moveOutHelpGridRow, MoveOutSetupMode moveOutHelpMode)
		{
			Result result = Result.Success;
			try
			{
				// The grid's cell names match the table's column names, so values copy across one
				// to one.
				int moveOutHelpKey			= Converter.CastToInt(moveOutHelpGridRow.Cells["gcMoveOutHelpKey"].Value);
				string helpLinkText			= Converter.CastToString(moveOutHelpGridRow.Cells["gcHelpLinkText"].Value);
				int knowledgeBaseKey		= Converter.CastToInt(moveOutHelpGridRow.Cells["gcKnowledgeBaseKey"].Value);
                string knowledgeBaseDescription = Converter.CastToString(moveOutHelpGridRow.Cells["gcKnowledgeBaseDescription"].Value);
				int displayOrder			= Converter.CastToInt(moveOutHelpGridRow.Cells["gcDisplayOrder"].Value);

				result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpKey, helpLinkText, knowledgeBaseKey, knowledgeBaseDescription, displayOrder, moveOutHelpMode);
			}
			catch
			{
				// Any exception while reading cells, including a missing column, becomes
				// FAILEDOperation.
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
			}
			
			return result;
		}

		/// <summary>
		/// Fills MoveOutHelp DataTable.
		/// </summary>
		/// <param name="moveOutHelpDataRow">The DataRow to fill.</param>
		/// <param name="moveOutHelpKey">MoveOutHelpKey.</param>
		/// <param name="helpLinkText">The Move Out help link text.</param>
		/// <param name="knowledgeBaseKey">The KnowledgeBaseKey.</param>
		/// <param name="knowledgeBaseDescription">The KnowlededgeBase Description.</param>
		/// <param name="displayOrder">The DisplayOrder.</param>
		/// <param name="moveOutHelpMode">The mode used to fill the MoveOutHelp DataRow.</param>
		/// <returns>Success or failure.</returns>
		private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, int moveOutHelpKey, string helpLinkText, int knowledgeBaseKey, string knowledgeBaseDescription, int displayOrder, MoveOutSetupMode moveOutHelpMode)
		{
			Result result = Result.Success;

			try
			{
				moveOutHelpDataRow["gcMoveOutHelpKey"]	= moveOutHelpKey;
				moveOutHelpDataRow["gcHelpLinkText"]		= helpLinkText;
				moveOutHelpDataRow["gcKnowledgeBaseKey"]	= knowledgeBaseKey;
				moveOutHelpDataRow["gcKnowledgeBaseDescription"]	= knowledgeBaseDescription;
				moveOutHelpDataRow["gcDisplayOrder"]		= displayOrder;
				// Once a row is ADD it stays ADD, so it is still inserted on save. Otherwise the
				// passed mode replaces the current one.
				if (!moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
				{
					moveOutHelpDataRow["gcMoveOutHelpMode"]				= moveOutHelpMode;
				}
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
			}
			
			return result;
		}

		/// <summary>
		/// Loads MoveOutHelp into the MoveOutHelp DataTable
		/// </summary>
		/// <param name="moveOutHelpDataTable">The MoveOutHelp DataTable.</param>
		/// <returns>Success or Failure.</returns>
		private Result LoadMoveOutHelp(ref DataTable moveOutHelpDataTable)
		{
			Result result = Result.Success;
			IMoveOutHelpCollection moveOutHelps = ServerApplication.NewComponent(MOVEOUTHELPS_MONIKER, this.CurrentUser) as IMoveOutHelpCollection;
			if (moveOutHelps != null)
			{
				// Loads every help entry across all lines into the collection.
				result += moveOutHelps.LoadMoveOutHelp(MoveOutHelpLines.All);
				if (result.IsSuccess)
				{
					DataRow moveOutHelpDataRow;
					foreach (IMoveOutHelp moveOutHelp in moveOutHelps)
					{
						// Each loaded entry becomes a row with mode NONE. NewRow gives it the next
						// local ID, starting at 1000.
						moveOutHelpDataRow = moveOutHelpDataTable.NewRow();
						// A fill failure is added to the result, but the loop continues and the
						// row is still added.
						result += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelp.MoveOutHelpKey, 
							moveOutHelp.HelpLinkText, moveOutHelp.KnowledgeBase.KnowledgeBaseKey,
							moveOutHelp.KnowledgeBase.Description, moveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);
						moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
					}

					// Marks the loaded rows as the unchanged baseline.
					moveOutHelpDataTable.AcceptChanges();
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to load MoveOutHelp datatable in LoadMoveOutHelp().");
			}
			
			return result;
		}

		/// <summary>
		/// Loads the MoveOutSetup for the passed in move out setup key.
		/// </summary>
		/// <returns>Success or failure.</returns>
		private Result LoadMoveOutSetup()
		{
			Result result = Result.Success;

			IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				// Loads by the MoveOutSetupKey that InitView assigned.
				result += moveOutSetup.LoadByKey();
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
			}
			
			return result;
		}

		/// <summary>
		/// Creates and Populates the MoveOut Help datatable, binds the datatable to the MoveOut Help grid, and
		/// saves the MoveOut Help datatable.
		/// </summary>
		/// <returns>Success or failure.</returns>
		private Result RenderMoveOutHelp()
		{
			Result result                = Result.Success;

			DataTable moveOutHelpDataTable = null;

			// Each step runs only if the previous ones succeeded, and the table is stored in state
			// only when all of them worked.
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
				SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
			}

			return result;
		}

		/// <summary>
		/// Saves the MoveOutSetup.
		/// </summary>
		/// <returns>Success or failure.</returns>
		private Result SaveMoveOutSetup()
		{
			Result result = Result.Success;
			
			IMoveOutSetup moveOutSetup = this.CompList.GetByID(MOVEOUTSETUP) as IMoveOutSetup;
			if (moveOutSetup != null)
			{
				// Update is called only when the component reports changes.
				if (moveOutSetup.IsDirty())
				{
					result += moveOutSetup.Update();
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve the MoveOutSetup component from complist in LoadMoveOutSetup().");
			}
			
			return result;
		}

		/// <summary>
		/// Sets the Kowledge Base Key on the MoveOutHelp grid.
		/// </summary>
		/// <param name="knowledgeBaseKey">The KnowledgeBase Key.</param>
		/// <returns>Success or failure.</returns>
		private Result SetKnowledgeBaseKey(int knowledgeBaseKey)
		{
			Result result = Result.Success;

			GridState moveOutHelpGrid = null;
			try
			{
				// Scans the posted control values for an exact key match on the grid ID whose
				// value is a GridState.
				IDictionaryEnumerator controlValues = this.VContext.ControlValues.GetEnumerator();
				while (controlValues.MoveNext())
				{
					if (Converter.CastToString(controlValues.Key).Equals(MOVEOUTHELP_GRID) && controlValues.Value is GridState)
					{
						moveOutHelpGrid = (GridState) controlValues.Value;
						break;
					}
				}
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to set KnowledgeBase Key in SetKnowledgeBaseKey().");
			}

			if (result.IsSuccess && moveOutHelpGrid != null)
			{
				// Writes the key into the gcKnowledgeBaseKey cell of the grid's "_EDITOR_RECORD_"
				// row. If no grid was found, the method returns Success and changes nothing.
				result += moveOutHelpGrid.SetCellValue("_EDITOR_RECORD_", moveOutHelpGrid.Columns["gcKnowledgeBaseKey"], knowledgeBaseKey);
			}
			
			return result;
		}

		/// <summary>
		/// Sets the display order of the MoveOutHelp datatable.
		/// </summary>
		/// <param name="moveOutHelpDataTable">The MoveOutHelp datatable.</param>
		/// <returns>Success or failure.</returns>
		private Result SetMoveOutHelpDisplayOrder(DataTable moveOutHelpDataTable)
		{
			Result result			= Result.Success;
			// The counter is incremented before each use, so numbering starts at
			// NullDefault.IntDefault + 1.
			int countDisplayOrder	= NullDefault.IntDefault;

			try
			{
				// Selects the rows not marked DELETE, in ascending gcDisplayOrder, so the current
				// relative order is kept.
				DataRow[] deleteRow = moveOutHelpDataTable.Select(string.Concat("gcMoveOutHelpMode <> '", MoveOutSetupMode.DELETE,"'"), "gcDisplayOrder ASC");
				foreach (DataRow dataRow in deleteRow)
				{
					countDisplayOrder += 1;
					// Only rows whose order changes are written. For example, with numbering from
					// 1, orders 1, 3 and 1003 become 1, 2 and 3.
					if (!dataRow["gcDisplayOrder"].Equals(countDisplayOrder))
					{
						dataRow["gcDisplayOrder"] = countDisplayOrder;
						// A renumbered NONE row becomes UPDATE so its new order is saved; ADD and
						// UPDATE rows keep their mode.
						if (dataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
						{
							dataRow["gcMoveOutHelpMode"]        = Converter.CastToString(MoveOutSetupMode.UPDATE);
						}
					}
				}

				moveOutHelpDataTable.AcceptChanges();
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to MoveOutHelp display order in SetMoveOutHelpDisplayOrder().");
			}

			return result;
		}
		#endregion
	}
}
