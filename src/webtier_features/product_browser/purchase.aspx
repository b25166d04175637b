<%@ Page Language="C#" Inherits="RichWebUI.purchase" %>
<html>
<body>
<form runat="server">
<asp:DataList id="MyDataList" runat="server">
    <ItemTemplate>
        <h3><%# DataBinder.Eval(Container.DataItem, "title") %></h3>
        <b>Price: </b> $ <%# DataBinder.Eval(Container.DataItem, "price") %>
    </ItemTemplate>
</asp:DataList>
Name: <input id="Text1" type="text" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" ControlToValidate="Text1" ErrorMessage="Please enter your name" runat="server" /><br>
Card number: <input id="Text2" type="text" runat="server" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" ControlToValidate="Text2" ValidationExpression="[0-9]{16}" ErrorMessage="Card number must be 16 digits" runat="server" /><br>
Address: <input id="Text3" type="text" runat="server" /><br>
<input id="Submit1" type="submit" value="Purchase" runat="server" />
<div id="Message" runat="server" />
</form>
</body>
</html>
