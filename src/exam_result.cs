/*
 * Carries the result of one exam attempt as a data contract of auto-implemented properties with no
 * logic. No member computes percentage from rightans, wrongans, nullans or totalqs, so the counts
 * and the percentage agree only when the code that fills them sets them together.
 */
using System;
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class exam_result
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
        public int QId
        {
            get;
            set;
        }

        [DataMember]
        public string ans_given { get; set; }

        [DataMember]
        public int Reg_no
        {
            get;
            set;
        }

        [DataMember]
        public string QIds { get; set; }

        [DataMember]
        public string ans_givens { get; set; }

        [DataMember]
        public string ans_times { get; set; }

        [DataMember]
        public string ordernos { get; set; }

        [DataMember]
        public int rightans { get; set; }

        [DataMember]
        public int nullans { get; set; }

        [DataMember]
        public int totalqs { get; set; }

        [DataMember]
        public string exam_name { get; set; }

        /// <summary>
        /// ans_time and start_time default to DateTime.MinValue when never set or missing from
        /// deserialized input.
        /// </summary>
        [DataMember]
        public DateTime ans_time { get; set; }

        [DataMember]
        public string subjects { get; set; }

        [DataMember]
        public int wrongans { get; set; }

        [DataMember]
        public decimal percentage { get; set; }

        [DataMember]
        public String testType { get; set; }

        [DataMember]
        public DateTime start_time { get; set; }
    }
}
