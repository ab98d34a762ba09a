/*
 * Gathers everything about one exam into a single WCF data contract: its organization and status,
 * schedule, marking rules, question and student selections, paper layout, and a six-level
 * hierarchy position, with the paper's sections and questions as lists. It also carries
 * per-student fields such as student_id and ans_given next to the exam's own data. Every property
 * is a plain get/set over a private field with no validation, so any value a caller or the
 * serializer supplies is stored as is. Several facts are held twice, once as DateTime and once as
 * string, and nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;



namespace FenviTo
{
    [DataContract]
    public class e_exam_master
    {
        /// <summary>
        /// Backing fields have no DataMember attribute, so the serializer skips them and reads and
        /// writes through the public properties instead.
        /// </summary>
        int _OrgId;
        string _status;
        int _exam_id;
        int _exam_code;
        string _exam_name;
        /// <summary>
        /// exam_date and string_exam_date are independent, and so are start_time with
        /// string_start_time and prepared_date with string_prepared_date; setting one never updates
        /// the other, so a caller must fill both if readers use both.
        /// </summary>
        DateTime _exam_date;
        string _string_exam_date;
        string _string_start_time;
        /// <summary>
        /// Each string ending in _type is stored on its own; this class never reads it to interpret
        /// the value next to it.
        /// </summary>
        string _exam_date_type;
        DateTime _start_time;
        string _start_time_type;
        /// <summary>
        /// Int16 limits the duration to 32767 minutes, and an unset duration serializes as 0.
        /// </summary>
        Int16 _duration_min;
        string _duration_min_type;
        int _exam_for_subjectId;
        string _exam_forsubject_type;
        string _exam_type;
        /// <summary>
        /// Marks are decimal, so fractional values such as 0.25 stay exact; no sign is enforced, so
        /// negative_marks keeps whatever value the caller gives.
        /// </summary>
        decimal _question_marks;
        decimal _negative_marks;
        /// <summary>
        /// linenumbers, ttypes and qContents are single strings rather than collections; no code
        /// here splits or checks them, so their format is settled between the code that writes them
        /// and the code that reads them.
        /// </summary>
        string _linenumbers;
        string _ttypes;
        string _qContents;
        int _exam_for_courseId;
        /// <summary>
        /// student_ids and qids are single strings, not lists; any separator format is agreed
        /// between producer and consumer and is not enforced here.
        /// </summary>
        string _student_ids;
        string _qids;
        DateTime _prepared_date;
        string _string_prepared_date;
        /// <summary>
        /// sortingDate is separate from exam_date and prepared_date; it stays DateTime.MinValue
        /// unless a caller sets it.
        /// </summary>
        DateTime _sortingDate;
        /// <summary>
        /// isExamAttended is a string, not a bool, so any comparison against it depends on the
        /// exact text that callers store.
        /// </summary>
        string _isExamAttended;
        string _subjectname;
        string _coursename;
        int _student_id;
        string _ans_given;
        int _paper_Id;
        /// <summary>
        /// no_of_sets and no_of_papers are plain counts; the class never checks them against the
        /// sizes of PaperSections or PaperQuestions.
        /// </summary>
        int _no_of_sets;
        int _no_of_papers;
        /// <summary>
        /// hierarchy_id and level1_id to level6_id give six fixed slots; unused levels stay 0
        /// because int fields default to zero.
        /// </summary>
        int _hierarchy_id;
        int _level1_id;
        int _level2_id;
        int _level3_id;
        int _level4_id;
        int _level5_id;
        int _level6_id;
        string _paper_type;
        /// <summary>
        /// Both lists start as null, not empty, and stay null after deserialization when the
        /// message leaves them out, so check them before iterating.
        /// </summary>
        List<e_exam_paper_sections> _PaperSections;
        List<e_Questions> _PaperQuestions;

        /// <summary>
        /// With no Order set, DataContractSerializer writes these members in alphabetical order of
        /// their names, not in the order they are declared here.
        /// </summary>
        [DataMember]
        public int OrgId
        {
            get { return _OrgId; }
            set { _OrgId = value; }
        }
        [DataMember]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        [DataMember]
        public int exam_id
        {
            get { return _exam_id; }
            set { _exam_id = value; }
        }
        [DataMember]
        public int exam_code
        {
            get { return _exam_code; }
            set { _exam_code = value; }
        }
        [DataMember]
        public string exam_name
        {
            get { return _exam_name; }
            set { _exam_name = value; }
        }
        [DataMember]
        public DateTime exam_date
        {
            get { return _exam_date; }
            set { _exam_date = value; }
        }
        [DataMember]
        public string string_exam_date
        {
            get { return _string_exam_date; }
            set { _string_exam_date = value; }
        }
        [DataMember]
        public string string_start_time
        {
            get { return _string_start_time; }
            set { _string_start_time = value; }
        }
        [DataMember]
        public string exam_date_type
        {
            get { return _exam_date_type; }
            set { _exam_date_type = value; }
        }
        [DataMember]
        public DateTime start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        [DataMember]
        public string start_time_type
        {
            get { return _start_time_type; }
            set { _start_time_type = value; }
        }
        [DataMember]
        public Int16 duration_min
        {
            get { return _duration_min; }
            set { _duration_min = value; }
        }
        [DataMember]
        public string duration_min_type
        {
            get { return _duration_min_type; }
            set { _duration_min_type = value; }
        }
        [DataMember]
        public int exam_for_subjectId
        {
            get { return _exam_for_subjectId; }
            set { _exam_for_subjectId = value; }
        }
        [DataMember]
        public string exam_forsubject_type
        {
            get { return _exam_forsubject_type; }
            set { _exam_forsubject_type = value; }
        }
        [DataMember]
        public string exam_type
        {
            get { return _exam_type; }
            set { _exam_type = value; }
        }
        [DataMember]
        public decimal question_marks
        {
            get { return _question_marks; }
            set { _question_marks = value; }
        }
        [DataMember]
        public decimal negative_marks
        {
            get { return _negative_marks; }
            set { _negative_marks = value; }
        }
        [DataMember]
        public string linenumbers
        {
            get { return _linenumbers; }
            set { _linenumbers = value; }
        }
        [DataMember]
        public string ttypes
        {
            get { return _ttypes; }
            set { _ttypes = value; }
        }
        [DataMember]
        public string qContents
        {
            get { return _qContents; }
            set { _qContents = value; }
        }
        [DataMember]
        public int exam_for_courseId
        {
            get { return _exam_for_courseId; }
            set { _exam_for_courseId = value; }
        }
        [DataMember]
        public string student_ids
        {
            get { return _student_ids; }
            set { _student_ids = value; }
        }
        [DataMember]
        public string qids
        {
            get { return _qids; }
            set { _qids = value; }
        }
        [DataMember]
        public DateTime prepared_date
        {
            get { return _prepared_date; }
            set { _prepared_date = value; }
        }
        [DataMember]
        public string string_prepared_date
        {
            get { return _string_prepared_date; }
            set { _string_prepared_date = value; }
        }
        [DataMember]
        public DateTime sortingDate
        {
            get { return _sortingDate; }
            set { _sortingDate = value; }
        }
        [DataMember]
        public string isExamAttended
        {
            get { return _isExamAttended; }
            set { _isExamAttended = value; }
        }
        [DataMember]
        public string subjectname
        {
            get { return _subjectname; }
            set { _subjectname = value; }
        }
        [DataMember]
        public string coursename
        {
            get { return _coursename; }
            set { _coursename = value; }
        }
        [DataMember]
        public int student_id
        {
            get { return _student_id; }
            set { _student_id = value; }
        }
        [DataMember]
        public string ans_given
        {
            get { return _ans_given; }
            set { _ans_given = value; }
        }
        [DataMember]
        public int paper_Id
        {
            get { return _paper_Id; }
            set { _paper_Id = value; }
        }
        [DataMember]
        public int no_of_sets
        {
            get { return _no_of_sets; }
            set { _no_of_sets = value; }
        }
        [DataMember]
        public int no_of_papers
        {
            get { return _no_of_papers; }
            set { _no_of_papers = value; }
        }
        [DataMember]
        public int hierarchy_id
        {
            get { return _hierarchy_id; }
            set { _hierarchy_id = value; }
        }
        [DataMember]
        public int level1_id
        {
            get { return _level1_id; }
            set { _level1_id = value; }
        }
        [DataMember]
        public int level2_id
        {
            get { return _level2_id; }
            set { _level2_id = value; }
        }
        [DataMember]
        public int level3_id
        {
            get { return _level3_id; }
            set { _level3_id = value; }
        }
        [DataMember]
        public int level4_id
        {
            get { return _level4_id; }
            set { _level4_id = value; }
        }
        [DataMember]
        public int level5_id
        {
            get { return _level5_id; }
            set { _level5_id = value; }
        }
        [DataMember]
        public int level6_id
        {
            get { return _level6_id; }
            set { _level6_id = value; }
        }
        [DataMember]
        public string paper_type
        {
            get { return _paper_type; }
            set { _paper_type = value; }
        }
        /// <summary>
        /// The getter returns the stored list itself, so a caller that adds to it changes this
        /// object's contents; the setter replaces the reference.
        /// </summary>
        [DataMember]
        public List<e_exam_paper_sections> PaperSections
        {
            get { return _PaperSections; }
            set { _PaperSections = value; }
        }
        /// <summary>
        /// Like PaperSections, this list is shared by reference and is null until it is assigned.
        /// </summary>
        [DataMember]
        public List<e_Questions> PaperQuestions
        {
            get { return _PaperQuestions; }
            set { _PaperQuestions = value; }
        }
    }
}
