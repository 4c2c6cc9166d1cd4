<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmMarketWatch.aspx.cs" Inherits="MF_frmMarketWatch" %>

<!DOCTYPE html>
<html>
<head>
    <title>Market Watch</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 13px; }
        .noDisplay { display: none; }
        .oeBuy { color: #008000; }
        .oeSell { color: #cc0000; }
        .txtRt { text-align: right; }
        .mwTab { margin-right: 12px; }
    </style>
</head>
<body>
    <form id="frmMarketWatch" runat="server">
        <script type="text/javascript">
            // Tab click: the profile shown becomes the previous one, the tab's profile the current one.
            function SetProfile(aTab) {
                var frm = document.forms[0];
                frm.hdnPrevProfId.value = frm.hdnProfileId.value;
                frm.hdnPrevProfName.value = frm.hdnProfName.value;
                frm.hdnProfileId.value = aTab.getAttribute('name');
                frm.hdnProfName.value = aTab.innerText;
            }

            // Remove button of a row: the page removes the scheme from the profile shown.
            function DelScheme(strSchemeCode, strExchCode) {
                __doPostBack('<%= strDelSchemeCmd %>', strSchemeCode);
                return false;
            }
        </script>
        <div>
            Profile:
            <asp:DropDownList ID="lstProfile" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstProfile_SelectedIndexChanged" />
            <asp:Button ID="btnAddScheme" runat="server" Text="Add Scheme" OnClientClick="return false;" />
            <asp:Button ID="btnSaveProfile" runat="server" Text="Save Profile" OnClick="btnSaveProfile_Click" />
            <asp:Label ID="lblSchStatus" runat="server" />
        </div>
        <div>
            <asp:LinkButton ID="aProf1" runat="server" CssClass="mwTab" OnClientClick="SetProfile(this);" OnClick="aProf1_Click" />
            <asp:LinkButton ID="aProf2" runat="server" CssClass="mwTab" OnClientClick="SetProfile(this);" OnClick="aProf2_Click" />
            <asp:LinkButton ID="aProf3" runat="server" CssClass="mwTab" OnClientClick="SetProfile(this);" OnClick="aProf3_Click" />
            <asp:LinkButton ID="aProf4" runat="server" CssClass="mwTab" OnClientClick="SetProfile(this);" OnClick="aProf4_Click" />
            <asp:LinkButton ID="aProf5" runat="server" CssClass="mwTab" OnClientClick="SetProfile(this);" OnClick="aProf5_Click" />
        </div>
        <asp:GridView ID="gvSchemelst" runat="server" AutoGenerateColumns="true" OnRowDataBound="gvSchemelst_RowDataBound" OnRowCommand="gvSchemelst_RowCommand" />
        <asp:HiddenField ID="hdnProfileId" runat="server" />
        <asp:HiddenField ID="hdnProfName" runat="server" />
        <asp:HiddenField ID="hdnPrevProfId" runat="server" />
        <asp:HiddenField ID="hdnPrevProfName" runat="server" />
        <asp:HiddenField ID="hdnModProfile" runat="server" />
        <asp:HiddenField ID="hdnSchemes" runat="server" />
        <asp:HiddenField ID="hdnIsProfileDef" runat="server" />
        <asp:HiddenField ID="hdnSystemProfile" runat="server" />
        <asp:HiddenField ID="hdnDefTestProfile" runat="server" />
        <asp:HiddenField ID="hdnMaxSchemes" runat="server" />
        <asp:HiddenField ID="hdExchangeAllowed" runat="server" />
    </form>
</body>
</html>
