/*
 * A data contract for one Title text with its OrgId, subject_Id, User_ID and a DOC timestamp.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class e_title_master
    {
        [DataMember]
        public int OrgId { get; set; }
        [DataMember]
        public int Title_Id { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public int subject_Id { get; set; }
        /// <summary>
        /// DateTime is a value type, so when DOC is absent from incoming data it stays
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime DOC { get; set; }
        [DataMember]
        public int User_ID { get; set; }
    }
}
