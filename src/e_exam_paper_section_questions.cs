/*
 * Holds four integer values, serialized through DataContract properties that each get and set one
 * private field. All four start at 0, and nothing checks or relates them.
 */
using System.Web;

using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class e_exam_paper_section_questions
    {

        int _epse_id;
        int _eps_id;
        int _Question_ID;
        int _set_no;

        [DataMember]
        public int epse_id
        {
            set { _epse_id = value; }
            get { return _epse_id; }
        }
        [DataMember]
        public int eps_id
        {
            set { _eps_id = value; }
            get { return _eps_id; }
        }
        [DataMember]
        public int Question_ID
        {
            set { _Question_ID = value; }
            get { return _Question_ID; }
        }
        [DataMember]
        public int set_no
        {
            set { _set_no = value; }
            get { return _set_no; }
        }
        /// <summary>
        /// Parameterless and empty, so an unset member stays 0 and cannot be told apart from an
        /// explicit 0.
        /// </summary>
        public e_exam_paper_section_questions()
        {
        }
    }
}
