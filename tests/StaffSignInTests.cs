/*
 * Tests staff sign-in against two databases. The first test seeds a role, three privileges, an
 * employee and a user. It then checks that Validate_User returns the role with a User element, and
 * that the role's privilege list shows mapped module names and flags. On the second database it
 * checks that IsUserLogin and getEmployeeMasterById return the seeded employee. The second test
 * checks refusals: -1 from Validate_User and 0 from IsUserLogin.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class StaffSignInTests
    {
        const string Sd = "ds_on_schooldefault", Tq = "torrarel_questions";
        /// <summary>
        /// Appends the first 10 hex digits of a dashless GUID, so "staff" becomes "staff" plus 10
        /// hex characters, giving each run its own user names.
        /// </summary>
        static string Unique(string s) => s + Guid.NewGuid().ToString("N")[..10];

        /// <summary>
        /// Every user gets the password 'pw', which the Validate calls rely on; the org is widened
        /// to int for the parameter, and the new User_Id is returned.
        /// </summary>
        static int User(string name, short org, int role, int emp, string status) => (int)Soap.Sql(Sd,
            "insert into Users (Emp_Id, UserName, Pwd, RoleId, OrgId, status) values ($1,$2,'pw',$3,$4,$5) returning User_Id",
            emp, name, role, (int)org, status);

        /// <summary>
        /// The result's integer is the role id, or -1 on refusal. The User element is found among
        /// the result's siblings by local name, so any XML namespace is ignored.
        /// </summary>
        static (int Role, XElement User) Validate(string name, string pwd, short org)
        {
            var r = Soap.Call("Validate_User", ("UserName", name), ("Password", pwd), ("OrgId", org));
            return (r.Int(), r.Parent.Elements().First(e => e.Name.LocalName == "User"));
        }

        [Fact]
        public void StaffSignInGivesRoleUserPrivilegesAndEmployee()
        {
            // Keeps the org within short range: a non-negative NewOrg of 61234 gives 1234 + 1 =
            // 1235, and any result stays in 1..30000.
            short org = (short)(Soap.NewOrg() % 30000 + 1);
            int role = (int)Soap.Sql(Sd, "insert into UserRoles (RoleTitle) values ('Examiner') returning RoleId");
            // The name fills both Privilege_Name and Privilege_Title, since $2 appears twice, and
            // the order is passed as a decimal.
            int Priv(string module, string name, int order) => (int)Soap.Sql(Sd, "insert into Privilege_Master (Module, Privilege_Name, " +
                "Privilege_Title, OrderNo, Main_Module) values ($1,$2,$2,$3,'QSOFT') returning Id", module, name, (decimal)order);
            // The third privilege has a unique name and is never linked to the role, so it shows
            // what the list returns for an unlinked privilege.
            int[] privs = { Priv("Exams", "MANAGE QUESTIONS", 1), Priv("Exams", "PRIORITY", 2), Priv("Reports", Unique("Reports "), 3) };
            // Only the first two privileges are linked to the role; the flag columns run Add,
            // Modify, Delete, View, Print.
            Soap.Sql(Sd, "insert into UserPrivileges (Privilege_Id, Role_Id, IsAdd, IsModify, IsDelete, IsView, IsPrint) values " +
                "($1,$3,'Y','Y','N','Y','N'), ($2,$3,'N','N','N','Y','Y')", privs[0], privs[1], role);
            int emp = (int)Soap.Sql(Sd, "insert into emp_master (FirstName, MiddleName, LastName) values ('Asha','K','Rao') returning Emp_Id");
            string name = Unique("staff");
            int user = User(name, org, role, emp, "Y");

            var (res, u) = Validate(name, "pw", org);
            Assert.Equal(role, res);
            Assert.Equal((user, emp, role, "Examiner", "Asha K Rao"),
                (u.I("User_ID"), u.I("Emp_ID"), u.I("Role_ID"), u.V("RoleTitle"), u.V("EmployeeName")));

            // Filtering on the ids seeded here keeps any other privileges in the list out of the
            // assertions.
            var list = Soap.Call("getUserPrivileges_List", ("RoleId", role)).Items()
                .Where(p => privs.Contains(p.I("Privilege_Id"))).ToArray();
            // The module is not the stored one: "MANAGE QUESTIONS" comes back as "Question" and
            // "PRIORITY" as "Priority", while the unlinked row keeps "Reports".
            Assert.Equal(new[] { "Question", "Priority", "Reports" }, list.Select(p => p.V("Module")));
            // Each row's five flags are joined in column order: YYNYN matches the first seeded
            // row, and the unlinked privilege reads as all N.
            Assert.Equal(new[] { "YYNYN", "NNNYY", "NNNNN" },
                list.Select(p => string.Concat(new[] { "IsAdd", "IsModify", "IsDelete", "IsView", "IsPrint" }.Select(f => p.V(f)))));
            // IsAdd_Status is "true" only for the row whose IsAdd is Y.
            Assert.Equal(new[] { "true", "false", "false" }, list.Select(p => p.V("IsAdd_Status")));
            // The unlinked privilege has no UserPrivileges row, and its Id comes back as 0.
            Assert.Equal(0, list[2].I("Id"));

            int tqEmp = (int)Soap.Sql(Tq, "insert into EmployeeMaster (Agency_ID, Emp_Type_ID, Emp_code, FirstName, LastName, Address, " +
                "MobileNumber, AlternateContacts, DOJ, DOB, Qualification, email_ID, Reference, OtherDetails, STATUS) values " +
                "(3,4,'E7','Asha','Rao','Main St','98','-','2020-06-01','1990-02-03','MSc','a@x.org','ref','none','Y') returning Emp_ID");
            int tqOrg = Soap.NewOrg();
            // The same user name is reused for the login row in the second database.
            Soap.Sql(Tq, "insert into userlogin (Emp_ID, username, pwd, orgid, status) values ($1,$2,'pw',$3,'Y')", tqEmp, name, tqOrg);
            // On a match, IsUserLogin returns the login's employee id.
            Assert.Equal(tqEmp, Soap.Call("IsUserLogin", ("UserRecord", new { OrgId = tqOrg, Username = name, pwd = "pw" })).Int());
            var e = Soap.Call("getEmployeeMasterById", ("Emp_ID", tqEmp));
            // The stored STATUS 'Y' reads back as "Active".
            Assert.Equal(("E7", "Asha", "Rao", 3, "Active"), (e.V("Emp_code"), e.V("FirstName"), e.V("LastName"), e.I("Agency_ID"), e.V("Status")));
            // The check uses StartsWith because the returned DOJ can carry a time part after the
            // date.
            Assert.StartsWith("2020-06-01", e.V("DOJ"));
        }

        [Fact]
        public void WrongPasswordInactiveAndUnknownUsersAreRefused()
        {
            short org = (short)(Soap.NewOrg() % 30000 + 1);
            string active = Unique("staff"), inactive = Unique("staff");
            User(active, org, 1, 1, "Y");
            User(inactive, org, 1, 1, "N");
            Assert.Equal(-1, Validate(active, "wrong", org).Role);
            // The inactive user is refused even though its password is right, so status is checked
            // as well as the password.
            Assert.Equal(-1, Validate(inactive, "pw", org).Role);
            // A fresh org and a unique name match no login row, and IsUserLogin answers 0 rather
            // than Validate_User's -1.
            Assert.Equal(0, Soap.Call("IsUserLogin", ("UserRecord", new { OrgId = Soap.NewOrg(), Username = Unique("nobody"), pwd = "pw" })).Int());
        }
    }
}
