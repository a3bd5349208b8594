// Stand-in for the vendor CRM's knowledge-base search: a child applet and its page (built in code,
// served as CRMKnowledgeBaseSearch.aspx through web.config). It searches the KnowledgeBase table by
// the words of the description and closes returning its GridState. Plain replacement; see README.
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CRM
{
	public class CRMKnowledgeBaseSearchApplet : ChildVisualApplet
	{
		private const string SEARCH_EDITBOX = "ebKnowledgeBaseSearch";
		private const string RESULT_GRID = "gdKnowledgeBase";

		protected internal override string PageUrl { get { return PagePath + "/CRMKnowledgeBaseSearch.aspx"; } }

		public override Result InitView()
		{
			return OpenModalWindow(PageUrl, 600, 400, "Knowledge Base Search");
		}

		protected internal override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			return res.IsSuccess ? res + OnSearchKnowledgeBase() : res;
		}

		/// <summary>Lists the articles whose description holds every word typed.</summary>
		public Result OnSearchKnowledgeBase()
		{
			DataTable articles = new DataTable();
			articles.Columns.Add("KnowledgeBaseKey", typeof(int));
			articles.Columns.Add("KnowledgeBase.Description", typeof(string));
			using (IDbConnection connection = KnowledgeBase.Open())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT KnowledgeBaseKey, Description AS \"KnowledgeBase.Description\" FROM KnowledgeBase WHERE KnowledgeBaseKey > 1";
				string[] words = Converter.CastToString(GetControlValue(SEARCH_EDITBOX)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < words.Length; i++)
				{
					command.CommandText += " AND Description LIKE @word" + i;
					command.Parameters.Add(new SqliteParameter("@word" + i, "%" + words[i] + "%"));
				}
				command.CommandText += " ORDER BY Description";
				using (IDataReader reader = command.ExecuteReader())
				{
					articles.Load(reader);
				}
			}
			Grid grid = FindControl(RESULT_GRID) as Grid;
			return grid != null ? grid.AddData(articles) : ((GridState)GetControlValue(RESULT_GRID)).AddData(articles);
		}

		/// <summary>Closes with the grid's state; its selected row is the chosen article, if any.</summary>
		public Result OnSelectKnowledgeBase()
		{
			return CloseModalView(true, GetControlValue(RESULT_GRID));
		}
	}

	public class CRMKnowledgeBaseSearchPage : Welririx.UI.Web.Controls.Page, IRequiresSessionState
	{
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Built in code (no .aspx file), so it names its own path for the applet's page check.
			AppRelativeVirtualPath = "~/CRMKnowledgeBaseSearch.aspx";
			Controls.Add(new LiteralControl("<!DOCTYPE html><html><head><title>Knowledge Base Search</title><link rel=\"stylesheet\" href=\"MoveOutSetup.css\" /></head><body>"));
			HtmlForm form = new HtmlForm { ID = "form1" };
			Controls.Add(form);
			Controls.Add(new LiteralControl("</body></html>"));
			form.Controls.Add(new NavigationBar { ID = "nvKnowledgeBase" });
			form.Controls.Add(new EditBox { ID = "ebKnowledgeBaseSearch", Caption = "Description words" });
			form.Controls.Add(new Button { ID = "btnSearch", Text = "Search", Action = "OnSearchKnowledgeBase" });
			Grid grid = new Grid { ID = "gdKnowledgeBase", PrimaryColumn = "KnowledgeBaseKey" };
			grid.Controls.Add(new GridColumn { ID = "gcKnowledgeBaseDescription", DataField = "KnowledgeBase.Description", HeaderText = "Article", LinkAction = "OnSelectKnowledgeBase" });
			form.Controls.Add(grid);
			form.Controls.Add(new Button { ID = "btnSelect", Text = "Select", Action = "OnSelectKnowledgeBase" });
			form.Controls.Add(new Button { ID = "btnClose", Text = "Close", Action = "CloseWindow" });
		}
	}
}
