/*
 * Carries one employee's record, plus a set of true/false permission flags, across a WCF service
 * boundary as a data contract. Each public property reads and writes its own private field
 * directly. There is no validation, no derived value and no shared state, so properties can be set
 * in any order. DataContractSerializer reads and writes the record through the [DataMember]
 * properties and uses each property name exactly as written as the element name. The private
 * fields themselves are not serialized members.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Web;
using System.ServiceModel.Channels;

namespace FenviTo
{
    /// <summary>
    /// With no Name or Namespace given, the contract is published as EmployeeMaster in a namespace
    /// derived from the CLR namespace FenviTo. Renaming or moving the class changes the wire
    /// contract, and existing clients stop matching it.
    /// </summary>
    [DataContract()]
    public class EmployeeMaster
    {
        /// <summary>
        /// Backing fields for the identifier and text properties. An int that is never assigned
        /// stays 0 and a string stays null, and those defaults are what gets serialized when a
        /// caller leaves them unset.
        /// </summary>
        int _empId;
        int _agencyID;
        int _designationID;
        int _empTypeID;
        string _empCode;
        string _firstName;
        string _lastName;
        string _address;
        string _mobileNumber;
        string _alternateContacts;
        /// <summary>
        /// DateTime is a value type, so an unassigned date holds DateTime.MinValue rather than
        /// null. A reader of DOJ, DOB or LicenseExpiryDate cannot tell "not supplied" apart from
        /// that minimum date, and the serializer writes it out as an ordinary value.
        /// </summary>
        System.DateTime _DOJ;
        System.DateTime _DOB;
        System.DateTime _licenseExpiryDate;
        string _qualification;
        string _email;
        string _reference;
        string _otherDetails;
        string _status;
        /// <summary>
        /// Each permission has its own flag, and each flag starts as false. The class never links
        /// one flag to another, so IsHierarchyAdd can be true while IsHierarchy is false.
        /// </summary>
        bool _IsHierarchyAdd;
        bool _IsHierarchyEdit;
        bool _IsHierarchyDelete;
        bool _IsHierarchy;
        bool _IsHierarchyItemsAdd;
        bool _IsHierarchyItemsEdit;
        bool _IsHierarchyItemsDelete;
        bool _IsHierarchyItems;
        bool _IsPaperTemplateAdd;
        bool _IsPaperTemplateEdit;
        bool _IsPaperTemplateDelete;
        bool _IsPaperTemplate;
        bool _IsQuestionAdd;
        bool _IsQuestionEdit;
        bool _IsQuestionDelete;
        bool _IsQuestion;
        bool _IsAutomaticPaperAdd;
        bool _IsAutomaticPaperEdit;
        bool _IsAutomaticPaperDelete;
        bool _IsAutomaticPaper;
        bool _IsManualPaperAdd;
        bool _IsManualPaperEdit;
        bool _IsManualPaperDelete;
        bool _IsManualPaper;
        bool _IsPrintPaper;
        /// <summary>
        /// No DataMember here sets Order, so DataContractSerializer writes the members
        /// alphabetically by name rather than in declaration order. No DataMember sets IsRequired
        /// either, so every member is optional on read. For example, an incoming message that omits
        /// Emp_ID leaves it at 0.
        /// </summary>
        [DataMember()]
        public int Emp_ID
        {
            get { return this._empId; }
            set { this._empId = value; }
        }

        [DataMember()]
        public int Agency_ID
        {
            get { return this._agencyID; }
            set { this._agencyID = value; }
        }


        [DataMember()]
        public int Designation_ID
        {
            get { return this._designationID; }
            set { this._designationID = value; }
        }


        [DataMember()]
        public int Emp_Type_ID
        {
            // Casting an int field to int does nothing. The same is true of the string, DateTime
            // and bool casts in the getters below.
            get { return (int)this._empTypeID; }
            set { this._empTypeID = value; }
        }



        [DataMember()]
        public string Emp_code
        {
            get { return (string)this._empCode; }
            set { this._empCode = value; }
        }


        /// <summary>
        /// FirstName and LastName are stored separately and never combined here. Either one accepts
        /// null or an empty string.
        /// </summary>
        [DataMember()]
        public string FirstName
        {
            get { return this._firstName; }
            set { this._firstName = value; }
        }


        [DataMember()]
        public string LastName
        {
            get { return this._lastName; }
            set { this._lastName = value; }
        }


        [DataMember()]
        public string Address
        {
            get { return this._address; }
            set { this._address = value; }
        }


        /// <summary>
        /// MobileNumber and AlternateContacts are plain strings, so no format or length is checked
        /// when they are set or deserialized.
        /// </summary>
        [DataMember()]
        public string MobileNumber
        {
            get { return this._mobileNumber; }
            set { this._mobileNumber = value; }
        }


        [DataMember()]
        public string AlternateContacts
        {
            get { return this._alternateContacts; }
            set { this._alternateContacts = value; }
        }


        /// <summary>
        /// The element name on the wire is DOJ, all capitals. A client must use exactly that
        /// casing, because XML element names are case-sensitive.
        /// </summary>
        [DataMember()]
        public System.DateTime DOJ
        {
            get { return (System.DateTime)this._DOJ; }
            set { this._DOJ = value; }
        }


        [DataMember()]
        public System.DateTime DOB
        {
            get { return (System.DateTime)this._DOB; }
            set { this._DOB = value; }
        }


        [DataMember()]
        public System.DateTime LicenseExpiryDate
        {
            get { return (System.DateTime)this._licenseExpiryDate; }
            set { this._licenseExpiryDate = value; }
        }


        [DataMember()]
        public string Qualification
        {
            get { return (string)this._qualification; }
            set { this._qualification = value; }
        }


        /// <summary>
        /// The element name is email_ID, with exactly this mixed casing, because the DataMember
        /// gives no Name. An element spelled Email_ID or EMAIL_ID would not match and would leave
        /// this property null.
        /// </summary>
        [DataMember()]
        public string email_ID
        {
            get { return (string)this._email; }
            set { this._email = value; }
        }


        [DataMember()]
        public string Reference
        {
            get { return (string)this._reference; }
            set { this._reference = value; }
        }


        [DataMember()]
        public string OtherDetails
        {
            get { return (string)this._otherDetails; }
            set { this._otherDetails = value; }
        }


        /// <summary>
        /// Status is a free-form string, and nothing here limits it to a fixed set of values.
        /// </summary>
        [DataMember()]
        public string Status
        {
            get { return (string)this._status; }
            set { this._status = value; }
        }



        /// <summary>
        /// These are the action flags for the Hierarchy area: Add, Edit and Delete, plus a bare
        /// IsHierarchy. The same four-flag pattern repeats for HierarchyItems, PaperTemplate,
        /// Question, AutomaticPaper and ManualPaper.
        /// </summary>
        [DataMember()]
        public bool IsHierarchyAdd
        {
            get { return (bool)this._IsHierarchyAdd; }
            set { this._IsHierarchyAdd = value; }
        }



        [DataMember()]
        public bool IsHierarchyEdit
        {
            get { return (bool)this._IsHierarchyEdit; }
            set { this._IsHierarchyEdit = value; }
        }



        [DataMember()]
        public bool IsHierarchyDelete
        {
            get { return (bool)this._IsHierarchyDelete; }
            set { this._IsHierarchyDelete = value; }
        }



        /// <summary>
        /// The bare flag is stored separately from the three action flags above it. Any rule that
        /// ties them together has to be applied by the code that sets or reads them.
        /// </summary>
        [DataMember()]
        public bool IsHierarchy
        {
            get { return (bool)this._IsHierarchy; }
            set { this._IsHierarchy = value; }
        }



        [DataMember()]
        public bool IsHierarchyItemsAdd
        {
            get { return (bool)this._IsHierarchyItemsAdd; }
            set { this._IsHierarchyItemsAdd = value; }
        }



        [DataMember()]
        public bool IsHierarchyItemsEdit
        {
            get { return (bool)this._IsHierarchyItemsEdit; }
            set { this._IsHierarchyItemsEdit = value; }
        }



        [DataMember()]
        public bool IsHierarchyItemsDelete
        {
            get { return (bool)this._IsHierarchyItemsDelete; }
            set { this._IsHierarchyItemsDelete = value; }
        }



        /// <summary>
        /// IsHierarchyItems is independent of IsHierarchy, so a record can carry either one without
        /// the other.
        /// </summary>
        [DataMember()]
        public bool IsHierarchyItems
        {
            get { return (bool)this._IsHierarchyItems; }
            set { this._IsHierarchyItems = value; }
        }



        [DataMember()]
        public bool IsPaperTemplateAdd
        {
            get { return (bool)this._IsPaperTemplateAdd; }
            set { this._IsPaperTemplateAdd = value; }
        }



        [DataMember()]
        public bool IsPaperTemplateEdit
        {
            get { return (bool)this._IsPaperTemplateEdit; }
            set { this._IsPaperTemplateEdit = value; }
        }



        [DataMember()]
        public bool IsPaperTemplateDelete
        {
            get { return (bool)this._IsPaperTemplateDelete; }
            set { this._IsPaperTemplateDelete = value; }
        }



        /// <summary>
        /// As with the other areas, the getter returns exactly what was last set, or false if
        /// nothing was ever set.
        /// </summary>
        [DataMember()]
        public bool IsPaperTemplate
        {
            get { return (bool)this._IsPaperTemplate; }
            set { this._IsPaperTemplate = value; }
        }



        [DataMember()]
        public bool IsQuestionAdd
        {
            get { return (bool)this._IsQuestionAdd; }
            set { this._IsQuestionAdd = value; }
        }



        [DataMember()]
        public bool IsQuestionEdit
        {
            get { return (bool)this._IsQuestionEdit; }
            set { this._IsQuestionEdit = value; }
        }



        [DataMember()]
        public bool IsQuestionDelete
        {
            get { return (bool)this._IsQuestionDelete; }
            set { this._IsQuestionDelete = value; }
        }



        /// <summary>
        /// Turning on IsQuestionEdit does not turn on IsQuestion or any other flag, because each
        /// setter writes only its own field.
        /// </summary>
        [DataMember()]
        public bool IsQuestion
        {
            get { return (bool)this._IsQuestion; }
            set { this._IsQuestion = value; }
        }



        [DataMember()]
        public bool IsAutomaticPaperAdd
        {
            get { return (bool)this._IsAutomaticPaperAdd; }
            set { this._IsAutomaticPaperAdd = value; }
        }



        [DataMember()]
        public bool IsAutomaticPaperEdit
        {
            get { return (bool)this._IsAutomaticPaperEdit; }
            set { this._IsAutomaticPaperEdit = value; }
        }



        [DataMember()]
        public bool IsAutomaticPaperDelete
        {
            get { return (bool)this._IsAutomaticPaperDelete; }
            set { this._IsAutomaticPaperDelete = value; }
        }



        /// <summary>
        /// These AutomaticPaper flags are separate from the ManualPaper group below. Setting one
        /// group leaves the other unchanged.
        /// </summary>
        [DataMember()]
        public bool IsAutomaticPaper
        {
            get { return (bool)this._IsAutomaticPaper; }
            set { this._IsAutomaticPaper = value; }
        }



        [DataMember()]
        public bool IsManualPaperAdd
        {
            get { return (bool)this._IsManualPaperAdd; }
            set { this._IsManualPaperAdd = value; }
        }



        [DataMember()]
        public bool IsManualPaperEdit
        {
            get { return (bool)this._IsManualPaperEdit; }
            set { this._IsManualPaperEdit = value; }
        }



        [DataMember()]
        public bool IsManualPaperDelete
        {
            get { return (bool)this._IsManualPaperDelete; }
            set { this._IsManualPaperDelete = value; }
        }



        /// <summary>
        /// The bare ManualPaper flag follows the same pattern as the other areas and is not derived
        /// from its Add, Edit or Delete flags.
        /// </summary>
        [DataMember()]
        public bool IsManualPaper
        {
            get { return (bool)this._IsManualPaper; }
            set { this._IsManualPaper = value; }
        }



        /// <summary>
        /// IsPrintPaper is the only flag without Add, Edit or Delete companions. Like the others it
        /// defaults to false, so a message that omits it deserializes as false.
        /// </summary>
        [DataMember()]
        public bool IsPrintPaper
        {
            get { return (bool)this._IsPrintPaper; }
            set { this._IsPrintPaper = value; }
        }
    }
}
