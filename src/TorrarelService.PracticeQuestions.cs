/*
 * Serves practice-question and exam operations as WCF service operations on a partial service
 * class, with every method opening its own SQL Server connection from
 * ConnectionClass.GetConnection inside a using block. Writes (insert, update, delete, move, exam
 * creation) call stored procedures and hand back the integer the procedure returns. Reads run
 * SELECT statements that join practice_questions with criteria_questions and, depending on the
 * method, criteria_master, priority_master, questionType, exam_master and exam_trans, then project
 * the rows into practice_questions, criteria_questions or exam_master objects. The two
 * multi-criteria reads rely on AddCriteriaIdParameters to turn a comma-separated id string into
 * named parameters, and getExamsList calls getExamsQuestions with its own filters to fill its out
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenviTo.Database;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Web;

namespace FenviTo
{
    public partial class TorrarelService
    {
       

        #region Practice Questions
        /// <summary>
        /// Sends every field of the new question, including its criteria, priority and type, to the
        /// insert procedure and returns whatever integer that procedure ends with. How that number
        /// splits success from failure is set by the procedure, not here. A property left null
        /// gives its parameter a null Value, which ADO.NET treats as not supplied, so the
        /// procedure's default applies, or the call fails if it has none.
        /// </summary>
        [OperationContract]
        public int Insert_practice_questions(practice_questions InsertRecord)
        {
            // Disposing the connection at the end of the using block closes it even when
            // ExecuteNonQuery throws, so no connection stays open on failure.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("practice_questions_criteria_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@question", InsertRecord.question);
                cmd.Parameters.AddWithValue("@choice_one", InsertRecord.choice_one);
                cmd.Parameters.AddWithValue("@choice_two", InsertRecord.choice_two);
                cmd.Parameters.AddWithValue("@choice_three", InsertRecord.choice_three);
                cmd.Parameters.AddWithValue("@choice_four", InsertRecord.choice_four);
                cmd.Parameters.AddWithValue("@answer", InsertRecord.answer);
                cmd.Parameters.AddWithValue("@answer_explanation", InsertRecord.answer_explanation);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@Criteria_Id", InsertRecord.Criteria_Id);
                cmd.Parameters.AddWithValue("@priority_id", InsertRecord.priority_id);
                cmd.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                // A ReturnValue parameter captures the procedure's RETURN statement. Its Value is
                // filled only after the command has run, which is why it is read after
                // ExecuteNonQuery. A procedure that ends without an explicit RETURN gives 0.
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }

        private static string AddCriteriaIdParameters(SqlCommand cmd, string criteriaids)
        {
            List<string> names = new List<string>();
            // Treating null as empty means a null or empty input still yields one part, so the IN
            // list always gets a single parameter holding an empty string instead of ending up as
            // an empty "IN ()".
            string[] parts = (criteriaids ?? string.Empty).Split(',');
            for (int n = 0; n < parts.Length; n++)
            {
                string name = "@criteriaid" + n;
                cmd.Parameters.AddWithValue(name, parts[n].Trim());
                names.Add(name);
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// Returns the active questions (link status 'Y') of one organisation that belong to any of
        /// the listed criteria, ordered by QId. A question linked to two of the listed criteria
        /// comes back twice, once per link, and the two copies differ only in Criteria_Id,
        /// priority_id and qtype_id, which come from the link row rather than the question.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getALLQuestions(string criteriaids, int orgid)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand();
                // The helper must run before the command executes, since it both adds the
                // parameters to cmd and produces the names spliced into the IN clause. orgid is an
                // int, so it is concatenated as plain digits.
                cmd.CommandText = "select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,pq.answer_explanation,cq.Criteria_Id,cq.priority_id,cq.qtype_id from practice_questions pq inner join criteria_questions cq on pq.QId=cq.QId where cq.Criteria_Id in (" + AddCriteriaIdParameters(cmd, criteriaids) + ") and cq.status='Y' and pq.orgid=" + orgid + " order by pq.Qid";
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                // The connection is already open, so Fill uses it as it is and leaves it open.
                // Closing it stays with the using block.
                da.Fill(dt);
                // Field<int> throws on a NULL in QId, Criteria_Id, priority_id or qtype_id, while
                // Field<string> returns null for a NULL text column. The query is lazy, but it
                // reads only the filled DataTable, so closing the connection before ToList does
                // not affect it.
                var qry = from row in dt.AsEnumerable()
                          select new practice_questions
                          {
                              QId = row.Field<int>("QId"),
                              question = row.Field<string>("question"),
                              choice_one = row.Field<string>("choice_one"),
                              choice_two = row.Field<string>("choice_two"),
                              choice_three = row.Field<string>("choice_three"),
                              choice_four = row.Field<string>("choice_four"),
                              answer = row.Field<string>("answer"),
                              answer_explanation = row.Field<string>("answer_explanation"),
                              Criteria_Id = row.Field<int>("Criteria_Id"),
                              priority_id = row.Field<int>("priority_id"),
                              qtype_id = row.Field<int>("qtype_id"),

                          };
                conn.Close();
                return qry.ToList();
            }
        }

        /// <summary>
        /// Same as getALLQuestions for a single criteria id, except that Criteria_Id is not
        /// selected and so keeps its default value on each returned object. Both ids are ints, so
        /// they are concatenated into the SQL as digits.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getQuestions(int criteria_id, int orgid)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,pq.answer_explanation,cq.priority_id,cq.qtype_id from practice_questions pq inner join criteria_questions cq on pq.QId=cq.QId where cq.Criteria_Id=" + criteria_id + " and cq.status='Y' and pq.orgid=" + orgid + " order by pq.Qid");
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                var qry = from row in dt.AsEnumerable()
                          select new practice_questions
                          {
                              QId = row.Field<int>("QId"),
                              question = row.Field<string>("question"),
                              choice_one = row.Field<string>("choice_one"),
                              choice_two = row.Field<string>("choice_two"),
                              choice_three = row.Field<string>("choice_three"),
                              choice_four = row.Field<string>("choice_four"),
                              answer = row.Field<string>("answer"),
                              answer_explanation = row.Field<string>("answer_explanation"),
                              priority_id= row.Field<int>("priority_id"),
                              qtype_id= row.Field<int>("qtype_id"),

                          };
                conn.Close();
                return qry.ToList();
            }
        }
        /// <summary>
        /// Looks up one question through its link to a criteria, counting only active links. There
        /// is no organisation filter. It returns null when nothing matches.
        /// </summary>
        [OperationContract]
        public practice_questions getQuestionsById(int criteria_id, int QId)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,pq.answer_explanation,cq.priority_id,cq.qtype_id from practice_questions pq inner join criteria_questions cq on pq.QId=cq.QId where cq.Criteria_Id=" + criteria_id + " and cq.status='Y' and pq.QId=" + QId);
                conn.Open();
                cmd.Connection = conn;
                practice_questions _pq = null;
                // A reader is used here instead of a DataTable because at most one row is wanted.
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    // HasRows guards the single Read, so an empty result leaves _pq null. If
                    // several rows match, only the first one the server returns is used.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The 'as string' casts turn DBNull into null for the text columns. The
                        // (int) casts throw InvalidCastException if QId, priority_id or qtype_id
                        // is NULL.
                        _pq = new practice_questions()
                        {
                            QId = (int)dr["QId"],
                            question = dr["question"] as string,
                            choice_one = dr["choice_one"] as string,
                            choice_two = dr["choice_two"] as string,
                            choice_three = dr["choice_three"] as string,
                            choice_four = dr["choice_four"] as string,
                            answer = dr["answer"] as string,
                            answer_explanation = dr["answer_explanation"] as string,
                            priority_id = (int)dr["priority_id"],
                            qtype_id = (int)dr["qtype_id"]

                        };

                    }
                }
                conn.Close();
                return _pq;
            }
        }

        /// <summary>
        /// Lists the questions of one criteria within an organisation, with the priority and type
        /// descriptions attached, picking one of four SQL forms. A zero priorityid or qtypeid means
        /// "do not filter on it". For example, priorityid = 2 with qtypeid = 0 takes the second
        /// branch and adds only cq.priority_id=2. Unlike getALLQuestions, it has no cq.status
        /// filter and checks the organisation on criteria_master, so inactive links are returned
        /// too. answer_explanation is not selected and stays at its default.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getALLQs(int criteriaid,int priorityid, int qtypeid, int orgid)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = null;
                // Each branch covers one of the four zero and non-zero combinations, so cmd is
                // always assigned before it is used below. The non-short-circuit & evaluates both
                // comparisons, which gives the same result as && for these simple checks.
                if (qtypeid == 0 & priorityid == 0)
                {                 
                // The inner joins to priority_master and questionType drop any question whose link
                // points to a priority or type with no master row. criteriaid is quoted as a
                // string literal here, and SQL Server converts it to match the integer column.
                cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,cq.priority_id,cq.qtype_id,cm.Criteria_Id,pm.priority_description,qt.qtype_description " +
                    " from ((((practice_questions pq inner join criteria_questions cq on cq.QId=pq.QId)inner join criteria_master cm on cm.Criteria_Id=cq.Criteria_Id)inner join priority_master pm on pm.priority_id=cq.priority_id)inner join questionType qt on qt.qtype_id=cq.qtype_id)" +
                    " where cm.Criteria_Id='" + criteriaid +
                    "' and cm.orgid=" + orgid + " order by pq.Qid");
                }
               else if (qtypeid == 0 & priorityid!= 0)
                {
                    cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,cq.priority_id,cq.qtype_id,cm.Criteria_Id,pm.priority_description,qt.qtype_description " +
                   " from ((((practice_questions pq inner join criteria_questions cq on cq.QId=pq.QId)inner join criteria_master cm on cm.Criteria_Id=cq.Criteria_Id)inner join priority_master pm on pm.priority_id=cq.priority_id)inner join questionType qt on qt.qtype_id=cq.qtype_id)" +
                   " where cm.Criteria_Id='" + criteriaid+ "' and cq.priority_id="+priorityid+
                   " and cm.orgid=" + orgid + " order by pq.Qid");
                }
                else if (qtypeid != 0 & priorityid == 0)
                {
                    cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,cq.priority_id,cq.qtype_id,cm.Criteria_Id,pm.priority_description,qt.qtype_description " +
                   " from ((((practice_questions pq inner join criteria_questions cq on cq.QId=pq.QId)inner join criteria_master cm on cm.Criteria_Id=cq.Criteria_Id)inner join priority_master pm on pm.priority_id=cq.priority_id)inner join questionType qt on qt.qtype_id=cq.qtype_id)" +
                   " where cm.Criteria_Id='" + criteriaid + "' and cq.qtype_id=" + qtypeid +
                   " and cm.orgid=" + orgid + " order by pq.Qid");
                }
                else
                {
                    cmd = new SqlCommand("select pq.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,cq.priority_id,cq.qtype_id,cm.Criteria_Id,pm.priority_description,qt.qtype_description " +
                  " from ((((practice_questions pq inner join criteria_questions cq on cq.QId=pq.QId)inner join criteria_master cm on cm.Criteria_Id=cq.Criteria_Id)inner join priority_master pm on pm.priority_id=cq.priority_id)inner join questionType qt on qt.qtype_id=cq.qtype_id)" +
                  " where cm.Criteria_Id='" + criteriaid + "' and cq.priority_id=" + priorityid + " and cq.qtype_id=" + qtypeid +
                  " and cm.orgid=" + orgid + " order by pq.Qid");
                }
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                // Unlike the earlier projections, this one also fills priority_description and
                // qtype_description from the joined master tables. Field<string> leaves them null
                // when the column is NULL.
                var qry = from row in dt.AsEnumerable()
                          select new practice_questions
                          {
                              QId = row.Field<int>("QId"),
                              question = row.Field<string>("question"),
                              choice_one = row.Field<string>("choice_one"),
                              choice_two = row.Field<string>("choice_two"),
                              choice_three = row.Field<string>("choice_three"),
                              choice_four = row.Field<string>("choice_four"),
                              answer = row.Field<string>("answer"),
                              Criteria_Id = row.Field<int>("Criteria_Id"),
                              priority_id = row.Field<int>("priority_id"),
                              qtype_id = row.Field<int>("qtype_id"),
                              priority_description = row.Field<string>("priority_description"),
                              qtype_description = row.Field<string>("qtype_description"),

                          };
                conn.Close();
                return qry.ToList();
            }
        }

        /// <summary>
        /// Returns only QId and Criteria_Id for one criteria, priority and type combination. Here
        /// zero is not a wildcard: a zero priorityid or qtypeid is matched literally against
        /// cq.priority_id or cq.qtype_id. There is no organisation or status filter. Every other
        /// field of the returned objects keeps its default.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getALLQsIds(int criteriaid, int priorityid, int qtypeid)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                // The joins to priority_master and questionType add no columns, but they still
                // remove links whose priority or type has no master row.
                SqlCommand cmd = new SqlCommand("select pq.QId,cm.Criteria_Id from ((((practice_questions pq inner join criteria_questions cq on cq.QId=pq.QId)inner join criteria_master cm on cm.Criteria_Id=cq.Criteria_Id)inner join priority_master pm on pm.priority_id=cq.priority_id)inner join questionType qt on qt.qtype_id=cq.qtype_id)" +
                    " where cm.Criteria_Id='" + criteriaid + "' and cq.priority_id="+priorityid+ " and cq.qtype_id="+qtypeid+ " order by pq.Qid");
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                var qry = from row in dt.AsEnumerable()
                          select new practice_questions
                          {
                              QId = row.Field<int>("QId"),
                              Criteria_Id = row.Field<int>("Criteria_Id"),
                          };
                conn.Close();
                return qry.ToList();
            }
        }

        /// <summary>
        /// Retrive Question Id if user ans correct
        /// </summary>
        [OperationContract]
        public List<criteria_questions> getQuestionsAnsweredCorrect(string criteriaids, int regno)
        {

            // A question counts as answered correctly when the stored answer text equals the given
            // answer under the column's collation rules. A question answered correctly several
            // times, or linked to more than one of the listed criteria, appears once per matching
            // combination, and no ORDER BY is applied. Only QId is filled on each
            // criteria_questions object.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand();
                // The helper fills in the IN list and its parameters on this same command before
                // it runs. regno is concatenated as an int.
                cmd.CommandText = "select er.QId from ((exam_result er inner join practice_questions pq on er.QId=pq.QId)inner join criteria_questions cq on cq.QId=er.QId)" +
                          "  where cq.Criteria_Id in (" + AddCriteriaIdParameters(cmd, criteriaids) + ") and pq.answer=er.ans_given and er.Reg_no=" + regno;
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                var qry = from row in dt.AsEnumerable()
                          select new criteria_questions
                          {
                              QId = row.Field<int>("QId"),
                          };
                conn.Close();
                return qry.ToList();
            }
        }
        /// <summary>
        /// Sends the edited text, answer, type and priority to the update procedure, with QId and
        /// OrgId telling it which question to change. Criteria_Id is not passed, so this call
        /// cannot change the question's criteria link. The return code is the procedure's own.
        /// </summary>
        [OperationContract]
        public int Update_practice_questions(practice_questions InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("practice_questions_criteria_Update", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@question", InsertRecord.question);
                cmd.Parameters.AddWithValue("@choice_one", InsertRecord.choice_one);
                cmd.Parameters.AddWithValue("@choice_two", InsertRecord.choice_two);
                cmd.Parameters.AddWithValue("@choice_three", InsertRecord.choice_three);
                cmd.Parameters.AddWithValue("@choice_four", InsertRecord.choice_four);
                cmd.Parameters.AddWithValue("@answer", InsertRecord.answer);
                cmd.Parameters.AddWithValue("@answer_explanation", InsertRecord.answer_explanation);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                cmd.Parameters.AddWithValue("@priority_id", InsertRecord.priority_id);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }

        /// <summary>
        /// Only OrgId, QId and Criteria_Id are read from the record; every other field is ignored.
        /// Passing Criteria_Id lets the procedure act on the link to that one criteria. The
        /// returned integer is whatever the procedure returns.
        /// </summary>
        [OperationContract]
        public int Delete_practice_questions(practice_questions InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("practice_questions_criteria_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@Criteria_Id", InsertRecord.Criteria_Id);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }

        /// <summary>
        /// FromCriteria_Id names the criteria the question is moved from and Criteria_Id the one it
        /// is moved to. Both must be set on the record before the call.
        /// </summary>
        [OperationContract]
        public int Move_practice_questions(practice_questions InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("practice_questions_Move", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@Criteria_Id_from", InsertRecord.FromCriteria_Id);
                cmd.Parameters.AddWithValue("@Criteria_Id_to", InsertRecord.Criteria_Id);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }


        /// <summary>
        /// Instead of a target criteria id, this passes category, class, subject, chapter and topic
        /// ids, so the delete procedure's counterpart here finds or chooses the destination
        /// criteria itself. FromCriteria_Id still names the source.
        /// </summary>
        [OperationContract]
        public int Move_practice_questions_No_criteria(practice_questions InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("practice_questions_Noid_move", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@Criteria_Id_from", InsertRecord.FromCriteria_Id);
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                cmd.Parameters.AddWithValue("@chapter_id", InsertRecord.chapter_id);
                cmd.Parameters.AddWithValue("@topic_id", InsertRecord.topic_id);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }

        /// <summary>
        /// Returns the exams of one organisation, category and class whose exam_date falls in the
        /// range, newest first, and fills examQs with all questions of those exams. Only the
        /// yyyy-MM-dd date part of fromdt and todt is used, and BETWEEN includes both ends. status
        /// and testType are sent as parameters; a null becomes DBNull, and under default ANSI_NULLS
        /// settings "= NULL" matches no row, so a null filter yields an empty list.
        /// </summary>
        [OperationContract]
        public List<exam_master> getExamsList(int orgid, string status,string testType, DateTime fromdt, DateTime todt, int catid, int courseid,out List<practice_questions> examQs)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select exam_id,exam_name,exam_date,duration_min,start_time,IsExactTime,category_id,class_Id,subjects,Qseltype,IsExactDate from exam_master where exam_date between '" + fromdt.ToString("yyyy-MM-dd") + "' " +
                    "and '" + todt.ToString("yyyy-MM-dd") + "' and  category_id=" + catid + " and  class_Id=" + courseid + " and OrgId=" + orgid + " and status=@status and testType=@testType order by exam_date desc");
                cmd.Parameters.AddWithValue("@status", (object)status ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@testType", (object)testType ?? DBNull.Value);
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                var qry = from row in dt.AsEnumerable()
                          select new exam_master
                          {
                              exam_id = row.Field<int>("exam_id"),
                              exam_name = row.Field<string>("exam_name"),
                              exam_date = row.Field<DateTime>("exam_date"),
                              duration_min = row.Field<int>("duration_min"),
                              start_time = row.IsNull("start_time") ? DateTime.MinValue : row.Field<DateTime>("start_time"),
                              IsExactTime = row.Field<string>("IsExactTime"),
                              category_id = row.Field<int>("category_id"),
                              class_Id = row.Field<int>("class_Id"),
                              subjects = row.Field<string>("subjects"),
                              Qseltype = row.Field<string>("Qseltype"),
                              IsExactDate = row.Field<string>("IsExactDate"),
                          };
                conn.Close();
                // examQs is loaded by a separate call, with its own connection, after this
                // connection has closed. Because it uses the same filters, its rows belong to the
                // exams in the returned list and can be matched to them by exam_id.
                examQs = getExamsQuestions(orgid, status, testType, fromdt, todt, catid, courseid);
                return qry.ToList();
            }
        }

        /// <summary>
        /// Returns one row per exam_trans entry for every exam matching the same filters as
        /// getExamsList, carrying the question text, answer, explanation, priority and type
        /// descriptions, in exam_trans id order. A question used in two exams appears once for each
        /// exam, and exam_id tells the copies apart. Criteria_Id comes from exam_trans rather than
        /// from the criteria link.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getExamsQuestions(int orgid,string status, string testType, DateTime fromdt, DateTime todt, int catid, int courseid)
        {

            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                // The inner joins drop exam entries whose question, criteria link, type or
                // priority row is missing. A question with several criteria_questions links
                // matches each of them and so can appear more than once within the same exam.
                SqlCommand cmd = new SqlCommand("select et.exam_id,et.Criteria_id,et.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,"+
"pq.answer,pq.answer_explanation,cq.priority_id,cq.qtype_id,pm.priority_description,qt.qtype_description from "+
"(((((exam_trans  et inner join exam_master em on em.exam_id=et.exam_id) inner join practice_questions pq on pq.QId=et.QId) inner join criteria_questions cq on cq.QId=et.QId)" +
"inner join questionType qt on qt.qtype_id=cq.qtype_id)inner join priority_master pm on pm.priority_id=cq.priority_id)" +
" where em.OrgId="+orgid+" and em.status=@status and em.testType=@testType  and em.exam_date between '" + fromdt.ToString("yyyy-MM-dd") + "' " +
                    "and '" + todt.ToString("yyyy-MM-dd") + "' and  em.category_id=" + catid + " and  em.class_Id=" + courseid+ "order by et.id");
                cmd.Parameters.AddWithValue("@status", (object)status ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@testType", (object)testType ?? DBNull.Value);
                conn.Open();
                cmd.Connection = conn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                var qry = from row in dt.AsEnumerable()
                          select new practice_questions
                          {
                              exam_id = row.Field<int>("exam_id"),
                              Criteria_Id = row.Field<int>("Criteria_id"),
                              QId=row.Field<int>("QId"),
                              question=row.Field<string>("question"),
                              choice_one=row.Field<string>("choice_one"),
                              choice_two=row.Field<string>("choice_two"),
                              choice_three=row.Field<string>("choice_three"),
                              choice_four=row.Field<string>("choice_four"),
                              answer = row.Field<string>("answer"),
                              answer_explanation = row.Field<string>("answer_explanation"),
                              priority_description = row.Field<string>("priority_description"),
                              qtype_description=row.Field<string>("qtype_description"),
                              priority_id=row.Field<int>("priority_id"),
                              qtype_id=row.Field<int>("qtype_id"),
                          };
                conn.Close();
                return qry.ToList();
            }
        }

        /// <summary>
        /// Passes every exam setting to the insert procedure, including criteriaids and reqs as the
        /// raw strings on the record, so any parsing of those lists happens inside the procedure.
        /// The integer result is the procedure's RETURN value, and its meaning is defined there.
        /// </summary>
        [OperationContract]
        public int Insert_Exam_Master(exam_master InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_master_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                // start_time is sent as it is; a DateTime.MinValue read back by getExamsList is
                // not turned back into NULL here.
                cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                cmd.Parameters.AddWithValue("@IsExactTime", InsertRecord.IsExactTime);
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                cmd.Parameters.AddWithValue("@subjects", InsertRecord.subjects);
                cmd.Parameters.AddWithValue("@Qseltype", InsertRecord.Qseltype);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@criteriaids", InsertRecord.criteriaids);
                cmd.Parameters.AddWithValue("@reqs", InsertRecord.reqs);
                cmd.Parameters.AddWithValue("@IsExactDate", InsertRecord.IsExactDate);
                cmd.Parameters.AddWithValue("@testType", InsertRecord.testType);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;

            }
        }
        #endregion
    }
}
