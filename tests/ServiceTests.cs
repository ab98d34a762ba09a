/*
 * Checks that a failing operation, here a paper for exam id -1, reaches the client as a SOAP fault
 * with HTTP status 200, which Soap.Call turns into a SoapFault carrying that status.
 */
using System.Net;
using Xunit;

namespace Tests
{
    public class ServiceTests
    {
        [Fact]
        public void AFailingCallReachesTheClientAsAFaultWithStatus200()
        {
            var fault = Assert.Throws<SoapFault>(() => Soap.Call("generate_QuestionPaper",
                ("OrgId", Soap.NewOrg()), ("Exam_Id", -1), ("PaperNo", 1), ("SetNo", 1), ("UserName", "t"), ("IsAnswers", "N")));
            Assert.Equal(HttpStatusCode.OK, fault.Status);
        }
    }
}
