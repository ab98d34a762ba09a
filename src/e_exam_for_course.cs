/*
 * Holds one link between an exam id and a course id, plus its own row id, as a WCF data contract;
 * the class only stores these three integers and does no checking.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;



namespace FenviTo
{
    [DataContract]
    public class e_exam_for_course
    {
        int _id;
        int _exam_id;
        int _course_id;

        /// <summary>
        /// Only members marked DataMember are serialized, so these property names are the wire
        /// names, and renaming one breaks clients that still send the old name.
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
        public int course_id
        {
            get { return _course_id; }
            set { _course_id = value; }
        }
    }
}
