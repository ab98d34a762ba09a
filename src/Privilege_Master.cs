/*
 * Carries one privilege record across a WCF service boundary as a data contract. Each of its seven
 * values sits in a private field behind a plain get/set property marked [DataMember]. No accessor
 * validates input or links one value to another.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace FenviTo
{
    /// <summary>
    /// Only the marked properties are serialized, under their property names. Renaming one changes
    /// its element name for existing callers.
    /// </summary>
    [DataContract]
    public class Privilege_Master
    {
        /// <summary>
        /// DataContractSerializer builds instances without running constructors or field
        /// initializers. A member missing from incoming data therefore stays 0 for Id and OrderNo
        /// and null for the strings.
        /// </summary>
        private int _Id;
        private string _Module;
        private string _Privilege_Name; 
        private string _Privilege_Title;
        private int _OrderNo;
        private string _SplOrg;
        private string _Main_Module;
       
        [DataMember]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        public string Module
        {
            get { return _Module; }
            set { _Module = value; }
        }
        [DataMember]
        public string Privilege_Name
        {
            get { return _Privilege_Name; }
            set { _Privilege_Name = value; }
        }
        [DataMember]
        public string Privilege_Title
        {
            get { return _Privilege_Title; }
            set { _Privilege_Title = value; }
        }
        [DataMember]
        public int OrderNo
        {
            get { return _OrderNo; }
            set { _OrderNo = value; }
        }
        [DataMember]
        public string SplOrg
        {
            get { return _SplOrg; }
            set { _SplOrg = value; }
        }
        [DataMember]
        public string Main_Module
        {
            get { return _Main_Module; }
            set { _Main_Module = value; }
        }
        
    }
}
