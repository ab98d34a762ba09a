/*
 * Carries one user record across a WCF service boundary as a data contract. It holds identity and
 * account values, a role, an agency marker and a long run of boolean permission flags. Every value
 * sits in a private field behind a plain get/set property marked [DataMember], so the serializer
 * moves the properties while the fields only hold state. No accessor validates input or derives
 * one value from another, so whatever code fills the object decides every value. With no Order
 * given, DataContractSerializer writes the members alphabetically rather than in declaration
 * order.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace FenviTo
{
    /// <summary>
    /// Only members carrying [DataMember] are serialized, so a new property left unmarked never
    /// reaches the wire. Renaming a marked property changes its element name, so callers built
    /// against the old name stop exchanging that value.
    /// </summary>
    [DataContract]
    public class Users
    {
        /// <summary>
        /// DataContractSerializer creates instances without running constructors or field
        /// initializers. Any member absent from incoming data keeps its type default: 0 for these
        /// ints, null for the strings and false for every bool. Adding an initializer to a field
        /// would therefore not change deserialized objects.
        /// </summary>
        private int _ID;
        private int _Emp_ID;
        private int _OrgId;
        private string _Username;
        /// <summary>
        /// _pwd and _status are plain strings kept exactly as assigned. The accessors apply no
        /// trimming, check or fixed set of allowed values, so any string, empty or null, passes
        /// straight through.
        /// </summary>
        private string _pwd;
        private string _status;
        /// <summary>
        /// _Role_ID and _RoleTitle are independent fields. The class neither looks up the title
        /// from the id nor keeps the two in step, so code that changes one has to set the other
        /// itself.
        /// </summary>
        private int _Role_ID;
        private string _RoleTitle;
        /// <summary>
        /// _User_ID is stored apart from _ID and neither setter touches the other. A caller that
        /// fills only one sees 0 in the other after a round trip.
        /// </summary>
        private int _User_ID;
        private string _EmployeeName;
        private int _Agency_ID;
        /// <summary>
        /// _Agency_ID and _IsAgency are kept separately. Nothing sets the flag from a nonzero id or
        /// clears the id when the flag is false.
        /// </summary>
        private bool _IsAgency;

        /// <summary>
        /// From here the flags come in groups of four per area, in the order Add, Edit, Delete,
        /// then a flag with the bare area name. There are sixteen groups, from Hierarchy through
        /// OnlineExamReport, 64 flags in all. Each is an independent bool defaulting to false. The
        /// class never derives the bare flag from the three action flags, or the reverse.
        /// </summary>
        private bool _IsHierarchyAdd;
        private bool _IsHierarchyEdit;
        private bool _IsHierarchyDelete;
        private bool _IsHierarchy;
        private bool _IsHierarchyItemsAdd;
        private bool _IsHierarchyItemsEdit;
        private bool _IsHierarchyItemsDelete;
        private bool _IsHierarchyItems;
        private bool _IsPaperTemplateAdd;
        private bool _IsPaperTemplateEdit;
        private bool _IsPaperTemplateDelete;
        private bool _IsPaperTemplate;
        private bool _IsQuestionAdd;
        private bool _IsQuestionEdit;
        private bool _IsQuestionDelete;
        private bool _IsQuestion;
        private bool _IsQuestionMoveAdd;
        private bool _IsQuestionMoveEdit;
        private bool _IsQuestionMoveDelete;
        private bool _IsQuestionMove;
        private bool _IsAutomaticPaperAdd;
        private bool _IsAutomaticPaperEdit;
        private bool _IsAutomaticPaperDelete;
        private bool _IsAutomaticPaper;
        private bool _IsManualPaperAdd;
        private bool _IsManualPaperEdit;
        private bool _IsManualPaperDelete;
        private bool _IsManualPaper;
        private bool _IsPrintPaperAdd;
        private bool _IsPrintPaperEdit;
        private bool _IsPrintPaperDelete;
        private bool _IsPrintPaper;
        private bool _IsPriorityAdd;
        private bool _IsPriorityEdit;
        private bool _IsPriorityDelete;
        private bool _IsPriority;
        private bool _IsGroupingAdd;
        private bool _IsGroupingEdit;
        private bool _IsGroupingDelete;
        private bool _IsGrouping;
        private bool _IsAppearenceAdd;
        private bool _IsAppearenceEdit;
        private bool _IsAppearenceDelete;
        private bool _IsAppearence;
        private bool _IsProgStudentsAdd;
        private bool _IsProgStudentsEdit;
        private bool _IsProgStudentsDelete;
        private bool _IsProgStudents;
        private bool _IsAllotmentAdd;
        private bool _IsAllotmentEdit;
        private bool _IsAllotmentDelete;
        private bool _IsAllotment;
        private bool _IsAbsenteesAdd;
        private bool _IsAbsenteesEdit;
        private bool _IsAbsenteesDelete;
        private bool _IsAbsentees;
        private bool _IsPerformanceAdd;
        private bool _IsPerformanceEdit;
        private bool _IsPerformanceDelete;
        private bool _IsPerformance;
        private bool _IsOnlineExamReportAdd;
        private bool _IsOnlineExamReportEdit;
        private bool _IsOnlineExamReportDelete;
        private bool _IsOnlineExamReport;




        /// <summary>
        /// Each property below only forwards to its backing field. The [DataMember] attribute on
        /// the property, not on the field, is what puts the value on the wire under the property's
        /// name.
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        [DataMember]
        public int Emp_ID
        {
            get { return _Emp_ID; }
            set { _Emp_ID = value; }
        }
        /// <summary>
        /// OrgId is a raw int with no check against Agency_ID or Role_ID. Because 0 is also the
        /// value left when the member is not supplied, an explicit 0 cannot be told apart from an
        /// absent one.
        /// </summary>
        [DataMember]
        public int OrgId
        {
            get { return _OrgId; }
            set { _OrgId = value; }
        }
        [DataMember]
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        /// <summary>
        /// No Name is set on [DataMember], so pwd and status travel under these lowercase names.
        /// Renaming either property in C# renames it for callers too.
        /// </summary>
        [DataMember]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }
        [DataMember]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        [DataMember]
        public int Role_ID
        {
            get { return _Role_ID; }
            set { _Role_ID = value; }
        }
        [DataMember]
        public string RoleTitle
        {
            get { return _RoleTitle; }
            set { _RoleTitle = value; }
        }
        [DataMember]
        public int User_ID
        {
            get { return _User_ID; }
            set { _User_ID = value; }
        }
        [DataMember]
        public string EmployeeName
        {
            get { return _EmployeeName; }
            set { _EmployeeName = value; }
        }
        [DataMember]
        public int Agency_ID
        {
            get { return _Agency_ID; }
            set { _Agency_ID = value; }
        }
        /// <summary>
        /// IsAgency is serialized as its own element. A reader has to test it directly rather than
        /// infer it from Agency_ID.
        /// </summary>
        [DataMember]
        public bool IsAgency
        {
            get { return _IsAgency; }
            set { _IsAgency = value; }
        }

        /// <summary>
        /// The Hierarchy group starts the permission flags. Like every group below, its four
        /// properties are separate data members, so a caller that wants all four true must set each
        /// one.
        /// </summary>
        [DataMember]
        public bool IsHierarchyAdd
        {
            get { return _IsHierarchyAdd; }
            set { _IsHierarchyAdd = value; }
        }
        [DataMember]
        public bool IsHierarchyEdit
        {
            get { return _IsHierarchyEdit; }
            set { _IsHierarchyEdit = value; }
        }
        [DataMember]
        public bool IsHierarchyDelete
        {
            get { return _IsHierarchyDelete; }
            set { _IsHierarchyDelete = value; }
        }
        [DataMember]
        public bool IsHierarchy
        {
            get { return _IsHierarchy; }
            set { _IsHierarchy = value; }
        }
        [DataMember]
        public bool IsHierarchyItemsAdd
        {
            get { return _IsHierarchyItemsAdd; }
            set { _IsHierarchyItemsAdd = value; }
        }
        [DataMember]
        public bool IsHierarchyItemsEdit
        {
            get { return _IsHierarchyItemsEdit; }
            set { _IsHierarchyItemsEdit = value; }
        }
        [DataMember]
        public bool IsHierarchyItemsDelete
        {
            get { return _IsHierarchyItemsDelete; }
            set { _IsHierarchyItemsDelete = value; }
        }
        [DataMember]
        public bool IsHierarchyItems
        {
            get { return _IsHierarchyItems; }
            set { _IsHierarchyItems = value; }
        }
        [DataMember]
        public bool IsPaperTemplateAdd
        {
            get { return _IsPaperTemplateAdd; }
            set { _IsPaperTemplateAdd = value; }
        }
        [DataMember]
        public bool IsPaperTemplateEdit
        {
            get { return _IsPaperTemplateEdit; }
            set { _IsPaperTemplateEdit = value; }
        }
        [DataMember]
        public bool IsPaperTemplateDelete
        {
            get { return _IsPaperTemplateDelete; }
            set { _IsPaperTemplateDelete = value; }
        }
        [DataMember]
        public bool IsPaperTemplate
        {
            get { return _IsPaperTemplate; }
            set { _IsPaperTemplate = value; }
        }
        [DataMember]
        public bool IsQuestionAdd
        {
            get { return _IsQuestionAdd; }
            set { _IsQuestionAdd = value; }
        }
        [DataMember]
        public bool IsQuestionEdit
        {
            get { return _IsQuestionEdit; }
            set { _IsQuestionEdit = value; }
        }
        [DataMember]
        public bool IsQuestionDelete
        {
            get { return _IsQuestionDelete; }
            set { _IsQuestionDelete = value; }
        }
        [DataMember]
        public bool IsQuestion
        {
            get { return _IsQuestion; }
            set { _IsQuestion = value; }
        }

        /// <summary>
        /// The QuestionMove group follows Question but shares no state with it. Setting IsQuestion
        /// to true leaves IsQuestionMove and its action flags at false.
        /// </summary>
        [DataMember]
        public bool IsQuestionMoveAdd
        {
            get { return _IsQuestionMoveAdd; }
            set { _IsQuestionMoveAdd = value; }
        }
        [DataMember]
        public bool IsQuestionMoveEdit
        {
            get { return _IsQuestionMoveEdit; }
            set { _IsQuestionMoveEdit = value; }
        }
        [DataMember]
        public bool IsQuestionMoveDelete
        {
            get { return _IsQuestionMoveDelete; }
            set { _IsQuestionMoveDelete = value; }
        }
        [DataMember]
        public bool IsQuestionMove
        {
            get { return _IsQuestionMove; }
            set { _IsQuestionMove = value; }
        }
        /// <summary>
        /// AutomaticPaper and ManualPaper are separate groups, so one object may hold any mix of
        /// their eight flags. The class enforces no exclusivity between them.
        /// </summary>
        [DataMember]
        public bool IsAutomaticPaperAdd
        {
            get { return _IsAutomaticPaperAdd; }
            set { _IsAutomaticPaperAdd = value; }
        }
        [DataMember]
        public bool IsAutomaticPaperEdit
        {
            get { return _IsAutomaticPaperEdit; }
            set { _IsAutomaticPaperEdit = value; }
        }
        [DataMember]
        public bool IsAutomaticPaperDelete
        {
            get { return _IsAutomaticPaperDelete; }
            set { _IsAutomaticPaperDelete = value; }
        }
        [DataMember]
        public bool IsAutomaticPaper
        {
            get { return _IsAutomaticPaper; }
            set { _IsAutomaticPaper = value; }
        }
        [DataMember]
        public bool IsManualPaperAdd
        {
            get { return _IsManualPaperAdd; }
            set { _IsManualPaperAdd = value; }
        }
        [DataMember]
        public bool IsManualPaperEdit
        {
            get { return _IsManualPaperEdit; }
            set { _IsManualPaperEdit = value; }
        }
        [DataMember]
        public bool IsManualPaperDelete
        {
            get { return _IsManualPaperDelete; }
            set { _IsManualPaperDelete = value; }
        }
        [DataMember]
        public bool IsManualPaper
        {
            get { return _IsManualPaper; }
            set { _IsManualPaper = value; }
        }
        [DataMember]
        public bool IsPrintPaperAdd
        {
            get { return _IsPrintPaperAdd; }
            set { _IsPrintPaperAdd = value; }
        }
        [DataMember]
        public bool IsPrintPaperEdit
        {
            get { return _IsPrintPaperEdit; }
            set { _IsPrintPaperEdit = value; }
        }
        [DataMember]
        public bool IsPrintPaperDelete
        {
            get { return _IsPrintPaperDelete; }
            set { _IsPrintPaperDelete = value; }
        }
        [DataMember]
        public bool IsPrintPaper
        {
            get { return _IsPrintPaper; }
            set { _IsPrintPaper = value; }
        }
        /// <summary>
        /// Default-constructed objects hold false here, as do deserialized ones whose payload omits
        /// a flag. A missing flag therefore reads the same as an explicit false.
        /// </summary>
        [DataMember]
        public bool IsPriorityAdd
        {
            get { return _IsPriorityAdd; }
            set { _IsPriorityAdd = value; }
        }
        [DataMember]
        public bool IsPriorityEdit
        {
            get { return _IsPriorityEdit; }
            set { _IsPriorityEdit = value; }
        }
        [DataMember]
        public bool IsPriorityDelete
        {
            get { return _IsPriorityDelete; }
            set { _IsPriorityDelete = value; }
        }
        [DataMember]
        public bool IsPriority
        {
            get { return _IsPriority; }
            set { _IsPriority = value; }
        }
        [DataMember]
        public bool IsGroupingAdd
        {
            get { return _IsGroupingAdd; }
            set { _IsGroupingAdd = value; }
        }
        [DataMember]
        public bool IsGroupingEdit
        {
            get { return _IsGroupingEdit; }
            set { _IsGroupingEdit = value; }
        }
        [DataMember]
        public bool IsGroupingDelete
        {
            get { return _IsGroupingDelete; }
            set { _IsGroupingDelete = value; }
        }
        [DataMember]
        public bool IsGrouping
        {
            get { return _IsGrouping; }
            set { _IsGrouping = value; }
        }
        [DataMember]
        public bool IsAppearenceAdd
        {
            get { return _IsAppearenceAdd; }
            set { _IsAppearenceAdd = value; }
        }
        [DataMember]
        public bool IsAppearenceEdit
        {
            get { return _IsAppearenceEdit; }
            set { _IsAppearenceEdit = value; }
        }
        [DataMember]
        public bool IsAppearenceDelete
        {
            get { return _IsAppearenceDelete; }
            set { _IsAppearenceDelete = value; }
        }
        [DataMember]
        public bool IsAppearence
        {
            get { return _IsAppearence; }
            set { _IsAppearence = value; }
        }
        /// <summary>
        /// Reading one of these flags right after setting it returns the same value. Setting it has
        /// no effect on any sibling in the group.
        /// </summary>
        [DataMember]
        public bool IsProgStudentsAdd
        {
            get { return _IsProgStudentsAdd; }
            set { _IsProgStudentsAdd = value; }
        }
        [DataMember]
        public bool IsProgStudentsEdit
        {
            get { return _IsProgStudentsEdit; }
            set { _IsProgStudentsEdit = value; }
        }
        [DataMember]
        public bool IsProgStudentsDelete
        {
            get { return _IsProgStudentsDelete; }
            set { _IsProgStudentsDelete = value; }
        }
        [DataMember]
        public bool IsProgStudents
        {
            get { return _IsProgStudents; }
            set { _IsProgStudents = value; }
        }
        [DataMember]
        public bool IsAllotmentAdd
        {
            get { return _IsAllotmentAdd; }
            set { _IsAllotmentAdd = value; }
        }
        [DataMember]
        public bool IsAllotmentEdit
        {
            get { return _IsAllotmentEdit; }
            set { _IsAllotmentEdit = value; }
        }
        [DataMember]
        public bool IsAllotmentDelete
        {
            get { return _IsAllotmentDelete; }
            set { _IsAllotmentDelete = value; }
        }
        [DataMember]
        public bool IsAllotment
        {
            get { return _IsAllotment; }
            set { _IsAllotment = value; }
        }
        /// <summary>
        /// Because members are ordered alphabetically on the wire, this group is written as
        /// IsAbsentees, IsAbsenteesAdd, IsAbsenteesDelete, IsAbsenteesEdit, not in declaration
        /// order.
        /// </summary>
        [DataMember]
        public bool IsAbsenteesAdd
        {
            get { return _IsAbsenteesAdd; }
            set { _IsAbsenteesAdd = value; }
        }
        [DataMember]
        public bool IsAbsenteesEdit
        {
            get { return _IsAbsenteesEdit; }
            set { _IsAbsenteesEdit = value; }
        }
        [DataMember]
        public bool IsAbsenteesDelete
        {
            get { return _IsAbsenteesDelete; }
            set { _IsAbsenteesDelete = value; }
        }
        [DataMember]
        public bool IsAbsentees
        {
            get { return _IsAbsentees; }
            set { _IsAbsentees = value; }
        }
        /// <summary>
        /// None of the 76 serialized members is computed: 12 account values plus 64 flags. A Users
        /// object copied through DataContractSerializer therefore comes back with every value it
        /// was written with.
        /// </summary>
        [DataMember]
        public bool IsPerformanceAdd
        {
            get { return _IsPerformanceAdd; }
            set { _IsPerformanceAdd = value; }
        }
        [DataMember]
        public bool IsPerformanceEdit
        {
            get { return _IsPerformanceEdit; }
            set { _IsPerformanceEdit = value; }
        }
        [DataMember]
        public bool IsPerformanceDelete
        {
            get { return _IsPerformanceDelete; }
            set { _IsPerformanceDelete = value; }
        }
        [DataMember]
        public bool IsPerformance
        {
            get { return _IsPerformance; }
            set { _IsPerformance = value; }
        }
        /// <summary>
        /// OnlineExamReport closes the flag run. A group added after it needs [DataMember] on each
        /// property, and payloads from callers that lack the new members leave them false on
        /// deserialization.
        /// </summary>
        [DataMember]
        public bool IsOnlineExamReportAdd
        {
            get { return _IsOnlineExamReportAdd; }
            set { _IsOnlineExamReportAdd = value; }
        }
        [DataMember]
        public bool IsOnlineExamReportEdit
        {
            get { return _IsOnlineExamReportEdit; }
            set { _IsOnlineExamReportEdit = value; }
        }
        [DataMember]
        public bool IsOnlineExamReportDelete
        {
            get { return _IsOnlineExamReportDelete; }
            set { _IsOnlineExamReportDelete = value; }
        }
        [DataMember]
        public bool IsOnlineExamReport
        {
            get { return _IsOnlineExamReport; }
            set { _IsOnlineExamReport = value; }
        }
    }
}
