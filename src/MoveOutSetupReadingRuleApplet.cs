/*
 * Drives a modal page for editing one move-out reading rule, held as a component in CompList under
 * the ID "MoveOutReadingRule". SetDefaultValues creates and registers that component, so it must
 * run before InitView(int), RenderMoveOutReadingRule or OnSaveMoveOutReadingRule look it up.
 * InitialLoad fills the two day-type drop-downs, loads the rule by key, checks the radio button
 * for its rule kind and disables the other two radio buttons. On save, the radio buttons and edit
 * boxes are read back into the component, which is checked for duplicates against the stored rules
 * and then updated or added before the modal closes. Each step adds to a running Result and later
 * steps run only while it is still a success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Summary description for MoveOutSetupReadingRule.
    /// </summary>
    public class MoveOutSetupReadingRuleApplet : Welririx.UI.Web.ChildVisualApplet
    {
        #region Constant

        // Component names (alphabetical order)		/
        private const string m_MoveOutREADINGRULE = "MoveOutReadingRule";

        // component Monikor
        private const string m_MoveOutREADINGRULEMoniker = "Welririx.Billing.MoveOutReadingRule";
        /// <summary>
        /// Moniker of the rule collection that ValidateMoveOutReading loads to compare the edited
        /// rule against every stored rule.
        /// </summary>
        private const string m_MoveOutREADINGRULESMoniker = "Welririx.Billing.MoveOutReadingRuleCollection";

        // page Url
        private const string m_MoveOutREADINGRULEPage = "MoveOutSetupReadingRule.aspx";

        // name of Control Names (Alphabetical order)	/
        private const string m_MoveOutSETUPRULEDAYSAFTERWARDRadioButton = "rbMoveOutSetupRuleDaysAfterward";
        private const string m_MoveOutSETUPRULEDAYSPRIORRadioButton = "rbMoveOutSetupRuleDaysPrior";
        private const string m_CREATEACCOUNTEXCEPTIONRadioButton = "rbCreateAccountException";
        private const string m_MOSTREADINGDAYSPRIOREditBox = "ebMostReadingDaysPrior";
        private const string m_MOSTREADINGDAYSAFTERWARDEditBox = "ebMostReadingDaysAfterward";
        private const string m_READINGDAYSPRIORDropDownBox = "ddbReadingDaysPrior";
        private const string m_READINGDAYSAFTERWARDDropDownBox = "ddbReadingDaysAfterward";

        /// <summary>
        /// String ID of the message that DisplayMessage shows when validation finds a duplicate
        /// rule.
        /// </summary>
        private const string m_INVALIDMoveOutREADINGRULE = "INVALIDMoveOutReadingRule";

        /// <summary>
        /// Both InitView overloads pass width, height and title to OpenModalWindow.
        /// </summary>
        private const int m_WIDTH = 625;
        private const int m_HEIGHT = 425;
        private const string m_PAGETITLE = "Move Out Reading Rule";
        #endregion
        #region Result codes

        /// <summary>
        /// The codes match the literal codes passed to the Result constructors below: 0 where a
        /// control lookup or control value is null, 1 where the rule component can't be obtained
        /// from CompList.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NOTFOUNDControl = 0;
            public const long NULLComponent = 1;
        }
        #endregion

        #region Properties
        protected override string PageUrl
        {
            get
            {
                // Joins the base path and the page name with a slash; for a PagePath of "/Billing"
                // the URL is "/Billing/MoveOutSetupReadingRule.aspx".
                return base.PagePath + "/" + m_MoveOutREADINGRULEPage;
            }
        }
        #endregion

        #region Public Methods and Constructor
        /// <summary>
        /// Setting default value for page controls
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result res = Result.Success;
            // The base result is added first, so the rule component is created only when the base
            // defaults succeed.
            res += base.SetDefaultValues();
            if (res.IsSuccess)
            {
                // Create component - add the list only
                IMoveOutReadingRule objMoveRule = NewComponent(m_MoveOutREADINGRULEMoniker, this.CurrentUser) as IMoveOutReadingRule;
                // If NewComponent returns null or an object without IMoveOutReadingRule, nothing
                // is registered and later CompList lookups fail with error code 1 instead of
                // throwing.
                if (objMoveRule != null)
                {
                    CompList.Add(objMoveRule, m_MoveOutREADINGRULE);
                }
            }
            return res;
        }

        /// <summary>
        /// Only delegates to the base class; this class keeps no state of its own to clear.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        public override Result InitView()
        {
            Result res = Result.Success;
            // Opens the modal without touching the rule key, so the component keeps the key it was
            // created with, and a key of 1 or less makes the save path call Add.
            res += OpenModalWindow(PageUrl, m_WIDTH, m_HEIGHT, m_PAGETITLE);

            return res;
        }
        /// <summary>
        /// InitView with MoveOutRuleKey (In Edit view)
        /// </summary>
        /// <returns></returns>
        public Result InitView(int p_iMoveOutReadingRulekey)
        {
            Result res = Result.Success;
            // The modal is opened first, and the key is set only if opening succeeded.
            res += OpenModalWindow(PageUrl, m_WIDTH, m_HEIGHT, m_PAGETITLE);

            if (res.IsSuccess)
            {
                IMoveOutReadingRule objMoveRule = CompList.GetByID(m_MoveOutREADINGRULE) as IMoveOutReadingRule;
                if (objMoveRule != null)
                {
                    // The key set here is the one LoadByKey uses in RenderMoveOutReadingRule and
                    // the one OnSaveMoveOutReadingRule tests to choose between Update and Add.
                    objMoveRule.MoveOutReadingRuleKey = p_iMoveOutReadingRulekey;
                }
                else
                {
                    res += new Result(this, 1, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("InitViewNullRule", this));
                }
            }
            return res;

        }
        /// <summary>
        /// Control Intialization
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result res = Result.Success;
            res += base.InitialLoad();

            if (res.IsSuccess)
            {
                // The drop-downs must hold their items before rendering, because the Set methods
                // select an item by value and would find nothing in an empty list.
                res += PopulatesMoveOutReadingDaysType();
            }

            if (res.IsSuccess)
            {
                res += RenderMoveOutReadingRule();
            }

            return res;
        }

        public Result OnSaveMoveOutReadingRule()
        {
            Result res = Result.Success;
            IMoveOutReadingRule objMoveOutReadingRule = this.CompList.GetByID(m_MoveOutREADINGRULE) as IMoveOutReadingRule;
            if (objMoveOutReadingRule != null)
            {
                // The days-prior radio value is cast to bool; a null value skips every branch and
                // adds a code 0 error, so nothing is saved.
                object controlObject = GetControlValueContaining(m_MoveOutSETUPRULEDAYSPRIORRadioButton);

                if (controlObject != null)
                {
                    if ((bool)controlObject)
                    {
                        res += GetMoveOutSetupRuleDaysPrior(objMoveOutReadingRule);
                    }
                    else
                    {
                        // Read only when days prior is not checked; if this value is null, no rule
                        // kind is set and validation runs on the component as it stands.
                        controlObject = GetControlValueContaining(m_MoveOutSETUPRULEDAYSAFTERWARDRadioButton);
                        if (controlObject != null)
                        {
                            if ((bool)controlObject)
                            {
                                res += GetMoveOutSetupRuleDaysAfterWords(objMoveOutReadingRule);
                            }
                            else
                            {
                                // With neither days radio checked, the rule becomes
                                // CreateException and no days or day type are read from the page.
                                objMoveOutReadingRule.RuleDefinition = FindMeterReadingRule.CreateException;
                            }
                        }
                    }
                    // check validation
                    if (res.IsSuccess)
                    {
                        bool bValid = true;
                        // Validation runs only when the day type or day count changed, or the rule
                        // is new (key 1 or less); for example, saving an existing rule with key 5
                        // and unchanged values skips the lookup and bValid stays true.
                        if (objMoveOutReadingRule.IsDirty("CalculateDaysType") || objMoveOutReadingRule.IsDirty("DaysFromMoveOutDate") ||
                            objMoveOutReadingRule.MoveOutReadingRuleKey <= 1)
                        {
                            res += ValidateMoveOutReading(objMoveOutReadingRule, out bValid);
                        }
                        if (res.IsSuccess)
                        {
                            if (bValid)
                            {
                                //Update or Add
                                if (objMoveOutReadingRule.MoveOutReadingRuleKey > 1)
                                {
                                    res += objMoveOutReadingRule.Update();
                                }
                                else
                                {
                                    res += objMoveOutReadingRule.Add();
                                }

                                if (res.IsSuccess)
                                {
                                    // The modal closes only after a successful Update or Add; a
                                    // failed save or a duplicate leaves it open.
                                    res += CloseModalView();
                                }
                            }
                        }
                    }
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("OnSaveMoveOutReadingRuleNullReadingRule", this));
                }
            }
            else
            {
                res += new Result(this, 1, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("OnSaveMoveOutReadingRuleNullObj", this));
            }
            return res;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Determine disable other controls when select the Reading Rule
        /// </summary>
        /// <param name="p_eMeterReadingRule"></param>
        /// <returns></returns>
        private Result DisabledOtherControl(FindMeterReadingRule p_eMeterReadingRule)
        {
            Result res = Result.Success;
            // For each of the three rule kinds, the other two radio buttons are unchecked and
            // disabled so the loaded kind can't be switched; any other value changes nothing and
            // returns Success.
            if (p_eMeterReadingRule == FindMeterReadingRule.DaysPrior)
            {
                object accountExceptionObject = FindControl(m_CREATEACCOUNTEXCEPTIONRadioButton);
                // This lookup gets the days-afterward radio button, which is the one disabled in
                // the days-prior case.
                object readingDaysPriorObject = FindControl(m_MoveOutSETUPRULEDAYSAFTERWARDRadioButton);
                if (readingDaysPriorObject != null)
                {
                    RadioButton cb = (RadioButton)readingDaysPriorObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    // A missing radio button adds an error but does not stop the other button from
                    // being handled, so both errors can appear in one Result.
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullRuleDaysAfter", this));
                }

                if (accountExceptionObject != null)
                {
                    RadioButton cb = (RadioButton)accountExceptionObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullAccountException", this));
                }

            }
            else if (p_eMeterReadingRule == FindMeterReadingRule.DaysAfter)
            {
                object accountExceptionObject = FindControl(m_CREATEACCOUNTEXCEPTIONRadioButton);
                // This lookup gets the days-prior radio button, which is the one disabled in the
                // days-afterward case.
                object daysAfterObject = FindControl(m_MoveOutSETUPRULEDAYSPRIORRadioButton);
                if (daysAfterObject != null)
                {
                    RadioButton cb = (RadioButton)daysAfterObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullRuleDaysPrior", this));
                }

                if (accountExceptionObject != null)
                {
                    RadioButton cb = (RadioButton)accountExceptionObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullCreateAccountException", this));
                }
            }
            else if (p_eMeterReadingRule == FindMeterReadingRule.CreateException)
            {
                // Only the two days radio buttons are disabled here; the create-exception button
                // itself stays checked and enabled.
                object readingDaysPriorObject = FindControl(m_MoveOutSETUPRULEDAYSPRIORRadioButton);
                if (readingDaysPriorObject != null)
                {
                    RadioButton cb = (RadioButton)readingDaysPriorObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullRuleDayPrior", this));
                }

                object readingDaysAfterWardObject = FindControl(m_MoveOutSETUPRULEDAYSAFTERWARDRadioButton);
                if (readingDaysAfterWardObject != null)
                {
                    RadioButton cb = (RadioButton)readingDaysAfterWardObject;
                    cb.Checked = false;
                    cb.Enabled = false;
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("DisabledOtherControlNullRuleDaysAfter", this));
                }
            }
            return res;
        }

        /// <summary>
        /// displaying error message
        /// </summary>
        /// <param name="p_sMessageID"></param>
        /// <returns></returns>
        private Result DisplayMessage(string p_sMessageID)
        {
            Result res = Result.Success;
            // The text starts as NullDefault.StringDefault and is replaced only when the ID is
            // longer than NullDefault.IntDefault.
            string szString = NullDefault.StringDefault;
            if (p_sMessageID.Length > NullDefault.IntDefault)
            {
                res += ServerApplication.Strings.LoadLocalString(ref szString, this, p_sMessageID);
            }

            if (res.IsSuccess)
            {
                // The message box opens only if loading the text succeeded.
                res += OpenMessageBox(szString, CmdShowMessageBox.MessageBoxType.Ok);
            }

            return res;
        }
        /// <summary>
        /// Get setup value in the control base on reading days prior
        /// </summary>
        /// <param name="p_objMoveOutReadingRule"></param>
        /// <returns></returns>
        private Result GetMoveOutSetupRuleDaysPrior(IMoveOutReadingRule p_objMoveOutReadingRule)
        {
            Result res = Result.Success;
            // The rule kind is set before any control is read, so it changes even when a later
            // control lookup fails.
            p_objMoveOutReadingRule.RuleDefinition = FindMeterReadingRule.DaysPrior;
            object objValue = GetControlValueContaining(m_MOSTREADINGDAYSPRIOREditBox);
            if (objValue != null)
            {
                // The edit-box value is converted with Converter.CastToInt and written straight
                // into the component.
                p_objMoveOutReadingRule.DaysFromMoveOutDate = Converter.CastToInt(objValue);
            }
            else
            {
                res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("GetMoveOutSetupRuleDaysPriorNullReadingDaysPrior", this));
            }

            // The day type is read only after the day count was read without error.
            if (res.IsSuccess)
            {
                objValue = GetControlValueContaining(m_READINGDAYSPRIORDropDownBox);
                if (objValue != null)
                {
                    // Enum.Parse takes the drop-down value as a CalculateDaysType_CB name or
                    // number; a string that matches neither throws instead of adding an error
                    // Result.
                    p_objMoveOutReadingRule.CalculateDaysType = (CalculateDaysType_CB)Enum.Parse(typeof(CalculateDaysType_CB), Converter.CastToString(objValue));
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("GetMoveOutSetupRuleDaysPriorNullReadingDropDown", this));
                }
            }
            return res;
        }
        /// <summary>
        /// Get setup value in the control base on reading days afterword
        /// </summary>
        /// <param name="p_objMoveOutReadingRule"></param>
        /// <returns></returns>
        private Result GetMoveOutSetupRuleDaysAfterWords(IMoveOutReadingRule p_objMoveOutReadingRule)
        {
            Result res = Result.Success;
            // Same steps as GetMoveOutSetupRuleDaysPrior, but it reads the days-afterward edit box
            // and drop-down.
            p_objMoveOutReadingRule.RuleDefinition = FindMeterReadingRule.DaysAfter;
            object objValue = GetControlValueContaining(m_MOSTREADINGDAYSAFTERWARDEditBox);
            if (objValue != null)
            {
                p_objMoveOutReadingRule.DaysFromMoveOutDate = Converter.CastToInt(objValue);
            }
            else
            {
                res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("GetMoveOutSetupRuleDaysAfterWordsNullReadingDaysAfter", this));
            }
            if (res.IsSuccess)
            {
                objValue = GetControlValueContaining(m_READINGDAYSAFTERWARDDropDownBox);
                if (objValue != null)
                {
                    p_objMoveOutReadingRule.CalculateDaysType = (CalculateDaysType_CB)Enum.Parse(typeof(CalculateDaysType_CB), Converter.CastToString(objValue));
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("GetMoveOutSetupRuleDaysAfterWordsNullReadingDropDown", this));
                }
            }
            return res;
        }
        /// <summary>
        /// Populates days type to Reading drop down box 
        /// </summary>
        /// <returns></returns>
        private Result PopulatesMoveOutReadingDaysType()
        {
            // reading days prior
            Result res = Result.Success;
            DropDownBox ReadingDayPriorDropDownObject = FindControl(m_READINGDAYSPRIORDropDownBox) as DropDownBox;
            if (ReadingDayPriorDropDownObject != null)
            {
                // Each item holds the member as converted by Converter.CastToString;
                // SetMoveOutSetupRuleDaysPrior selects by that same string and the save path
                // parses it back with Enum.Parse, so all three must convert the member the same
                // way.
                ReadingDayPriorDropDownObject.Items.Add(new DropDownItem("business", Converter.CastToString(CalculateDaysType_CB.Business), NullDefault.StringDefault));
                ReadingDayPriorDropDownObject.Items.Add(new DropDownItem("calendar", Converter.CastToString(CalculateDaysType_CB.Calendar), NullDefault.StringDefault));
            }
            else
            {
                res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("PopulatesMoveOutReadingDaysTypeNullReadingDayPrior", this));
            }

            if (res.IsSuccess)
            {
                // The second drop-down is filled only if the first was found.
                DropDownBox readingDaysAfterWardBoxObject = FindControl(m_READINGDAYSAFTERWARDDropDownBox) as DropDownBox;
                if (readingDaysAfterWardBoxObject != null)
                {
                    // Items are appended, so each call to this method adds two more entries to
                    // each list.
                    readingDaysAfterWardBoxObject.Items.Add(new DropDownItem("business", Converter.CastToString(CalculateDaysType_CB.Business), NullDefault.StringDefault));
                    readingDaysAfterWardBoxObject.Items.Add(new DropDownItem("calendar", Converter.CastToString(CalculateDaysType_CB.Calendar), NullDefault.StringDefault));
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("PopulatesMoveOutReadingDaysTypeNullReadingDropDown", this));
                }
            }
            return res;
        }
        /// <summary>
        /// Load MoveOut Rule to page control
        /// </summary>
        /// <returns></returns>
        private Result RenderMoveOutReadingRule()
        {
            Result res = Result.Success;
            IMoveOutReadingRule objMoveOutReadingRule = this.CompList.GetByID(m_MoveOutREADINGRULE) as IMoveOutReadingRule;
            if (objMoveOutReadingRule != null)
            {
                // LoadByKey uses the key set in InitView(int); if the component is missing, the
                // error makes res fail and the block below is skipped, which keeps
                // objMoveOutReadingRule from being used as null.
                res += objMoveOutReadingRule.LoadByKey();
            }
            else
            {
                res += new Result(this, 1, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("RenderMoveOutReadingRuleNullReadingRule", this));
            }

            if (res.IsSuccess)
            {
                // The radio button for the loaded rule kind is checked and its fields filled, then
                // the other radio buttons are disabled; a kind other than the three listed leaves
                // every control as it was.
                if (objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.DaysPrior)
                {
                    object readingDaysPriorCheckBoxObject = FindControl(m_MoveOutSETUPRULEDAYSPRIORRadioButton);
                    if (readingDaysPriorCheckBoxObject != null)
                    {
                        RadioButton cb = (RadioButton)readingDaysPriorCheckBoxObject;
                        cb.Checked = true;
                        res += SetMoveOutSetupRuleDaysPrior(objMoveOutReadingRule);
                    }
                    else
                    {
                        res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("RenderMoveOutReadingRuleNullReadingDaysPrior", this));
                    }

                    if (res.IsSuccess)
                    {
                        // Disabling runs only if checking the radio button and filling its fields
                        // succeeded.
                        res += DisabledOtherControl(FindMeterReadingRule.DaysPrior);
                    }
                }
                else if (objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.DaysAfter)
                {
                    object readingDaysAfterCheckBoxObject = FindControl(m_MoveOutSETUPRULEDAYSAFTERWARDRadioButton);
                    if (readingDaysAfterCheckBoxObject != null)
                    {
                        RadioButton cb = (RadioButton)readingDaysAfterCheckBoxObject;
                        cb.Checked = true;
                        res += SetMoveOutSetupRuleDaysAfterWords(objMoveOutReadingRule);
                    }
                    else
                    {
                        res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("RenderMoveOutReadingRuleNullReadingDaysAfter", this));
                    }
                    if (res.IsSuccess)
                    {
                        res += DisabledOtherControl(FindMeterReadingRule.DaysAfter);
                    }
                }
                else if (objMoveOutReadingRule.RuleDefinition == FindMeterReadingRule.CreateException)
                {
                    object createAccountExceptionCheckBoxObject = FindControl(m_CREATEACCOUNTEXCEPTIONRadioButton);
                    if (createAccountExceptionCheckBoxObject != null)
                    {
                        RadioButton cb = (RadioButton)createAccountExceptionCheckBoxObject;
                        // A create-exception rule has no days or day type, so only the radio
                        // button is set.
                        cb.Checked = true;
                    }
                    else
                    {
                        res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("RenderMoveOutReadingRuleNullCreateAccountException", this));
                    }

                    if (res.IsSuccess)
                    {
                        res += DisabledOtherControl(FindMeterReadingRule.CreateException);
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Set value for ReadingDaysPrior controls
        /// </summary>
        /// <param name="p_objMoveOutReadingRule"></param>
        /// <returns></returns>
        private Result SetMoveOutSetupRuleDaysPrior(IMoveOutReadingRule p_objMoveOutReadingRule)
        {
            Result res = Result.Success;
            // Sets the kind the caller has already matched, then copies the day count and the day
            // type into the days-prior controls.
            p_objMoveOutReadingRule.RuleDefinition = FindMeterReadingRule.DaysPrior;
            object readingDaysPriorObject = FindControl(m_MOSTREADINGDAYSPRIOREditBox);
            if (readingDaysPriorObject != null)
            {
                EditBox ebReadingDaysPrior = (EditBox)readingDaysPriorObject;
                // The day count is written as text; on save GetMoveOutSetupRuleDaysPrior converts
                // it back with Converter.CastToInt.
                ebReadingDaysPrior.Text = Converter.CastToString(p_objMoveOutReadingRule.DaysFromMoveOutDate);
            }
            else
            {
                res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("SetMoveOutSetupRuleDaysPrior", this));
            }

            // Calculate days type
            if (res.IsSuccess)
            {
                object readingDaysPriorDropDown = this.FindControl(m_READINGDAYSPRIORDropDownBox);
                if (readingDaysPriorDropDown != null)
                {
                    DropDownBox dbReadingDaysPriorDropDown = (DropDownBox)readingDaysPriorDropDown;
                    // The selection works only if this string equals the value of one of the two
                    // items added by PopulatesMoveOutReadingDaysType.
                    dbReadingDaysPriorDropDown.SelectedValue = Converter.CastToString(p_objMoveOutReadingRule.CalculateDaysType);
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("SetMoveOutSetupRuleDaysPriorNullReadingDropDown", this));
                }
            }
            return res;
        }

        private Result SetMoveOutSetupRuleDaysAfterWords(IMoveOutReadingRule p_objMoveOutReadingRule)
        {
            Result res = Result.Success;
            p_objMoveOutReadingRule.RuleDefinition = FindMeterReadingRule.DaysAfter;
            // Despite the prior-based variable names, these are the days-afterward edit box and
            // drop-down.
            object readingDaysPriorObject = FindControl(m_MOSTREADINGDAYSAFTERWARDEditBox);
            if (readingDaysPriorObject != null)
            {
                EditBox ebReadingDaysPrior = (EditBox)readingDaysPriorObject;
                ebReadingDaysPrior.Text = Converter.CastToString(p_objMoveOutReadingRule.DaysFromMoveOutDate);
            }
            else
            {
                res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("SetMoveOutSetupRuleDaysAfterWordsNullReadingDaysAfter", this));
            }

            // Calculate days type
            if (res.IsSuccess)
            {
                object readingDaysPriorDropDown = this.FindControl(m_READINGDAYSAFTERWARDDropDownBox);
                if (readingDaysPriorDropDown != null)
                {
                    DropDownBox dbReadingDaysPriorDropDown = (DropDownBox)readingDaysPriorDropDown;
                    dbReadingDaysPriorDropDown.SelectedValue = Converter.CastToString(p_objMoveOutReadingRule.CalculateDaysType);
                }
                else
                {
                    res += new Result(this, 0, ResultSeverity.Error, ServerApplication.Strings.LoadLocalString("SetMoveOutSetupRuleDaysAfterWordsNullReadingDropDown", this));
                }
            }
            return res;
        }
        /// <summary>
        /// Validation
        /// </summary>
        /// <param name="p_objMoveOutReadingRule"></param>
        /// <param name="bValid"></param>
        /// <returns></returns>
        private Result ValidateMoveOutReading(IMoveOutReadingRule p_objMoveOutReadingRule, out bool bValid)
        {
            Result res = Result.Success;
            // If NewComponent returns null or Load fails, no rule is compared and bValid stays
            // true.
            bValid = true; // assume
            // check unique
            IMoveOutReadingRuleCollection reader = NewComponent(m_MoveOutREADINGRULESMoniker) as IMoveOutReadingRuleCollection;
            if (reader != null)
            {

                res += reader.Load();
                if (res.IsSuccess)
                {
                    // Rules of a different kind are skipped. A second create-exception rule is
                    // rejected outright, and a days rule is rejected when both the day count and
                    // the day type match; for example, a new DaysPrior 3 Business clashes with a
                    // stored DaysPrior 3 Business but not with DaysPrior 3 Calendar.
                    foreach (IMoveOutReadingRule objMoveOutReadingDaysRule in reader)
                    {
                        if (p_objMoveOutReadingRule.RuleDefinition == objMoveOutReadingDaysRule.RuleDefinition)
                        {
                            if (p_objMoveOutReadingRule.RuleDefinition != FindMeterReadingRule.CreateException)
                            {
                                if (p_objMoveOutReadingRule.DaysFromMoveOutDate == objMoveOutReadingDaysRule.DaysFromMoveOutDate
                                    && p_objMoveOutReadingRule.CalculateDaysType == objMoveOutReadingDaysRule.CalculateDaysType)
                                {
                                    bValid = false;
                                    // The first clash ends the search; one duplicate is enough to
                                    // refuse the save.
                                    break;
                                }
                            }
                            else
                            {
                                bValid = false;
                                break;
                            }
                        }
                    }
                    if (p_objMoveOutReadingRule.MoveOutReadingRuleKey <= 1)
                    {
                        // A new rule is placed after every loaded rule: with 4 stored rules,
                        // RuleOrder becomes 5. This happens even when bValid is false.
                        p_objMoveOutReadingRule.RuleOrder = reader.Count + 1;
                    }
                }
            }
            if (!bValid)
            {
                // A duplicate shows a message box instead of an error Result, so the caller sees
                // success with bValid false, skips Update and Add, and the modal stays open.
                res += DisplayMessage(m_INVALIDMoveOutREADINGRULE);
            }
            return res;
        }
        #endregion
    }
}
