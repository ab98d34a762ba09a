/*
 * Data contract describing a question type by id and description over common_master, plus an isMCQ
 * flag.
 */
using System.Runtime.Serialization;
namespace FenviTo
{
    [DataContract]
    public class questionType:common_master
    {
        int tsQType_Id;
        string tsQType_Description;
        /// <summary>
        /// isMCQ is kept as a string rather than a bool, so any text passes through unparsed.
        /// </summary>
        string tsisMCQ;

        [DataMember]
        public int qtype_id
        {
            get { return tsQType_Id; }
            set { tsQType_Id = value; }
        }

        [DataMember]
        public string qtype_description
        {
            get { return tsQType_Description; }
            set { tsQType_Description = value; }
        }

        [DataMember]
        public string isMCQ
        {
            get { return tsisMCQ; }
            set { tsisMCQ = value; }
        }
    }
}
