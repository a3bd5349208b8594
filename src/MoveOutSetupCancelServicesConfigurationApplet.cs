/*
 * Backs a modal window where the cancel-services move-out help entries are edited in a grid and
 * then saved. On first load RenderMoveOutHelp builds an empty DataTable schema, fills it from the
 * MoveOutHelp collection component, binds it to the grid and keeps it in applet state under
 * MOVEOUTHELP_DATATABLE. The add, update and delete handlers each read the grid's posted
 * GridState, apply one change to that state table, save it back and rebind. Every edit ends in
 * AcceptChanges, so DataRowState carries no pending work and the gcMoveOutHelpMode column records
 * it instead. Saving renumbers display order, hands the whole table to the MoveOutHelp component
 * and closes the window.
 */
using System;
using System.Data;
using System.Collections;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CRM;

namespace Welririx.Billing
{
	public class MoveOutSetupCancelServicesConfigurationApplet: ChildVisualApplet
	{
		#region Component Monikers
		/// <summary>
		/// MOVEOUTHELP_MONIKER creates the component that receives the edited table on save; the
		/// collection moniker below creates the component that loads the existing entries.
		/// </summary>
		private const string MOVEOUTHELP_MONIKER =  "Welririx.Billing.MoveOutHelp";
		private const string MOVEOUTHELPS_MONIKER = "Welririx.Billing.MoveOutHelpCollection";
		#endregion
		#region Child Applet Names
		private const string KNOWLEDGEBASE_APPLET = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";
		#endregion
		#region DataTable Names
		/// <summary>
		/// State key for the working DataTable, which stays in applet state between events until
		/// CleanUpStateSettings clears it.
		/// </summary>
		private const string MOVEOUTHELP_DATATABLE = "MoveOutHelp";
		#endregion
		#region Grid Names
		/// <summary>
		/// Name of the grid control, and also the key under which its posted GridState is looked
		/// up.
		/// </summary>
		private const string MOVEOUTHELP_GRID = "gdCancelServices";
		#endregion
		#region Constants and Enums
		private const string PAGE = "MoveOutSetupCancelServicesConfiguration.aspx";
		private const int PAGE_WIDTH = 590;
		private const int PAGE_HEIGHT = 225;
		#endregion
		#region ResultCodes

		/// <summary>
		/// Codes attached to the Result errors this applet raises; each of those errors uses Error
		/// severity.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NULLComponent = 0;
			public const long FAILEDOperation = 1;
			public const long NOTFOUNDControl = 2;
		}
		#endregion

		protected override string PageUrl
		{
			get
			{
				return PagePath + "/" + PAGE;
			}
		}

		#region MoveOutSetupCancelServicesConfigurationApplet
		#region Constructor

		public MoveOutSetupCancelServicesConfigurationApplet() : base() 
		{

		}
		#endregion
		#endregion // MoveOutSetupCancelServicesConfigurationApplet

		#region MoveOutSetupCancelServicesConfigurationApplet State
		protected override void CleanUpStateSettings() 
		{
			base.CleanUpStateSettings();
			ClearStateValue(MOVEOUTHELP_DATATABLE);
		}
		#endregion 

		#region Event Handlers

		public override Result InitView()
		{
			Result resultStatus = Result.Success;

			resultStatus += OpenModalWindow(PageUrl, PAGE_WIDTH, PAGE_HEIGHT, ServerApplication.Strings.LoadLocalString("title", this));

			return resultStatus;
		}

		protected override Result InitialLoad() 
		{
			Result resultStatus = Result.Success;
            
			resultStatus += base.InitialLoad();

			if(resultStatus.IsSuccess) 
			{
				// The help grid is built only when the base load succeeded.
				resultStatus += RenderMoveOutHelp();
			}		
			return resultStatus;
		}
		
		public Result OnClickKnowledgeBase() 
		{
			Result resultStatus = Result.Success;

			// OnCloseKnowledgeBase is registered as the callback that receives the child's values
			// when the search applet closes.
			resultStatus += CallChildApplet(KNOWLEDGEBASE_APPLET, new EventDelegate(this.OnCloseKnowledgeBase), null);

			return resultStatus;
		}

