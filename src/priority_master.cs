/*
 * Data contract pairing a priority id with its description over common_master; the id is an opaque
 * int here, so nothing orders or ranks priorities.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class priority_master:common_master
    {
        int tspriority_id;
        string tspriority_description;

        [DataMember]
        public int priority_id
        {
            get { return tspriority_id; }
            set { tspriority_id = value; }
        }

        [DataMember]
        public string priority_description
        {
            get { return tspriority_description; }
            set { tspriority_description = value; }
        }
    }
}
