/*
 * Holds one hierarchy category record for serialization, with a 16-bit level count, a single name,
 * and separate HC_Names and HC_Nos strings.
 */
using System;

namespace FenviTo
{ 
[System.Runtime.Serialization.DataContract]
    public class e_HierarchyCategory
    {
        [System.Runtime.Serialization.DataMember]
        public int ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int HierarchyCategory
        {
            get;
            set;
        }
        
        [System.Runtime.Serialization.DataMember]
        public string HC_Name
        {
            get;
            set;
        }
        /// <summary>
        /// Int16 caps the level count at 32767, and the class accepts any value unchecked,
        /// including zero or negatives.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Int16 no_of_levels
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public int OrgId
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a single string, which the class neither splits nor checks against HC_Name.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string HC_Names
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string HC_Nos
        {
            get;
            set;
        }
    }
}
