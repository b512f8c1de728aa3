<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebHost.WebForm1" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="上传图片" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="上传文本" OnClick="Button2_Click" />
        <asp:Button ID="Button3" runat="server" Text="下载图片" OnClick="Button3_Click" />
    </form>
</body>
</html>
