 

/*
 * Carries six numbered item ID slots, HNo1 to HNo6, next to question, criteria, priority and type
 * IDs. All fields are ints, so an unset slot reads as 0 rather than null, and the class holds no
 * logic of its own.
 */
namespace FenviTo
{
   [System.Runtime.Serialization.DataContract]
    public class e_Hierarchy_Questions
    {
        [System.Runtime.Serialization.DataMember]
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// Deserializing data that lacks a slot leaves it at 0, since DataContractSerializer does
        /// not require members by default.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int HNo1_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int HNo2_Item_ID
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public int HNo3_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int HNo4_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int HNo5_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int HNo6_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Question_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Criteria_Id
        {
            get;
            set;
        }

        /// <summary>
        /// This is a stored count only, and nothing here derives it from Criteria_Id or the
        /// question fields.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int totCriteriaQs
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int priority_id
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int qtype_id
        {
            get;
            set;
        }
    }
}
