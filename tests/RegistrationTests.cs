/*
 * Registers students through the service and reads them back. Student builds the registration
 * contract, with the username set to the lower-cased name and the password to "pw" plus the
 * Reg_no. Register inserts with Reg_no 0 and finds the new number by first name in the org's list,
 * so names must be unique within an org.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class RegistrationTests
    {
        static object Student(int org, string name, int reg = 0) => new { Firstname = name, OrgId = org, Reg_no = reg,
            category_id = org, class_Id = org, password = "pw" + reg, reg_date = new DateTime(2024, 6, 1), status = "Y", username = name.ToLower() };

        /// <summary>Registers a student of the org's category and course; returns the Reg_no.</summary>
        internal static int Register(int org, string name)
        {
            Assert.Equal(1, Soap.Call("Insert_Registration", ("InsertRecord", Student(org, name))).Int());
            // Single throws if two students of the org share this first name.
            return Soap.Call("getRegistrationDetails", ("OrgId", org)).Items().Single(r => r.V("Firstname") == name).I("Reg_no");
        }

        [Fact]
        public void StudentsAreRegisteredReadAndChanged()
        {
            int org = Soap.NewOrg(), reg = Register(org, "Anu");
            var one = Soap.Call("getRegistration", ("Regno", reg));
            // The email was never sent and comes back empty, and reg_date comes back at midnight
            // in ISO form.
            Assert.Equal(("anu", "", org, "2024-06-01T00:00:00"), (one.V("username"), one.V("email"), one.I("class_Id"), one.V("reg_date")));
            // Updating with the same Reg_no renames the student, giving username "anita" and
            // password "pw" plus the Reg_no.
            Assert.Equal(1, Soap.Call("Update_Registration", ("InsertRecord", Student(org, "Anita", reg))).Int());
            var listed = Soap.Call("getRegistrationDetails", ("OrgId", org)).Items().Single();
            // the organisation's list leaves the password out; the student's own record keeps it
            Assert.Equal(("anita", null, "pw" + reg), (listed.V("username"), listed.V("password"), Soap.Call("getRegistration", ("Regno", reg)).V("password")));
        }
    }
}
