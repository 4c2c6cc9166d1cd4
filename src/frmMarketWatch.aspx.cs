/*
 * Code-behind for a market-watch page that lists a user's mutual fund schemes in a grid, one saved
 * profile at a time. On first load it works out whether exchange columns may be shown, caches
 * column display names and loads the user's profiles, then binds the chosen profile through
 * BindSchemeDetails. BindSchemeDetails fetches the profile's template columns, builds and fills
 * the grid table, and calls DataBind. That fires gvSchemelst_RowDataBound, where the header row
 * records each column's position in index fields that the later data rows read. Hidden fields
 * carry the selected profile and its flags across postbacks, and a ViewState dictionary maps
 * profile ids to their system flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FT;
using FT.GenericBL;
using FT.MutualFundBL;
using FT.FTWebControls;
using FT.SchemesData;


public partial class MF_frmMarketWatch : BasePage
{
    #region Variable Declarations

    /// <summary>
    /// Page_Load compares this with the posted __EVENTTARGET. A delete postback must use this exact
    /// target, with the scheme code as __EVENTARGUMENT. It is protected so the page markup can read
    /// it.
    /// </summary>
    protected string strDelSchemeCmd = "DelScheme";
    /// <summary>
    /// When hdnModProfile holds this value, the aProfN click handlers save the previously shown
    /// profile before clearing the field.
    /// </summary>
    private string strC_S_PROFMOD = "M";
    /// <summary>
    /// Column names in the profile tables returned by UserProfile. BindProfiles and SetProfileNames
    /// read them, and the list control uses them as its text and value fields.
    /// </summary>
    private string strProfileNameCol = "sProfileName";
    private string strProfileIdCol = "nProfileId";
    private string strTemplateIdCol = "nTemplateId";
    /// <summary>
    /// This and strIsSystemProfile also serve as attribute keys on list items and aProf links. The
    /// readers fall back to "N" when the attribute is absent.
    /// </summary>
    private string strIsDefaultCol = "isDefault";
    private string strWAUserIdCol = "nWAUserId";
    private string strIsSystemProfile = "IsSystemProfile";

    /// <summary>
    /// Every column index starts at -1, meaning the column is not in the grid. The header pass of
    /// gvSchemelst_RowDataBound sets each to a cell position, and data-row passes test for -1
    /// before touching a cell. GridView binds the header before the data rows, so the indexes are
    /// set in time, but they last only for the current request.
    /// </summary>
    private int iActionIndex = -1;
    private int iRemoveIndex = -1;
    private int iHdnScheme = -1;
    private int iHdnAMC = -1;
    private int iHdnExchCode = -1;
    private int iHdnAMCSchCode = -1;
    private int iHdnOptionCode = -1;
    private int iSchemeNameIndex = -1;
    private int iNAVTrend = -1;
    private int iHdnNAVTrend = -1;
    private int iIsPurchaseIndex = -1;
    private int iIsRedeemIndex = -1;
    private int iIsSIPIndex = -1;
    private int iIsSWPIndex = -1;
    private int iIsSTPIndex = -1;
    private int iIsSWITCHIndex = -1;
    private int iCutOffTimeIndex = -1;
    private int iSubPurAmtIndex = -1;
    private int iIsTransferIndex = -1;
    private int iAMCNameIndex = -1;
    private int iISINIndex = -1;
    private int iExchModeIndex = -1;
    private int iColorCodeDescIndex = -1;
    private int iColorHexCodeIndex = -1;
    /// <summary>
    /// Bit mask from configuration. Each TransTypeAllowed bit set here makes one action button
    /// visible; zero hides all four.
    /// </summary>
    private int nTransTypeAllowed = MFConfigManager.MF_MW_TRANSACTIONTYPE_ALLOWED;
    private int iMinPurAmount = -1;
    private int iMaxPurAmount = -1;
    private int iMinRedQty = -1;
    private int iMaxRedQty = -1;
    private int iOption = -1;
    private int iPlan = -1;
    /// <summary>
    /// Colour table read from the cache when the page object is built. Data rows match its
    /// sColorDescription values against the colour description cell and paint the cell with
    /// sColorHexCode.
    /// </summary>
    private DataTable dtColorCode = CacheManager.GetMFMasterFromCache((int)MFMasterTables.ColorCodeMW, "MFCOLORCODE");
    /// <summary>
    /// Template column definitions for the current profile, set by GetProfileTemplateColumns and
    /// passed to CreateMWTable. It is null when the request reports failure.
    /// </summary>
    private DataTable _dtTempColumns;

    /// <summary>
    /// Column id to display name, filled by GetMasterColumns. The header pass indexes it directly.
    /// </summary>
    public Dictionary<int, string> DicMasterCols
    {
        get { return _dicMasterCols; }
        set { _dicMasterCols = value; }
    }
    /// <summary>
    /// Profile id to that profile's system flag. BindSchemeDetails restores it from ViewState on
    /// postbacks.
    /// </summary>
    public Dictionary<int, string> DicSystemProfile
    {
        get { return _dicSystemProfile; }
        set { _dicSystemProfile = value; }
    }

    /// <summary>
    /// Read from the logged-in user's session on each access. Every UserProfile instance on this
    /// page is built with it.
    /// </summary>
    public string strConnString
    {
        get { return SessionManager.GetLoggedinUser.UserInfo.MFConString; }
    }

    public string strUserId
    {
        get { return SessionManager.GetLoggedinUser.UserUniqueId; }
    }

    /// <summary>
    /// Convert.ToInt32 throws on non-numeric text and returns 0 for a null id. Every caller reaches
    /// it inside a try block that logs the failure.
    /// </summary>
    public int nUserId
    {
        get { return Convert.ToInt32(strUserId); }
    }

    public DataTable dtTempColumns
    {
        get { return _dtTempColumns; }
        set { _dtTempColumns = value; }
    }

    private DataTable _dtMWTable;
    /// <summary>
    /// Data source for gvSchemelst. GetMWTable creates it from the template columns and
    /// PopulateMWData replaces it with the filled table.
    /// </summary>
    public DataTable dtMWTable
    {
        get { return _dtMWTable; }
        set { _dtMWTable = value; }
    }

    private int _nTemplateId;
    /// <summary>
    /// An unset id of 0 reads as 1. On a postback where BindProfiles does not run, _nTemplateId
    /// stays 0, so GetProfileTemplateColumns asks for template 1.
    /// </summary>
    public int nTemplateId
    {
        get { return (_nTemplateId == 0) ? 1 : _nTemplateId; }
        set { _nTemplateId = value; }
    }

    private string _strIsDefault;
    public string strIsDefault
    {
        get { return _strIsDefault; }
        set { _strIsDefault = value; }
    }

    /// <summary>
    /// iMAXSchemes holds the number of scheme rows in the bound profile and is set only by
    /// BindSchemeDetails. On a request that binds no rows it stays 0, so ValidateMax enables Add
    /// whenever the configured maximum is positive.
    /// </summary>
    private int iMAXProf, iMAXSchemes = 0;
    /// <summary>
    /// Set in Page_Load before any binding. It gates whether action buttons are added to grid rows.
    /// </summary>
    private bool IsTransAllowed;
    private Dictionary<int, string> _dicMasterCols;
    private Dictionary<int, string> _dicMasterToolTip;
    private Dictionary<int, string> _dicSystemProfile;

    #endregion

    #region Page Event Handlers

    /// <summary>
    /// Computes transaction rights on every request. On first load it binds profiles; on a delete
    /// postback it removes a scheme. Click and selection handlers run after this method, so any
    /// binding they do comes later in the request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // The label keeps its text across postbacks, so it is cleared here and only a message set
        // during this request shows.
        lblSchStatus.Text = string.Empty;

        try
        {
            // Admin users get transact rights only through their ACL entry; all other users are
            // allowed.
            if (GenericConfigManager.IsAdminUser)
            {
                IsTransAllowed = ACLManager.IsACLAllowed((int)eMF_OP_ACL.Market_Watch_Transact);
            }
            else
            {
                IsTransAllowed = true;
            }
            if (!Page.IsPostBack)
            {

                // Order matters: hdExchangeAllowed and _dicMasterCols must be set before
                // BindProfiles binds the grid, because the row handler reads both.
                SetExchangeAllowed();
                GetMasterColumns();
                BindProfiles();

            }
            else if (Request.Form["__EVENTTARGET"] == strDelSchemeCmd)
                DeleteSchemeDetails(Convert.ToInt32(hdnProfileId.Value), Convert.ToInt32(Request.Form["__EVENTARGUMENT"]));
            // Runs after Page_Load's own binding but before any control handler. A profile bound
            // later by a click handler does not change the count checked here.
            ValidateMax();
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed, so the page still renders with whatever was
            // bound before the failure.
            ErrorLog.WriteLog("frmMarketWatch.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Writes "0" to show exchange-related columns, or "1" to hide them. Only non-admin users can
    /// get "1": it is set when their allowed exchanges, filtered from the cached exchange master,
    /// fail IsExchangeModeAllowed. The row handler ignores this field for admins.
    /// </summary>
    private void SetExchangeAllowed()
    {
        hdExchangeAllowed.Value = "0";
        if (!GenericConfigManager.IsAdminUser)
        {
            string strExchanges = SessionManager.GetLoggedinUser.UserMFExchangeId;
            DataTable dt = MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache((int)MFMasterTables.MFExchangeMaster, "MFExchangeMaster"), strExchanges, GenericConfigManager.IsAdminUser);
            // Passes a copy, so whatever the callee does to its argument leaves dt as it was.
            if (!MFManager.IsExchangeModeAllowed(dt.Copy()))
            {
                hdExchangeAllowed.Value = "1";
            }
        }
    }

    #endregion

    #region Control Event Handlers

    /// <summary>
    /// Does not save anything itself. It rebinds the grid for the profile in hdnProfileId, and does
    /// nothing when that field is blank.
    /// </summary>
    protected void btnSaveProfile_Click(object sender, EventArgs e)
    {

        try
        {
            if (hdnProfileId.Value.Trim() != string.Empty)
            {
                // Convert.ToInt32 throws on non-numeric text; the catch below logs it and the grid
                // keeps its previous state.
                BindSchemeDetails(Convert.ToInt32(hdnProfileId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "btnSaveProfile_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void gvSchemelst_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            switch (e.CommandName)
            {
                case "P":
                    break;

                case "R":
                    break;

                case "SIP":
                    break;

                case "SWP":
                    break;

                case "STP":
                    break;

                case "Switch":
                    break;

            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "gvSchemelst_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void gvSchemelst_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Admins always see exchange columns. Other users see them only when
            // SetExchangeAllowed stored "0".
            bool bIsExchAllowed = true;
            if (!(GenericConfigManager.IsAdminUser))
            {
                bIsExchAllowed = hdExchangeAllowed.Value == "0";
            }
            // In the header row each cell's text is a numeric ColMap id, because the grid table's
            // columns are named by the stringified ColMap values, as the data-row lookups show.
            // Each recognised id is replaced by its display name, the id becomes the cell ID, and
            // the position is stored in an index field. For example, if the SchName id is in cell
            // 3, the cell shows the scheme name title and iSchemeNameIndex becomes 3.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.ID = "Hdr1";

                for (int iInd = 0; iInd < e.Row.Cells.Count; iInd++)
                {
                    string strControl = string.Empty;
                    // The action column has no title. For system profiles it is hidden with an
                    // inline style, and data rows hide their remove cells the same way.
                    if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Action))
                    {
                        e.Row.Cells[iInd].Text = string.Empty;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Action);
                        iRemoveIndex = iInd;
                        if (hdnSystemProfile.Value == "Y")
                        {
                            e.Row.Cells[iRemoveIndex].Style.Add("display", "none");
                        }

                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Transact))
                    {
                        // The dictionary indexer throws if the master table lacks this id. The
                        // catch at the end of the method then logs it and the remaining header
                        // cells are left unprocessed.
                        strControl = _dicMasterCols[(int)ColMap.Transact];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Transact);
                        iActionIndex = iInd;
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.ExchMdl))
                    {
                        // The position is stored before deciding visibility, so data rows can hide
                        // the same column for users without exchange rights.
                        iExchModeIndex = iInd;
                        strControl = _dicMasterCols[(int)ColMap.ExchMdl];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.ExchMdl);
                        if (!(bIsExchAllowed))
                            e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchInvCode))
                    {
                        // The cell stays in the markup but is hidden with noDisplay. Data rows
                        // re-hide it by index.
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchInvCode);
                        iHdnAMC = iInd;
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchInvCode))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SchInvCode];
                        e.Row.Cells[iInd].Text = strControl;

                        e.Row.Cells[iInd].Text = "AMC Code";
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchInvCode);
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Plan))
                    {
                        // Plan and option positions are stored only so data rows can clear the
                        // default cell class on those columns.
                        strControl = _dicMasterCols[(int)ColMap.Plan];
                        e.Row.Cells[iInd].Text = strControl;
                        iPlan = iInd;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Plan);
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Option))
                    {
                        strControl = _dicMasterCols[(int)ColMap.Option];
                        e.Row.Cells[iInd].Text = strControl;
                        iOption = iInd;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Option);
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchName))
                    {
                        // Data rows use this index to replace the scheme name text with a popup
                        // link.
                        strControl = _dicMasterCols[(int)ColMap.SchName];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchName);
                        iSchemeNameIndex = iInd;
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.NAVTrend))
                    {
                        // This is the visible NAV trend column. The separate column literally
                        // named "NAVTrend" further down holds the trend value and is hidden.
                        strControl = _dicMasterCols[(int)ColMap.NAVTrend];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.NAVTrend);
                        iNAVTrend = iInd;

                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.NAVDate))
                    {
                        strControl = _dicMasterCols[(int)ColMap.NAVDate];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.NAVDate);

                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.ISIN))
                    {
                        iISINIndex = iInd;
                        strControl = _dicMasterCols[(int)ColMap.ISIN];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.ISIN);
                        if (!(bIsExchAllowed))
                            e.Row.Cells[iInd].CssClass = "noDisplay";
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.MinPurchaseamt))
                    {
                        strControl = _dicMasterCols[(int)ColMap.MinPurchaseamt];
                        e.Row.Cells[iInd].Text = strControl;
                        // Purchase and redeem limit columns, and the subsequent-purchase column,
                        // get their header tooltip from _dicMasterToolTip. That indexer also
                        // throws for a missing id.
                        e.Row.Cells[iInd].ToolTip = _dicMasterToolTip[(int)ColMap.MinPurchaseamt];
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.MinPurchaseamt);
                        iMinPurAmount = iInd;
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.MaxPurchaseamt))
                    {
                        strControl = _dicMasterCols[(int)ColMap.MaxPurchaseamt];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ToolTip = _dicMasterToolTip[(int)ColMap.MaxPurchaseamt];
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.MaxPurchaseamt);
                        iMaxPurAmount = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.MinRedeemqty))
                    {
                        strControl = _dicMasterCols[(int)ColMap.MinRedeemqty];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.MinRedeemqty);
                        e.Row.Cells[iInd].ToolTip = _dicMasterToolTip[(int)ColMap.MinRedeemqty];
                        iMinRedQty = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.MaxRedeemqty))
                    {
                        strControl = _dicMasterCols[(int)ColMap.MaxRedeemqty];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.MaxRedeemqty);
                        e.Row.Cells[iInd].ToolTip = _dicMasterToolTip[(int)ColMap.MaxRedeemqty];
                        iMaxRedQty = iInd;
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.AMCSchCode))
                    {
                        // AMC scheme code and option code are hidden columns. Button scripts read
                        // their values from the data row, not from these cells.
                        iHdnAMCSchCode = iInd;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.AMCSchCode);
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchCode))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SchCode];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchCode);
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchemeCode))
                    {
                        // Scheme code is hidden. Row IDs, button scripts and the view-scheme link
                        // read it from the data row.
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchemeCode);
                        iHdnScheme = iInd;
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchemeCode))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SchemeCode];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchemeCode);
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Rating))
                    {
                        strControl = _dicMasterCols[(int)ColMap.Rating];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Rating);
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.AMCName))
                    {
                        strControl = _dicMasterCols[(int)ColMap.AMCName];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.AMCName);
                        iAMCNameIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.OptionCode))
                    {
                        iHdnOptionCode = iInd;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.OptionCode);
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchMinInit))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SchMinInit];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchMinInit);
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SchMinAdd))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SchMinAdd];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SchMinAdd);
                    }
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.CutoffTime))
                    {
                        // Data rows append " hrs" to cells at this position.
                        strControl = _dicMasterCols[(int)ColMap.CutoffTime];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.CutoffTime);
                        iCutOffTimeIndex = iInd;

                    }
                    
                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.SubPurAmt))
                    {
                        strControl = _dicMasterCols[(int)ColMap.SubPurAmt];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ToolTip = _dicMasterToolTip[(int)ColMap.SubPurAmt];
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.SubPurAmt);
                        iSubPurAmtIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsPurchase))
                    {
                        // The six transaction flag columns are hidden and get fixed English titles
                        // instead of master display names. Those titles still pass through the
                        // culture lookup at the end of the loop.
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsPurchase);
                        e.Row.Cells[iInd].Text = "IsPurchase";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsPurchaseIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsRedeem))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsRedeem);
                        e.Row.Cells[iInd].Text = "IsRedeem";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsRedeemIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsSIP))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsSIP);
                        e.Row.Cells[iInd].Text = "IsSIP";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsSIPIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsSWP))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsSWP);
                        e.Row.Cells[iInd].Text = "IsSWP";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsSWPIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsSTP))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsSTP);
                        e.Row.Cells[iInd].Text = "IsSTP";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsSTPIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsTransferIn))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsTransferIn);
                        e.Row.Cells[iInd].Text = "IsTransferIn";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsTransferIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.IsSWITCH))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.IsSWITCH);
                        e.Row.Cells[iInd].Text = "IsSwitch";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iIsSWITCHIndex = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.HdnExchCode))
                    {
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.HdnExchCode);
                        iHdnExchCode = iInd;
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                    else if (e.Row.Cells[iInd].Text == "NAVTrend")
                    {
                        e.Row.Cells[iInd].ID = "NAVTrend";
                        e.Row.Cells[iInd].CssClass = "noDisplay";
                        iHdnNAVTrend = iInd;
                    }

                    else if (e.Row.Cells[iInd].Text == Convert.ToString((int)ColMap.Code_Description))
                    {
                        // Colour description column, hidden when the SEBI colour code setting is
                        // "No".
                        iColorCodeDescIndex = iInd;
                        strControl = _dicMasterCols[(int)ColMap.Code_Description];
                        e.Row.Cells[iInd].Text = strControl;
                        e.Row.Cells[iInd].ID = Convert.ToString((int)ColMap.Code_Description);
                        if (MFConfigManager.MF_SEBI_COLOR_CODE == "No")
                            e.Row.Cells[iInd].CssClass = "noDisplay";
                    }
                   

                    // Runs for every header cell, matched or not. An unmatched header is still
                    // translated using its original text.
                    e.Row.Cells[iInd].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[iInd].Text);
                }

            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The grid source is a DataTable, so each item is a DataRowView. Its columns are
                // read by stringified ColMap ids.
                DataRowView drSchemeData = (DataRowView)e.Row.DataItem;
                string strScheme = string.Empty;
                // A DBNull value is not null, and Convert.ToString turns it into "", so the inner
                // test leaves the row without an ID. Otherwise the ID is "|exchange|scheme", for
                // example "|1|1234" for exchange code 1 and scheme 1234.
                if (drSchemeData[Convert.ToString((int)ColMap.SchemeCode)] != null)
                {
                    if (Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) != string.Empty)
                        e.Row.ID = "|" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + "|" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]);
                }

                // Every cell is first reset to mwCntTxt. Steps below then override it per column,
                // which is why hidden columns must be hidden again here: header classes do not
                // carry to data cells.
                for (int iInd = 0; iInd < e.Row.Cells.Count; iInd++)
                {
                    e.Row.Cells[iInd].CssClass = "mwCntTxt";
                }

                if (iHdnScheme != -1)
                    e.Row.Cells[iHdnScheme].CssClass = "noDisplay";

                if (iHdnAMC != -1)
                    e.Row.Cells[iHdnAMC].CssClass = "noDisplay";

                if (iHdnExchCode != -1)
                    e.Row.Cells[iHdnExchCode].CssClass = "noDisplay";

                if (iHdnAMCSchCode != -1)
                    e.Row.Cells[iHdnAMCSchCode].CssClass = "noDisplay";

                if (iHdnOptionCode != -1)
                    e.Row.Cells[iHdnOptionCode].CssClass = "noDisplay";

                if (iIsPurchaseIndex != -1)
                    e.Row.Cells[iIsPurchaseIndex].CssClass = "noDisplay";

                if (iIsRedeemIndex != -1)
                    e.Row.Cells[iIsRedeemIndex].CssClass = "noDisplay";

                if (iIsSIPIndex != -1)
                    e.Row.Cells[iIsSIPIndex].CssClass = "noDisplay";

                if (iIsSWPIndex != -1)
                    e.Row.Cells[iIsSWPIndex].CssClass = "noDisplay";

                if (iIsSTPIndex != -1)
                    e.Row.Cells[iIsSTPIndex].CssClass = "noDisplay";

                if (iIsSWITCHIndex != -1)
                    e.Row.Cells[iIsSWITCHIndex].CssClass = "noDisplay";

                if (iIsTransferIndex != -1)
                    e.Row.Cells[iIsTransferIndex].CssClass = "noDisplay";

                if (iHdnNAVTrend != -1)
                    e.Row.Cells[iHdnNAVTrend].CssClass = "noDisplay";
                
                // The cell shows a short AMC name and keeps the full name as its tooltip.
                if (iAMCNameIndex != -1)
                {
                    string strAMCName = drSchemeData[Convert.ToString((int)ColMap.AMCName)].ToString();
                    e.Row.Cells[iAMCNameIndex].Text = MFCommonMethods.ConvertToShortAMCName(strAMCName);
                    e.Row.Cells[iAMCNameIndex].ToolTip = strAMCName;
                }

                // Action buttons are built only when the grid has a Transact column.
                if (iActionIndex != -1)
                {

                    // Single quotes are changed to backticks because the name is placed inside
                    // single-quoted JavaScript arguments. For example, "A's Fund" becomes "A`s
                    // Fund".
                    strScheme = Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchName)]);

                    strScheme = strScheme.Replace('\'', '`');

                    // Flags are stored as integers: any non-zero value enables the action. A
                    // DBNull flag throws in Convert.ToInt32, and the catch then abandons the rest
                    // of this row's formatting.
                    bool isAllowedBuy = Convert.ToBoolean(Convert.ToInt32(drSchemeData[Convert.ToString((int)ColMap.IsPurchase)]));

                    bool isAllowedSell = Convert.ToBoolean(Convert.ToInt32(drSchemeData[Convert.ToString((int)ColMap.IsRedeem)]));

                    bool isAllowedSIP = Convert.ToBoolean(Convert.ToInt32(drSchemeData[Convert.ToString((int)ColMap.IsSIP)]));

                    bool isAllowedTransfer = Convert.ToBoolean(Convert.ToInt32(drSchemeData[Convert.ToString((int)ColMap.IsTransferIn)]));

                    // For exchange code "1" with direct-transfer payment mode configured, SIP is
                    // turned off, and Buy is also turned off for admins.
                    if (Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) == "1" && MFConfigManager.IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER)
                    {
                        isAllowedSIP = false;
                        if (GenericConfigManager.IsAdminUser)
                            isAllowedBuy = false;
                    }
                    // Exchange code "3" turns off buy, sell and SIP; the transfer button is not
                    // affected by this rule.
                    if (Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) == "3")
                    {
                        isAllowedSell = false;
                        isAllowedBuy = false;
                        isAllowedSIP = false;
                    }
                    // An enabled button calls PopulateScrip with the page tag, scheme code,
                    // cleaned name, investment code, an action letter, exchange code, AMC scheme
                    // code, option code and a transaction code. The action letter ('P' here, 'R'
                    // and 'SIP' below) differs between the three buttons. A disabled button shows
                    // the grey image and returns false, which cancels the postback.
                    ImageButton imgBtnBuy = new ImageButton();
                    imgBtnBuy.CssClass = "mL2";
                    if (isAllowedBuy)
                    {
                        imgBtnBuy.ImageUrl = IMAGESFolder + "btn_buy_enabled.jpg";
                        imgBtnBuy.OnClientClick = "javascript:return PopulateScrip('MW','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) + "','" + strScheme + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchInvCode)]) + "','P','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.AMCSchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.OptionCode)]) + "','" + Convert.ToString((int)MFTransactionCode.Buy) + "');";
                    }
                    else
                    {
                        imgBtnBuy.ImageUrl = IMAGESFolder + "btn_buy.jpg";
                        imgBtnBuy.OnClientClick = "javascript:return false;";
                        imgBtnBuy.CssClass = "mL2 mwRwCsr";
                    }

                    ImageButton imgBtnSell = new ImageButton();
                    imgBtnSell.CssClass = "mL2";
                    if (isAllowedSell)
                    {
                        imgBtnSell.ImageUrl = IMAGESFolder + "btn_sell_enabled.jpg";
                        imgBtnSell.OnClientClick = "javascript:return PopulateScrip('MW','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) + "','" + strScheme + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchInvCode)]) + "','R','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.AMCSchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.OptionCode)]) + "','" + Convert.ToString((int)MFTransactionCode.Buy) + "');";
                    }
                    else
                    {
                        imgBtnSell.ImageUrl = IMAGESFolder + "btn_sell.jpg";
                        imgBtnSell.OnClientClick = "javascript:return false;";
                        imgBtnSell.CssClass = "mL2 mwRwCsr";
                    }

                    ImageButton imgBtnSIP = new ImageButton();
                    imgBtnSIP.CssClass = "mL2";
                    if (isAllowedSIP)
                    {
                        imgBtnSIP.ImageUrl = IMAGESFolder + "btn_SIP_enabled.gif";
                        imgBtnSIP.OnClientClick = "javascript:return PopulateScrip('MW','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) + "','" + strScheme + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchInvCode)]) + "','SIP','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.AMCSchCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.OptionCode)]) + "','" + Convert.ToString((int)MFTransactionCode.Buy) + "');";
                    }
                    else
                    {
                        imgBtnSIP.ImageUrl = IMAGESFolder + "btn_SIP.gif";
                        imgBtnSIP.OnClientClick = "javascript:return false;";
                        imgBtnSIP.CssClass = "mL2 mwRwCsr";
                    }

                    // The transfer button is built only for non-admin users, and is enabled by the
                    // IsTransferIn flag. Admins get a hidden, inert button.
                    ImageButton imgBtnTransfer = new ImageButton();
                    imgBtnTransfer.CssClass = "mL2";
                    if (!(GenericConfigManager.IsAdminUser))
                    {
                        imgBtnTransfer.Visible = true;
                        if (isAllowedTransfer)
                        {
                            imgBtnTransfer.ImageUrl = "~/images/btn_TI_enabled.gif";
                            imgBtnTransfer.OnClientClick = @"javascript:PlaceTITrans('" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) + @"','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchInvCode)]) + @"','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + @"');";
                        }
                        else
                        {
                            imgBtnTransfer.ImageUrl = "~/images/btn_TI.gif";
                            imgBtnTransfer.OnClientClick = "javascript:return false;";
                            imgBtnTransfer.CssClass = "mL2 mwRwCsr";
                        }
                    }
                    else
                    {
                        imgBtnTransfer.Visible = false;
                        imgBtnTransfer.ImageUrl = "~/images/btn_TI.GIF";
                        imgBtnTransfer.OnClientClick = "javascript:return false;";
                        imgBtnTransfer.CssClass = "mL2 mwRwCsr";
                    }

                    // The same condition gates all four buttons. When it fails the action cell
                    // stays empty.
                    if (IsTransAllowed && !(IsInactiveUser))
                    {
                        e.Row.Cells[iActionIndex].Controls.Add(imgBtnBuy);
                    }

                    if (IsTransAllowed && !(IsInactiveUser))
                    {
                        e.Row.Cells[iActionIndex].Controls.Add(imgBtnSell);
                    }
                    if (IsTransAllowed && !(IsInactiveUser))
                    {
                        e.Row.Cells[iActionIndex].Controls.Add(imgBtnSIP);
                    }
                    if (IsTransAllowed && !(IsInactiveUser))
                    {
                        e.Row.Cells[iActionIndex].Controls.Add(imgBtnTransfer);
                    }

                    // Visibility is reset here from the configured mask, overriding earlier
                    // Visible values. For example, a mask with only the Purchase and Redeem bits
                    // shows Buy and Sell, grey or not, and hides SIP and Transfer. Transfer stays
                    // hidden for admins even when its bit is set.
                    imgBtnBuy.Visible = false;
                    imgBtnSell.Visible = false;
                    imgBtnSIP.Visible = false;
                    imgBtnTransfer.Visible = false;
                    if (nTransTypeAllowed != 0 && (nTransTypeAllowed & (int)TransTypeAllowed.Purchase) == (int)TransTypeAllowed.Purchase)
                        imgBtnBuy.Visible = true;
                    if (nTransTypeAllowed != 0 && (nTransTypeAllowed & (int)TransTypeAllowed.Redeem) == (int)TransTypeAllowed.Redeem)
                        imgBtnSell.Visible = true;
                    if (nTransTypeAllowed != 0 && (nTransTypeAllowed & (int)TransTypeAllowed.SIP) == (int)TransTypeAllowed.SIP)
                        imgBtnSIP.Visible = true;
                    if (nTransTypeAllowed != 0 && (nTransTypeAllowed & (int)TransTypeAllowed.InternalTransferIn) == (int)TransTypeAllowed.InternalTransferIn)
                        imgBtnTransfer.Visible = !GenericConfigManager.IsAdminUser;

                    e.Row.Cells[iActionIndex].HorizontalAlign = HorizontalAlign.Left;

                }
                // Every row gets a delete button. Its DelScheme client call gets the scheme code
                // and exchange code, and Page_Load handles the resulting postback when its target
                // is strDelSchemeCmd. The button ID "lnkDel" repeats on each row, but each
                // GridViewRow is a naming container, so the client IDs differ.
                if (iRemoveIndex != -1)
                {

                    if (hdnSystemProfile.Value == "Y")
                    {
                        e.Row.Cells[iRemoveIndex].Style.Add("display", "none");
                    }
                    ImageButton btnRemove = new ImageButton();
                    btnRemove.ID = "lnkDel";
                    btnRemove.ImageAlign = ImageAlign.AbsMiddle;
                    btnRemove.ImageUrl = "~/images/btn_delete_enabled.gif";
                    btnRemove.AlternateText = "Delete";
                    btnRemove.CausesValidation = false;
                    btnRemove.OnClientClick = "javascript:return DelScheme('" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]) + "','" + Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]) + "');";
                    e.Row.Cells[iRemoveIndex].Controls.Add(btnRemove);
                    e.Row.Cells[iRemoveIndex].HorizontalAlign = HorizontalAlign.Center;
                }

                // A cell with child controls renders those instead of its Text. The scheme name is
                // therefore copied into the link first, or it would disappear.
                if (iSchemeNameIndex != -1)
                {
                    HyperLink hLink = new HyperLink();
                    hLink.Text = e.Row.Cells[iSchemeNameIndex].Text;

                    System.Collections.Specialized.NameValueCollection nvcQst = new System.Collections.Specialized.NameValueCollection();
                    nvcQst.Add("SC", Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.SchemeCode)]));
                    nvcQst.Add("EC", Convert.ToString(drSchemeData[Convert.ToString((int)ColMap.HdnExchCode)]));

                    // The popup URL carries the scheme and exchange codes as SC and EC, encoded by
                    // SessionManager.GetQueryString. PopUpVS also receives the session id, and its
                    // return value decides whether the "#" link navigates.
                    string sUrl = "../MF/frmViewScheme.aspx?" + SessionManager.GetQueryString(nvcQst);

                    hLink.Attributes.Add("onclick", "javascript:return PopUpVS('" + sUrl + "','" + Session.SessionID + "')");

                    hLink.NavigateUrl = "#";
                    hLink.CssClass = "mwSymTxt";
                    hLink.Target = "_blank";
                    e.Row.Cells[iSchemeNameIndex].Controls.Add(hLink);
                    e.Row.Cells[iSchemeNameIndex].CssClass = "";
                }
                // Clearing the class removes the mwCntTxt set on every cell earlier.
                if (iOption != -1)
                {
                    e.Row.Cells[iOption].CssClass = "";
                }
                if (iPlan != -1)
                {
                    e.Row.Cells[iPlan].CssClass = "";
                }

                // The trend value from the hidden "NAVTrend" column picks the style: "1" adds
                // oeBuy, "-1" adds oeSell, and anything else, including an empty value, gets only
                // right alignment.
                if (iNAVTrend != -1)
                {
                    if (Convert.ToString(drSchemeData["NAVTrend"]) == "1")
                    {

                        e.Row.Cells[iNAVTrend].CssClass = "mwCntTxt txtRt oeBuy";
                    }
                    else if (Convert.ToString(drSchemeData["NAVTrend"]) == "-1")
                    {

                        e.Row.Cells[iNAVTrend].CssClass = "mwCntTxt txtRt oeSell";

                    }
                    else
                    {
                        e.Row.Cells[iNAVTrend].CssClass = "mwCntTxt txtRt";
                    }

                }

                // Amount, quantity, cut-off and subsequent-purchase columns are right-aligned.
                if (iMinPurAmount != -1)
                {
                    e.Row.Cells[iMinPurAmount].CssClass = "mwCntTxt txtRt";
                }
                if (iMaxPurAmount != -1)
                {
                    e.Row.Cells[iMaxPurAmount].CssClass = "mwCntTxt txtRt";
                }
                if (iMinRedQty != -1)
                {
                    e.Row.Cells[iMinRedQty].CssClass = "mwCntTxt txtRt";
                }
                if (iMaxRedQty != -1)
                {
                    e.Row.Cells[iMaxRedQty].CssClass = "mwCntTxt txtRt";
                }
                if (iCutOffTimeIndex != -1)
                {
                    e.Row.Cells[iCutOffTimeIndex].CssClass = "mwCntTxt txtRt";
                    // Appends a unit suffix, for example "15:00" becomes "15:00 hrs".
                    e.Row.Cells[iCutOffTimeIndex].Text = e.Row.Cells[iCutOffTimeIndex].Text + " hrs";
                }
                if (iSubPurAmtIndex != -1)
                {
                    e.Row.Cells[iSubPurAmtIndex].CssClass = "mwCntTxt txtRt";
                }
                // Exchange mode and ISIN data cells follow the same rule as their headers: hidden
                // for non-admins without exchange rights.
                if (iExchModeIndex != -1)
                {
                    if (!(bIsExchAllowed))
                        e.Row.Cells[iExchModeIndex].CssClass = "noDisplay";
                }


                if (iISINIndex != -1)
                {
                    if (!(bIsExchAllowed))
                        e.Row.Cells[iISINIndex].CssClass = "noDisplay";
                }
                // When colour codes are on, the cell text is compared without regard to case with
                // each colour description. The first match sets the background from its hex code
                // with black text, so "moderate" matches "MODERATE". With no match the cell stays
                // uncoloured. ColorTranslator.FromHtml throws on a malformed code, which the catch
                // below logs.
                if(MFConfigManager.MF_SEBI_COLOR_CODE == "No")
                {
                    if (iColorCodeDescIndex != -1)
                        e.Row.Cells[iColorCodeDescIndex].CssClass = "noDisplay";
                }
                else if (MFConfigManager.MF_SEBI_COLOR_CODE != "No" && iColorCodeDescIndex != -1 && e.Row.Cells[iColorCodeDescIndex] != null && dtColorCode.Rows.Count > 0)
                {
                    foreach (DataRow rw in dtColorCode.Rows)
                    {
                        if (e.Row.Cells[iColorCodeDescIndex].Text.ToUpper() == rw["sColorDescription"].ToString().ToUpper())
                        {
                            e.Row.Cells[iColorCodeDescIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(rw["sColorHexCode"].ToString());
                            e.Row.Cells[iColorCodeDescIndex].ForeColor = System.Drawing.Color.Black;
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "gvSchemelst_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Reads the target profile from hdnProfileId, which this handler does not set; an empty value
    /// becomes -1. The new profile is bound first. If hdnModProfile says the previous profile was
    /// modified, the previous profile is saved from hdnSchemes, and SaveUserProfile rebinds
    /// hdnProfileId's profile. For example, switching from edited profile 7 to profile 9 binds 9,
    /// saves the schemes under 7, then binds 9 again.
    /// </summary>
    protected void aProf1_Click(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";
            string strProfId = hdnProfileId.Value != string.Empty ? hdnProfileId.Value : "-1";
            // The default flag comes from the attribute SetProfileNames put on this link, or "N"
            // when it is missing.
            hdnIsProfileDef.Value = aProf1.Attributes[strIsDefaultCol] ?? "N";
            BindSchemeDetails(Convert.ToInt32(strProfId));
            if (hdnModProfile.Value != string.Empty && hdnModProfile.Value == strC_S_PROFMOD)
            {
                hdnModProfile.Value = "";
                // Saved with default "Y" and system "N". Convert.ToInt32 throws if hdnPrevProfId
                // is blank, and the catch below logs it after the new profile has already been
                // bound.
                SaveUserProfile(hdnPrevProfName.Value, "Y", "N", Convert.ToInt32(hdnPrevProfId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "aProf1_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Same sequence as aProf1_Click, with the default flag read from aProf2.
    /// </summary>
    protected void aProf2_Click(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";
            string strProfId = hdnProfileId.Value != string.Empty ? hdnProfileId.Value : "-1";
            hdnIsProfileDef.Value = aProf2.Attributes[strIsDefaultCol] ?? "N";
            BindSchemeDetails(Convert.ToInt32(strProfId));
            if (hdnModProfile.Value != string.Empty && hdnModProfile.Value == strC_S_PROFMOD)
            {
                hdnModProfile.Value = "";
                SaveUserProfile(hdnPrevProfName.Value, "Y", "N", Convert.ToInt32(hdnPrevProfId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "aProf2_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Same sequence as aProf1_Click, with the default flag read from aProf3.
    /// </summary>
    protected void aProf3_Click(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";
            string strProfId = hdnProfileId.Value != string.Empty ? hdnProfileId.Value : "-1";
            hdnIsProfileDef.Value = aProf3.Attributes[strIsDefaultCol] ?? "N";
            BindSchemeDetails(Convert.ToInt32(strProfId));
            if (hdnModProfile.Value != string.Empty && hdnModProfile.Value == strC_S_PROFMOD)
            {
                hdnModProfile.Value = "";
                SaveUserProfile(hdnPrevProfName.Value, "Y", "N", Convert.ToInt32(hdnPrevProfId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "aProf3_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Same sequence as aProf1_Click, with the default flag read from aProf4.
    /// </summary>
    protected void aProf4_Click(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";
            string strProfId = hdnProfileId.Value != string.Empty ? hdnProfileId.Value : "-1";
            hdnIsProfileDef.Value = aProf4.Attributes[strIsDefaultCol] ?? "N";
            BindSchemeDetails(Convert.ToInt32(strProfId));
            if (hdnModProfile.Value != string.Empty && hdnModProfile.Value == strC_S_PROFMOD)
            {
                hdnModProfile.Value = "";
                SaveUserProfile(hdnPrevProfName.Value, "Y", "N", Convert.ToInt32(hdnPrevProfId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "aProf4_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Same sequence as aProf1_Click, with the default flag read from aProf5.
    /// </summary>
    protected void aProf5_Click(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";
            string strProfId = hdnProfileId.Value != string.Empty ? hdnProfileId.Value : "-1";
            hdnIsProfileDef.Value = aProf5.Attributes[strIsDefaultCol] ?? "N";
            BindSchemeDetails(Convert.ToInt32(strProfId));
            if (hdnModProfile.Value != string.Empty && hdnModProfile.Value == strC_S_PROFMOD)
            {
                hdnModProfile.Value = "";
                SaveUserProfile(hdnPrevProfName.Value, "Y", "N", Convert.ToInt32(hdnPrevProfId.Value));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "aProf5_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Copies the selected item's id, name and flags into the hidden fields so later postbacks can
    /// use them, then binds that profile. BindSchemeDetails afterwards overwrites hdnSystemProfile
    /// from the ViewState dictionary.
    /// </summary>
    protected void lstProfile_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            hdnSystemProfile.Value = "N";

            // Without a selection nothing is rebound; only the system flag is reset to "N".
            if (lstProfile.SelectedIndex > -1)
            {
                string strProfId = lstProfile.SelectedValue;
                hdnProfileId.Value = strProfId;
                hdnProfName.Value = lstProfile.SelectedItem.Text;
                hdnIsProfileDef.Value = lstProfile.SelectedItem.Attributes[strIsDefaultCol] ?? "N";
                hdnSystemProfile.Value = lstProfile.SelectedItem.Attributes[strIsSystemProfile] ?? "N";

                BindSchemeDetails(Convert.ToInt32(strProfId));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "lstProfile_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
            #endregion

    #region Private Methods

    /// <summary>
    /// First-load binding. Table 0 of the response lists the user's profiles and table 1 describes
    /// the default profile. The method fills the list, labels the five links, selects the default
    /// or else the first profile, stores its id, name, template and flags, and binds it.
    /// </summary>
    private void BindProfiles()
    {
        try
        {
            String strIsDefProf = string.Empty;
            hdnSystemProfile.Value = "N";
            UserProfile objUP = new UserProfile(strConnString);
            GenericResponse objResponse = objUP.GetUserProfilesForMW(nUserId);
            if (objResponse.ResponseStatus)
            {
                DataSet dsProfiles = objResponse.ResponseDataset;
                // Stores the id-to-system-flag map in ViewState before any row checks, so
                // BindSchemeDetails can look it up on this and later requests.
                GetSystemProfile(dsProfiles.Tables[0]);
                if (dsProfiles.Tables.Count > 0)
                {
                    if (dsProfiles.Tables[0].Rows.Count > 0)
                    {
                        lstProfile.DataSource = dsProfiles.Tables[0];
                        lstProfile.DataTextField = strProfileNameCol;
                        lstProfile.DataValueField = strProfileIdCol;
                        lstProfile.DataBind();
                        // A DBNull user id passes the null test, but ToString gives "", so the
                        // profile is treated as having no default-user entry.
                        if (dsProfiles.Tables[1].Rows.Count > 0)
                            strIsDefProf = dsProfiles.Tables[1].Rows[0][strWAUserIdCol] != null ? dsProfiles.Tables[1].Rows[0][strWAUserIdCol].ToString() : string.Empty;
                        if (strIsDefProf != string.Empty)
                        {
                            // BindSchemeDetails, called at the end, sets both buttons' display
                            // again, so for a positive profile id its choice is what renders.
                            btnAddScheme.Style.Add("display", "");
                            btnSaveProfile.Style.Add("display", "");
                            hdnDefTestProfile.Value = "N";
                        }
                        else
                        {
                            btnSaveProfile.Style.Add("display", "none");
                            hdnDefTestProfile.Value = "Y";
                        }
                        // DataBind makes one item per row in row order, so item i gets the flags
                        // of row i.
                        for (int iProf = 0; iProf < lstProfile.Items.Count; iProf++)
                        {
                            lstProfile.Items[iProf].Attributes.Add(strIsDefaultCol, dsProfiles.Tables[0].Rows[iProf][strIsDefaultCol].ToString());
                            lstProfile.Items[iProf].Attributes.Add(strIsSystemProfile, dsProfiles.Tables[0].Rows[iProf][strIsSystemProfile].ToString());
                        }
                        // Setting SelectedValue to an id that is not in the list throws. The catch
                        // then logs it and no grid is bound.
                        if (dsProfiles.Tables[1].Rows.Count > 0)
                        {
                            lstProfile.SelectedValue = Convert.ToString(dsProfiles.Tables[1].Rows[0][strProfileIdCol]);
                            SetProfileNames(dsProfiles.Tables[1]);
                        }
                        else
                        {
                            lstProfile.SelectedIndex = 0;
                            SetProfileNames(dsProfiles.Tables[0]);
                        }

                        int nProfileId = Convert.ToInt32(lstProfile.SelectedValue);
                        hdnProfileId.Value = nProfileId.ToString();
                        hdnProfName.Value = lstProfile.SelectedItem.Text;
                        // Reads the template from the row at the selected index, which relies on
                        // item order matching row order. It is set before BindSchemeDetails so the
                        // template column lookup uses it.
                        _nTemplateId = Convert.ToInt32(dsProfiles.Tables[0].Rows[lstProfile.SelectedIndex][strTemplateIdCol].ToString());

                        hdnIsProfileDef.Value = lstProfile.SelectedItem.Attributes[strIsDefaultCol] ?? "N";
                        hdnSystemProfile.Value = lstProfile.SelectedItem.Attributes[strIsSystemProfile] ?? "N";

                        BindSchemeDetails(nProfileId);
                    }
                }

            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch", "BindProfiles", ex.ToString());
        }
    }

    /// <summary>
    /// Order matters: template columns must load before GetMWTable, because CreateMWTable uses
    /// them, and the table must exist before PopulateMWData fills it. A profile id of 0 or less
    /// skips all lookups and only reloads column names and rebinds. When the details request fails,
    /// the grid's data source is not set during this call.
    /// </summary>
    private void BindSchemeDetails(int nProfId)
    {
        try
        {
            btnAddScheme.Style.Add("display", "none");
            btnSaveProfile.Style.Add("display", "none");
            if (nProfId > 0)
            {
                GetProfileTemplateColumns(nProfId);
                UserProfile objUP = new UserProfile(strConnString);
                GenericResponse objResponse = objUP.GetUserProfileDetailsForMW(nProfId);
                if (objResponse.ResponseStatus)
                {
                    DataSet dsSchemes = objResponse.ResponseDataset;
                    GetMWTable();
                    if (dsSchemes.Tables.Count > 0)
                    {
                        if (dsSchemes.Tables[0].Rows.Count > 0)
                        {
                            // An empty profile keeps the column-only table and leaves iMAXSchemes
                            // at 0.
                            PopulateMWData(dsSchemes.Tables[0]);
                            iMAXSchemes = dsSchemes.Tables[0].Rows.Count;
                        }
                    }
                    gvSchemelst.DataSource = _dtMWTable;
                }
                // On a postback the field starts empty, so the map stored by GetSystemProfile is
                // taken from ViewState.
                if (ViewState["Profiles"] != null)
                {
                    _dicSystemProfile = (Dictionary<int, string>)ViewState["Profiles"];
                }
                // Throws if the profile id is not in the map. The catch then logs it and the grid
                // is not rebound.
                hdnSystemProfile.Value = _dicSystemProfile[nProfId];
                // System profiles hide Add and Save. For any other profile both end up shown.
                if (hdnSystemProfile.Value == "Y")
                {
                    btnAddScheme.Style.Add("display", "none");
                    btnSaveProfile.Style.Add("display", "none");
                }
                else
                {
                    if (nProfId != -1)
                    {
                        btnAddScheme.Style.Add("display", "");
                        btnSaveProfile.Style.Add("display", "");
                    }
                    else
                    {
                        btnAddScheme.Style.Add("display", "none");
                        btnSaveProfile.Style.Add("display", "none");
                    }
                    btnAddScheme.Style.Add("display", "");
                    btnSaveProfile.Style.Add("display", "");
                }

            }
            // Column names are reloaded because the page instance is new on each postback and the
            // header pass needs them. DataBind then raises gvSchemelst_RowDataBound for the header
            // and each row.
            GetMasterColumns();
            gvSchemelst.DataBind();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch", "BindSchemeDetails", ex.ToString());
        }
    }

    /// <summary>
    /// Labels up to five profile links from the rows in order, storing the profile id in a "name"
    /// attribute and copying both flags. Rows after the fifth are ignored. With fewer rows, the
    /// remaining links keep whatever they had.
    /// </summary>
    private void SetProfileNames(DataTable dtProfilelst)
    {
        try
        {
            int i = 0;
            foreach (DataRow dr in dtProfilelst.Rows)
            {
                switch (i)
                {
                    case 0:
                        aProf1.Text = dr[strProfileNameCol].ToString();
                        aProf1.Attributes.Add("name", dr[strProfileIdCol].ToString());
                        aProf1.Attributes.Add(strIsDefaultCol, dr[strIsDefaultCol].ToString());
                        aProf1.Attributes.Add(strIsSystemProfile, dr[strIsSystemProfile].ToString());
                        break;
                    case 1:
                        aProf2.Text = dr[strProfileNameCol].ToString();
                        aProf2.Attributes.Add("name", dr[strProfileIdCol].ToString());
                        aProf2.Attributes.Add(strIsDefaultCol, dr[strIsDefaultCol].ToString());
                        aProf2.Attributes.Add(strIsSystemProfile, dr[strIsSystemProfile].ToString());
                        break;
                    case 2:
                        aProf3.Text = dr[strProfileNameCol].ToString();
                        aProf3.Attributes.Add("name", dr[strProfileIdCol].ToString());
                        aProf3.Attributes.Add(strIsDefaultCol, dr[strIsDefaultCol].ToString());
                        aProf3.Attributes.Add(strIsSystemProfile, dr[strIsSystemProfile].ToString());
                        break;
                    case 3:
                        aProf4.Text = dr[strProfileNameCol].ToString();
                        aProf4.Attributes.Add("name", dr[strProfileIdCol].ToString());
                        aProf4.Attributes.Add(strIsDefaultCol, dr[strIsDefaultCol].ToString());
                        aProf4.Attributes.Add(strIsSystemProfile, dr[strIsSystemProfile].ToString());
                        break;
                    case 4:
                        aProf5.Text = dr[strProfileNameCol].ToString();
                        aProf5.Attributes.Add("name", dr[strProfileIdCol].ToString());
                        aProf5.Attributes.Add(strIsDefaultCol, dr[strIsDefaultCol].ToString());
                        aProf5.Attributes.Add(strIsSystemProfile, dr[strIsSystemProfile].ToString());
                        break;
                }
                i++;
            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch.aspx", "SetProfileNames", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Uses nTemplateId, so an unset template is requested as 1. If the call throws, _dtTempColumns
    /// keeps its earlier value, which is null on a fresh request.
    /// </summary>
    private void GetProfileTemplateColumns(int nProfId)
    {
        try
        {
            UserProfile objUP = new UserProfile(strConnString);

            GenericResponse objResponse = objUP.GetUserProfileTemplateColumns(nUserId, nProfId, nTemplateId);

            if (objResponse.ResponseStatus)
            {
                _dtTempColumns = objResponse.ResponseDataset.Tables[0];
            }
            else
            {
                _dtTempColumns = null;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMarketWatch", "GetProfileTemplateColumns", ex.ToString());
        }

    }

    /// <summary>
    /// Builds the grid table's columns from the current template columns.
    /// </summary>
    private void GetMWTable()
    {
        UserProfile objUP = new UserProfile(strConnString);
        _dtMWTable = objUP.CreateMWTable(_dtTempColumns);
    }

    /// <summary>
    /// FillMWTable returns the table to use, and it replaces the field.
    /// </summary>
    private void PopulateMWData(DataTable dtSchemeTable)
    {
        UserProfile objUP = new UserProfile(strConnString);
        _dtMWTable = objUP.FillMWTable(_dtMWTable, dtSchemeTable);
    }

    /// <summary>
    /// There is no local try block; Page_Load's catch logs any exception. On success a message is
    /// shown and the profile is rebound, which refreshes iMAXSchemes before ValidateMax runs.
    /// </summary>
    private void DeleteSchemeDetails(int nProfId, int nSchemeCode)
    {
        UserProfile objUP = new UserProfile(strConnString);

        GenericResponse objResponse = objUP.DeleteSchemeDetail(nProfId, nSchemeCode);
        if (objResponse.ResponseStatus)
        {
            ShowCustomizedErrorMessage("Scheme removed from the profile", Page, GetType());
            BindSchemeDetails(nProfId);
        }
        else
            ShowCustomizedErrorMessage("Error occured whie removing scrip", Page, GetType());
    }

    /// <summary>
    /// Turns the scheme list held in hdnSchemes into request XML and saves it under nProfileId.
    /// Convert.ToChar requires a one-character string, so the "Y" or "N" flags convert and anything
    /// longer throws. On success the grid is rebound to the profile in hdnProfileId, which may
    /// differ from the one just saved.
    /// </summary>
    private void SaveUserProfile(string strProfileName, string isDefault, string isSystemProfile, Int32 nProfileId)
    {
        UserProfile objUP = new UserProfile(strConnString);
        List<string> lstSchemes = objUP.GetSchemeList(hdnSchemes.Value);

        string sRequestXML = objUP.CreateProfileSchemesXML(lstSchemes);
        GenericResponse objResponse = objUP.SaveUserProfile(nUserId, strProfileName, Convert.ToChar(isDefault), Convert.ToChar(isSystemProfile), sRequestXML, nProfileId);

        if (objResponse.ResponseStatus)
        {
            lblSchStatus.Text = "User Profile saved successfully!";
            BindSchemeDetails(Convert.ToInt32(hdnProfileId.Value));
        }
        else
            lblSchStatus.Text = "Error while saving User Profile";
    }

    /// <summary>
    /// Returns the profile ids stored on the links, in link order, skipping links without one. With
    /// three profiles labelled, it returns three ids.
    /// </summary>
    private List<string> GetProfileIdSequence()
    {
        List<string> lstProfileIdSequence = new List<string>();

        if (aProf1.Attributes["name"] != null)
            lstProfileIdSequence.Add(aProf1.Attributes["name"]);

        if (aProf2.Attributes["name"] != null)
            lstProfileIdSequence.Add(aProf2.Attributes["name"]);

        if (aProf3.Attributes["name"] != null)
            lstProfileIdSequence.Add(aProf3.Attributes["name"]);

        if (aProf4.Attributes["name"] != null)
            lstProfileIdSequence.Add(aProf4.Attributes["name"]);

        if (aProf5.Attributes["name"] != null)
            lstProfileIdSequence.Add(aProf5.Attributes["name"]);

        return lstProfileIdSequence;
    }

    /// <summary>
    /// Gives client script the limit through hdnMaxSchemes. Add stays enabled only while the count
    /// is below it: with a maximum of 20, 19 schemes leave it enabled and 20 disable it.
    /// </summary>
    private void ValidateMax()
    {
        hdnMaxSchemes.Value = MFConfigManager.MF_MAX_PROFILESCHEMES.ToString();
        btnAddScheme.Enabled = MFConfigManager.MF_MAX_PROFILESCHEMES > iMAXSchemes;
    }

    /// <summary>
    /// Builds both maps keyed by nColId from the cached column master. A duplicate id makes
    /// Dictionary.Add throw before the fields are assigned, so they keep their earlier values.
    /// </summary>
    private void GetMasterColumns()
    {
        DataTable dtCol = CacheManager.GetMFMasterFromCache((int)MFMasterTables.MFMWColumns, "MFMWColumns");
        Dictionary<int, string> dicMasterData = new Dictionary<int, string>();
        Dictionary<int, string> dicMasterToolTip = new Dictionary<int, string>();

        foreach (DataRow dr in dtCol.Rows)
        {
            dicMasterData.Add(Convert.ToInt32(dr["nColId"]), Convert.ToString(dr["sDisplayName"]));
            dicMasterToolTip.Add(Convert.ToInt32(dr["nColId"]), Convert.ToString(dr["sToolTipText"]));

        }
        _dicMasterCols = dicMasterData;
        _dicMasterToolTip = dicMasterToolTip;
    }

    /// <summary>
    /// Maps each profile id to its system flag and stores the map in ViewState for later requests.
    /// A duplicate profile id throws.
    /// </summary>
    private void GetSystemProfile(DataTable dtProfiles)
    {
        Dictionary<int, string> dProfileInfo = new Dictionary<int, string>();
        foreach (DataRow dr in dtProfiles.Rows)
        {
            dProfileInfo.Add(Convert.ToInt32(dr[strProfileIdCol]), Convert.ToString(dr[strIsSystemProfile]));
        }
        ViewState.Add("Profiles", dProfileInfo);
    }

    /// <summary>
    /// Returns the display name for a column id, or "" when the id is unknown. GetMasterColumns
    /// must have run first, or the null map throws.
    /// </summary>
    private string GetColumnName(int nColumnKey)
    {
        string strColName = string.Empty;
        if (_dicMasterCols.ContainsKey(nColumnKey))
            strColName = _dicMasterCols[nColumnKey];

        return strColName;

    }


    #endregion
}
