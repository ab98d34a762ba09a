/*
 * Links an item to a sub-item by ID and carries each one's name, but nothing checks that the names
 * match the IDs.
 */
namespace FenviTo
{ 
[System.Runtime.Serialization.DataContract]
    public class e_HierarchyItems_Relation
    {
        [System.Runtime.Serialization.DataMember]
        public int ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Sub_Item_ID
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Item_ID
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string Item_Name
        {
            get;
            set;
        }
        /// <summary>
        /// The lowercase spelling is also the serialized member name, which is case-sensitive.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string sub_itemName
        {
            get;
            set;
            }
    }
}
