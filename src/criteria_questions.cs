/*
 * Pairs a QId with a Criteria_Id, alongside its own id, as a data contract that the serializer
 * handles by property name.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class criteria_questions
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public int Criteria_Id { get; set; }
        [DataMember]
        public int QId { get; set; }
    }
}
