/*
 * Serializable data contract pairing an integer category id with its description, extending
 * common_master; both properties pass values straight through with no checks.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class category_master:common_master
    {
        int tsCategory_id;
        [DataMember]
        public int category_id
        {
            get { return tsCategory_id; }
            set { tsCategory_id = value; }
        }

        string tsCat_description;
        [DataMember]
        public string cat_description
        {
            get { return tsCat_description; }
            set { tsCat_description = value; }
        }
    }
}
