/*
 * Describes one criteria as a WCF data contract. It holds the ids of its category, class, subject,
 * chapter, topic, priority and question type, each paired with a matching description string, plus
 * ordering, status and exam fields. The criteriamaster list nests further criteria_master objects,
 * so one instance can carry a whole set of criteria in a single serialized message. No Order is
 * given, so DataContractSerializer writes the members in alphabetical order rather than
 * declaration order.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Data.Common;

namespace FenviTo
{
    [DataContract]
    public class criteria_master
    {
        [DataMember]
        public int Criteria_Id { get; set; }
        [DataMember]
        public int category_id { get; set; }
        [DataMember]
        public int class_Id { get; set; }
        [DataMember]
        public int subject_Id { get; set; }
        [DataMember]
        public int chapter_id { get; set; }
        [DataMember]
        public int topic_id { get; set; }
        [DataMember]
        public int priority_id { get; set; }
        [DataMember]
        public int qtype_id { get; set; }
        [DataMember]
        public int OrgId { get; set; }
        [DataMember]
        public int orderno { get; set; }
        [DataMember]
        public int Topicorderno { get; set; }
        [DataMember]
        public int req { get; set; }
        [DataMember]
        public string chapter_description { get; set; }
        [DataMember]
        public string topic_description { get; set; }
        [DataMember]
        public string cat_description { get; set; }
        [DataMember]
        public string class_description { get; set; }
        [DataMember]
        public string subject_description { get; set; }
        [DataMember]
        public string priority_description { get; set; }
        [DataMember]
        public string qtype_description { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public int FromCriteria_Id { get; set; }
        [DataMember]
        public int exam_id { get; set; }
        [DataMember]
        public int noq { get; set; }
        /// <summary>
        /// This stays null until assigned; when it is set, each element is serialized along with
        /// its own nested list.
        /// </summary>
        [DataMember]
        public List<criteria_master> criteriamaster { get; set; }
    }
}
