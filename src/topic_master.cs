/*
 * Data contract holding a topic id and description over common_master; values pass through
 * unchecked, and each property's name becomes its serialized element name.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class topic_master:common_master{
        int tstopic_id;
        [DataMember]
        public int topic_id
        {
            get { return tstopic_id; }
            set { tstopic_id = value; }
        }

        string tstopic_description;
        [DataMember]
        public string topic_description
        {
            get { return tstopic_description; }
            set { tstopic_description = value; }
        }
    }
}
