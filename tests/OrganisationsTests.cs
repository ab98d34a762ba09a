/*
 * Finds an organisation by its sub-domain and reads its record. The organisation row is inserted
 * straight into the organisation table of the default school database.
 */
using System;
using Xunit;

namespace Tests
{
    public class OrganisationsTests
    {
        [Fact]
        public void OrganisationIsFoundBySubDomainAndRead()
        {
            // getOrganizationId answers an Int16: take a free id below 32768.
            int org;
            // The modulo maps a new id into the range 1 to 32000, which fits an Int16; for
            // example, 70005 gives 6006. The loop draws again while that id is already taken.
            do org = Soap.NewOrg() % 32000 + 1;
            while ((long)Soap.Sql("ds_on_schooldefault", "select count(*) from orgnization_master where OrgId=$1", org) > 0);
            // A random suffix keeps the sub-domain unique on every run. The call is given only
            // this first label, while the stored SubDomain carries ".school.example" after it.
            string sub = "j27" + Guid.NewGuid().ToString("N")[..10];
            Soap.Sql("ds_on_schooldefault", "insert into orgnization_master (OrgId, OrgCode, OrgName, address1, city, PinCode, Email, " +
                "orgModel, SubDomain, status) values ($1,'GHS','Green Hill School','1 Hill Rd','Pune','411001','info@ghs.org',2,$2,'Y')",
                org, sub + ".school.example");

            Assert.Equal(org, Soap.Call("getOrganizationId", ("SubDomain", sub)).Int());
            var o = Soap.Call("getOrganization", ("OrgId", org));
            // address2 was not inserted and reads back as "".
            Assert.Equal((org, "GHS", "Green Hill School", "1 Hill Rd", "", "Pune", "411001", "info@ghs.org", 2),
                (o.I("OrgId"), o.V("OrgCode"), o.V("OrgName"), o.V("address1"), o.V("address2"), o.V("city"), o.V("PinCode"),
                 o.V("Email"), o.I("orgModel")));
        }
    }
}
