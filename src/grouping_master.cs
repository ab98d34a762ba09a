/*
 * Data contract for a group id and description layered on common_master; fields are declared first
 * and exposed through properties that do no validation.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class grouping_master:common_master
    {
         int tsGroup_id;
        string tsGroup_Description;

        [DataMember]
        public int Group_id
        {
            get { return tsGroup_id; }
            set { tsGroup_id = value; }
        }

        [DataMember]
        public string Group_description
        {
            get { return tsGroup_Description; }
            set { tsGroup_Description = value; }
        }
    }
}
