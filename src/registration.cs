/*
 * Describes a registered person, with name, contact, login and grouping values, as a data contract
 * of auto-implemented properties. None of the properties validates input, so every string may be
 * null or empty. Reg_no is the same int-typed name that exam_master and exam_result carry.
 */
using System;
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class registration
    {
        [DataMember]
        public int Reg_no
        {
            get;
            set;
        }

        /// <summary>
        /// reg_date defaults to DateTime.MinValue when never set.
        /// </summary>
        [DataMember]
        public DateTime reg_date
        {
            get;
            set;
        }

        [DataMember]
        public string Firstname
        {
            get;
            set;
        }

        [DataMember]
        public string Middlename
        {
            get;
            set;
        }

        [DataMember]
        public string Lastname
        {
            get;
            set;
        }

        [DataMember]
        public string address
        {
            get;
            set;
        }

        [DataMember]
        public string email
        {
            get;
            set;
        }

        [DataMember]
        public string mobile
        {
            get;
            set;
        }

        [DataMember]
        public string phone
        {
            get;
            set;
        }

        [DataMember]
        public string username
        {
            get;
            set;
        }

        [DataMember]
        public string password
        {
            get;
            set;
        }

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
        public int student_id
        {
            get;
            set;
        }

        /// <summary>
        /// status is free text; no member limits it to a fixed set of values.
        /// </summary>
        [DataMember]
        public string status { get; set; }

        /// <summary>
        /// This OrgId is an int, while orgnization_master.OrgId is a short.
        /// </summary>
        [DataMember]
        public int OrgId
        {
            get;
            set;
        }
    }
}
