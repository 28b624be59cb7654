<%@ Page Language="C#" %>
<%@ Register Assembly="EasyTabParts" Namespace="EasyTabParts" TagPrefix="etp" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Regions.DataSource = new string[] { "North", "South", "East" };
            Regions.DataBind();
        }
    }

    void Tabs_SelectedIndexChanged(object sender, EventArgs e)
    {
        Picked.Text = ((ListControl)sender).SelectedItem.Text;
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <title>TabList example</title>
    <link rel="stylesheet" href="TabList.css" />
</head>
<body>
    <form id="MainForm" runat="server">
        <etp:TabList ID="Tabs" runat="server" TabTheme="blue" FontSize="12" Bold="true"
            OnSelectedIndexChanged="Tabs_SelectedIndexChanged">
            <asp:ListItem Selected="True">Home</asp:ListItem>
            <asp:ListItem>Products</asp:ListItem>
            <asp:ListItem>Contact</asp:ListItem>
        </etp:TabList>
        <etp:TabList ID="Regions" runat="server" TabOrientation="Vertical" TabTheme="gold"
            TabColorsReversed="true" OnSelectedIndexChanged="Tabs_SelectedIndexChanged" />
        <p>Picked: <asp:Label ID="Picked" runat="server" /></p>
    </form>
</body>
</html>
