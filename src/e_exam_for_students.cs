/*
 * Holds one link between an exam id and a student id, plus its own row id, as a WCF data contract;
 * nothing here checks that either id exists.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;



namespace FenviTo
{
    [DataContract]
    public class e_exam_for_students
    {
        int _id;
        int _exam_id;
        int _student_id;

        /// <summary>
        /// Unset ints serialize as 0, so a link that was never filled in cannot be told apart from
        /// one whose ids really are zero.
        /// </summary>
        [DataMember]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [DataMember]
        public int exam_id
        {
            get { return _exam_id; }
            set { _exam_id = value; }
        }
        [DataMember]
        public int student_id
        {
            get { return _student_id; }
            set { _student_id = value; }
        }
    }
}
