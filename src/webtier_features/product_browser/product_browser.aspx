<%@ Page Language="C#" Inherits="RichWebUI.Product" %>
<html>
<body>
<form runat="server">
<asp:DataList id="MyDataList" DataKeyField="title_id" runat="server">
    <ItemTemplate>
        <asp:LinkButton CommandName="select" Text='<%# DataBinder.Eval(Container.DataItem, "title") %>' runat="server" />
    </ItemTemplate>
</asp:DataList>
<img id="DetailsImage" visible="false" runat="server" />
<h3><asp:Label id="DetailsTitle" runat="server" /></h3>
<asp:Label id="DetailsTitleId" runat="server" />
<asp:Label id="DetailsPubId" runat="server" />
<asp:Label id="DetailsType" runat="server" />
<asp:Label id="DetailsPrice" runat="server" />
<asp:HyperLink id="PurchaseLink" runat="server" />
</form>
</body>
</html>
