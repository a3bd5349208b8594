/*
 * Edits the list of move-out help heading lines, each linking text to a knowledge-base entry,
 * inside a modal page. InitView loads a move-out setup component by key and opens the page.
 * InitialLoad fills the services drop-down, builds a "MoveOutHelp" DataTable from the help
 * collection, binds the heading rows to the grid "gd" plus the line name, and keeps the DataSet in
 * state. The add, update, delete and rearrange handlers change rows in that stored table, tagging
 * each with a mode (NONE, ADD, UPDATE, DELETE), then save state and rebind the grid. Saving
 * renumbers the display order, hands the table to the component, and closes the modal.
 */
using System;
using System.Data;
using System.Collections;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Communication;
using Welririx.Core.Licensing;
using Welririx.Core.Security.Authentication;
using Welririx.Core.Security.Authorization;
using Welririx.Security.Authentication;
using Welririx.UI.Web;
using Welririx.UI.Web.Actions;
using Welririx.UI.Web.Authorization;
using Welririx.UI.Web.Communication.Messages;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Web;
using Welririx.Analytics.UsageStatistic;
using Welririx.Billing;
using Welririx.CRM;

namespace Welririx.Billing
{
	public class MoveOutSetupMoveOutInstructionsApplet : ChildVisualApplet
	{

		#region Constants

		/// <summary>
		/// Serves as both the component list ID for the setup component and the state key for the
		/// working DataSet; CleanUpStateSettings clears the state entry by this key.
		/// </summary>
		private const string m_MOVEOUTSETUP					= "MoveOutSetup";

		private const string m_MOVEOUTSETUPMoniker			= "Welririx.Billing.MoveOutSetup";
		private const string m_MOVEOUTHELPSMoniker			= "Welririx.Billing.MoveOutHelpCollection";
		private const string m_KNOWLEDGEBASEApplet			= "Welririx.CRM.CRMKnowledgeBaseSearchApplet";

		/// <summary>
		/// Name of the only table added to the working DataSet, so Tables[0] and
		/// Tables[m_MOVEOUTHELPDataTable] refer to the same table.
		/// </summary>
		private const string m_MOVEOUTHELPDataTable			= "MoveOutHelp";

		private const string m_MOVEOUTSETUSERVICESDropDownBox	= "cboServices";

		private const string m_PAGEUrl						= "MoveOutSetupMoveOutInstructions.aspx";
		private const string m_PAGETitle					= "Move Out Instructions for Services Configuration";
		/// <summary>
		/// Width and height passed with the title to OpenModalWindow in InitView.
		/// </summary>
		private const int m_PAGEWidth						= 720;
		private const int m_PAGEHeight						= 420;

		private const string m_SVMOVEOUTSETUPDataSet		= "MoveOutSetup";

		#endregion

		#region Constructors

		#endregion

		#region Properties

		protected override string PageUrl{get{return PagePath + "/" + m_PAGEUrl;}}

		#endregion

		#region Methods

		/// <summary>
		/// The setup component is created only after the base defaults succeed. If NewComponent
		/// returns nothing usable as IMoveOutSetup, nothing is added to CompList and the result
		/// stays successful. InitView and the save handler then report NULLComponent.
		/// </summary>
		protected override Welririx.Core.Result SetDefaultValues()
		{
			Welririx.Core.Result eResult = Result.Success;

			eResult += base.SetDefaultValues();

			// Create new Component to start up		
			if (eResult.IsSuccess == true)
			{
				IMoveOutSetup loMoveOutSetup = ServerApplication.NewComponent(m_MOVEOUTSETUPMoniker, CurrentUser) as IMoveOutSetup;

				if (loMoveOutSetup != null)
				{
					CompList.Add(loMoveOutSetup, m_MOVEOUTSETUP);
				}
			}
			return eResult;
		}
		/// <summary>
		/// Drops the cached DataSet, so a later InitialLoad starts from a fresh table.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_MOVEOUTSETUP);
		}