		public Result OnCloseKnowledgeBase(params object[] knowledgeBase) 
		{
			Result resultStatus = Result.Success;
			
			// A null or empty argument list, or one whose first value is not a GridState, is
			// ignored and the result stays Success.
			if(knowledgeBase != null && knowledgeBase.Length > 0 && knowledgeBase[0] is GridState) 
			{
				GridState gridState = (GridState) knowledgeBase[0];
				int selectedKey = Converter.CastToInt(gridState.SelectedKey);

				// A selected key of 1 or less counts as no usable selection and is reported as a
				// FAILEDOperation error.
				if(selectedKey > 1) 
				{
					object selectedKeyDescription = gridState.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;

					// The description goes into the control that raised the search
					// (VContext.SourceID); the key goes into the grid's editor record only if that
					// write succeeded.
					resultStatus += SetControlValueContaining(VContext.SourceID, selectedKeyDescription);

					if(resultStatus.IsSuccess) 
					{
						resultStatus += SetKnowledgeBaseKey(selectedKey);
					}	
				} 
				else 
				{
					resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to retrive the KnowledgeBase Key in OnCloseKnowledgeBase().");
				}
			}
			return resultStatus;
		}

		public Result OnClickCancelServicesAdd()
		{
			Result resultStatus = Result.Success;
			// A missing grid is an error, but a posted grid with no added rows is a silent no-op.
			GridState gridState = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			
			if(gridState != null) 
			{
				if(gridState.AddedRows.Count > 0) 
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
					
					if(moveOutHelpDataTable != null) 
					{
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.NewRow();
						// Only the first added row is taken; FillMoveOutHelp switches the new
						// row's mode from its NONE default to ADD.
						resultStatus += FillMoveOutHelp(ref moveOutHelpDataRow, gridState.AddedRows[0], MoveOutSetupMode.ADD);

						if(resultStatus.IsSuccess) 
						{
							moveOutHelpDataRow["gcDisplayOrder"] = moveOutHelpDataRow["gcMoveOutHelpID"]; 
							moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
							// AcceptChanges clears DataRowState, so the ADD value in the mode
							// column is what marks the row as new for the save.
							moveOutHelpDataTable.AcceptChanges();
							SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
						}

						if(resultStatus.IsSuccess) 
						{
							resultStatus += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else 
					{
						resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelServicesAdd().");
					}
				}
			}
			else 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelServicesAdd().");
			}
			return resultStatus;
		}

