/*
 * Data contract carrying a class id and description over common_master.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class class_master:common_master{

        /// <summary>
        /// Backing field names differ from the properties; serialization uses only the property
        /// names.
        /// </summary>
        int tscat_Id;
        [DataMember]
        public int class_Id
        {
            get { return tscat_Id; }
            set { tscat_Id = value; }
        }

        string tscat_description;
        [DataMember]
        public string class_description
        {
            get { return tscat_description; }
            set { tscat_description = value; }
        }
    }
}