		/// <summary>
		/// The key is set on the cached component before LoadByKey. The modal page is opened only
		/// when the lookup and the load both succeeded.
		/// </summary>
		public Welririx.Core.Result InitView(int p_iMoveOutSetupKey)
		{
			Welririx.Core.Result eResult = Result.Success;
			
			// Cache in Moveout
			IMoveOutSetup	oMoveOutSetup	= CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

			if (oMoveOutSetup != null)
			{
				oMoveOutSetup.MoveOutSetupKey		= p_iMoveOutSetupKey	;
				eResult += oMoveOutSetup.LoadByKey();
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("InitViewNullObj", this));
			}

			if(eResult.IsSuccess == true)
			{
				eResult += OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
			}

			return eResult;
		}

		/// <summary>
		/// The DataSet is created even when earlier steps fail. It is written to state only when
		/// every step succeeded, so a failed load leaves the state entry untouched.
		/// </summary>
		protected override Welririx.Core.Result InitialLoad()
		{
			Welririx.Core.Result eResult = Result.Success;

			eResult += base.InitialLoad();

			if (eResult.IsSuccess == true)
			{
				eResult += FillServicesDropDownBoxes();
			}

			DataSet dsMoveOutSetup = new DataSet();

			if (eResult.IsSuccess == true)
			{
				// RenderMoveOutHelpGrids adds the "MoveOutHelp" table to this DataSet when it
				// succeeds.
				eResult += RenderMoveOutHelpGrids(ref dsMoveOutSetup);
			}
			
			// Save the state of dsMoveOutSetup
			if (eResult.IsSuccess == true)
			{
				SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
			}
			return eResult;
		}

		/// <summary>
		/// Renumbers display order in the stored table, then passes its first table (rows of every
		/// mode) to UpdateMoveOutSetup. The update call runs whatever the renumbering result was,
		/// but the modal closes only when both succeeded. With no DataSet in state, nothing is
		/// saved and success is returned.
		/// </summary>
		public Result OnSaveMoveOutInstructionsHeading()
		{
			Result eResult = Result.Success;
			//Cache in Moveout
			IMoveOutSetup oMoveOutSetup = CompList.GetByID(m_MOVEOUTSETUP) as IMoveOutSetup;

			if (oMoveOutSetup != null)
			{
				DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;

				if (dsMoveOutSetup != null)
				{
					if (eResult.IsSuccess == true)
					{
						eResult += SetMoveOutHelpDisplayOrder(dsMoveOutSetup);
					}

					eResult += oMoveOutSetup.UpdateMoveOutSetup(dsMoveOutSetup.Tables[0]);

					if (eResult.IsSuccess == true)
					{
						// Closing passes true and "Updated" back to the caller of the modal view.
						eResult += CloseModalView(true, "Updated");
					}
				}
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
				   ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
			}

			return eResult;
		}

		/// <summary>
		/// The three heading handlers differ only in the helper they call. Each uses
		/// MoveOutHeading, so they act on grid "gdMoveOutHeading" and on table rows whose
		/// gcMoveOutLine is "MoveOutHeading".
		/// </summary>
		public Result OnClickMoveOutInstructionsHeadingAdd()
		{
			Result eResult = Result.Success;

			eResult += AddMoveOutHelp(MoveOutHelpLines.MoveOutHeading);

			return eResult;
		}
		public Result OnClickMoveOutInstructionsHeadingDelete()
		{
			Result eResult = Result.Success;

			eResult += DeleteMoveOutHelp(MoveOutHelpLines.MoveOutHeading);

			return eResult;
		}
		public Result OnClickMoveOutInstructionsHeadingUpdate()
		{
			Result eResult = Result.Success;

			eResult += UpdateMoveOutHelp(MoveOutHelpLines.MoveOutHeading);

			return eResult;
		}

		/// <summary>
		/// Opens the knowledge-base search applet as a child with no arguments;
		/// OnCloseKnowledgeBase runs when it closes.
		/// </summary>
		public Result OnClickKnowledgeBase()
		{
			Result eResult = Result.Success;
			object[] p_objMoveOutSetup = null;

			eResult += CallChildApplet(m_KNOWLEDGEBASEApplet, new EventDelegate(OnCloseKnowledgeBase), p_objMoveOutSetup);

			return eResult;
		}
		/// <summary>
		/// Acts only when the first argument is a GridState; any other input returns success
		/// unchanged. A selected key above 1 copies the first selected row's description into the
		/// control matched by VContext.SourceID, then writes the key into the hidden grid cell. A
		/// key of 0 or 1 yields FAILEDOperation.
		/// </summary>
		public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
		{
			Result eResult = Result.Success;

			if (p_objKnowledgeBase != null && p_objKnowledgeBase.Length > 0 && p_objKnowledgeBase[0] is GridState)
			{
				GridState grKnowledgeBase = (GridState)p_objKnowledgeBase[0];
				int iKnowledgeBaseKey		  = Converter.CastToInt(grKnowledgeBase.SelectedKey);

				if (iKnowledgeBaseKey > 1)
				{
					object objKnowledgeBase = grKnowledgeBase.SelectedRows[0].Cells["KnowledgeBase.Description"].Value;
					eResult += SetControlValueContaining(VContext.SourceID, objKnowledgeBase);
						
					if (eResult.IsSuccess == true)
					{
						eResult += SetKnowledgeBaseKey(iKnowledgeBaseKey, VContext.SourceID);
					}
				}
				else
				{
					eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValues", this));
				}
			}

			return eResult;
		}

		#region Service Category
		/// <summary>
		/// After the base class applies the rearrangement, grid orders are copied into the stored
		/// table. The grid ID with its first two characters removed gives the line suffix:
		/// "gdMoveOutHeading" gives "MoveOutHeading", used for the grid lookup and column names.
		/// Each grid row is matched to the non-deleted table row with the same gcMoveOutHelpID.
		/// </summary>
		public override Welririx.Core.Result GridRearrangeClosed(params object[] args)
		{
			Welririx.Core.Result eResult = Result.Success;
			// Call the base class to update the UpdateRows;
			eResult += base.GridRearrangeClosed(args);

			if (eResult.IsSuccess == true)
			{
				// Cache the DataSet values stored in the state
				DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;

				if (dsMoveOutSetup != null)
				{
					// Get the GridState which is passed in the arguments;
					GridState grMoveOut = args[0] as GridState;

					// Get the Key that was stored in the ID of the Grid
					// The first two characters of the Grid ID need to be removed
					string sKey = grMoveOut.ID.Substring(2);

					// Get the Grid which is passed to the method 
					grMoveOut = GetControlValueContaining("gd" + sKey) as GridState;

					if (grMoveOut != null)
					{
						// Loop through the grid and get the updated rows                  
						// The callback will contain the rearranged order indexes.
						foreach (DataRow rowGridMoveOut in grMoveOut.Data.Table.Rows)
						{
							// Find this row in the MoveOutHelp table which is stored in 
							// The statestore;
							DataRow[] rowsMoveOut 
								= dsMoveOutSetup.Tables[0].Select("gcMoveOutHelpID = '" 
								+ rowGridMoveOut["gcMoveOutHelpID" + sKey] 
								+ "' AND gcMoveOutHelpMode <> '" 
								+ MoveOutSetupMode.DELETE + "'");

							// If the indexes have changed Update the Display Order
							// Set the Change Mode to Update so it will be saved to the database.
							if (Converter.CastToInt(rowGridMoveOut["gcDisplayOrder" + sKey]) 
								!= Converter.CastToInt(rowsMoveOut[0]["gcDisplayOrder"]))
							{
								// Example: a grid row 1003 now at order 2 while the table row
								// holds 5 sets the table to 2. A NONE or UPDATE row becomes
								// UPDATE; an ADD row stays ADD, so it is still treated as new.
								rowsMoveOut[0]["gcDisplayOrder"] = rowGridMoveOut["gcDisplayOrder" + sKey];

								if (rowsMoveOut[0]["gcMoveOutHelpMode"].ToString() 
									!= Converter.CastToString(MoveOutSetupMode.ADD))
								{
									rowsMoveOut[0]["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
								}
							}
						}
					}
				}
			}

			return eResult;
		}
		#endregion

		/// <summary>
		/// Only the heading line is renumbered, as it is the only line this page loads and binds.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
		{
			Result eResult = Result.Success;

			//Move Out Help - Heading
			if (eResult.IsSuccess == true)
			{
				eResult += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.MoveOutHeading);
			}

			return eResult;
		}

		/// <summary>
		/// Rows of the line not marked DELETE are sorted by gcDisplayOrder and given consecutive
		/// orders counting up from NullDefault.IntDefault plus one. Starting from k, orders 1000,
		/// 1001 and 1005 become k+1, k+2 and k+3. Only rows whose value changes are written. Of
		/// those, only NONE rows become UPDATE, so ADD rows keep ADD. AcceptChanges commits the
		/// edits in the table. Any exception yields FAILEDOperation.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
		{ 
			Result eResult = Result.Success;
			int iNewOrder = NullDefault.IntDefault;
			
			try
			{
				DataRow[] drMoveOutHelps = p_dtMoveOutHelp.Select("gcMoveOutLine = '" + p_eMoveOutHelpLines 
					+"' AND gcMoveOutHelpMode <> '" +  MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

				//Resort them
				foreach(DataRow drMoveOutHelp in drMoveOutHelps)
				{
					iNewOrder++;

					// The stored order is a boxed int, so Equals is true only for the same
					// integer; a DBNull order always counts as changed.
					if(!(drMoveOutHelp["gcDisplayOrder"].Equals(iNewOrder)))
					{
						drMoveOutHelp["gcDisplayOrder"] = iNewOrder;

						// The mode column holds text, so the enum is compared through its string
						// form.
						if (drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
						{
							drMoveOutHelp["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
						}
					}
				}
				//Update the DataTable
				p_dtMoveOutHelp.AcceptChanges();
			}
			catch
			{
				eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
			}

			return eResult;
		}
		/// <summary>
		/// Adds one item per MoveServiceCategory name except None, using the name as both value and
		/// text. A missing or non-DropDownBox control throws inside the try and yields
		/// FAILEDOperation.
		/// </summary>
		private Welririx.Core.Result FillServicesDropDownBoxes()
		{
			Welririx.Core.Result eResult = Result.Success;

			try
			{
				if (eResult.IsSuccess == true)
				{
					string[] loServices = Enum.GetNames(typeof(MoveServiceCategory));

					DropDownBox cboServices = (DropDownBox)FindControl(m_MOVEOUTSETUSERVICESDropDownBox);

					foreach(string sService in loServices)
					{
						if ((MoveServiceCategory)Enum.Parse(typeof(MoveServiceCategory), sService) != MoveServiceCategory.None)
						{
							cboServices.Items.Add(new DropDownItem(sService, sService, NullDefault.StringDefault));

						}
					}
					
				}
				else
				{
					eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("FillDropDownBoxesForMoveOutContactSectionPageUnabletoLoadObj", this));
				}
			}
			catch
			{
				eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("FillDropDownBoxesForMoveOutContactSectionPageFailedtoLoadDropDown", this));
			}

			return eResult;
		}

		/// <summary>
		/// Create, load and bind run in order, each only if the previous steps succeeded. The table
		/// joins the DataSet only when all three succeed.
		/// </summary>
		private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
		{
			Result eResult = Result.Success;
			DataTable dtMoveOutHelp = null;

			eResult += CreateMoveOutHelp(out dtMoveOutHelp);
				
			if (eResult.IsSuccess == true)
			{
				eResult += LoadMoveOutHelp(ref dtMoveOutHelp);
			}

			if (eResult.IsSuccess == true)
			{
				eResult += BindMoveOutHelp(dtMoveOutHelp, MoveOutHelpLines.MoveOutHeading);
			}

			if (eResult.IsSuccess == true)
			{
				p_dsMoveOutSetup.Tables.Add(dtMoveOutHelp);
			}

			return eResult;
		}

		/// <summary>
		/// Reads one grid row whose cell names carry the line suffix, e.g.
		/// "gcHelpLinkTextMoveOutHeading", and writes the values into a table row. A missing cell
		/// or failed conversion yields FAILEDOperation.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
		{ 
			Result eResult = Result.Success;

			try
			{
				int			iKeyMoveOutHelp				= Converter.CastToInt(p_grMoveOutHelp.Cells["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
				string		sHelpLinkText				= Converter.CastToString(p_grMoveOutHelp.Cells["gcHelpLinkText" + p_eMoveOutLine].Value);
				int			iKeyKnowledgeBase			= Converter.CastToInt(p_grMoveOutHelp.Cells["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
				string		sKnowledgeBaseDescription	= Converter.CastToString(p_grMoveOutHelp.Cells["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
				int			iDisplayOrder				= Converter.CastToInt(p_grMoveOutHelp.Cells["gcDisplayOrder" + p_eMoveOutLine].Value);

				eResult += FillMoveOutHelp(ref p_drMoveOutHelp, iKeyMoveOutHelp, sHelpLinkText, iKeyKnowledgeBase,
					sKnowledgeBaseDescription, p_eMoveOutLine, iDisplayOrder, p_eMoveOutSetupMode);
			}
			catch
			{
				eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}

			return eResult;
		}

		/// <summary>
		/// Writes every field except gcMoveOutHelpID, which the table assigns itself on NewRow. The
		/// mode is overwritten unless the row is already ADD, so editing an unsaved row keeps it
		/// marked as new. A fresh row starts at the column default NONE and takes the given mode.
		/// </summary>
		private Welririx.Core.Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, int p_iMoveOutHelpKey, 
			string p_sHelpLinkText, int p_iKnowledgeBaseKey, string p_sKnowledgeBaseDescription, 
			MoveOutHelpLines p_eMoveOutLine, int p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
		{ 
			Result eResult = Result.Success;

			try
			{
				p_drMoveOutHelp["gcMoveOutHelpKey"]					= p_iMoveOutHelpKey;
				p_drMoveOutHelp["gcHelpLinkText"]					= p_sHelpLinkText;
				p_drMoveOutHelp["gcKnowledgeBaseKey"]				= p_iKnowledgeBaseKey;
				p_drMoveOutHelp["gcKnowledgeBaseDescription"]		= p_sKnowledgeBaseDescription;
				p_drMoveOutHelp["gcMoveOutLine"]					= p_eMoveOutLine;
				p_drMoveOutHelp["gcDisplayOrder"]					= p_iDisplayOrder;

				if (!p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
				{
					p_drMoveOutHelp["gcMoveOutHelpMode"] = p_eMoveOutSetupMode;
				}
			}
			catch
			{
				eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}

			return eResult;
		}

		/// <summary>
		/// The table is assigned before the try, so the out parameter is set even when column setup
		/// throws. gcMoveOutHelpID is a local, read-only key numbered 1000, 1001 and so on; it is
		/// separate from gcMoveOutHelpKey. It is the primary key used by Rows.Find and by
		/// grid-to-table matching. New rows start in mode NONE.
		/// </summary>
		private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
		{ 
			Result eResult = Result.Success;

			p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);

			try
			{
				DataColumn[] loPrimaryKeys = new DataColumn[1];

				DataColumn	loPrimaryKeyMoveOut = new DataColumn("gcMoveOutHelpID", typeof(int));
				loPrimaryKeyMoveOut.ReadOnly = true;
				loPrimaryKeyMoveOut.AutoIncrement = true;
				loPrimaryKeyMoveOut.AutoIncrementSeed = 1000;
				loPrimaryKeyMoveOut.AutoIncrementStep = 1;
				loPrimaryKeyMoveOut.Unique = true;

				//The Primary Key of theadd - update - delete columns.
				loPrimaryKeys[0] = loPrimaryKeyMoveOut;

				//Create Default value for gcMoveOutHelpMode
				DataColumn loModeDefault = new DataColumn("gcMoveOutHelpMode", typeof(string));
				loModeDefault.DefaultValue = MoveOutSetupMode.NONE;

				//The gcMoveOutHelpID column added so we can map the grid row back to the datat row.
				p_dtMoveOutHelp.Columns.Add(loPrimaryKeyMoveOut);
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(loModeDefault);

				//Set the PKs
				p_dtMoveOutHelp.PrimaryKey = loPrimaryKeys;
			}
			catch
			{
				eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDataTable", this));
			}

			return eResult;
		}
		
		/// <summary>
		/// Loads the whole help collection but keeps only heading lines, adding each as a NONE row
		/// with the stored key, text, knowledge-base key and description, and order. A row is added
		/// even when filling it reported an error; that error stays in the returned result.
		/// </summary>
		private Result LoadMoveOutHelp(ref DataTable p_dtMoveOutSetup)
		{
			Result eResult = Result.Success;
			IMoveOutHelpCollection loMoveOutHelp = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker,CurrentUser) as IMoveOutHelpCollection;

			if (loMoveOutHelp != null)
			{
				eResult += loMoveOutHelp.Load();

				if (eResult.IsSuccess == true)
				{
					DataRow  loMoveOutHelpRow;

					foreach (IMoveOutHelp loMoveOut in loMoveOutHelp)
					{
						if (loMoveOut.MoveOutLine == MoveOutHelpLines.MoveOutHeading)
						{
							loMoveOutHelpRow = p_dtMoveOutSetup.NewRow();
				
							eResult += FillMoveOutHelp(ref loMoveOutHelpRow, loMoveOut.MoveOutHelpKey, loMoveOut.HelpLinkText, 
								loMoveOut.KnowledgeBase.KnowledgeBaseKey,
								loMoveOut.KnowledgeBase.Description,loMoveOut.MoveOutLine,
								loMoveOut.DisplayOrder, MoveOutSetupMode.NONE);

							p_dtMoveOutSetup.Rows.Add(loMoveOutHelpRow);
						}
					}
				}
				else
				{
					eResult += new Result(this, (long)ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
				}
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NULLComponent, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));
			}

			return eResult;
		}

		/// <summary>
		/// Builds a grid-shaped table whose column names carry the line suffix and binds it to grid
		/// "gd" plus the line name. Rows are copied in table order without sorting. DELETE rows
		/// stay in the stored table for saving but are kept out of the grid.
		/// </summary>
		private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
		{ 
			Result eResult = Result.Success;

			DataTable dtMoveOutHelp = new DataTable();
			dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpID" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder" + p_eMoveOutLine, typeof(int)));

			//The mode filter keeps the Deleted Rows out of the grid data
			DataRow[] drMoveOutHelp = 
				p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'");

			foreach (DataRow loMoveOutHelpRow in drMoveOutHelp)
			{
				dtMoveOutHelp.Rows.Add(	loMoveOutHelpRow["gcMoveOutHelpID"],loMoveOutHelpRow["gcMoveOutHelpKey"],
					loMoveOutHelpRow["gcHelpLinkText"], loMoveOutHelpRow["gcKnowledgeBaseKey"], loMoveOutHelpRow["gcKnowledgeBaseDescription"], 
					loMoveOutHelpRow["gcDisplayOrder"]);
			}


			eResult += BindMoveOutHelpGrids("gd" + p_eMoveOutLine, dtMoveOutHelp);

			return eResult;
		}

		/// <summary>
		/// Binds to the server control when it exists, otherwise to the grid state in the control
		/// values. NOTFOUNDControl is returned when neither is found.
		/// </summary>
		private Result BindMoveOutHelpGrids(string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
		{
			Result eResult = Result.Success;
			Grid gdMoveOutHelp = FindControl(p_sMoveOutGridID) as Grid;

			if(gdMoveOutHelp != null)
			{
				eResult += gdMoveOutHelp.AddData(p_dtMoveOutDataTable);
			}
			else
			{//We are possibly in a LaaS applet.

				GridState grMoveOutHelp = GetControlValueContaining(p_sMoveOutGridID) as GridState;

				if (grMoveOutHelp != null)
				{
					eResult += grMoveOutHelp.AddData(p_dtMoveOutDataTable);
				}	
				else
				{
					eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
				}
			}
	
			return eResult;
		}

		/// <summary>
		/// Handles only the first deleted key, looked up by gcMoveOutHelpID. An ADD row has never
		/// been stored, so it is removed outright; AcceptChanges then drops it from the table. Any
		/// other row is kept and marked DELETE so it still reaches UpdateMoveOutSetup. With no
		/// deleted keys, nothing changes and success is returned.
		/// </summary>
		private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result eResult = Result.Success;

			GridState grMoveOutHelp = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grMoveOutHelp != null)
			{
				if (grMoveOutHelp.DeletedKeys.Count > 0)
				{	
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;

					if (dsMoveOutSetup != null)
					{
						DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grMoveOutHelp.DeletedKeys[0]);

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
								
						if (eResult.IsSuccess == true)
						{
							eResult += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetState", this));
					}
				}
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
			}

			return eResult;
		}

		/// <summary>
		/// Handles only the first updated grid row, finding its table row through the suffixed ID
		/// cell. The fill uses mode UPDATE, which leaves an ADD row as ADD. State is saved and the
		/// grid rebound only after the fill succeeds.
		/// </summary>
		private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result eResult = Result.Success;

			GridState grMoveOutHelp = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grMoveOutHelp != null)
			{
				if (grMoveOutHelp.UpdatedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;

					if (dsMoveOutSetup != null)
					{
						DataRow drMoveOutHelp	= dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grMoveOutHelp.UpdatedRows[0].Cells["gcMoveOutHelpID" + p_eMoveOutLine ].Value);

						eResult += FillMoveOutHelp(ref drMoveOutHelp, grMoveOutHelp.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);

						if (eResult.IsSuccess == true)
						{
							drMoveOutHelp.AcceptChanges();
							SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}

						if (eResult.IsSuccess == true)
						{
							eResult += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
			}

			return eResult;
		}

		/// <summary>
		/// Handles only the first added grid row. NewRow takes the next local ID, e.g. 1003, and
		/// that ID is also used as the row's display order until save renumbers it. The row is
		/// committed, stored in state and the grid rebound.
		/// </summary>
		private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{ 
			Result eResult = Result.Success;

			GridState grMoveOutHelp = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grMoveOutHelp != null)
			{
				if (grMoveOutHelp.AddedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = GetStateValue(m_MOVEOUTSETUP) as DataSet;

					if (dsMoveOutSetup != null)
					{
						DataRow drMoveOutHelp = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].NewRow();

						eResult += FillMoveOutHelp(ref drMoveOutHelp, grMoveOutHelp.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);

						if (eResult.IsSuccess == true)
						{
							drMoveOutHelp["gcDisplayOrder"] = drMoveOutHelp["gcMoveOutHelpID"];
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Add(drMoveOutHelp);
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
							SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}

						if (eResult.IsSuccess == true)
						{
							eResult += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				eResult += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
			}
						
			return eResult;
		}

		/// <summary>
		/// The source ID is split on '!': the first part names a grid state in the control values,
		/// and the second names the description column. "gcKnowledgeBaseDescription" in that name
		/// is replaced with "gcKnowledgeBaseKey" to find the key column, which is set on
		/// "_EDITOR_RECORD_". A source ID without '!' changes nothing and returns success.
		/// </summary>
		private Result SetKnowledgeBaseKey(int p_iKnowledgeBaseKey, string p_sVContextSourceID)
		{
			Result eResult = Result.Success;
			GridState grKnowledgeBaseHidden = null;

			string[] sVContextSourceIDValues = p_sVContextSourceID.Split('!');

			if (sVContextSourceIDValues.Length > 1)
			{
				try
				{
					IDictionaryEnumerator loVContextEnumerator = VContext.ControlValues.GetEnumerator();

					while (loVContextEnumerator.MoveNext())
					{
						if (Converter.CastToString(loVContextEnumerator.Key).Equals(sVContextSourceIDValues[0]) &&
							loVContextEnumerator.Value is GridState)
						{
							grKnowledgeBaseHidden = (GridState)loVContextEnumerator.Value;
							break;
						}
					}
				}
				catch
				{
					eResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, 
						ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));
				}

				if (eResult.IsSuccess == true && grKnowledgeBaseHidden != null)
				{
					string sDescriptionKey = sVContextSourceIDValues[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");

					eResult += grKnowledgeBaseHidden.SetCellValue("_EDITOR_RECORD_", grKnowledgeBaseHidden.Columns[sDescriptionKey], p_iKnowledgeBaseKey);
				}

			}
			
			return eResult;

		}
		#endregion

		#region Result Codes

		/// <summary>
		/// Numeric codes passed as the second argument of each error Result this applet creates.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NOTFOUNDControl	= 0;
			public const long NULLComponent		= 1;
			public const long FAILEDLoad		= 2;
			public const long FAILEDOperation	= 3;
		}

		#endregion

	}
}
