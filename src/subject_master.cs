/*
 * Data contract pairing a subject id with its description on top of common_master; both properties
 * are plain pass-throughs, and a null description serializes as nil.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class subject_master:common_master{
        int tsSubject_Id;
        [DataMember]
        public int subject_Id
        {
            get { return tsSubject_Id; }
            set { tsSubject_Id = value; }
        }

        string tsSubject_description;
        [DataMember]
        public string subject_description
        {
            get { return tsSubject_description; }
            set { tsSubject_description = value; }
        }
    }
}
