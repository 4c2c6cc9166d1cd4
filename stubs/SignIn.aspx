<%-- Sign-in stand-in, not the site's sign-in service: builds the logged-in user from the query string
     (uid = user id, exch = comma separated MF exchange ids, inactive = Y for an inactive user,
     acl = comma separated ACL ids, read on the admin site only) with the MF connection string of
     Web.config, stores it through SessionManager and opens the Market Watch. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="FT" %>
<%@ Import Namespace="FT.MutualFundBL" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        LoggedinUser objUser = new LoggedinUser();
        objUser.UserUniqueId = Request.QueryString["uid"];
        objUser.UserMFExchangeId = Request.QueryString["exch"];
        objUser.IsInactive = Request.QueryString["inactive"] == "Y";
        objUser.UserACLs = Request.QueryString["acl"];
        objUser.UserInfo = new UserInfo();
        objUser.UserInfo.MFConString = MFConfigManager.MFConString;
        SessionManager.GetLoggedinUser = objUser;
        Response.Redirect("~/src/frmMarketWatch.aspx");
    }
</script>
