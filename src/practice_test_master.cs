/*
 * Data contract for one practice test record holding an id, Reg_no, test date, noq, duration and
 * start time; unlike the other classes here it has no base class.
 */
using System;
using System.Runtime.Serialization;

namespace FenviTo
{
    [DataContract]
    public class practice_test_master
    {
        int tstest_id;
        int tsReg_no;
        DateTime tstest_date;
        int tsnoq;
        /// <summary>
        /// duration is a bare int with no unit or range check here; negative values are accepted.
        /// </summary>
        int tsduration;
        /// <summary>
        /// Both DateTime fields default to DateTime.MinValue when unset.
        /// </summary>
        DateTime tsstart_time;


        [DataMember]
        public int test_id
        {
            get { return tstest_id; }
            set { tstest_id = value; }
        }

        [DataMember]
        public int Reg_no
        {
            get { return tsReg_no; }
            set { tsReg_no = value; }
        }

        [DataMember]
        public DateTime test_date
        {
            get { return tstest_date; }
            set { tstest_date = value; }
        }

        [DataMember]
        public int noq
        {
            get { return tsnoq; }
            set { tsnoq = value; }
        }

        [DataMember]
        public int duration
        {
            get { return tsduration; }
            set { tsduration = value; }
        }

        [DataMember]
        public DateTime start_time
        {
            get { return tsstart_time; }
            set { tsstart_time = value; }
        }
    }
}
