/*
 * Data contract for one practice question with four text choices, the stored answer and
 * explanation, and the answer given with its time; it extends criteria_master and holds values
 * without checking them.
 */
using System;
using System.Runtime.Serialization;
namespace FenviTo
{
    [DataContract]
    public class practice_questions:criteria_master
    {
        int tsQId;
        string tsQuestion;
        /// <summary>
        /// The four choices share one declaration; each is a separate string exposed by its own
        /// property.
        /// </summary>
        string tschoice_one,tschoice_two,tschoice_three,tschoice_four;
        /// <summary>
        /// answer is a free string, not tied to a choice index; no member here compares it with
        /// ans_given.
        /// </summary>
        string tsanswer;
        string tsanswer_explanation;
        int tsSno;
        /// <summary>
        /// Stays DateTime.MinValue until set, and that default value is still serialized.
        /// </summary>
        DateTime tsAnsTime;
        string tsAnswerGiven;

        /// <summary>
        /// Without an Order setting, these members serialize after the base class members in
        /// alphabetical order, not declaration order.
        /// </summary>
        [DataMember]
        public int QId
        {
            get { return tsQId; }
            set { tsQId = value; }
        }

        [DataMember]
        public string question
        {
            get { return tsQuestion; }
            set { tsQuestion = value; }
        }

        [DataMember]
        public string choice_one
        {
            get { return tschoice_one; }
            set { tschoice_one = value; }
        }

        [DataMember]
        public string choice_two
        {
            get { return tschoice_two; }
            set { tschoice_two = value; }
        }

        [DataMember]
        public string choice_three
        {
            get { return tschoice_three; }
            set { tschoice_three = value; }
        }

        [DataMember]
        public string choice_four
        {
            get { return tschoice_four; }
            set { tschoice_four = value; }
        }

        [DataMember]
        public string answer
        {
            get { return tsanswer; }
            set { tsanswer = value; }
        }

        [DataMember]
        public string answer_explanation
        {
            get { return tsanswer_explanation; }
            set { tsanswer_explanation = value; }
        }

        [DataMember]
        public int Sno
        {
            get { return tsSno; }
            set { tsSno = value; }
        }

        [DataMember]
        public DateTime AnsTime
        {
            get { return tsAnsTime; }
            set { tsAnsTime = value; }
        }

        [DataMember]
        public string ans_given
        {
            get { return tsAnswerGiven; }
            set { tsAnswerGiven = value; }
        }
    }
}
