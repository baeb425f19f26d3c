/*
 * Checks the business base classes through their observable results. Admin flows take the method
 * id from a form or a call and keep values in their own data. Business objects and components
 * report configured or unknown errors. User levels and organization codes map as expected.
 */
using System.Collections;
using Common.Business;
using Common.Utility;
using Xunit;

public class CommonTests
{
	[Fact]
	public void AdminFlowTakesMethodAndUserFromForm()
	{
		BaseForm form = new BaseForm();
		form.LogonUser = new User();
		form.SetMethodID(7);
		BaseAdminFlow flow = new BaseAdminFlow();

		// Execute on a form returns 0 and takes the form's method id 7.
		Assert.Equal(0, flow.Execute(form));
		Assert.Equal(7, flow.MethodID);
	}

	[Fact]
	public void AdminFlowKeepsValuesInItsData()
	{
		BaseAdminFlow flow = new BaseAdminFlow();
		flow.Execute(3, new Hashtable());
		flow.PutValue("Name", "A01");
		// Putting null leaves the earlier value in place, while Remove clears it.
		flow.PutValue("Name", null);
		Assert.Equal("A01", flow.GetValue("Name"));
		flow.Remove("Name");
		Assert.Null(flow.GetValue("Name"));
		Assert.Equal(3, flow.MethodID);
	}

	[Fact]
	public void BusinessObjectErrorIsReadOnceFromConfig()
	{
		BaseBO bo = new BaseBO();
		// Error1001 resolves to Record not found with link help/1001.htm; the error can be read
		// once, and GetLastError then gives null.
		bo.SetError(1001);
		Common.BaseService.ErrorInfo error = bo.GetLastError();
		Assert.Equal("Record not found", error.ErrorDescription);
		Assert.Equal("help/1001.htm", error.HelpLink);
		Assert.Null(bo.GetLastError());
	}

	[Fact]
	public void ServicedComponentErrorNamesAnUnknownCode()
	{
		BaseCtrl ctrl = new BaseCtrl();
		ctrl.SetError(4242);
		// An unknown code still yields an error whose description contains the code, and
		// afterwards the last code reads 0.
		Assert.Contains("4242", ctrl.GetLastError().ErrorDescription);
		Assert.Equal(0, ctrl.GetLastErrorCode());

		BaseBussinessFlow flow = new BaseBussinessFlow();
		flow.SetError(1001);
		// The business flow keeps the code but gives no ErrorInfo.
		Assert.Equal(1001, flow.GetLastErrorCode());
		Assert.Null(flow.GetLastError());
	}

	[Fact]
	public void MsgBoxCaptionComesFromConfig()
	{
		Assert.Equal("Test System", BasicConstant.MsgBoxCaption);
	}

	[Fact]
	public void OrganizationTypeCodes()
	{
		UserAccount account = new UserAccount();
		account.type = OrganizeUnitType.Member;
		// Member maps to 01 and Admin to 02.
		Assert.Equal("01", account.OrganizationType);
		account.type = OrganizeUnitType.Admin;
		Assert.Equal("02", account.OrganizationType);
	}

	[Fact]
	public void FormLoadsForHighEnoughUser()
	{
		BaseForm form = new BaseForm();
		User user = new User();
		user.OwnerType = PrivilegeOwnerType.OrganizeUnit;
		form.LogonUser = user;
		// An organization-unit user passes a check that asks only for the user level.
		Assert.True(form.CanFormLoad(PrivilegeOwnerType.User));
	}
}
