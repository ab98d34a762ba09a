/*
 * Carries a flat set of integer and string values. It is marked with DataContract, so the
 * DataContractSerializer writes and reads them through the public properties. Each property is a
 * plain get/set over one private field with no checks, so any value passes through unchanged,
 * including zero, a negative number or null. The six HNo Item_ID values line up by number with six
 * matching _From values. The three string members each hold one text value whose format the class
 * never parses.
 */
using System.Web;
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public  class e_Questions_Hierarchywise
    {
        /// <summary>
        /// The backing fields carry no DataMember attribute, so the serializer sees only the
        /// properties. Renaming a property changes the serialized member name, but renaming a field
        /// does not.
        /// </summary>
        int _Criteria_Id;
        int _HNo1_Item_ID;
        int _HNo2_Item_ID;
        int _HNo3_Item_ID;
        int _HNo4_Item_ID;
        int _HNo5_Item_ID;
        int _HNo6_Item_ID;
        int _OrgId ;
        /// <summary>
        /// String fields start as null, not empty, until set. A caller reading Question_IDs,
        /// priority_ids or Group_ids on a fresh instance gets null, so any code that splits or
        /// trims them must handle that case.
        /// </summary>
        string _Question_IDs;
        string _priority_ids;
        string _Group_ids ;
        /// <summary>
        /// The _From fields follow the same 1 to 6 numbering as the Item_ID fields above. Nothing
        /// here links or compares the two sets, so whoever sets them must keep each pair
        /// consistent.
        /// </summary>
        int _HNo1_Item_ID_From;
        int _HNo2_Item_ID_From;
        int _HNo3_Item_ID_From;
        int _HNo4_Item_ID_From;
        int _HNo5_Item_ID_From;
        int _HNo6_Item_ID_From;
        [DataMember]
        public int Criteria_Id
        {
            set { _Criteria_Id = value; }
            get { return _Criteria_Id; }
        }

        [DataMember]
        public int HNo1_Item_ID
        {
            set { _HNo1_Item_ID = value; }
            get { return _HNo1_Item_ID; }
        }
        [DataMember]
        public int HNo2_Item_ID
        {
            set { _HNo2_Item_ID = value; }
            get { return _HNo2_Item_ID; }
        }
        [DataMember]
        public int HNo3_Item_ID
        {
            set { _HNo3_Item_ID = value; }
            get { return _HNo3_Item_ID; }
        }
        [DataMember]
        public int HNo4_Item_ID
        {
            set { _HNo4_Item_ID = value; }
            get { return _HNo4_Item_ID; }
        }
        [DataMember]
        public int HNo5_Item_ID
        {
            set { _HNo5_Item_ID = value; }
            get { return _HNo5_Item_ID; }
        }

        [DataMember]
        public int HNo6_Item_ID
        {
            set { _HNo6_Item_ID = value; }
            get { return _HNo6_Item_ID; }
        }
        [DataMember]
        public int OrgId
        {
            set { _OrgId = value; }
            get { return _OrgId; }
        }

        [DataMember]
        public string Question_IDs
        {
            set { _Question_IDs = value; }
            get { return _Question_IDs; }
        }

        [DataMember]
        public string priority_ids
        {
            set { _priority_ids = value; }
            get { return _priority_ids; }
        }
        [DataMember]
        public string Group_ids
        {
            set { _Group_ids = value; }
            get { return _Group_ids; }
        }

        [DataMember]
        public int HNo1_Item_ID_From
        {
            set { _HNo1_Item_ID_From = value; }
            get { return _HNo1_Item_ID_From; }
        }
        [DataMember]
        public int HNo2_Item_ID_From
        {
            set { _HNo2_Item_ID_From = value; }
            get { return _HNo2_Item_ID_From; }
        }
        [DataMember]
        public int HNo3_Item_ID_From
        {
            set { _HNo3_Item_ID_From = value; }
            get { return _HNo3_Item_ID_From; }
        }
        [DataMember]
        public int HNo4_Item_ID_From
        {
            set { _HNo4_Item_ID_From = value; }
            get { return _HNo4_Item_ID_From; }
        }
        [DataMember]
        public int HNo5_Item_ID_From
        {
            set { _HNo5_Item_ID_From = value; }
            get { return _HNo5_Item_ID_From; }
        }
        [DataMember]
        public int HNo6_Item_ID_From
        {
            set { _HNo6_Item_ID_From = value; }
            get { return _HNo6_Item_ID_From; }
        }
        /// <summary>
        /// Leaves every int at 0 and every string at null. The DataContractSerializer does not call
        /// this constructor when reading, so initialization logic added here would not run on
        /// deserialized instances.
        /// </summary>
        public e_Questions_Hierarchywise()
        {
        }
    }
}
