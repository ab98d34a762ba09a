/*
 * Carries one video link for a criteria as a WCF data contract, and every [DataMember] property is
 * serialized under its own name.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class VideoLinks
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public int Criteria_Id { get; set; }
        [DataMember]
        public string url { get; set; }
        [DataMember]
        public string caption { get; set; }
        [DataMember]
        public string status { get; set; }
        /// <summary>
        /// This is a short, not an int as in the other contracts, so it holds only -32768 to 32767.
        /// </summary>
        [DataMember]
        public short orderno { get; set; }
    }
}
