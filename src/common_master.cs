/*
 * A data contract carrying OrgId, status and orderno, each serialized under its property name.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class common_master
    {
        [DataMember]
        public int OrgId { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public int orderno { get; set; }
    }
}
