<%@ Page Language="C#" Inherits="Common.Business.BasePage" AutoEventWireup="true" %>
<script runat="server">
	// 登录用户才能打开：填入本月的起止日期
	protected void Page_Load(object sender, EventArgs e)
	{
		if (CanPageLoad())
			FillMonthDate(Date1, Date2);
	}
</script>
<form runat="server">
	<asp:TextBox id="Date1" runat="server" /> - <asp:TextBox id="Date2" runat="server" />
</form>
