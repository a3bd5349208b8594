/*
 * Edits, in a modal window, the help links shown under two move-out headings, and saves them in
 * one batch. InitialLoad loads the stored help items into a single working table, binds one
 * filtered copy of it to each heading's grid, and keeps the table in the applet's state bag. The
 * add, update, delete and rearrange handlers change that stored table and rebind the affected
 * grid, marking each row with a mode of NONE, ADD, UPDATE or DELETE rather than writing through.
 * Save renumbers display order per heading, passes the whole table to the help component, and
 * closes the window. Choosing a knowledge base entry opens a child search applet, whose close
 * handler writes the chosen description and key into the grid row being edited.
 */
using System;
using System.Data;
using System.Collections;

using Welririx.Core;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{	
	public class MoveOutSetupConfirmContactInformationApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region Private Keyword Constants		

		/// <summary>
		/// State-bag key under which the working DataSet lives between postbacks; every handler
		/// reads and writes it under this key, and CleanUpStateSettings removes it.
		/// </summary>
		private const string m_MOVEOUTSETUP							= "MoveOutSetup";

	    private const string m_MOVEOUTSETUPMoniker					= "Welririx.Billing.MoveOutSetup";
		private const string m_MOVEOUTHELPMoniker					= "Welririx.Billing.MoveOutHelp";
		private const string m_MOVEOUTHELPSMoniker					= "Welririx.Billing.MoveOutHelpCollection";

		/// <summary>
		/// Child applet opened from OnClickKnowledgeBase to pick an entry.
		/// </summary>
		private const string m_KNOWLEDGEBASEApplet					= "Welririx.CRM.CRMKnowledgeBaseSearchApplet";
		
		/// <summary>
		/// Name of the one table in the working DataSet; it is also the first table, which is why
		/// the save handler can use Tables[0].
		/// </summary>
		private const string m_MOVEOUTHELPDataTable					= "MoveOutHelp";

	    private const string m_PAGEUrl								= "MoveOutSetupConfirmContactInformation.aspx";
		private const string m_PAGETitle							= "Confirm Contact Information for New Account Configuration";
		/// <summary>
		/// Window size in pixels passed to OpenModalWindow.
		/// </summary>
		private const int m_PAGEWidth								= 755;
		private const int m_PAGEHeight								= 425;

		private const string m_SVMOVEOUTSETUPDataSet				= "MoveOutSetup";

		#endregion

		/// <summary>
		/// Starts Enum for referencing Exceptions/Return Codes
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes attached to the warning Results this applet returns.
			/// </summary>
			public const long NOTFOUNDControl						= 0;
			public const long NULLComponent							= 1;
			public const long FAILEDLoad							= 2;
			public const long FAILEDOperation						= 3;
		}

		#region Applet Rules

		/// <summary>
		/// The page in the other file, resolved under the base path.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/" + m_PAGEUrl; }
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MoveOutSetupConfirmContactInformationApplet() {}
		
		protected override Welririx.Core.Result SetDefaultValues()
		{
			Welririx.Core.Result eRes = Welririx.Core.Result.Success;

			eRes += base.SetDefaultValues();

			return eRes;
		}
		
		protected override void CleanUpStateSettings()
		{
			// remove all state values from the stateBag
			base.CleanUpStateSettings();
			// Drops the working DataSet so a later open starts from freshly loaded data.
			this.ClearStateValue(m_MOVEOUTSETUP);
		}

		public override Welririx.Core.Result InitView()
		{
			Welririx.Core.Result eRes = Welririx.Core.Result.Success;

			if (eRes.IsSuccess)
			{
				// Opens the page as a modal window; its data is built later in InitialLoad.
				eRes += OpenModalWindow(PageUrl, m_PAGEWidth, m_PAGEHeight, m_PAGETitle);
			}

			return eRes;
		}
		
		protected override Result InitialLoad()
		{
			Result eRes = Result.Success;

			eRes += base.InitialLoad();
			
			// Filled by RenderMoveOutHelpGrids; it gets its table only when loading and binding
			// both grids succeed.
			DataSet dsMoveOutSetup = new DataSet();

			// Get Move Out Setup
			if (eRes.IsSuccess)
			{
				eRes += RenderMoveOutHelpGrids(ref dsMoveOutSetup);
			}

			if (eRes.IsSuccess)
			{
				// Stored only on success, so a failed load leaves no working DataSet and the edit
				// handlers report missing state values.
				this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
			}		

			return eRes;
		}

		#endregion

		
		#region Events

		/// <summary>
		/// Saves the help lines for both headings, not only the one in the name.
		/// </summary>
		public Result OnSaveConfirmContactHeading()
		{
			Result eRes = Result.Success;

			DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

			if (dsMoveOutSetup != null)
			{
				if (eRes.IsSuccess)
				{
					// Renumbers display order before saving so each heading's rows go out with
					// consecutive values.
					eRes += SetMoveOutHelpDisplayOrder(dsMoveOutSetup);
				}

				// If the component can't be created, nothing is saved and the window stays open.
				IMoveOutHelp moMoveOutHelp = ServerApplication.NewComponent(m_MOVEOUTHELPMoniker, this.CurrentUser) as IMoveOutHelp;

				if (moMoveOutHelp != null)
				{
					// The full table goes across, including ADD, UPDATE and DELETE rows; the mode
					// column tells the component what to do with each row.
					eRes += moMoveOutHelp.ManageMoveOutHelp(dsMoveOutSetup.Tables[0]);

					if (eRes.IsSuccess)
					{
						// Closes with "Updated" only after a successful save.
						eRes += this.CloseModalView(true, new object[] {"Updated"});
					}
				}
			}
			else
			{
				eRes += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("OnSaveMoveOutSetupAddressNullComponent", this));
			}

			return eRes;
		}
		
		#region Move Out Setup Confirm Contact Heading 

		/// <summary>
		/// The add, delete and update handlers for both headings differ only in which line they
		/// pass, and that line picks the grid "gd" plus line and the column suffix.
		/// </summary>
		public Result OnClickConfirmContactHeadingAdd()
		{
			Result eRes = Result.Success;

			eRes += AddMoveOutHelp(MoveOutHelpLines.ConfirmContactHeading);

			return eRes;
		}

		public Result OnClickConfirmContactHeadingDelete()
		{
			Result eRes = Result.Success;

			eRes += DeleteMoveOutHelp(MoveOutHelpLines.ConfirmContactHeading);

			return eRes;
		}

		public Result OnClickConfirmContactHeadingUpdate()
		{
			Result eRes = Result.Success;

			eRes += UpdateMoveOutHelp(MoveOutHelpLines.ConfirmContactHeading);

			return eRes;
		}

		#endregion

		#region Move Out Setup Seasonal Address Heading 

		public Result OnClickSeasonalAddressHeadingAdd()
		{
			Result eRes = Result.Success;

			eRes += AddMoveOutHelp(MoveOutHelpLines.SeasonalAddressHeading);

			return eRes;
		}

		public Result OnClickSeasonalAddressHeadingDelete()
		{
			Result eRes = Result.Success;

			eRes += DeleteMoveOutHelp(MoveOutHelpLines.SeasonalAddressHeading);

			return eRes;
		}

		public Result OnClickSeasonalAddressHeadingUpdate()
		{
			Result eRes = Result.Success;

			eRes += UpdateMoveOutHelp(MoveOutHelpLines.SeasonalAddressHeading);

			return eRes;
		}

		#endregion

		#region Move Out Build Knowledge Base 

		public Result OnClickKnowledgeBase()
		{
			Result eRes = Result.Success;

			// OnCloseKnowledgeBase runs when the child applet closes and receives its grid
			// selection.
			eRes += CallChildApplet(m_KNOWLEDGEBASEApplet, 
				new EventDelegate(this.OnCloseKnowledgeBase), null);

			return eRes;
		}

		public Result OnCloseKnowledgeBase(params object[] p_objKnowledgeBase)
		{
			Result eRes = Result.Success;

			// Closing without passing a GridState, as on cancel, changes nothing and returns
			// success.
			if (p_objKnowledgeBase != null && p_objKnowledgeBase.Length > 0 && p_objKnowledgeBase[0] is GridState)
			{
				GridState grdKnowledgeBase = (GridState)p_objKnowledgeBase[0];
				int iKnowledgeBaseKey = Converter.CastToInt(grdKnowledgeBase.SelectedKey);

				// Keys of 1 or less count as no usable selection and give a warning instead.
				if (iKnowledgeBaseKey > 1)
				{
					object obKnowledgeBaseDescription = grdKnowledgeBase.SelectedRows[0].
						Cells["KnowledgeBase.Description"].Value;

					// VContext.SourceID names the editor cell that started the search; the
					// description goes there first, then the key into its sibling column.
					eRes += SetControlValueContaining(VContext.SourceID, obKnowledgeBaseDescription);

					if (eRes.IsSuccess)
					{
						eRes += SetKnowledgeBaseKey(iKnowledgeBaseKey, VContext.SourceID);
					}
				}
				else
				{
					eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
						ServerApplication.Strings.LoadLocalString("OnCloseKnowledgeBaseUnabletoAssignValues", this));
				}
			}

			return eRes;
		}

		#endregion

		/// <summary>
		/// Copies the order chosen in the rearrange dialog back into the working table.
		/// </summary>
		public override Result GridRearrangeClosed(params object[] args)
		{
			Result eRes = Result.Success;

			eRes += base.GridRearrangeClosed(args);

			if (eRes.IsSuccess)
			{
				DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;

				if (dsMoveOutSetup != null)
				{
					// Drops the two-character grid prefix to get the line suffix; for
					// "gdSeasonalAddressHeading" that gives "SeasonalAddressHeading", which then
					// names the columns.
					string sGridID = ((GridState)args[0]).ID.Substring(2);
					GridState grdMoveOut = GetControlValueContaining("gd" + sGridID) as GridState; 

					if (grdMoveOut != null)
					{
						foreach (DataRow drMoveOut in grdMoveOut.Data.Table.Rows)
						{
							// Matches the grid row to its working row by ID, ignoring rows already
							// marked for deletion.
							DataRow[] drFindRows = dsMoveOutSetup.Tables[0].Select("gcMoveOutHelpID = '" + drMoveOut["gcMoveOutHelpID" + sGridID] + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'");

							// Only a changed order touches the row, so unmoved rows keep mode
							// NONE.
							if (Converter.CastToInt(drMoveOut["gcDisplayOrder" + sGridID]) != Converter.CastToInt(drFindRows[0]["gcDisplayOrder"]))
							{
								drFindRows[0]["gcDisplayOrder"] = drMoveOut["gcDisplayOrder" + sGridID];
								
								// An ADD row stays ADD, so save still inserts it rather than
								// updating it.
								if (drFindRows[0]["gcMoveOutHelpMode"].ToString() != Converter.CastToString(MoveOutSetupMode.ADD))
								{
									drFindRows[0]["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
								}
							}
						}
					}
				}
			}
			
			return eRes;
		}

		#endregion

		#region Utility Methods
		
		/// <summary>
		/// Renumbers each heading separately, so each heading's rows get their own sequence; the
		/// second pass runs only if the first succeeded.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataSet p_dsMoveOutSetup)
		{
			Result eRes = Result.Success;

			if (eRes.IsSuccess)
			{
				eRes += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.ConfirmContactHeading);
			}

			if (eRes.IsSuccess)
			{
				eRes += SetMoveOutHelpDisplayOrder(p_dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], MoveOutHelpLines.SeasonalAddressHeading);
			}

			return eRes;
		}

		/// <summary>
		/// Gives the rows of one line, with deleted rows excluded, consecutive display orders in
		/// their current order, one past NullDefault.IntDefault, then two past, and so on.
		/// </summary>
		private Result SetMoveOutHelpDisplayOrder(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutHelpLines)
		{
			Result eRes = Result.Success;

			int iDisplayOrder = NullDefault.IntDefault;

			try
			{
				// Sorted ascending by the current value, so rows ordered 2, 7 and 1004 (a newly
				// added row) are visited in that order and renumbered consecutively, keeping their
				// relative position.
				DataRow[] drSorted = p_dtMoveOutHelp.Select("gcMoveOutLine = '" + p_eMoveOutHelpLines + "' AND gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "'", "gcDisplayOrder ASC");

				foreach (DataRow dr in drSorted)
				{
					iDisplayOrder++;

					if (!dr["gcDisplayOrder"].Equals(iDisplayOrder))
					{
						dr["gcDisplayOrder"] = iDisplayOrder;

						// Only unchanged rows become UPDATE; ADD and UPDATE rows keep their mode.
						if (dr["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.NONE)))
						{
							dr["gcMoveOutHelpMode"] = MoveOutSetupMode.UPDATE;
						}
					}
				}

				// Commits row states so the table carries no pending changes; the mode column, not
				// the DataRow state, records what save must do.
				p_dtMoveOutHelp.AcceptChanges();
			}
			catch
			{
				eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("SetMoveOutHelpDisplayOrderUnabletoSetOrder", this));
			}
			
			return eRes;
		}

		/// <summary>
		/// Builds the working table in order: create columns, load stored items, bind each
		/// heading's grid, then attach the table to the DataSet; each step runs only if every
		/// earlier one succeeded.
		/// </summary>
		private Result RenderMoveOutHelpGrids(ref DataSet p_dsMoveOutSetup)
		{
			Result eRes = Result.Success;

			DataTable dtMoveOutHelp = null;
			
			// Build Columns for Move Out Help
			eRes += CreateMoveOutHelp(out dtMoveOutHelp);

			// Load Move Out Help
			if (eRes.IsSuccess)
			{
				eRes += LoadMoveOutHelp(ref dtMoveOutHelp);
			}

			// Confirm Contact Heading
			if (eRes.IsSuccess)
			{
				eRes += BindMoveOutHelp(dtMoveOutHelp, MoveOutHelpLines.ConfirmContactHeading);
			}

			// Seasonal Address Heading
			if (eRes.IsSuccess)
			{
				eRes += BindMoveOutHelp(dtMoveOutHelp, MoveOutHelpLines.SeasonalAddressHeading);
			}

			if (eRes.IsSuccess)
			{
				p_dsMoveOutSetup.Tables.Add(dtMoveOutHelp);
			}

			return eRes;
		}

		/// <summary>
		/// Reads the edited values from a grid row, using column names with the line suffix, and
		/// writes them to a working row through the overload below.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, GridState.GridRow p_grMoveOutHelp, MoveOutHelpLines p_eMoveOutLine, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result eRes = Result.Success;
		
			try
			{
				// The ID cell isn't read, so the working row keeps its own auto-assigned ID.
				int iMoveOutHelpKey				= Converter.CastToInt(p_grMoveOutHelp.Cells["gcMoveOutHelpKey" + p_eMoveOutLine].Value);
				string sHelpLinkText			= Converter.CastToString(p_grMoveOutHelp.Cells["gcHelpLinkText" + p_eMoveOutLine].Value);
				int iKnowledgeBaseKey			= Converter.CastToInt(p_grMoveOutHelp.Cells["gcKnowledgeBaseKey" + p_eMoveOutLine].Value);
				string sKnowledgeBaseDescription = Converter.CastToString(p_grMoveOutHelp.Cells["gcKnowledgeBaseDescription" + p_eMoveOutLine].Value);
				int iDisplayOrder				= Converter.CastToInt(p_grMoveOutHelp.Cells["gcDisplayOrder" + p_eMoveOutLine].Value);

				eRes += FillMoveOutHelp(ref p_drMoveOutHelp, iMoveOutHelpKey, sHelpLinkText, iKnowledgeBaseKey, 
					sKnowledgeBaseDescription, p_eMoveOutLine, iDisplayOrder, p_eMoveOutSetupMode);
			}
			catch
			{
				eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}

			return eRes;
		}

		/// <summary>
		/// Writes every value column of a working row; the ID column is read-only and not touched.
		/// </summary>
		private Result FillMoveOutHelp(ref DataRow p_drMoveOutHelp, int p_iMoveOutHelpKey, string p_sHelpLinkText,
			int p_iKnowledgeBaseKey, string p_sKnowledgeBaseDescription, MoveOutHelpLines p_eMoveOutLine, int p_iDisplayOrder, MoveOutSetupMode p_eMoveOutSetupMode)
		{
			Result eRes = Result.Success;
		
			try
			{
				p_drMoveOutHelp["gcMoveOutHelpKey"]				= p_iMoveOutHelpKey;
				p_drMoveOutHelp["gcHelpLinkText"]				= p_sHelpLinkText;
				p_drMoveOutHelp["gcKnowledgeBaseKey"]			= p_iKnowledgeBaseKey;
				p_drMoveOutHelp["gcKnowledgeBaseDescription"]	= p_sKnowledgeBaseDescription;
				p_drMoveOutHelp["gcMoveOutLine"]					= p_eMoveOutLine;
				p_drMoveOutHelp["gcDisplayOrder"]				= p_iDisplayOrder;

				// A row still pending insert keeps ADD even when edited, because save has never
				// stored it.
				if (!p_drMoveOutHelp["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
				{
					p_drMoveOutHelp["gcMoveOutHelpMode"]			= p_eMoveOutSetupMode;
				}
			}
			catch
			{
				eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("FillMoveOutHelpUnabletoFillDataRow", this));
			}

			return eRes;
		}
			
		/// <summary>
		/// Creates the empty working table that all other methods share.
		/// </summary>
		private Result CreateMoveOutHelp(out DataTable p_dtMoveOutHelp)
		{
			Result eRes = Result.Success;
			
			p_dtMoveOutHelp = new DataTable(m_MOVEOUTHELPDataTable);

			try
			{
				DataColumn[] dcMoveOutHelpKey = new DataColumn[1];
				// The ID is only a key inside this table, assigned by the DataTable, and it links
				// grid rows back to working rows.
				DataColumn moMoveOutHelpID = new DataColumn("gcMoveOutHelpID", typeof(int));	
				{
					moMoveOutHelpID.ReadOnly		= true;
					moMoveOutHelpID.AutoIncrement = true;
					// IDs start at 1000 and count up by one, so the first loaded row gets 1000 and
					// the next 1001.
					moMoveOutHelpID.AutoIncrementSeed = 1000;
					moMoveOutHelpID.AutoIncrementStep = 1;
					moMoveOutHelpID.Unique			= true;	
				}
				dcMoveOutHelpKey[0] = moMoveOutHelpID;

				DataColumn moMoveOutHelpMode = new DataColumn("gcMoveOutHelpMode", typeof(string));
				// New rows start as NONE, the mode for rows loaded from storage and still
				// unchanged.
				moMoveOutHelpMode.DefaultValue = MoveOutSetupMode.NONE;

				p_dtMoveOutHelp.Columns.Add(moMoveOutHelpID); // PK
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutLine", typeof(string)));
				p_dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder", typeof(int)));
				p_dtMoveOutHelp.Columns.Add(moMoveOutHelpMode);

				// Setting the primary key lets Rows.Find look rows up by ID in the update and
				// delete handlers.
				p_dtMoveOutHelp.PrimaryKey	= dcMoveOutHelpKey;
			}
			catch
			{
				eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("CreateMoveOutHelpUnabletoCreateDateTable", this));
			}

			return eRes;
		}

		/// <summary>
		/// Fills the working table with stored help items for the two headings only, each marked
		/// NONE.
		/// </summary>
		private Result LoadMoveOutHelp(ref DataTable p_dtMoveOutSetup)
		{
			Result eRes = Result.Success;

			IMoveOutHelpCollection moMoveOutHelps = ServerApplication.NewComponent(m_MOVEOUTHELPSMoniker, this.CurrentUser) as IMoveOutHelpCollection;

			if (moMoveOutHelps != null)
			{
				eRes += moMoveOutHelps.Load();

				if (eRes.IsSuccess)
				{
					foreach (IMoveOutHelp oMoveOutHelp in moMoveOutHelps)
					{
						// Items for other lines are skipped, so only the two headings this page
						// edits enter the table and the save.
						if (oMoveOutHelp.MoveOutLine == MoveOutHelpLines.ConfirmContactHeading || oMoveOutHelp.MoveOutLine == MoveOutHelpLines.SeasonalAddressHeading)
						{
							DataRow drMoveOutHelp = p_dtMoveOutSetup.NewRow();

							eRes += FillMoveOutHelp(ref drMoveOutHelp, oMoveOutHelp.MoveOutHelpKey, oMoveOutHelp.HelpLinkText, 
								oMoveOutHelp.KnowledgeBase.KnowledgeBaseKey, oMoveOutHelp.KnowledgeBase.Description, oMoveOutHelp.MoveOutLine, 
								oMoveOutHelp.DisplayOrder, MoveOutSetupMode.NONE);

							// The row is added even when filling it reported a failure; that
							// failure still comes back in the returned Result.
							p_dtMoveOutSetup.Rows.Add(drMoveOutHelp);
						}
					}
				}
				else
				{
					eRes += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Warning, 
						ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoLoadCollection", this));
				}
			}
			else
			{
				eRes += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("LoadMoveOutHelpUnabletoCreateCollection", this));

			}

			return eRes;
		}

		/// <summary>
		/// Projects the working table onto one heading's grid, copying the columns the grid shows,
		/// including the ID.
		/// </summary>
		private Result BindMoveOutHelp(DataTable p_dtMoveOutHelp, MoveOutHelpLines p_eMoveOutLine)
		{
			Result eRes = Result.Success;

			DataTable dtMoveOutHelp = new DataTable();

			// Suffixing each column with the line gives names that match the grid column IDs on
			// the page, such as gcHelpLinkTextSeasonalAddressHeading.
			dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpID" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcMoveOutHelpKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcHelpLinkText" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseKey" + p_eMoveOutLine, typeof(int)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcKnowledgeBaseDescription" + p_eMoveOutLine, typeof(string)));
			dtMoveOutHelp.Columns.Add(new DataColumn("gcDisplayOrder" + p_eMoveOutLine, typeof(int)));

			// Rows marked DELETE stay in the working table for the save but leave the grid; no
			// sort order is requested.
			foreach(DataRow dr in p_dtMoveOutHelp.Select("gcMoveOutHelpMode <> '" + MoveOutSetupMode.DELETE + "' AND gcMoveOutLine = '" + p_eMoveOutLine + "'"))
			{
				dtMoveOutHelp.Rows.Add(
					dr["gcMoveOutHelpID"],
					dr["gcMoveOutHelpKey"],
					dr["gcHelpLinkText"],
					dr["gcKnowledgeBaseKey"],
					dr["gcKnowledgeBaseDescription"],
					dr["gcDisplayOrder"]);
			}

			// The grid is found by "gd" plus the line, for example gdConfirmContactHeading.
			eRes += BindMoveOutHelpGrids("gd" + p_eMoveOutLine, dtMoveOutHelp);

			return eRes;
		}

		/// <summary>
		/// Adds the projected table to a grid, looking first for the page control and then for the
		/// posted grid state with that ID.
		/// </summary>
		private Result BindMoveOutHelpGrids(string p_sMoveOutGridID, DataTable p_dtMoveOutDataTable)
		{
			Result eRes = Result.Success;
		
			Grid grdMoveOut = FindControl(p_sMoveOutGridID) as Grid;

			if (grdMoveOut != null)
			{
				eRes += grdMoveOut.AddData(p_dtMoveOutDataTable);
			}
			else
			{
				// Used when no page control is found, as with the grid state in event handlers
				// after a postback.
				GridState grdMoveOutState = GetControlValueContaining(p_sMoveOutGridID) as GridState;

				if (grdMoveOutState != null)
				{
					eRes += grdMoveOutState.AddData(p_dtMoveOutDataTable);
				}
				else
				{
					eRes += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Warning, 
						ServerApplication.Strings.LoadLocalString("BindMoveOutHelpGridsUnabletoFindGrid", this));
				}
			}

			return eRes;
		}
		
		#region Move Out Help CRUD

		/// <summary>
		/// Handles only the first deleted key the grid reports, then rebinds that grid.
		/// </summary>
		private Result DeleteMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result eRes = Result.Success;

			GridState grdMoveOut = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grdMoveOut != null)
			{
				if (grdMoveOut.DeletedKeys.Count > 0)
				{
					DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;
					
					if (dsMoveOutSetup != null)
					{
						// The grid's deleted key is the row's ID, the table's primary key.
						DataRow drMoveOut = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grdMoveOut.DeletedKeys[0]);


						// A row added in this session was never stored, so it is dropped outright
						// instead of being sent to save.
						if (drMoveOut["gcMoveOutHelpMode"].Equals(Converter.CastToString(MoveOutSetupMode.ADD)))
						{
							drMoveOut.Delete();
						}
						else
						{
							// A stored row is flagged so that save can remove it; the flag also
							// hides it from the grid and from renumbering.
							drMoveOut["gcMoveOutHelpMode"] = MoveOutSetupMode.DELETE;
						}

						// For the dropped row this detaches it; for the flagged row it clears the
						// change state.
						dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
						
						this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						
						if (eRes.IsSuccess)
						{
							eRes += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				eRes += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesDeleteUnabletoGetGrid", this));
			}

			return eRes;
		}
		
		/// <summary>
		/// Applies the first row the grid reports as updated to the matching working row, then
		/// rebinds that grid.
		/// </summary>
		private Result UpdateMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result eRes = Result.Success;
			
			GridState grdMoveOut = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grdMoveOut != null)
			{
				if (grdMoveOut.UpdatedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;
					
					if (dsMoveOutSetup != null)
					{
						// Finds the working row by the ID carried in the grid's suffixed ID
						// column.
						DataRow drMoveOut = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Find(grdMoveOut.UpdatedRows[0].Cells["gcMoveOutHelpID" + p_eMoveOutLine].Value);

						eRes += FillMoveOutHelp(ref drMoveOut, grdMoveOut.UpdatedRows[0], p_eMoveOutLine, MoveOutSetupMode.UPDATE);

						if (eRes.IsSuccess)
						{
							// Commits only this row's change state, leaving the mode column to
							// record the update.
							drMoveOut.AcceptChanges();
							
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
						
						if (eRes.IsSuccess)
						{
							eRes += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetStateValues", this));
					}
				}
			}
			else
			{
				eRes += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesUpdateUnabletoGetGrid", this));
			}

			return eRes;
		}

		/// <summary>
		/// Turns the first row the grid reports as added into a new working row marked ADD, then
		/// rebinds the grid.
		/// </summary>
		private Result AddMoveOutHelp(MoveOutHelpLines p_eMoveOutLine)
		{
			Result eRes = Result.Success;
			
			GridState grdMoveOut = GetControlValueContaining("gd" + p_eMoveOutLine) as GridState;

			if (grdMoveOut != null)
			{
				if (grdMoveOut.AddedRows.Count > 0)
				{
					DataSet dsMoveOutSetup = this.GetStateValue(m_MOVEOUTSETUP) as DataSet;
					
					if (dsMoveOutSetup != null)
					{
						// NewRow gives the row its next auto-increment ID at once, before it is
						// added to the table.
						DataRow drMoveOut = dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].NewRow();

						eRes += FillMoveOutHelp(ref drMoveOut, grdMoveOut.AddedRows[0], p_eMoveOutLine, MoveOutSetupMode.ADD);

						if (eRes.IsSuccess)
						{
							// Using the new ID, 1000 or more, as the initial order places the row
							// after rows with lower order values; save renumbers it.
							drMoveOut["gcDisplayOrder"] = drMoveOut["gcMoveOutHelpID"];
							
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].Rows.Add(drMoveOut);
							// Commits the new row, so from here on only its mode column shows it
							// as pending.
							dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable].AcceptChanges();
							
							this.SaveStateValue(m_MOVEOUTSETUP, dsMoveOutSetup);
						}
						
						if (eRes.IsSuccess)
						{
							eRes += BindMoveOutHelp(dsMoveOutSetup.Tables[m_MOVEOUTHELPDataTable], p_eMoveOutLine);
						}
					}
					else
					{
						eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
							ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetStateValues", this));
					}

				}
			}
			else
			{
				eRes += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Warning, 
					ServerApplication.Strings.LoadLocalString("OnClickOptionalServicesAddUnabletoGetGrid", this));
			}


			return eRes;
		}

		#endregion Move Out Help CRUD

		#region Knowledge Base

		/// <summary>
		/// Sets the knowledge base key in the editor record of the grid named by the source ID. The
		/// source ID has the form control!column, and if it has no "!" nothing is set and success
		/// is returned.
		/// </summary>
		private Result SetKnowledgeBaseKey(int p_iKnowledgeBaseKey, string p_sVContextSourceID)
		{
			Result eRes = Result.Success;

			GridState grdTarget = null;

			// Split the Source ID for the control you need the value to be set in i.e. 
			// Source ID = {ControlName}!{ColumnName}
			string[] sSource = p_sVContextSourceID.Split('!');

			if (sSource.Length > 1)
			{
				try
				{
					// Get the Control that contains the SourceID you passed in
					foreach(DictionaryEntry control in VContext.ControlValues)
					{
						// Takes the first control value whose key equals the control part and
						// holds grid state; if none matches, nothing is set.
						if (Converter.CastToString(control.Key).Equals(sSource[0]) 
							&& control.Value is GridState)
						{
							grdTarget = (GridState)control.Value;
							break;
						}
					}
				}
				catch
				{
					eRes += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Warning, 
						ServerApplication.Strings.LoadLocalString("SetKnowledgeBaseKeyErrorSettingKey", this));
				}

				if (eRes.IsSuccess && grdTarget != null)
				{
					// Turns the description column name into its key column, so
					// "gcKnowledgeBaseDescriptionSeasonalAddressHeading" becomes
					// "gcKnowledgeBaseKeySeasonalAddressHeading".
					string sColumnKeyName = sSource[1].Replace("gcKnowledgeBaseDescription", "gcKnowledgeBaseKey");

					// "_EDITOR_RECORD_" names the row being edited, so the key is set there before
					// the user commits the row through the update handler.
					eRes += grdTarget.SetCellValue("_EDITOR_RECORD_", grdTarget.Columns[sColumnKeyName], p_iKnowledgeBaseKey);
				}
			}
			
			return eRes;
		}

		#endregion

		#endregion
	}
}
