/*
 * Holds one exam's settings and question-selection values as a data contract for
 * DataContractSerializer. Each property is an auto-implemented get/set with no validation or
 * defaults, so the object keeps exactly what a caller or the deserializer puts in. Dates and times
 * appear twice, as a DateTime and as a string (exam_date with string_exam_date, start_time with
 * string_start_time), and nothing here keeps each pair in step. The blueprint list nests
 * criteria_master objects, which are serialized with the exam.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenviTo
{
    /// <summary>
    /// Because the type carries DataContract, only members marked DataMember are written or read; a
    /// new property without that attribute is left out of the serialized form.
    /// </summary>
    [DataContract]
    public class exam_master
    {
        [DataMember]
        public int exam_id
        {
            get;
            set;
        }

        [DataMember]
        public string exam_name { get; set; }

        [DataMember]
        public DateTime exam_date { get; set; }

        [DataMember]
        public string string_exam_date
        {
            get;
            set;
        }

        [DataMember]
        public int duration_min
        {
            get;
            set;
        }

        [DataMember]
        public DateTime start_time
        {
            get;
            set;
        }

        [DataMember]
        public string string_start_time
        {
            get;
            set;
        }

        /// <summary>
        /// IsExactTime and IsExactDate are strings, not bools, so any text or null can be stored
        /// here.
        /// </summary>
        [DataMember]
        public string IsExactTime
        {
            get;
            set;
        }


        /// <summary>
        /// This OrgId is an int, while orgnization_master.OrgId is a short.
        /// </summary>
        [DataMember]
        public int OrgId
        {
            get;
            set;
        }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public int category_id
        {
            get;
            set;
        }

        [DataMember]
        public int class_Id
        {
            get;
            set;
        }

        [DataMember]
        public string subjects
        {
            get;
            set;
        }

        [DataMember]
        public string subjectnames
        {
            get;
            set;
        }

        [DataMember]
        public string Qseltype
        {
            get;
            set;
        }

        [DataMember]
        public string category_des
        {
            get;
            set;
        }

        [DataMember]
        public string class_des
        {
            get;
            set;
        }

        [DataMember]
        public int Reg_no
        {
            get;
            set;
        }
        
        [DataMember]
        public string criteriaids
        {
            get;
            set;
        }

        [DataMember]
        public string reqs
        {
            get;
            set;
        }

        [DataMember]
        public string qids
        {
            get;
            set;
        }

        [DataMember]
        public string qcriterias
        {
            get;
            set;
        }

        [DataMember]
        public int act_Qid
        {
            get;
            set;
        }

        [DataMember]
        public int act_CriteriaId
        {
            get;
            set;
        }



        [DataMember]
        public int QId
        {
            get;
            set;
        }

        [DataMember]
        public int CriteriaId
        {
            get;
            set;
        }

        [DataMember]
        public string IsExactDate
        {
            get;
            set;
        }

        [DataMember]
        public string testType
        {
            get;
            set;
        }

        [DataMember]
        public string prioritids { get; set; }

        [DataMember]
        public string qtypeids
        {
            get;
            set;
        }

        /// <summary>
        /// Reference type with no initializer, so it stays null until set, and also after
        /// deserializing input that lacks it.
        /// </summary>
        [DataMember]
        public List<criteria_master> blueprint
        {
            get;
            set;
        }
    }
}
