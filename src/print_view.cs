/*
 * Holds print layout values for an exam as a data contract of auto-implemented properties, each
 * stored exactly as given with no validation or defaults beyond the type's own.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class print_view
    {
        [DataMember]
        public int id
        {
            get;
            set;
        }

        [DataMember]
        public int exam_id
        {
            get;
            set;
        }

        [DataMember]
        public int sno
        {
            get;
            set;
        }

        [DataMember]
        public string heading
        {
            get;
            set;
        }

        [DataMember]
        public int noq
        {
            get;
            set;
        }

        /// <summary>
        /// mark is a decimal, so a fractional value such as 0.5 is kept exactly rather than rounded
        /// as a binary floating type would.
        /// </summary>
        [DataMember]
        public decimal mark
        {
            get;
            set;
        }

        [DataMember]
        public string Qids { get; set; }

        [DataMember]
        public string subjects { get; set; }

        [DataMember]
        public string snos
        {
            get;
            set;
        }
        
        [DataMember]
        public string headings
        {
            get;
            set;
        }

        [DataMember]
        public string noqs
        {
            get;
            set;
        }
       

        /// <summary>
        /// markss is a string, unlike the decimal mark, so no numeric check applies to it.
        /// </summary>
        [DataMember]
        public string markss
        {
            get;
            set;
        }

        /// <summary>
        /// ordno and sno are separate ints; nothing in this class ties one to the other.
        /// </summary>
        [DataMember]
        public int ordno
        {
            get;
            set;
        }

        [DataMember]
        public string ids
        {
            get;
            set;
        }
    }
}
