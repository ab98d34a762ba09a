     

/*
 * Carries one role-and-privilege record as a data contract that extends Privilege_Master, pairing
 * a string and a bool for each of seven actions: add, modify, delete, view, print, export and
 * forward. Every property is a plain auto-property, so nothing keeps a string and its _Status bool
 * in step, and whoever fills the object must set both.
 */
namespace FenviTo
{ 
 /// <summary>
 /// DataContractSerializer writes only members marked DataMember. With no Name or Order given, each
 /// wire name is the property name and members go out alphabetically, base-type members first, so
 /// renaming a property changes the serialized form.
 /// </summary>
 [System.Runtime.Serialization.DataContract]
    public class UserPrivileges : Privilege_Master
    {
        [System.Runtime.Serialization.DataMember]
        public int Id
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Role_Id
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public int Privilege_Id
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike the _Status bools below, these flags are strings and stay null when unset.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string IsAdd
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsModify
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsDelete
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsView
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsPrint
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsExport
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public string IsForward
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsAdd_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsModify_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsDelete_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsView_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsPrint_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsExport_Status
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMember]
        public bool IsForward_Status
        {
            get;
            set;
        }
    }
}
