using System;
using System.Data;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Modal applet that lists the stored delinquency schemes (every scheme but the "no scheme"
	/// record, key 1) with their group and delinquency setup. Its select link closes it returning the
	/// grid's GridState, whose selected row carries the DelinquencyMilestone.Scheme.* cells that the
	/// caller reads; Close returns nothing.
	/// </summary>
	public class SetupDelinquencySchemesPopupApplet : ChildVisualApplet
	{
		#region ResultCodes
		public struct ResultCodesApplet
		{
			public const long NULLComponent = 0;
			public const long NOTFOUNDControl = 1;
			public const long FAILEDLoad = 2;
		}
		#endregion

		#region Constants
		private const string DELINQUENCYSCHEMES_MONIKER = "Welririx.Billing.DelinquencySchemeCollection";

		private const string PAGE = "SetupDelinquencySchemesPopup.aspx";
		private const int PAGE_WIDTH = 640;
		private const int PAGE_HEIGHT = 420;

		private const string SCHEMES_GRID = "gdDelinquencySchemes";
		private const string CURRENTSCHEME_LABEL = "lblCurrentScheme";

		/// <summary>State key of the setup name, group code and scheme code the caller passed.</summary>
		private const string CURRENTSCHEME_STATE = "CurrentScheme";

		// Grid data columns: the names the caller reads from the selected row.
		private const string SCHEMEKEY_COLUMN = "DelinquencyMilestone.Scheme.SchemeKey";
		private const string SCHEMECODE_COLUMN = "DelinquencyMilestone.Scheme.Code";
		private const string GROUPCODE_COLUMN = "DelinquencyMilestone.Scheme.Group.Code";
		private const string SETUPNAME_COLUMN = "DelinquencyMilestone.Scheme.Group.DelinquencySetup.DelinquencySetupName";
		#endregion

		#region Properties
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/" + PAGE;
			}
		}
		#endregion

		#region Overrides
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(CURRENTSCHEME_STATE);
		}

		/// <summary>
		/// Opens the popup as a modal window. The current scheme (setup name, group code, scheme code)
		/// is kept for InitialLoad, which shows it above the list.
		/// </summary>
		public Result InitView(string delinquencySetupName, string groupCode, string schemeCode)
		{
			Result res = Result.Success;

			SaveStateValue(CURRENTSCHEME_STATE, new string[] {
				Converter.CastToString(delinquencySetupName), Converter.CastToString(groupCode), Converter.CastToString(schemeCode) });
			res += OpenModalWindow(PageUrl, PAGE_WIDTH, PAGE_HEIGHT, ServerApplication.Strings.LoadLocalString("title", this));

			return res;
		}

		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			res += base.InitialLoad();

			if (res.IsSuccess)
			{
				res += RenderCurrentScheme();
			}
			if (res.IsSuccess)
			{
				res += RenderDelinquencySchemes();
			}
			return res;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Select link of a scheme row: the grid has selected the row, and its GridState goes back to
		/// the caller.
		/// </summary>
		public Result OnSelectDelinquencyScheme()
		{
			Result res = Result.Success;

			GridState grdSchemes = GetControlValue(SCHEMES_GRID) as GridState;
			if (grdSchemes != null)
			{
				res += CloseModalView(true, grdSchemes);
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("OnSelectDelinquencySchemeUnabletoFindGrid", this));
			}
			return res;
		}
		#endregion

		#region Methods
		/// <summary>Shows the scheme the caller passed, when it has a code.</summary>
		private Result RenderCurrentScheme()
		{
			Result res = Result.Success;

			string[] current = GetStateValue(CURRENTSCHEME_STATE) as string[];
			Label lblCurrent = FindControl(CURRENTSCHEME_LABEL) as Label;
			if (lblCurrent != null)
			{
				if (current != null && current[2].Trim().Length > 0)
				{
					lblCurrent.Text = System.Web.HttpUtility.HtmlEncode(
						ServerApplication.Strings.LoadLocalString("CurrentScheme", this, current[2], current[1], current[0]));
				}
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("RenderCurrentSchemeUnabletoFindLabel", this));
			}
			return res;
		}

		/// <summary>Lists every stored scheme in the grid, in key order.</summary>
		private Result RenderDelinquencySchemes()
		{
			Result res = Result.Success;

			IDelinquencySchemeCollection collSchemes = ServerApplication.NewComponent(DELINQUENCYSCHEMES_MONIKER, CurrentUser) as IDelinquencySchemeCollection;
			if (collSchemes == null)
			{
				return res + new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("RenderDelinquencySchemesNullObj", this));
			}

			res += collSchemes.Load();
			if (!res.IsSuccess)
			{
				return res + new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("RenderDelinquencySchemesUnabletoLoad", this));
			}

			DataTable dtSchemes = new DataTable();
			dtSchemes.Columns.Add(new DataColumn(SCHEMEKEY_COLUMN, typeof(int)));
			dtSchemes.Columns.Add(new DataColumn(SCHEMECODE_COLUMN, typeof(string)));
			dtSchemes.Columns.Add(new DataColumn(GROUPCODE_COLUMN, typeof(string)));
			dtSchemes.Columns.Add(new DataColumn(SETUPNAME_COLUMN, typeof(string)));
			for (int i = 0; i < collSchemes.Count; i++)
			{
				DelinquencyScheme scheme = collSchemes[i];
				dtSchemes.Rows.Add(scheme.SchemeKey, scheme.Code, scheme.Group.Code, scheme.Group.DelinquencySetup.DelinquencySetupName);
			}
			dtSchemes.AcceptChanges();

			Grid grdSchemes = FindControl(SCHEMES_GRID) as Grid;
			if (grdSchemes != null)
			{
				res += grdSchemes.AddData(dtSchemes);
			}
			else
			{
				res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					ServerApplication.Strings.LoadLocalString("RenderDelinquencySchemesUnabletoFindGrid", this));
			}
			return res;
		}
		#endregion
	}
}