		public Result OnClickCancelServicesDelete()
		{
			Result resultStatus = Result.Success;
			GridState gridState = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			
			if(gridState != null) 
			{
				if(gridState.DeletedKeys.Count > 0) 
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
					
					if(moveOutHelpDataTable != null) 
					{
						// Rows are found through the gcMoveOutHelpID primary key set in
						// CreateMoveOutHelp; only the first deleted key is handled.
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(gridState.DeletedKeys[0]);
						
						// A row still in ADD mode has nothing to remove on save, so it is dropped
						// outright (Delete followed by AcceptChanges removes it from the table);
						// any other row is kept but marked DELETE, so the save sees it while the
						// grid filter hides it.
						if(moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD))) 
						{
							moveOutHelpDataRow.Delete();
						}
						else 
						{
							moveOutHelpDataRow["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
						}
						moveOutHelpDataTable.AcceptChanges();
						SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);

						if(resultStatus.IsSuccess) 
						{
							resultStatus += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else 
					{
						resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelServicesDelete().");
					}
				}
			}
			else 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelServicesDelete().");
			}
			return resultStatus;
		}

		public Result OnClickCancelServicesUpdate()
		{
			Result resultStatus = Result.Success;
			GridState gridState = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;
			
			if(gridState != null) 
			{
				if(gridState.UpdatedRows.Count > 0) 
				{
					DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
					
					if(moveOutHelpDataTable != null) 
					{
						// The posted row's gcMoveOutHelpID cell locates the matching state row;
						// only the first updated row is applied.
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.Rows.Find(gridState.UpdatedRows[0].Cells["gcMoveOutHelpID"].Value);
						
						// A row still in ADD mode keeps ADD, so it is sent as new on save; any
						// other row becomes UPDATE.
						resultStatus += FillMoveOutHelp(ref moveOutHelpDataRow, gridState.UpdatedRows[0], MoveOutSetupMode.UPDATE);

						if(resultStatus.IsSuccess) 
						{
							// Only this row's changes are accepted; the mode column, not
							// DataRowState, records the edit.
							moveOutHelpDataRow.AcceptChanges();
							SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
						}

						if (resultStatus.IsSuccess) 
						{
							resultStatus += BindMoveOutHelp(ref moveOutHelpDataTable);
						}
					}
					else 
					{
						resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to get state values in OnClickCancelServicesUpdate().");
					}
				}
			}
			else 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get Move Out Help grid in OnClickCancelServicesUpdate().");
			}
			return resultStatus;
		}


		public Result OnSaveCancelServices() 
		{
			Result resultStatus = Result.Success;
            
			// When page validation fails nothing is saved, the window stays open and the result
			// stays Success.
			if (ValidatePageControls())
			{
				DataTable moveOutHelpDataTable = GetStateValue(MOVEOUTHELP_DATATABLE) as DataTable;
				
				if (moveOutHelpDataTable != null) 
				{
					IMoveOutHelp moveOutHelp = NewComponent(MOVEOUTHELP_MONIKER, CurrentUser) as IMoveOutHelp;

					if(moveOutHelp != null) 
					{
						// Display order is compacted first, so the component receives consecutive
						// orders, and rows changed by the renumbering carry UPDATE.
						resultStatus += SetMoveOutHelpDisplayOrder(moveOutHelpDataTable);

						if(resultStatus.IsSuccess) 
						{
							// The whole table is passed, including DELETE rows the grid hides and
							// unchanged NONE rows; the window closes only if this call succeeds.
							resultStatus += moveOutHelp.ManageMoveOutHelp(moveOutHelpDataTable);
						}

						if(resultStatus.IsSuccess) 
						{
							resultStatus += CloseWindow();
						}
					}
					else 
					{
						resultStatus += new Result(this, (long) ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create MoveOutHelp component in OnSaveCancelServices().");
					}
				}
				else 
				{
					resultStatus += new Result(this, (long) ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to get MoveOutHelp grid in OnClickCancelServicesAdd().");
				}
			}
			return resultStatus;
		}
		#endregion
		
		#region Local Methods
		/// <summary>
		/// Binds the working table to the Grid control when it exists in this request, otherwise to
		/// the posted GridState; the table is passed by ref but never replaced.
		/// </summary>
		private Result BindMoveOutHelp(ref DataTable moveOutHelpDataTable)
		{
			Result resultStatus = Result.Success;

			// The filter on DefaultView excludes rows marked DELETE, while the table itself keeps
			// them for the save.
			moveOutHelpDataTable.DefaultView.RowFilter = "gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'";
			Grid grid = FindControl(MOVEOUTHELP_GRID) as Grid;

			if(grid != null) 
			{
				resultStatus += grid.AddData(moveOutHelpDataTable);
			}
			else 
			{
				GridState gridState = GetControlValueContaining(MOVEOUTHELP_GRID) as GridState;

				if(gridState != null) 
				{
					resultStatus += gridState.AddData(moveOutHelpDataTable);
				}
				else 
				{
					resultStatus += new Result(this, (long) ResultCodesApplet.NOTFOUNDControl , ResultSeverity.Error , "Unable to retrieve the MoveOutHelp grid in BindMoveOutHelp().");
				}
			}
			return resultStatus;
		}
			
		/// <summary>
		/// Builds the empty schema of the working table; any exception while building it becomes a
		/// FAILEDOperation result, with the out table still set to a new DataTable.
		/// </summary>
		private Result CreateMoveOutHelp(out DataTable moveOutHelpDataTable) 
		{
			Result resultStatus = Result.Success;
			moveOutHelpDataTable = new DataTable();

			try 
			{
				DataColumn[] pk = new DataColumn[1];

				// The read-only auto-increment key starts at 1000 and rises by 1 with each NewRow,
				// giving every loaded or added row a unique in-memory ID for Rows.Find, separate
				// from the stored gcMoveOutHelpKey.
				DataColumn moveOutHelpID = new DataColumn("gcMoveOutHelpID", System.Type.GetType("System.Int32"));
				moveOutHelpID.ReadOnly = true;
				moveOutHelpID.AutoIncrement = true;
				moveOutHelpID.AutoIncrementSeed = 1000;
				moveOutHelpID.AutoIncrementStep = 1;
				moveOutHelpID.Unique = true;
				pk[0] = moveOutHelpID;

				DataColumn moveOutLine = new DataColumn("gcMoveOutLine", System.Type.GetType("System.String"));
				// Each new row defaults to the cancel-services help line and to mode NONE, so a
				// row gets ADD, UPDATE or DELETE only when an edit sets it.
				moveOutLine.DefaultValue = Converter.CastToString((MoveOutHelpLines) MoveOutHelpLines.BILLINGCANCELSERVICES);

				DataColumn moveOutHelpMode = new DataColumn("gcMoveOutHelpMode", System.Type.GetType("System.String"));
				moveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;

				moveOutHelpDataTable.Columns.Add(moveOutHelpID);
				moveOutHelpDataTable.Columns.Add(new DataColumn("gcMoveOutHelpKey", System.Type.GetType("System.Int32")));
				moveOutHelpDataTable.Columns.Add(new DataColumn("gcHelpLinkText", System.Type.GetType("System.String")));
				moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseKey", System.Type.GetType("System.Int32")));
				moveOutHelpDataTable.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", System.Type.GetType("System.String")));
				moveOutHelpDataTable.Columns.Add(moveOutLine);
				moveOutHelpDataTable.Columns.Add(new DataColumn("gcDisplayOrder", System.Type.GetType("System.Int32")));
				moveOutHelpDataTable.Columns.Add(moveOutHelpMode);

				moveOutHelpDataTable.PrimaryKey = pk;
			}
			catch 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create MoveOutHelp datatable in CreateMoveOutHelp().");
			}
			
			return resultStatus;
		}

		/// <summary>
		/// Reads the five editable cells of a posted grid row, converts them and passes them to the
		/// typed overload; an exception, such as a missing cell, becomes a FAILEDOperation result.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, GridState.GridRow moveOutHelpGridRow, MoveOutSetupMode moveOutHelpMode)
		{
			Result resultStatus = Result.Success;

			try 
			{
				int moveOutHelpKey =  Converter.CastToInt(moveOutHelpGridRow.Cells["gcMoveOutHelpKey"].Value);
				string helpLinkText = Converter.CastToString(moveOutHelpGridRow.Cells["gcHelpLinkText"].Value);
				int knowledgeBaseKey = Converter.CastToInt(moveOutHelpGridRow.Cells["gcKnowledgeBaseKey"].Value);
				string knowledgeBaseDescription = Converter.CastToString(moveOutHelpGridRow.Cells["gcKnowledgeBaseDescription"].Value);
				int displayOrder = Converter.CastToInt(moveOutHelpGridRow.Cells["gcDisplayOrder"].Value);
				
				resultStatus += FillMoveOutHelp(ref moveOutHelpDataRow, moveOutHelpKey, helpLinkText, knowledgeBaseKey, knowledgeBaseDescription, displayOrder, moveOutHelpMode);
			}
			catch 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
			}
			return resultStatus;
		}

		private Result FillMoveOutHelp(ref DataRow moveOutHelpDataRow, int moveOutHelpKey, string helpLinkText, int knowledgeBaseKey, string knowledgeBaseDescription, int displayOrder, MoveOutSetupMode moveOutHelpMode)
		{
			Result resultStatus = Result.Success;

			try 
			{
				moveOutHelpDataRow["gcMoveOutHelpKey"] = moveOutHelpKey;
				moveOutHelpDataRow["gcHelpLinkText"] = helpLinkText;
				moveOutHelpDataRow["gcKnowledgeBaseKey"] = knowledgeBaseKey;
				moveOutHelpDataRow["gcKnowledgeBaseDescription"] =  knowledgeBaseDescription;
				moveOutHelpDataRow["gcDisplayOrder"] = displayOrder;

				// The mode column holds text, hence the comparison with the string form. An ADD
				// row keeps ADD whatever mode is passed; any other row takes the given mode, e.g.
				// NONE on load, ADD on add and UPDATE on update.
				if(!moveOutHelpDataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD))) 
				{
					moveOutHelpDataRow["gcMoveOutHelpMode"] = moveOutHelpMode; 
				}
			}
			catch 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to fill MoveOutHelp datatable in FillMoveOutHelp().");
			}
			return resultStatus;
		}

		private Result LoadMoveOutHelp(ref DataTable moveOutHelpDataTable) 
		{
			Result resultStatus = Result.Success;
			IMoveOutHelpCollection moveOutHelpCollection = ServerApplication.NewComponent(MOVEOUTHELPS_MONIKER, CurrentUser) as IMoveOutHelpCollection;

			if(moveOutHelpCollection != null) 
			{
				// Only cancel-services entries are loaded; each one becomes a row with mode NONE
				// and a fresh auto-increment ID.
				resultStatus += moveOutHelpCollection.LoadMoveOutHelp(MoveOutHelpLines.BILLINGCANCELSERVICES);

				if(resultStatus.IsSuccess) 
				{
					foreach(IMoveOutHelp moveOutHelp in moveOutHelpCollection) 
					{
						DataRow moveOutHelpDataRow = moveOutHelpDataTable.NewRow();
						resultStatus += FillMoveOutHelp(
							ref moveOutHelpDataRow, 
							moveOutHelp.MoveOutHelpKey,
							moveOutHelp.HelpLinkText,
							moveOutHelp.KnowledgeBase.KnowledgeBaseKey,
							moveOutHelp.KnowledgeBase.Description,
							moveOutHelp.DisplayOrder, 
							MoveOutSetupMode.NONE);
						// The row is added even when filling it reported a failure; that failure
						// still reaches the returned result.
						moveOutHelpDataTable.Rows.Add(moveOutHelpDataRow);
					}
					// Accepting the loaded rows makes them the unchanged baseline that later edits
					// are marked against.
					moveOutHelpDataTable.AcceptChanges();
				}
			}
			else 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to load MoveOutHelp datatable in LoadMoveOutHelp().");
			}

			return resultStatus;
		}

		/// <summary>
		/// Runs the steps create schema, load, bind and save to state, each only if every earlier
		/// step succeeded; after a failure no table is saved, and the edit and save handlers then
		/// report that the state values are missing.
		/// </summary>
		private Result RenderMoveOutHelp()
		{
			Result resultStatus = Result.Success;
			DataTable moveOutHelpDataTable = null;
			
			resultStatus += CreateMoveOutHelp(out moveOutHelpDataTable);
			if(resultStatus.IsSuccess) 
			{
				resultStatus += LoadMoveOutHelp(ref moveOutHelpDataTable);
			}
			if (resultStatus.IsSuccess) 
			{
				resultStatus += BindMoveOutHelp(ref moveOutHelpDataTable);
			}
			if(resultStatus.IsSuccess) 
			{
				SaveStateValue(MOVEOUTHELP_DATATABLE, moveOutHelpDataTable);
			}
			return resultStatus;
		}

		/// <summary>
		/// Scans VContext.ControlValues for an entry named exactly like the grid that holds a
		/// GridState, then writes the key into the grid's editor record row; if no entry matches,
		/// nothing is written and Success is returned.
		/// </summary>
		private Result SetKnowledgeBaseKey(int knowledgeBaseKey)
		{
			Result resultStatus = Result.Success;
			GridState gridState = null;

			try 
			{
				IDictionaryEnumerator controlValues = VContext.ControlValues.GetEnumerator();
				while (controlValues.MoveNext()) 
				{
				    if(Converter.CastToString(controlValues.Key).Equals(MOVEOUTHELP_GRID) && controlValues.Value is GridState) 
					{
						gridState =  (GridState) controlValues.Value;
						break;
					}
				}
			}
			catch 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to set KnowledgeBase Key in SetKnowledgeBaseKey().");
			}
			if(resultStatus.IsSuccess && gridState != null) 
			{
				resultStatus += gridState.SetCellValue("_EDITOR_RECORD_", gridState.Columns["gcKnowledgeBaseKey"], knowledgeBaseKey);
			}
			return resultStatus;
		}

		/// <summary>
		/// Renumbers the rows not marked DELETE in ascending order of their current display order,
		/// counting up by one from NullDefault.IntDefault. For example, orders 2, 5 and 1000 become
		/// IntDefault+1, IntDefault+2 and IntDefault+3; each row whose value changes moves from
		/// NONE to UPDATE, while ADD rows stay ADD.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataTable moveOutHelpDataTable)
		{
			Result resultStatus = Result.Success;
			int displayOrderValue = NullDefault.IntDefault;

			try 
			{
				DataRow[] sortedRows = moveOutHelpDataTable.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

				foreach (DataRow dataRow in sortedRows) 
				{
					displayOrderValue += 1;

					// The column is Int32, so the boxed value compares equal to the int when
					// unchanged, and such rows keep their mode.
					if(!dataRow["gcDisplayOrder"].Equals(displayOrderValue)) 
					{
						dataRow["gcDisplayOrder"] =  displayOrderValue;

						if(dataRow["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE))) 
						{
							dataRow["gcMoveOutHelpMode"] = Converter.CastToString(MoveOutSetupMode.UPDATE);
						}
					}
				}
				// Any exception while renumbering, such as a failed Select, becomes a
				// FAILEDOperation result.
				moveOutHelpDataTable.AcceptChanges();
			}
			catch 
			{
				resultStatus += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to MoveOutHelp display order in SetMoveOutHelpDisplayOrder().");
			}
			return resultStatus;
		}
		#endregion Local Methods
	}
}
