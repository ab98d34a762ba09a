/*
 * Holds integer identifiers, a count and three strings, each exposed as a DataMember property over
 * a private field with no validation. The six level ids follow the same 1 to 6 numbering as the
 * other hierarchy classes. The class itself ties none of the values together, so any combination
 * is accepted and serialized as is.
 */
using System.Web;

using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class e_exam_paper_sections
    {
        int _eps_id;
        int _pk_Id;
        int _exam_id;
        int _section_Id;
        int _hierarchy_id;
        int _level1_id;
        int _level2_id;
        int _level3_id;
        int _level4_id;
        int _level5_id;
        int _level6_id;
        int _qtype_id;
        int _priority_id;
        /// <summary>
        /// _no_q is a plain int with no bound here, so a count of 0 or below is stored and
        /// serialized unchanged.
        /// </summary>
        int _no_q;
        /// <summary>
        /// These string fields default to null rather than empty. An unset one is written by the
        /// serializer as a null element, and readers must expect null on the way back.
        /// </summary>
        string _questions_from;
        string _question_type;
        string _difficulty;
        [DataMember]
        public int eps_id
        {
            set { _eps_id = value; }
            get { return _eps_id; }
        }
       
        [DataMember]
        public int pk_Id
        {
            set { _pk_Id = value; }
            get { return _pk_Id; }
        }
        [DataMember]
        public int exam_id
        {
            set { _exam_id = value; }
            get { return _exam_id; }
        }
        [DataMember]
        public int section_Id
        {
            set { _section_Id = value; }
            get { return _section_Id; }
        }
        [DataMember]
        public int hierarchy_id
        {
            set { _hierarchy_id = value; }
            get { return _hierarchy_id; }
        }
        [DataMember]
        public int level1_id
        {
            set { _level1_id = value; }
            get { return _level1_id; }
        }
        [DataMember]
        public int level2_id
        {
            set { _level2_id = value; }
            get { return _level2_id; }
        }
        [DataMember]
        public int level3_id
        {
            set { _level3_id = value; }
            get { return _level3_id; }
        }
        /// <summary>
        /// The blank line after this attribute does not detach it. It still marks level4_id for
        /// serialization, just like the other level properties.
        /// </summary>
        [DataMember]

        public int level4_id
        {
            set { _level4_id = value; }
            get { return _level4_id; }
        }
        [DataMember]
        public int level5_id
        {
            set { _level5_id = value; }
            get { return _level5_id; }
        }
        [DataMember]
        public int level6_id
        {
            set { _level6_id = value; }
            get { return _level6_id; }
        }
        [DataMember]
        public int qtype_id
        {
            set { _qtype_id = value; }
            get { return _qtype_id; }
        }
        [DataMember]
        public int priority_id
        {
            set { _priority_id = value; }
            get { return _priority_id; }
        }
        [DataMember]
        public int no_q
        {
            set { _no_q  = value; }
            get { return _no_q ; }
        }
        [DataMember]
        public string questions_from
        {
            set { _questions_from = value; }
            get { return _questions_from; }
        }
        [DataMember]
        public string question_type
        {
            set { _question_type = value; }
            get { return _question_type; }
        }
        [DataMember]
        public string difficulty
        {
            set { _difficulty  = value; }
            get { return _difficulty ; }
        }
        /// <summary>
        /// Empty constructor. Deserialization bypasses it, so defaults placed here would apply only
        /// to objects built with new, not to objects the serializer creates.
        /// </summary>
        public e_exam_paper_sections()
        {
        }
    }
}
