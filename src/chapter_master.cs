/*
 * Data contract holding a chapter id and description on top of common_master; the properties store
 * values unchanged, so an unset id serializes as 0.
 */
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class chapter_master:common_master{
        int tsChapter_id;
        [DataMember]
        public int chapter_id
        {
            get { return tsChapter_id; }
            set { tsChapter_id = value; }
        }

        string tsChapter_Description;
        [DataMember]
        public string chapter_description
        {
            get { return tsChapter_Description; }
            set { tsChapter_Description = value; }
        }
    }
}
