/*
 * Holds an organization's identity, address and contact details as auto-implemented properties
 * with no validation, so each string may hold any text or null.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    public class orgnization_master
    {
        /// <summary>
        /// OrgId is a short, ranging from -32768 to 32767, whereas the OrgId properties in
        /// exam_master and registration are ints; an int value above 32767 needs an explicit cast
        /// to fit here, and unchecked it wraps, so 40000 becomes -25536.
        /// </summary>
        [DataMember]
        public short OrgId
        {
            get;
            set;
        }

        [DataMember]
        public string OrgCode
        {
            get;
            set;
        }

        [DataMember]
        public string OrgName
        {
            get;
            set;
        }

        [DataMember]
        public string address1
        {
            get;
            set;
        }

        [DataMember]
        public string address2
        {
            get;
            set;
        }

        [DataMember]
        public string city
        {
            get;
            set;
        }

        [DataMember]
        public string state
        {
            get;
            set;
        }

        [DataMember]
        public string country
        {
            get;
            set;
        }

        [DataMember]
        public string PinCode
        {
            get;
            set;
        }

        [DataMember]
        public string PhoneNo
        {
            get;
            set;
        }

        [DataMember]
        public string Fax
        {
            get;
            set;
        }


        [DataMember]
        public string Email
        {
            get;
            set;
        }

        [DataMember]
        public string Website
        {
            get;
            set;
        }

        /// <summary>
        /// orgModel is also a short and reads 0 until set.
        /// </summary>
        [DataMember]
        public short orgModel { get; set; }
    }
}
