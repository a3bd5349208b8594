/*
 * Edits the help links of the ForwardingContactHeading move-out line in a modal window. InitView
 * opens the page. InitialLoad builds a "MoveOutHelp" DataTable, fills it from the help collection
 * component, binds a suffixed copy to the grid, and keeps the DataSet in state under
 * "MoveOutSetup". The Add, Update and Delete handlers apply the grid's pending change to that
 * table, set each row's mode column, save state and rebind. Rearrange and knowledge-base popups
 * write order and key back. Save renumbers the display order, passes the table to the help
 * component and closes the window.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	///
	/// The Applet that handles the Forwarding Contact Information help links
	///
	public class MoveOutSetupForwardingContactInformationApplet
		: ChildVisualApplet
	{
		/// <summary>
		/// The first two monikers go to ServerApplication.NewComponent: the single-item component
		/// is used for saving and the collection for loading. The third names the child applet that
		/// runs the knowledge base search.
		/// </summary>
		private const string m_MOVEOUTHELPMoniker = "Welririx.Billing.MoveOutHelp";
		private const string m_MOVEOUTHELPSMoniker = "Welririx.Billing.MoveOutHelpCollection";
		private const string m_KNOWLEDGEBASEApplet = "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

		/// <summary>
		/// Both the state table and Tables[] lookups in every helper use this name, so
		/// RenderMoveOutHelpGrids must add the table under it.
		/// </summary>
		private const string m_MOVEOUTHELPDataTable = "MoveOutHelp";
		private const string m_PAGEUrl = "MoveOutSetupForwardingContactInformation.aspx";
		private const string m_PAGETitle = "Forwarding Contact Information";

		/// <summary>
		/// The window size, passed with m_PAGETitle to OpenModalWindow in InitView.
		/// </summary>
		private const int m_PAGEWidth = 720;
		private const int m_PAGEHeight = 425;
		
		/// <summary>
		/// The state key for the working DataSet between postbacks. InitialLoad and the Add, Update
		/// and Delete helpers write it, the save and rearrange handlers read it, and
		/// CleanUpStateSettings clears it.
		/// </summary>
		private const string m_SVMOVEOUTSETUPDataSet = "MoveOutSetup";

		//
		/// An Enumeration for the possible result codes for this applet.
		//
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes carried by the Result objects this applet raises.
			/// OnSaveForwardingContactHeading also uses NULLComponent when the state DataSet is
			/// missing.
			/// </summary>
			public const Int64 NOTFOUNDControl			= 0;
			public const Int64 NULLComponent			= 1;
			public const Int64 FAILEDLoad				= 2;
			public const Int64 FAILEDOperation			= 3;
		}

		//////////
		#region Web Form Designer generated code
		//
		/// The name of the page the browser is to display when this Applet is
		/// invoked.
		//
		protected override string PageUrl
		{
			get
			{
				// InitView opens this URL in the modal popup.
				return PagePath + "/MoveOutSetupForwardingContactInformation.aspx";
			}
		}
		#endregion
		//////////
		#region Constructors and Destructors
		//
		/// Default class constructor for the Applet class 'MoveOutSetupForwardingContactInformationApplet'.
		//
		public MoveOutSetupForwardingContactInformationApplet()
		{
		}
		#endregion
		//////////
		#region Protected functions
		//
		/// Required for applet initialization to allow the visual framework
		/// to interact with this Applet.
		//
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result += base.SetDefaultValues();
			return result;
		}

		//
		/// Upon closure of popup window handle cleanup of 'state' related fields.
		//
		protected override void CleanUpStateSettings()
		{
			// Base cleanup runs first, then the edited DataSet is removed from state once the
			// popup closes.
			base.CleanUpStateSettings();

			ClearStateValue(m_SVMOVEOUTSETUPDataSet);
		}
		#endregion
		//////////
		#region Public Functions
		//
		/// Initializes the Applet's view and sets up any controls rendered
		/// in the Applet's view
		//
		public override Result InitView()
		{
			Result result = Result.Success;

			if (result.IsSuccess)
			{
				// Opens the page as a modal popup using the size and title constants above.
				result += OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
			}

			return result;
		}

		//
		/// This function handles the initial loading of the Move Out Help Information.
		//
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result += base.InitialLoad();

			// Each initial load starts with a new DataSet. It is written to state only if schema,
			// load and bind all succeed.
			DataSet dsMoveOutSetup = new DataSet();

			if (result.IsSuccess)
			{
				result += this.RenderMoveOutHelpGrids(ref dsMoveOutSetup);
			}

			if (result.IsSuccess)
			{
				SaveStateValue(m_SVMOVEOUTSETUPDataSet, dsMoveOutSetup);
			}
			return result;
		}

		/////
		//
		// ForwardingContactHeading Help Grid Functions
		//
		/////

		public Result OnSaveForwardingContactHeading()
		{
			Result result = Result.Success;
			// A missing state DataSet is reported with the same NULLComponent code and message as
			// a missing component.
			DataSet dsMoveOutSetup = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

			if (dsMoveOutSetup != null)
			{
				if (result.IsSuccess)
				{
					// Renumbering ends with AcceptChanges, so every row reaches the component as
					// unchanged. Only the gcMoveOutHelpMode column still records each row's
					// pending ADD, UPDATE or DELETE.
					result += SetMoveOutHelpDisplayOrder(dsMoveOutSetup);
				}

				IMoveOutHelp myMoveOutHelpComponent = ServerApplication.NewComponent(m_MOVEOUTHELPMoniker, CurrentUser) as IMoveOutHelp;

				if (myMoveOutHelpComponent != null)
				{
					// Tables[0] is the MoveOutHelp table, since RenderMoveOutHelpGrids adds only
					// that table. Rows marked DELETE are passed along with the rest.
					result += myMoveOutHelpComponent.ManageMoveOutHelp(dsMoveOutSetup.Tables[0]);
				
					if (result.IsSuccess)
					{
						// The window closes only after the component call succeeds.
						result += CloseModalView(true,"Updated");
					}				
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
			}

			return result;
		}

		public Result OnClickForwardingContactHeadingAdd()
		{
			Result result = Result.Success;

			// Each grid handler passes the ForwardingContactHeading line, so the helpers resolve
			// "gd" plus that line to this page's grid and its suffixed columns.
			result += AddMoveOutHelp(MoveOutHelpLines.ForwardingContactHeading);

			return result;
		}

		public Result OnClickForwardingContactHeadingDelete()
		{
			Result result = Result.Success;

			result += DeleteMoveOutHelp(MoveOutHelpLines.ForwardingContactHeading);

			return result;
		}

		public Result OnClickForwardingContactHeadingUpdate()
		{
			Result result = Result.Success;

			result += UpdateMoveOutHelp(MoveOutHelpLines.ForwardingContactHeading);

			return result;
		}

		/////
		//
		// Knowledge Base Functions
		//
		/////
		
		public Result OnClickKnowledgeBase()
		{
			Result result = Result.Success;
  
			// When the search applet closes, OnCloseKnowledgeBase receives its selection.
			result += CallChildApplet(m_KNOWLEDGEBASEApplet, new EventDelegate(OnCloseKnowledgeBase));

			return result;
		}

		public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
		{
			Result result = Result.Success;

			// Any argument that is not a GridState is ignored and the result stays Success.
			if ((p_objKnowledgeBase != null) && (p_objKnowledgeBase.Length > 0) &&
				(p_objKnowledgeBase[0] is GridState))
			{
				GridState myGridState = (GridState) p_objKnowledgeBase[0];
				Int32 KnowledgeBaseKey = Converter.CastToInt(myGridState.SelectedKey);
			
				// Keys of 1 or less are rejected with FAILEDOperation. For example, a selected key
				// of 1 fails, while 2 is written.
				if (KnowledgeBaseKey > 1)
				{
					// The description is read from the first selected row only.
					Object oKnowledgeBaseDescription = myGridState.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;

					// VContext.SourceID names the grid cell that launched the search. The
					// description goes into that cell, then SetKnowledgeBaseKey puts the key into
					// the matching key column of the same grid.
					result += SetControlValueContaining(VContext.SourceID, oKnowledgeBaseDescription);

					if (result.IsSuccess)
					{
						result += SetKnowledgeBaseKey(KnowledgeBaseKey, VContext.SourceID);
					}
				}		
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValues", this));
				}
			}

			return result;
		}

		//
		/// This method handles the rearrange grid close event for the all the grids in the GridRearrange
		/// modal window and sets the display order column to the new order.  
		/// The display order is set to the row indexes of each row that were returned in the rearranged list.  
		/// It has no other effect on the row order within the grid.
		//
		public override Result GridRearrangeClosed(params object[] args)
		{
			Result result = Result.Success;

			result += base.GridRearrangeClosed(args);

			if (result.IsSuccess)
			{
				DataSet myMoveOutSetupAddress = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;

				if (myMoveOutSetupAddress != null)
				{
					// The first two characters of the grid ID are dropped to get the line suffix.
					// For example, "gdForwardingContactHeading" becomes
					// "ForwardingContactHeading", and the grid state is then fetched again by "gd"
					// plus that suffix.
					string gridName = ((GridState) args[0]).ID.Substring(2);
					GridState myGridState = GetControlValueContaining("gd" + gridName) as GridState;

					if (myGridState != null)
					{
						foreach (DataRow myRow in myGridState.Data.Table.Rows)
						{
							// The grid's hidden ID column links each grid row to its state row.
							// Rows marked DELETE are excluded from the match, and the first match
							// is used.
							DataRow[] dr = myMoveOutSetupAddress.Tables[0].Select("gcMoveOutHelpID = '" + myRow["gcMoveOutHelpID" + gridName]
								+"' AND gcMoveOutHelpMode <> '"+ MoveOutSetupMode.DELETE + "'");
							
							// Only a changed order is copied back. A row still in ADD mode keeps
							// ADD so the save still inserts it; any other mode becomes UPDATE.
							if (Converter.CastToInt(myRow["gcDisplayOrder" + gridName]) != Converter.CastToInt(dr[0]["gcDisplayOrder"]))
							{
								dr[0]["gcDisplayOrder"] = myRow["gcDisplayOrder" + gridName];
								if (dr[0]["gcMoveOutHelpMode"].ToString() != Converter.CastToString(MoveOutSetupMode.ADD))
								{
									dr[0]["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
								}
							}
						}
					}
				}
			}

			return result;
		}

		#endregion
		//////////
		#region Private Functions
		//
		/// Loop through the MoveOutSetup Table and Set the Display Order for each row.
		//
		private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
		{
			Result result = Result.Success;

			result += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.ForwardingContactHeading);

			return result;
		}

		private Result SetMoveOutHelpDisplayOrder(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
		{
			Result result = Result.Success;
			// Numbering starts one above NullDefault.IntDefault and counts up by one per remaining
			// row.
			Int32 miDisplayOrder = NullDefault.IntDefault;

			try
			{
				// Rows of the given line are taken in their current ascending order. Rows marked
				// DELETE are left out and keep their old order.
				DataRow [] myDataRows = p_dtMoveOutHelp.Select("gcMoveOutLine = '" + p_eMoveOutHelpLines + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

				foreach (DataRow dr in myDataRows)
				{
					miDisplayOrder = miDisplayOrder + 1;
					if (dr["gcDisplayOrder"].Equals(miDisplayOrder) == false)
					{
						dr["gcDisplayOrder"] = miDisplayOrder;
						//Kick the dataRow to Update
						if (dr["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
						{
							dr["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
						}
					}
				}

				// AcceptChanges commits the new orders. Any exception in the block becomes a
				// FAILEDOperation result.
				p_dtMoveOutHelp.AcceptChanges();
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
			}

			return result;
		}

		/// <summary>
		/// The steps run in order: build the schema, load rows, bind the grid copy, then attach the
		/// table. Because attaching comes last, a failure leaves the caller's DataSet empty.
		/// </summary>
		private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
		{
			Result result = Result.Success;
			DataTable dtMoveOutHelp = null;

			result += CreateMoveOutHelp(out dtMoveOutHelp);

			if (result.IsSuccess)
			{
				result += LoadMoveOutHelp(ref dtMoveOutHelp);
			}

			if (result.IsSuccess)
			{
				result += BindMoveOutHelp(dtMoveOutHelp, MoveOutHelpLines.ForwardingContactHeading);
			}

			//Add the Move Out Help table to the DataSet
			if (result.IsSuccess)
			{
				p_dsMoveOutSetup.Tables.Add(dtMoveOutHelp);
			}

			return result;
		}

		/// <summary>
		/// Reads five cells by column name plus line suffix and passes them on. gcMoveOutHelpID is
		/// not copied, so the target row keeps its own ID.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result result = Result.Success;

			try
			{
				Int32 iMoveOutHelpKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
				String siHelpLinkText = Converter.CastToString(p_grMoveOutHelp.Cells["gcHelpLinkText" + p_eMoveOutLine].Value);
				Int32 iKnowledgeBaseKey = Converter.CastToInt(p_grMoveOutHelp.Cells["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
				String siKnowledgeBaseDescription = Converter.CastToString(p_grMoveOutHelp.Cells["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
				Int32 iDisplayOrder = Converter.CastToInt(p_grMoveOutHelp.Cells["gcDisplayOrder" + p_eMoveOutLine].Value);

				result += FillMoveOutHelp(ref p_drMoveOutHelp, iMoveOutHelpKey, siHelpLinkText, iKnowledgeBaseKey,
					siKnowledgeBaseDescription, p_eMoveOutLine, iDisplayOrder, p_eMoveOutSetupMode);
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnableFillDataRow", this));
			}
		
			return result;
		}
 
		/// <summary>
		/// Writes every field onto the row. The mode is replaced unless the row is already ADD, so
		/// editing a row that was never saved still leaves it to be inserted.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, Int32 p_iMoveOutHelpKey, String p_sHelpLinkText, Int32  p_iKnowledgeBaseKey, String p_sKnowledgeBaseDescription, MoveOutHelpLines p_eMoveOutLine, Int32 p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result result = Result.Success;

			try
			{
				p_drMoveOutHelp["gcMoveOutHelpKey"] = p_iMoveOutHelpKey;
				p_drMoveOutHelp["gcHelpLinkText"] = p_sHelpLinkText;
				p_drMoveOutHelp["gcKnowledgeBaseKey"] = p_iKnowledgeBaseKey;
				p_drMoveOutHelp["gcKnowledgeBaseDescription"] = p_sKnowledgeBaseDescription;
				p_drMoveOutHelp["gcMoveOutLine"] = p_eMoveOutLine;
				p_drMoveOutHelp["gcDisplayOrder"] = p_iDisplayOrder;

				if (p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)) == false)
				{
					p_drMoveOutHelp["gcMoveOutHelpMode"] = p_eMoveOutSetupMode;
				}
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}

			return result;
		}

		private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
		{
			Result result = Result.Success;
			// The table object is assigned before the try block, so the out value is set even when
			// the schema setup fails.
			p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);

			try
			{
				DataColumn [] _pk = new DataColumn[1];
				// A per-table row ID, separate from the stored gcMoveOutHelpKey. It starts at 1000
				// and steps by 1, so the first row created gets 1000 and the next 1001. It is the
				// primary key used by Rows.Find and the rearrange filter.
				DataColumn myCol = new DataColumn("gcMoveOutHelpID", typeof(int));
				myCol.ReadOnly = true;
				myCol.AutoIncrement = true;
				myCol.AutoIncrementSeed = 1000;
				myCol.AutoIncrementStep = 1;
				myCol.Unique = true;
				_pk[0] = myCol; 

				DataColumn myEditMode = new DataColumn("gcMoveOutHelpMode", typeof(string));
				// With this default, rows loaded or newly created begin in NONE mode until a
				// handler changes it.
				myEditMode.DefaultValue = MoveOutSetupMode.NONE;

				p_dtMoveOutHelp.Columns.Add(myCol);
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(myEditMode);
				
				// Setting the primary key is what lets Rows.Find locate rows by ID in the Update
				// and Delete helpers.
				p_dtMoveOutHelp.PrimaryKey = _pk;
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDataTable", this));
			}

			return result;
		}

		private Result LoadMoveOutHelp(ref DataTable p_dtMoveOutSetup)
		{
			Result result = Result.Success;

			// Loads the whole help collection. Only items on the ForwardingContactHeading line
			// become rows, each in NONE mode.
			IMoveOutHelpCollection myMoveOutHelps = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker , CurrentUser) as IMoveOutHelpCollection;
			if (myMoveOutHelps != null)
			{
				result += myMoveOutHelps.Load();
				if (result.IsSuccess)
				{
					foreach (IMoveOutHelp myMoveOutHelp in myMoveOutHelps)
					{
						if (myMoveOutHelp.MoveOutLine == MoveOutHelpLines.ForwardingContactHeading)
						{
							DataRow drMoveOutHelp = p_dtMoveOutSetup.NewRow();
							result += FillMoveOutHelp(ref drMoveOutHelp, myMoveOutHelp.MoveOutHelpKey, myMoveOutHelp.HelpLinkText, myMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, myMoveOutHelp.KnowledgeBase.Description,
								myMoveOutHelp.MoveOutLine, myMoveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);
							p_dtMoveOutSetup.Rows.Add(drMoveOutHelp);
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));
			}

			return result;
		}

		private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
		{
			Result result = Result.Success;

			// The grid copy uses column names with the line suffix, for example
			// gcHelpLinkTextForwardingContactHeading, to match the page's grid columns.
			DataTable dtMoveOutHelpGrid = new DataTable();
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcMoveOutHelpID" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcMoveOutHelpKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcHelpLinkText" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelpGrid.Columns.Add(new DataColumn("gcDisplayOrder" + p_eMoveOutLine, typeof(int)));

			// Rows marked DELETE are hidden from the grid even though they stay in the state table
			// until save.
			DataRow [] myMoveOutSetupRow = p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'");

			foreach (DataRow dr in myMoveOutSetupRow)
			{
				dtMoveOutHelpGrid.Rows.Add(dr["gcMoveOutHelpID"], dr["gcMoveOutHelpKey"], dr["gcHelpLinkText"], dr["gcKnowledgeBaseKey"],
					dr["gcKnowledgeBaseDescription"], dr["gcDisplayOrder"]);
			}
			
			result += BindMoveOutHelpGrids("gd" + p_eMoveOutLine, dtMoveOutHelpGrid);

			return result;
		}

		private Result BindMoveOutHelpGrids(string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
		{
			Result result = Result.Success;

			// The live Grid control is used when the page holds one. Otherwise the GridState
			// stored in the control values is used. When neither exists, the result is
			// NOTFOUNDControl.
			Grid myGrid = FindControl(p_sMoveOutGridID) as Grid;
			if (myGrid != null)
			{
				result += myGrid.AddData(p_dtMoveOutDataTable);
			}
			else
			{
				GridState myGridState = GetControlValueContaining(p_sMoveOutGridID) as GridState;
				if (myGridState != null)
				{
					result += myGridState.AddData(p_dtMoveOutDataTable);
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
				}
			}

			return result;
		}

		/////
		//
		// Grid Functions
		//
		/////
		
		private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result result = Result.Success;

			GridState myGridState = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;
			
			if (myGridState != null)
			{
				// Only the first deleted key is handled per call. With no deleted keys the call
				// does nothing and succeeds.
				if (myGridState.DeletedKeys.Count > 0)
				{
					DataSet myMoveOutHelps = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;
					if (myMoveOutHelps != null)
					{
						DataRow drMoveOutHelp = myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].Rows.Find(myGridState.DeletedKeys[0]);
						// A row still in ADD mode was never saved, so it is removed outright.
						// Other rows are marked DELETE so the save can pass them on.
						if (drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
						{
							drMoveOutHelp.Delete();
						}
						else
						{
							drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
						}
						// AcceptChanges after Delete removes the row from the table, so Rows.Find
						// will no longer locate it.
						myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
						this.SaveStateValue(m_SVMOVEOUTSETUPDataSet, myMoveOutHelps);

						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetStateValue", this));
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
			}

			return result;
		}

		private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result result = Result.Success;
			GridState myGridState = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (myGridState != null)
			{
				if (myGridState.UpdatedRows.Count > 0)
				{
					DataSet myMoveOutHelps = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;
					if (myMoveOutHelps != null)
					{
						// The state row is found through the hidden ID cell of the first updated
						// grid row, and only that row is applied.
						DataRow drMoveOutHelp = myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].Rows.Find(myGridState.UpdatedRows[0].Cells["gcMoveOutHelpID" + p_eMoveOutLine].Value);
						result += FillMoveOutHelp(ref drMoveOutHelp, myGridState.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);
						if (result.IsSuccess)
						{
							// Row-level AcceptChanges commits the edit. The mode column alone
							// records that it still needs saving.
							drMoveOutHelp.AcceptChanges();
							SaveStateValue(m_SVMOVEOUTSETUPDataSet, myMoveOutHelps);
						}

						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
			}

			return result;
		}

		private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result result = Result.Success;
			GridState myGridState = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (myGridState != null)
			{
				if (myGridState.AddedRows.Count > 0)
				{
					DataSet myMoveOutHelps = GetStateValue(m_SVMOVEOUTSETUPDataSet) as DataSet;
					if (myMoveOutHelps != null)
					{
						// NewRow gives the row the next auto-increment ID.
						DataRow drMoveOutHelp = myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].NewRow();
						result += FillMoveOutHelp(ref drMoveOutHelp, myGridState.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);

						if (result.IsSuccess)
						{
							// The new row's display order is set to its ID, for example 1003. It
							// keeps that order until the save renumbers from one above
							// NullDefault.IntDefault.
							drMoveOutHelp["gcDisplayOrder"] = drMoveOutHelp["gcMoveOutHelpID"];
							myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].Rows.Add(drMoveOutHelp);
							myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
							SaveStateValue(m_SVMOVEOUTSETUPDataSet, myMoveOutHelps);
						}
						if (result.IsSuccess)
						{
							result += BindMoveOutHelp(myMoveOutHelps.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
			}

			return result;
		}

		private Result SetKnowledgeBaseKey(Int32 p_iKnowledgeBaseKey, string p_sVContextSourceID)
		{
			Result result = Result.Success;
			GridState myControlValue = null;
			// The source ID is split on '!' into the grid's control key and the column name. For
			// example,
			// "gdForwardingContactHeading!gcKnowledgeBaseDescriptionForwardingContactHeading"
			// gives the grid key and a column that maps to
			// gcKnowledgeBaseKeyForwardingContactHeading. With no '!', nothing is set and the
			// result stays Success.
			string[] strSplitArray = p_sVContextSourceID.Split('!');

			if (strSplitArray.Length > 1)
			{
				try
				{
					//Loop through the ControlValues to Find the GridState
					System.Collections.IDictionaryEnumerator myEnumerator = VContext.ControlValues.GetEnumerator();
					while (myEnumerator.MoveNext())
					{
						// The first control value whose key matches and which holds a GridState is
						// used.
						if (Converter.CastToString(myEnumerator.Key).Equals(strSplitArray[0]) && myEnumerator.Value is GridState)
						{
							myControlValue = (GridState) myEnumerator.Value;
							break;
						}
					}
				}
				catch
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.CriticalError, ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));
				}

				if (result.IsSuccess && myControlValue != null)
				{
					string _sStrReplace = strSplitArray[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");
					// The key is written into the row being edited, "_EDITOR_RECORD_", under the
					// key column that pairs with the description column.
					result += myControlValue.SetCellValue("_EDITOR_RECORD_", myControlValue.Columns[_sStrReplace], p_iKnowledgeBaseKey);
				}
			}

			return result;
		}
		#endregion
	}
}
