/*
 * Serves question-bank data from SQL Server: paper templates with their sections, hierarchy
 * criteria, the questions linked to a criteria, and new exam records. A criteria is a row in
 * e_Questions_Criteria keyed by six hierarchy item ids (HNo1 to HNo6). Questions are tied to a
 * criteria through e_Questions_Hierarchywise by its Criteria_Id. Some operations build on others:
 * getPaperTemplates attaches sections from getTemplateSections, getCriteriaQuestions hands its
 * criteria to getCriteriawiseQuestions, and getTitleQuestionsNotInCriteria first finds or creates
 * its criteria through getCriteriaQs. Reads map DataTable rows or a single reader row into entity
 * objects, and the inserts run stored procedures and hand back their integer results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using FenviTo.Database;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Returns the organisation's templates, or just one when Paper_Id is non-zero, each with
        /// its sections attached.
        /// </summary>
        [OperationContract]
        public List<e_paper_templates> getPaperTemplates(int OrgId,int Paper_Id)
        {
            // Gets its connection from ConnectionClass, and the using block disposes it even if a
            // query throws.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter sqlAdapter = new SqlDataAdapter();
                String criteria = "";
                // A Paper_Id of 0 adds no filter, so OrgId=4 with Paper_Id=0 gives "where
                // OrgId=4", and Paper_Id=9 gives "where OrgId=4 and paper_Id=9".
                if (Paper_Id != 0) criteria += " and paper_Id=" + Paper_Id;
                var cmd = new SqlCommand("select paper_Id, paperTitle, User_ID from e_paper_templates where OrgId=" + OrgId+criteria);
                conn.Open();
                cmd.Connection = conn;
                sqlAdapter.SelectCommand = cmd;
                sqlAdapter.Fill(dt);
                // The sections are loaded for the whole organisation, and each template takes its own.
                var sections = getTemplateSections(OrgId);
                // The LINQ query is deferred and only runs at ToList below, which still works
                // after Close because it reads the DataTable already filled in memory.
                var query = from row in dt.AsEnumerable()
                            select new e_paper_templates
                            {
                                // Every section of the organisation is scanned once per template,
                                // so this costs templates times sections comparisons.
                                paper_Id = row.Field<int>("paper_Id"),
                                paperTitle = row.Field<string>("paperTitle"),
                                User_ID = row.Field<int>("User_ID"),
                                Sections = sections.Where(s => s.paper_Id == row.Field<int>("paper_Id")).ToList()
                            };
                // Closing here leaves the materialised rows untouched, and the using block would
                // dispose the connection anyway.
                conn.Close();
                return query.ToList();
            }
        }

        /// <summary>
        /// Loads the sections of every template in the organisation. The join to e_paper_templates
        /// is there only so the sections can be filtered by that table's OrgId.
        /// </summary>
        private List<e_paper_template_sections> getTemplateSections(int OrgId)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter sqlAdapter = new SqlDataAdapter();
                // Sections hold no OrgId themselves, so a section whose paper_Id matches no
                // template row drops out of the inner join.
                var cmd = new SqlCommand("select es.section_Id, es.paper_Id, es.section_title, es.heading, es.isQuestions, es.parent_section_Id from (e_paper_template_sections es inner join e_paper_templates et ON et.paper_Id=es.paper_Id) where OrgId=" + OrgId);
                conn.Open();
                cmd.Connection = conn;
                sqlAdapter.SelectCommand = cmd;
                sqlAdapter.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new e_paper_template_sections
                            {
                                // pk_Id and section_Id get the same value. parent_section_Id is
                                // read with Field<int>, which throws on a DBNull value, so that
                                // column must be filled in every row.
                                section_Id = row.Field<int>("section_Id"),
                                pk_Id = row.Field<int>("section_Id"),
                                paper_Id = row.Field<int>("paper_Id"),
                                section_title = row.Field<string>("section_title"),
                                heading = row.Field<string>("heading"),
                                isquestions = row.Field<string>("isQuestions"),
                                parent_section_Id = row.Field<int>("parent_section_Id"),
                            };
                conn.Close();
                return query.ToList();
            }
        }
        /// <summary>
        /// Passes one question's hierarchy placement, priority and group to a stored procedure and
        /// returns the procedure's return value. How the values are saved is decided by the
        /// procedure.
        /// </summary>
        [OperationContract]
        public int Insert_Questions_Hierarchywise_PriorityUpdateSingle(e_Questions_Hierarchywise InsertRecord)
        {
            using(SqlConnection conn=ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_Questions_PriorityUpdate_Single", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HNo1_Item_ID", InsertRecord.HNo1_Item_ID);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID", InsertRecord.HNo2_Item_ID);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID", InsertRecord.HNo3_Item_ID);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID", InsertRecord.HNo4_Item_ID);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID", InsertRecord.HNo5_Item_ID);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID", InsertRecord.HNo6_Item_ID);
                // The plural properties Question_IDs, priority_ids and Group_ids are passed
                // unchanged to the singular parameters.
                cmd.Parameters.AddWithValue("@Question_ID", InsertRecord.Question_IDs);
                cmd.Parameters.AddWithValue("@priority_id", InsertRecord.priority_ids);
                cmd.Parameters.AddWithValue("@group_id", InsertRecord.Group_ids);
                // ReturnValue captures the integer from the procedure's RETURN statement, which is
                // read back only after ExecuteNonQuery completes.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int rtn = (int)cmd.Parameters["@Return"].Value;
                return rtn;
            }
        }
        /// <summary>
        /// Returns the questions linked to one criteria, with their priority, group and type
        /// descriptions.
        /// </summary>
        [OperationContract]
        public List<e_Questions> getCriteriawiseQuestions(int criteriano,int qtype_id, int priority_id)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter sqlAdapter = new SqlDataAdapter();
                string strCond = "";
                // A qtype_id or priority_id of 0 means no filter, so criteriano=5, qtype_id=2,
                // priority_id=0 gives "where eh.Criteria_Id=5 and eq.qtype_id=2".
                if(qtype_id!=0)
                 strCond+=" and eq.qtype_id="+qtype_id;
                if (priority_id != 0) strCond += " and eh.priority_id=" + priority_id;
                // The inner joins drop any question without a hierarchy link or a known question
                // type. The left joins keep questions with no priority or group, whose
                // descriptions then come back null.
                var cmd = new SqlCommand("select eq.Question_ID,eq.Title_ID,eq.question,eh.priority_id,eh.Group_id,pm.priority_description,gt.Group_description,eq.qtype_id,qty.qtype_description,eq.choice_one,eq.choice_two,eq.choice_three,eq.choice_four,eq.choice_five,eq.choice_five,eq.choice_six,eq.answer_type,eq.answer,eq.answer_explanation,eq.Reference_id " +
                    " from ((((e_Questions " +
                    " eq " +
                    " inner join e_Questions_Hierarchywise eh on eq.Question_ID=eh.Question_ID) inner join questionType qty on qty.qtype_id=eq.qtype_id) left join priority_master pm on eh.priority_id =pm.priority_id) left join grouping_types gt on gt.Group_id=eh.Group_id) where eh.Criteria_Id=" + criteriano + strCond);
                conn.Open();
                cmd.Connection = conn;
                sqlAdapter.SelectCommand = cmd;
                sqlAdapter.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new e_Questions
                            {
                                // The id columns read through IsNull become 0 when null. The
                                // Field<int> columns (Question_ID, Title_ID) must hold a value, or
                                // the mapping throws.
                                Question_ID = row.Field<int>("Question_ID"),
                                question = row.Field<string>("question"),
                                Title_ID = row.Field<int>("Title_ID"),
                                priority_id = row.IsNull("priority_id") ? 0 : row.Field<int>("priority_id"),
                                Group_id = row.IsNull("Group_id") ? 0 : row.Field<int>("Group_id"),
                                priority_description = row.Field<string>("priority_description"),
                                Group_description = row.Field<string>("Group_description"),
                                qtype_id = row.IsNull("qtype_id") ? 0 : row.Field<int>("qtype_id"),
                                qtype_description = row.Field<string>("qtype_description"),
                                choice_one = row.Field<string>("choice_one"),
                                choice_two = row.Field<string>("choice_two"),
                                choice_three = row.Field<string>("choice_three"),
                                choice_four = row.Field<string>("choice_four"),
                                choice_five = row.Field<string>("choice_five"),
                                choice_six = row.Field<string>("choice_six"),
                                answer_type = row.Field<string>("answer_type"),
                                answer = row.Field<string>("answer"),
                                answer_explanation = row.Field<string>("answer_explanation"),
                                Reference_id = row.IsNull("Reference_id") ? 0 : row.Field<int>("Reference_id")
                            };
                conn.Close();
                return query.ToList();
            }
         }
        /// <summary>
        /// Like getCriteriawiseQuestions, but with criteriano=0 the questions come from every
        /// criteria that matches the given hierarchy levels.
        /// </summary>
        [OperationContract]
        public List<e_Questions> getMultiCriteriaQuestions(int criteriano,int level1_id,int level2_id,int level3_id,int level4_id,int level5_id,int level6_id,int qtype_id, int priority_id)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter sqlAdapter = new SqlDataAdapter();
                String criteria="";
                // Only levels above zero constrain the lookup, so unset levels match any item. For
                // levels 3 and 7 with the rest 0, the filter becomes "where eh.Criteria_Id in
                // (select Criteria_Id from e_Questions_Criteria where HNo1_Item_ID=3 and
                // HNo2_Item_ID=7 )".
                if (criteriano == 0)
                {
                   string testCond="";
                    if(level1_id>0)
                     testCond+="HNo1_Item_ID="+level1_id+" and ";
                    if(level2_id>0)
                     testCond+="HNo2_Item_ID="+level2_id+" and ";
                    if (level3_id > 0)
                     testCond += "HNo3_Item_ID=" + level3_id + " and ";
                    if (level4_id > 0)
                        testCond += "HNo4_Item_ID=" + level4_id + " and ";
                    if (level5_id > 0)
                        testCond += "HNo5_Item_ID=" + level5_id + " and ";
                    if (level6_id > 0)
                        testCond += "HNo6_Item_ID=" + level6_id + " and ";
                    // Strips the trailing "and " (four characters) and leaves one space before the
                    // closing parenthesis, so "HNo1_Item_ID=3 and HNo2_Item_ID=7 and " becomes
                    // "HNo1_Item_ID=3 and HNo2_Item_ID=7 ". If every level is zero or negative,
                    // there is no level to look the criteria up by, and no question comes back.
                    if(testCond.Length > 0)testCond=testCond.Substring(0,testCond.Length-4);
                    else testCond="1=0 ";

                    // The subquery accepts every matching Criteria_Id, so a partial path such as
                    // level 1 alone collects questions from all criteria beneath it.
                    criteria = " where eh.Criteria_Id in (select Criteria_Id from e_Questions_Criteria where " + testCond+")";
                }
                else
                criteria = " where eh.Criteria_Id=" + criteriano;
                // Both the subquery and the single-id filter begin with " where ", so the optional
                // type and priority filters can always be appended with " and ".
                if (qtype_id != 0) criteria += " and eq.qtype_id="+qtype_id;
                 if (priority_id != 0) criteria += " and eh.priority_id="+priority_id;
                var cmd = new SqlCommand("select eq.Question_ID,eq.Title_ID,eq.question,eh.priority_id,eh.Group_id,pm.priority_description,gt.Group_description,eq.qtype_id,qty.qtype_description,eq.choice_one,eq.choice_two,eq.choice_three,eq.choice_four,eq.choice_five,eq.choice_five,eq.choice_six,eq.answer_type,eq.answer,eq.answer_explanation,eq.Reference_id " +
                    " from ((((e_Questions " +
                    " eq " +
                    " inner join e_Questions_Hierarchywise eh on eq.Question_ID=eh.Question_ID) inner join questionType qty on qty.qtype_id=eq.qtype_id) left join priority_master pm on eh.priority_id =pm.priority_id) left join grouping_types gt on gt.Group_id=eh.Group_id) " + criteria);
                conn.Open();
                cmd.Connection = conn;
                sqlAdapter.SelectCommand = cmd;
                sqlAdapter.Fill(dt);
                var query = from row in dt.AsEnumerable()
                            select new e_Questions
                            {
                                Question_ID = row.Field<int>("Question_ID"),
                                question = row.Field<string>("question"),
                                Title_ID = row.Field<int>("Title_ID"),
                                priority_id = row.IsNull("priority_id") ? 0 : row.Field<int>("priority_id"),
                                Group_id = row.IsNull("Group_id") ? 0 : row.Field<int>("Group_id"),
                                priority_description = row.Field<string>("priority_description"),
                                Group_description = row.Field<string>("Group_description"),
                                qtype_id = row.IsNull("qtype_id") ? 0 : row.Field<int>("qtype_id"),
                                qtype_description = row.Field<string>("qtype_description"),
                                choice_one = row.Field<string>("choice_one"),
                                choice_two = row.Field<string>("choice_two"),
                                choice_three = row.Field<string>("choice_three"),
                                choice_four = row.Field<string>("choice_four"),
                                choice_five = row.Field<string>("choice_five"),
                                choice_six = row.Field<string>("choice_six"),
                                answer_type = row.Field<string>("answer_type"),
                                answer = row.Field<string>("answer"),
                                answer_explanation = row.Field<string>("answer_explanation"),
                                Reference_id = row.IsNull("Reference_id") ? 0 : row.Field<int>("Reference_id")
                            };
                conn.Close();
                return query.ToList();
            }
        }
        /// <summary>
        /// Looks up the criteria that matches all six levels exactly, with zeros matched literally,
        /// and returns its questions unfiltered by type or priority. If no criteria row exists, or
        /// its id is null, the result is an empty list.
        /// </summary>
        [OperationContract]
        public List<e_Questions> getCriteriaQuestions(int l1, int l2, int l3, int l4, int l5, int l6)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                // Unlike getMultiCriteriaQuestions, every level is compared here, so (3,7,0,0,0,0)
                // only matches a row whose last four items are stored as 0.
                var cmd = new SqlCommand("select Criteria_Id from e_Questions_Criteria where HNo1_Item_ID=" + l1 + " and HNo2_Item_ID=" + l2 + " and HNo3_Item_ID=" + l3 + " and HNo4_Item_ID=" + l4 + " and HNo5_Item_ID=" + l5 + " and HNo6_Item_ID=" + l6);
                conn.Open();
                cmd.Connection = conn;
                List<e_Questions> questions=new List<e_Questions>();
                using(SqlDataReader reader=cmd.ExecuteReader())
                {
                    // Only the first returned row is used. Any further matching rows are ignored.
                    if(reader.HasRows)
                    {
                        reader.Read();
                    // A null id becomes -1, which the next line uses as a marker to skip the
                    // question lookup.
                    int criteria_Id=(reader["Criteria_Id"] is System.DBNull ? -1 : (int)reader["Criteria_Id"]);
                    // This call runs while the reader is still open. getCriteriawiseQuestions
                    // opens its own connection from ConnectionClass rather than using this one.
                    if(criteria_Id!=-1)
                       questions=getCriteriawiseQuestions(criteria_Id,0,0);
                    }
                }
                conn.Close();
                return questions;
            }
        }
        /// <summary>
        /// Returns the Criteria_Id for the six levels, creating the criteria through
        /// e_Criteria_Insert when none matches. The lookup compares only the six levels, and orgId
        /// is used only when inserting.
        /// </summary>
        [OperationContract]
        public int getCriteriaQs(int l1, int l2, int l3, int l4, int l5, int l6,int orgId)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                // The same exact six-level match as getCriteriaQuestions, so a repeat call with
                // the same levels finds the row the first call inserted.
                var cmd = new SqlCommand("select Criteria_Id from e_Questions_Criteria where HNo1_Item_ID=" + l1 + " and HNo2_Item_ID=" + l2 + " and HNo3_Item_ID=" + l3 + " and HNo4_Item_ID=" + l4 + " and HNo5_Item_ID=" + l5 + " and HNo6_Item_ID=" + l6);
                conn.Open();
                cmd.Connection = conn;
                int criteriaNo = 0;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // If several rows match, the first one read is returned.
                        criteriaNo = (int)reader["Criteria_Id"];
                    }
                    else
                    {
                        // The reader has to be closed first, because a SqlConnection runs no other
                        // command while a data reader is open on it.
                        reader.Close();
                        // Reuses the open connection for the insert procedure, which reports the
                        // new id through the output parameter instead of a result set.
                        cmd = new SqlCommand("e_Criteria_Insert", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The procedure returns the new id through this output parameter.
                        cmd.Parameters.Add("@Criteria_Id", SqlDbType.Int).Direction = ParameterDirection.Output;
                        cmd.Parameters.AddWithValue("@HNo1_Item_ID", l1);
                        cmd.Parameters.AddWithValue("@HNo2_Item_ID", l2);
                        cmd.Parameters.AddWithValue("@HNo3_Item_ID", l3);
                        cmd.Parameters.AddWithValue("@HNo4_Item_ID", l4);
                        cmd.Parameters.AddWithValue("@HNo5_Item_ID", l5);
                        cmd.Parameters.AddWithValue("@HNo6_Item_ID", l6);
                        cmd.Parameters.AddWithValue("@OrgId", orgId);
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        cmd.ExecuteNonQuery();
                        // The value is read after ExecuteNonQuery, once output parameters have
                        // been filled in.
                        criteriaNo = (int)cmd.Parameters["@Criteria_Id"].Value;
                    }
                }

                conn.Close();
                return criteriaNo;
            }

        }
        /// <summary>
        /// Lists the questions of a title that are marked isTitle='Y' and not yet linked to the
        /// criteria for the given levels.
        /// </summary>
        [OperationContract]
        public List<e_Questions> getTitleQuestionsNotInCriteria(int Title_Id,int l1, int l2, int l3, int l4, int l5, int l6)
        {
         // This may insert a new criteria row as a side effect. The 1 fills the orgId argument,
         // which matters only if a row is created.
         int criteriaNo=   getCriteriaQs(l1, l2, l3, l4, l5, l6, 1);
         using (SqlConnection conn = ConnectionClass.GetConnection())
         {
             DataTable dt = new DataTable();
             SqlDataAdapter sqlAdapter = new SqlDataAdapter();
             // A newly created criteria has no linked questions yet, so in that case every
             // isTitle='Y' question of the title is returned.
             var cmd = new SqlCommand("select Question_ID,qtype_id,question,choice_one,choice_two,choice_three,choice_four,choice_five,choice_six,answer_type,answer,answer_explanation from e_Questions where Title_ID=" + Title_Id + " and isTitle='Y' and Question_ID not in(select Question_ID from e_Questions_Hierarchywise where Criteria_Id=" + criteriaNo + ")");
             conn.Open();
             cmd.Connection = conn;
             sqlAdapter.SelectCommand = cmd;
             sqlAdapter.Fill(dt);
             var query = from row in dt.AsEnumerable()
                         select new e_Questions
                         {
                             // qtype_id is read with Field<int> here, without the IsNull guard the
                             // other readers use, so it must be filled for these questions.
                             Question_ID = row.Field<int>("Question_ID"),
                             qtype_id = row.Field<int>("qtype_id"),
                             question = row.Field<string>("question"),
                             choice_one = row.Field<string>("choice_one"),
                             choice_two = row.Field<string>("choice_two"),
                             choice_three = row.Field<string>("choice_three"),
                             choice_four = row.Field<string>("choice_four"),
                             choice_five = row.Field<string>("choice_five"),
                             choice_six = row.Field<string>("choice_six"),
                             answer_type = row.Field<string>("answer_type"),
                             answer = row.Field<string>("answer"),
                             answer_explanation = row.Field<string>("answer_explanation")
                         };
             conn.Close();
             return query.ToList();
         }
        }
        /// <summary>
        /// Inserts an exam through e_exam_master_Insert and returns the procedure's return value.
        /// The meaning of that value is defined by the procedure.
        /// </summary>
        [OperationContract]
        public int Insert_e_Exam_Master(e_exam_master InsertRecord)
        {
            using (SqlConnection cnn = ConnectionClass.GetConnection())
            {
                cnn.Open();
                SqlCommand cmd = new SqlCommand("e_exam_master_Insert", cnn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                // The date and the time are each nulled when unset.
                if (InsertRecord.exam_date==DateTime.MinValue)
                {
                    // DateTime.MinValue is the default of an unset DateTime, and it would also
                    // fall outside SQL Server's datetime range, so it is sent as NULL.
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                }
               else
                {
                    cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                }
                cmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);
                // Applies the same MinValue rule to start_time as to exam_date.
                if (InsertRecord.start_time==DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("@start_time", DBNull.Value);
                }
              else
                {
                    cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                }
                cmd.Parameters.AddWithValue("@start_time_type", InsertRecord.start_time_type);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                cmd.Parameters.AddWithValue("@duration_min_type", InsertRecord.duration_min_type);
                cmd.Parameters.AddWithValue("@exam_for_subjectId", InsertRecord.exam_for_subjectId);
                cmd.Parameters.AddWithValue("@exam_forsubject_type", InsertRecord.exam_forsubject_type);
                cmd.Parameters.AddWithValue("@exam_type", InsertRecord.exam_type);
                cmd.Parameters.AddWithValue("@question_marks", InsertRecord.question_marks);
                cmd.Parameters.AddWithValue("@negative_marks", InsertRecord.negative_marks);

                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@exam_for_courseId", InsertRecord.exam_for_courseId);
                cmd.Parameters.AddWithValue("@linenumbers", InsertRecord.linenumbers);
                cmd.Parameters.AddWithValue("@ttypes", InsertRecord.ttypes);
                 cmd.Parameters.AddWithValue("@qContents", InsertRecord.qContents);
                 cmd.Parameters.AddWithValue("@student_ids", InsertRecord.student_ids);
                cmd.Parameters.AddWithValue("@questionids", InsertRecord.qids);
                // The prepared date is taken from the service host's local clock at call time, not
                // from the caller.
                cmd.Parameters.AddWithValue("@prepared_date", DateTime.Now);
                // The procedure's RETURN value is captured here and read back after execution.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int rtn = (int)cmd.Parameters["@Return"].Value;
                return rtn;
            }
        }
    }
}
