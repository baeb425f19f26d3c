/*
 * IPrincipal implementation for a user account. Its constructor takes the identity and certificate
 * serial number, and subclasses fill the user fields from a data row. The organization type enum
 * maps to a two-character code, and every role query is answered false.
 */
using System;
using System.Security.Principal;
using Common.Utility;

namespace Common.Business
{
    /// <summary>
    /// 用户账户
    /// </summary>
    public class UserAccount : IPrincipal
    {
        protected Guid OID;
        protected string userAccountID;
        protected string userName;
        protected string description;
        protected string serialNumber;
        public OrganizeUnitType type;
        protected string bankID;
        protected string bankName;
        protected bool isValid;
        protected IIdentity _identity;

        public string LoginID
        {
            get { return this.userAccountID; }
        }

        public string OrganizationID
        {
            get { return this.bankID; }
        }

        public string OrganizationName
        {
            get { return this.bankName; }
        }

        /// <summary>
        /// 机构类型
        /// 01 -- 成员行
        /// 02 -- 总行
        /// </summary>
        public string OrganizationType
        {
            get
            {
                string tmpType = "";

                // Member maps to "01" and Admin to "02"; any other type value returns an empty
                // string.
                switch (this.type)
                {
                    case OrganizeUnitType.Member:
                        tmpType = "01";
                        break;

                    case OrganizeUnitType.Admin:
                        tmpType = "02";
                        break;
                }

                return tmpType;
            }
        }

        public string UserName
        {
            get { return this.userName; }
        }

        public bool IsValid
        {
            get { return this.isValid; }
        }

        public IIdentity Identity
        {
            get { return this._identity; }
        }

        public UserAccount()
        {
        }

        public UserAccount(IIdentity identity, string certificateSerialNumber)
        {
            this.serialNumber = certificateSerialNumber;
            this._identity = identity;
        }

        protected void FillUserInfo(System.Data.DataRow dr)
        {
            // Both columns are read by name, so a row lacking either one throws. Only the ID and
            // name are set, and the bank and validity fields keep their previous values.
            this.userAccountID = dr["用户编号"].ToString();
            this.userName = dr["用户姓名"].ToString();
        }
        

        public bool IsInRole(string role)
        {
            // Every role check fails, so role-based authorization against this principal always
            // denies.
            return false;
        }
    }
}
