/*
 * Declares data-contract classes for hierarchy items, paper templates and their sections,
 * questions, question-count requests, device log entries and reference content. Each class is a
 * plain property bag with no logic. The only object link is e_paper_templates holding a list of
 * e_paper_template_sections; other relations are carried by matching integer ids such as paper_Id,
 * section_Id and Reference_id. Because every class is marked DataContract, only properties tagged
 * DataMember are serialized, under their own names, so renaming a property changes the contract
 * for both sides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenviTo
{
    /// <summary>
    /// The empty constructor sets nothing, so every int starts at 0 and every string at null. A
    /// value missing from incoming data also stays at that default, which a reader cannot tell
    /// apart from a real zero.
    /// </summary>
    [DataContract]
    public class e_HierarchyItems {
        public e_HierarchyItems() { }
        [DataMember]
        public String Item_Name { get; set; }
        [DataMember]
        public int Item_ID { get; set; }
        [DataMember]
        public int Item_Id_inner { get; set; }
        [DataMember]
        public int HierarchyCategory { get; set; }
        [DataMember]
        public int HC_No { get; set; }
        [DataMember]
        public string User_Host { get; set; }
    }

    [DataContract]
    public class e_paper_templates {
        public e_paper_templates() { }
        [DataMember]
        public int paper_Id { get; set; }
        [DataMember]
        public string paperTitle { get; set; }
        [DataMember]
        public int OrgId { get; set; }
        [DataMember]
        public int User_ID { get; set; }
        /// <summary>
        /// The constructor does not create Sections, so a template built in code or received
        /// without sections has null here rather than an empty list, and callers must check before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<e_paper_template_sections> Sections { get; set; }
    }

    [DataContract]
    public class e_paper_template_sections {
        public e_paper_template_sections() { }
        [DataMember]
        public int section_Id { get; set; }
        [DataMember]
        public int pk_Id { get; set; }
        [DataMember]
        public int paper_Id { get; set; }
        [DataMember]
        public string section_title { get; set; }
        [DataMember]
        public string heading { get; set; }
        /// <summary>
        /// isquestions is a string, not a bool, so the sender and receiver must agree on its text
        /// values.
        /// </summary>
        [DataMember]
        public string isquestions { get; set; }
        /// <summary>
        /// Nesting is held as an id that points to the parent section, and an unset value is sent
        /// as 0.
        /// </summary>
        [DataMember]
        public int parent_section_Id { get; set; }
    }

    /// <summary>
    /// There is no explicit constructor here, so the compiler's parameterless one applies and the
    /// same zero and null defaults hold.
    /// </summary>
    [DataContract]
    public class e_Questions {
        [DataMember]
        public int Question_ID { get; set; }
        [DataMember]
        public int Title_ID { get; set; }
        [DataMember]
        public int qtype_id { get; set; }
        [DataMember]
        public string question { get; set; }
        [DataMember]
        public string choice_one { get; set; }
        [DataMember]
        public string choice_two { get; set; }
        [DataMember]
        public string choice_three { get; set; }
        [DataMember]
        public string choice_four { get; set; }
        /// <summary>
        /// Choices are six fixed string slots rather than a list, and any slot left unset is sent
        /// as null.
        /// </summary>
        [DataMember]
        public string choice_five { get; set; }
        [DataMember]
        public string choice_six { get; set; }
        [DataMember]
        public string answer { get; set; }
        [DataMember]
        public string answer_explanation { get; set; }
        [DataMember]
        public string answer_type { get; set; }
        [DataMember]
        public int User_ID { get; set; }
        [DataMember]
        public int OrgId { get; set; }
        [DataMember]
        public int sno { get; set; }
        [DataMember]
        public int Reference_id { get; set; }
        [DataMember]
        public string reference_description { get; set; }
        [DataMember]
        public int priority_id { get; set; }
        [DataMember]
        public int Group_id { get; set; }
        [DataMember]
        public string priority_description { get; set; }
        [DataMember]
        public string Group_description { get; set; }
        [DataMember]
        public string qtype_description { get; set; }
        [DataMember]
        public string qsource { get; set; }
        [DataMember]
        public string answergiven { get; set; }
        [DataMember]
        public int Criteria_Id { get; set; }
        /// <summary>
        /// isTitle is a string while isSelected below is a bool, so the two flags are read in
        /// different ways.
        /// </summary>
        [DataMember]
        public string isTitle { get; set; }
        [DataMember]
        public bool isSelected { get; set; }
        [DataMember]
        public int eps_id { get; set; }
        [DataMember]
        public int section_Id { get; set; }
        [DataMember]
        public int epse_id { get; set; }
        [DataMember]
        public int epse_pk_id { get; set; }
    }
    /// <summary>
    /// Nothing in this class relates No_of_Qs to TotalnoQs, so any bound between them is up to the
    /// code that fills or reads the object.
    /// </summary>
    [DataContract]
    public class QsFrom {
        [DataMember]
        public int No_of_Qs { get; set; }
        [DataMember]
        public int TotalnoQs { get; set; }
        [DataMember]
        public int criteriaID { get; set; }
        [DataMember]
        public int priority_id { get; set; }
        [DataMember]
        public int qtype_id { get; set; }
    }

    [DataContract]
    public class Attn_DeviceLogs {
        [DataMember]
        public int DeviceLogId { get; set; }
        [DataMember]
        public int DeviceId { get; set; }
        [DataMember]
        public int UserId { get; set; }
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset date is sent as DateTime.MinValue
        /// instead of being left out.
        /// </summary>
        [DataMember]
        public DateTime DownloadDate { get; set; }
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }

    [DataContract]
    public class e_reference_content {
        [DataMember]
        public int Reference_id { get; set; }
        [DataMember]
        public string Reference_name { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
