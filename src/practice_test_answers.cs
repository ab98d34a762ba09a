/*
 * Holds answer_given for one QId and Criteria_Id within the test given by test_id, serialized as a
 * data contract.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class practice_test_answers
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public int test_id { get; set; }
        [DataMember]
        public int Criteria_Id { get; set; }
        [DataMember]
        public int QId { get; set; }
        /// <summary>
        /// This is stored as a string and stays null when not sent.
        /// </summary>
        [DataMember]
        public string answer_given { get; set; }
    }
}
