/*
 * Exposes service operations that store and read exams, their question links, print layout rows,
 * student registrations and exam results in SQL Server. Each operation opens its own connection
 * from ConnectionClass.GetConnection and shares no state with the others except the database.
 * Writes call a stored procedure and return the integer that procedure returns. Reads run inline
 * parameterized SELECTs into a DataTable or reader and map the rows into data objects. Exams
 * defined in exam_master and linked through exam_trans are answered into exam_result, which the
 * exam-list and score-summary queries then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using FenviTo.Database;
using System.Data;
using System.Web;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using System.Drawing.Printing;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Creates an exam through the exam_master_manual_Insert procedure and returns whatever
        /// integer that procedure passes back with RETURN. The method itself adds no checks on the
        /// record.
        /// </summary>
        [OperationContract]
        public int Insert_Exam_Master_Manual(exam_master InsertRecord)
        {
            // The using block disposes the connection when the method returns or when any database
            // call throws, so no connection stays open after an error.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_master_manual_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                // AddWithValue infers each SQL type from the runtime value of the property. A
                // property holding null leaves that parameter without a value rather than sending
                // NULL.
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                cmd.Parameters.AddWithValue("@IsExactTime", InsertRecord.IsExactTime);

                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                // The plural fields subjects, criteriaids, reqs, qcriterias, qids, prioritids and
                // qtypeids are each sent as a single parameter value, so any splitting of them
                // happens inside the procedure.
                cmd.Parameters.AddWithValue("@subjects", InsertRecord.subjects);
                cmd.Parameters.AddWithValue("@Qseltype", InsertRecord.Qseltype);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@criteriaids", InsertRecord.criteriaids);
                cmd.Parameters.AddWithValue("@reqs", InsertRecord.reqs);
                cmd.Parameters.AddWithValue("@qcriterias", InsertRecord.qcriterias);
                cmd.Parameters.AddWithValue("@qids", InsertRecord.qids);
                cmd.Parameters.AddWithValue("@IsExactDate", InsertRecord.IsExactDate);
                cmd.Parameters.AddWithValue("@testType", InsertRecord.testType);
                // The record's prioritids property feeds the @priorities parameter. The two names
                // differ, so a rename on either side must keep this pairing.
                cmd.Parameters.AddWithValue("@priorities", InsertRecord.prioritids);
                cmd.Parameters.AddWithValue("@qtypeids", InsertRecord.qtypeids);

                // Declared as ReturnValue, this parameter receives the integer from the
                // procedure's RETURN statement. SQL Server returns 0 when a procedure ends without
                // one.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                // The value is only filled in once ExecuteNonQuery completes, which is why it is
                // read here. It is unboxed as int to match the SqlDbType.Int declaration.
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Updates an existing exam's name, schedule, exact-time and exact-date flags, organisation
        /// and status, keyed by exam_id. Category, class and the question lists are not sent, so
        /// this call cannot change them.
        /// </summary>
        [OperationContract]
        public int Update_Exam_Master(exam_master InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_master_Update", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                // exam_id selects the row to change. It is the only parameter here that the insert
                // does not also send.
                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                cmd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                cmd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                cmd.Parameters.AddWithValue("@IsExactTime", InsertRecord.IsExactTime);

                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@IsExactDate", InsertRecord.IsExactDate);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Sends two question/criteria pairs for one exam to exam_trans_Update: the act_ pair and
        /// the plain pair. The return code comes straight from the procedure.
        /// </summary>
        [OperationContract]
        public int Update_Exam_Trans(exam_master InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_trans_Update", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                // The act_Qid and act_CriteriaId properties feed @act_QId and @act_Criteria_id,
                // and their casing differs from the parameter names.
                cmd.Parameters.AddWithValue("@act_QId", InsertRecord.act_Qid);
                cmd.Parameters.AddWithValue("@act_Criteria_id", InsertRecord.act_CriteriaId);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@Criteria_id", InsertRecord.CriteriaId);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Removes a question link from an exam through exam_trans_Delete, identified by exam_id
        /// plus QId and CriteriaId. Add_Exam_Trans sends the same three values, so the two calls
        /// work as a pair.
        /// </summary>
        [OperationContract]
        public int Delete_Exam_Trans(exam_master InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_trans_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@Criteria_id", InsertRecord.CriteriaId);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Adds a question link using the same three identifiers the delete uses. Any duplicate
        /// check is left to the procedure.
        /// </summary>
        [OperationContract]
        public int Add_Exam_Trans(exam_master InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_trans_Add", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@QId", InsertRecord.QId);
                cmd.Parameters.AddWithValue("@Criteria_id", InsertRecord.CriteriaId);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Saves print layout rows for an exam through print_view_Insert. The plural fields ids,
        /// snos, headings, noqs, markss and Qids each travel as one parameter value. getPrintView
        /// later reads the stored rows back as one print_view per row.
        /// </summary>
        [OperationContract]
        public int Insert_Print_View(print_view InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("print_view_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                
                cmd.Parameters.AddWithValue("@ids", InsertRecord.ids);
                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@snos", InsertRecord.snos);
                cmd.Parameters.AddWithValue("@headings", InsertRecord.headings);
                cmd.Parameters.AddWithValue("@noqs", InsertRecord.noqs);
                // The record's markss property feeds @marks, while getPrintView fills the singular
                // mark property from the marks column.
                cmd.Parameters.AddWithValue("@marks", InsertRecord.markss);
                cmd.Parameters.AddWithValue("@Qids", InsertRecord.Qids);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Deletes one print layout row, addressed by exam_id together with id.
        /// </summary>
        [OperationContract]
        public int Delete_Print_View(print_view InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("print_view_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@id", InsertRecord.id);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Reads an exam's print layout rows, fills a DataTable and projects each row into a
        /// print_view. The query has no ORDER BY, so rows come back in whatever order the server
        /// returns them.
        /// </summary>
        [OperationContract]
        public List<print_view> getPrintView(int examid)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                // The command is created without a connection. It is attached below, after the
                // connection opens and before the adapter runs it.
                SqlCommand cmd = new SqlCommand("select id,sno,heading,noq,marks,Qids from print_view where exam_id=@exam_id ");
                cmd.Parameters.AddWithValue("@exam_id", examid);
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                // Fill runs the select and loads every row into memory. An exam with no print rows
                // yields an empty list, not null.
                adapter.Fill(dt);
                var test = from row in dt.AsEnumerable()
                           select new print_view
                           {
                               // Field<int> throws when a column is DBNull, so a row with a null
                               // id, sno or noq makes the call fail. Field<string> gives null for
                               // a null heading or Qids, and marks is read as decimal to match its
                               // column type.
                               id = row.Field<int>("id"),                                
                               sno = row.Field<int>("sno"),
                               heading = row.Field<string>("heading"),
                               noq = row.Field<int>("noq"),
                               mark = row.Field<decimal>("marks"),
                               Qids = row.Field<string>("Qids")
                           };
                // The LINQ query is deferred, but it reads only the already-filled DataTable.
                // Closing the connection before ToList therefore does not affect the result.
                conn.Close();
                return test.ToList();
            }
        }

        /// <summary>
        /// Adds a registration through registration_Insert. No Reg_no is sent, so the key is
        /// produced on the database side, and the returned integer is whatever the procedure
        /// returns.
        /// </summary>
        [OperationContract]
        public int Insert_Registration(registration InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("registration_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@reg_date", InsertRecord.reg_date);
                cmd.Parameters.AddWithValue("@Firstname", InsertRecord.Firstname);
                cmd.Parameters.AddWithValue("@Middlename", InsertRecord.Middlename);
                cmd.Parameters.AddWithValue("@Lastname", InsertRecord.Lastname);
                cmd.Parameters.AddWithValue("@address", InsertRecord.address);
                cmd.Parameters.AddWithValue("@email", InsertRecord.email);
                cmd.Parameters.AddWithValue("@mobile", InsertRecord.mobile);
                cmd.Parameters.AddWithValue("@phone", InsertRecord.phone);
                cmd.Parameters.AddWithValue("@username", InsertRecord.username);
                cmd.Parameters.AddWithValue("@password", InsertRecord.password);
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@student_id", InsertRecord.student_id);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Sends every registration field plus Reg_no to registration_Update, so callers must
        /// supply the full record. A property left null is not passed as a value.
        /// </summary>
        [OperationContract]
        public int Update_Registration(registration InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("registration_Update", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                cmd.Parameters.AddWithValue("@reg_date", InsertRecord.reg_date);
                cmd.Parameters.AddWithValue("@Firstname", InsertRecord.Firstname);
                cmd.Parameters.AddWithValue("@Middlename", InsertRecord.Middlename);
                cmd.Parameters.AddWithValue("@Lastname", InsertRecord.Lastname);
                cmd.Parameters.AddWithValue("@address", InsertRecord.address);
                cmd.Parameters.AddWithValue("@email", InsertRecord.email);
                cmd.Parameters.AddWithValue("@mobile", InsertRecord.mobile);
                cmd.Parameters.AddWithValue("@phone", InsertRecord.phone);
                cmd.Parameters.AddWithValue("@username", InsertRecord.username);
                cmd.Parameters.AddWithValue("@password", InsertRecord.password);
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@student_id", InsertRecord.student_id);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);

                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Loads one registration by Reg_no and returns null when no row matches.
        /// </summary>
        [OperationContract]
        public registration getRegistration(int Regno)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                SqlCommand cmd;

                registration reg = null;
                // This select includes the password column, which getRegistrationDetails leaves
                // out. Reg_no is not selected, so the returned object's Reg_no keeps its default.
                cmd = new SqlCommand("select reg_date,Firstname,Middlename,Lastname,address,email,mobile,phone,username,password,category_id,class_Id,student_id,status,OrgId from registration where Reg_no=@Reg_no ");
                cmd.Parameters.AddWithValue("@Reg_no", Regno);

                conn.Open();
                cmd.Connection = conn;

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    // HasRows guards the single Read. If several rows matched, only the first is
                    // mapped.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        reg = new registration();

                        // The direct casts throw InvalidCastException when a column holds DBNull,
                        // so every selected column must be non-null for the mapping to succeed.
                        reg.reg_date = (DateTime)(dr["reg_date"]);
                        reg.Firstname = (string)(dr["Firstname"]);
                        reg.Middlename = (string)(dr["Middlename"]);
                        reg.Lastname = (string)(dr["Lastname"]);
                        reg.address = (string)(dr["address"]);
                        reg.email = (string)(dr["email"]);
                        reg.mobile = (string)(dr["mobile"]);
                        reg.phone = (string)(dr["phone"]);
                        reg.username = (string)(dr["username"]);
                        reg.password = (string)(dr["password"]);
                        reg.category_id = (int)(dr["category_id"]);
                        reg.class_Id = (int)(dr["class_Id"]);
                        reg.student_id = (int)(dr["student_id"]);
                        reg.status = (string)(dr["status"]);
                        reg.OrgId = (int)(dr["OrgId"]);
                    }
                }
                conn.Close();
                return reg;
            }
        }

        /// <summary>
        /// Lists the registrations of one organisation. Reg_no is included and the password column
        /// is left out, so each returned object's password stays null.
        /// </summary>
        [OperationContract]
        public List<registration> getRegistrationDetails(int OrgId)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select Reg_no,reg_date,Firstname,Middlename,Lastname,address,email,mobile,phone,username,category_id,class_Id,student_id,status,OrgId from registration where OrgId=@OrgId ");
                cmd.Parameters.AddWithValue("@OrgId", OrgId);
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);
                var test = from row in dt.AsEnumerable()
                           select new registration
                           {
                               // The int and DateTime columns are read through non-nullable Field
                               // calls, which throw on DBNull. The string columns may be null.
                               Reg_no = row.Field<int>("Reg_no"),
                               reg_date = row.Field<DateTime>("reg_date"),
                               Firstname = row.Field<string>("Firstname"),
                               Middlename = row.Field<string>("Middlename"),
                               Lastname = row.Field<string>("Lastname"),
                               address = row.Field<string>("address"),
                               email = row.Field<string>("email"),
                               mobile = row.Field<string>("mobile"),
                               phone = row.Field<string>("phone"),
                               username = row.Field<string>("username"),
                               category_id = row.Field<int>("category_id"),
                               class_Id = row.Field<int>("class_Id"),
                               student_id = row.Field<int>("student_id"),
                               status = row.Field<string>("status"),
                               OrgId = row.Field<int>("OrgId"),
                           };
                conn.Close();
                return test.ToList();
            }
        }

        /// <summary>
        /// Returns exams of the given category, class and testType, with status 'Y', in which the
        /// student has at least one exam_result row.
        /// </summary>
        [OperationContract]
        public List<exam_master> getExamListWritten(int studentid,int categoryid,int courseid,string testType)
        {
          using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                // The join yields one row per stored answer, and the GROUP BY over every selected
                // column collapses them to one row per exam. For example, an exam with 20 answer
                // rows for this student comes back once.
                SqlCommand cmd = new SqlCommand("select em.exam_id,em.exam_name,em.exam_date,em.duration_min,em.start_time,em.IsExactTime,em.subjects,IsExactDate from (exam_master em inner join exam_result er on er.exam_id=em.exam_id) where er.Reg_no=@Reg_no and em.category_id=@category_id and em.class_Id=@class_Id and em.status='Y' and em.testType=@testType group by em.exam_id,em.exam_name,em.exam_date,em.duration_min,em.start_time,em.IsExactTime,em.subjects,em.IsExactDate");
                cmd.Parameters.AddWithValue("@Reg_no", studentid);
                cmd.Parameters.AddWithValue("@category_id", categoryid);
                cmd.Parameters.AddWithValue("@class_Id", courseid);
                // A null testType would leave the parameter unset, so it is replaced with an empty
                // string. That value matches only exams stored with an empty testType.
                cmd.Parameters.AddWithValue("@testType", (object)testType ?? "");
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);
                var test = from row in dt.AsEnumerable()
                           select new exam_master
                           {
                               exam_id = row.Field<int>("exam_id"),
                               exam_name = row.Field<string>("exam_name"),
                               exam_date = row.IsNull("exam_date") ? DateTime.MinValue : row.Field<DateTime>("exam_date"),
                               duration_min = row.Field<int>("duration_min"),
                               start_time = row.IsNull("start_time") ? DateTime.MinValue : row.Field<DateTime>("start_time"),
                               IsExactTime = row.Field<string>("IsExactTime"),
                               subjects = row.Field<string>("subjects"),
                               IsExactDate = row.Field<string>("IsExactDate"),
                               string_exam_date = row.IsNull("exam_date") ? "" : row.Field<DateTime>("exam_date").ToString("dd/MM/yyyy"),
                               string_start_time = row.IsNull("start_time") ? "" : row.Field<DateTime>("start_time").ToString("hh:mm tt")
                           };
                conn.Close();
                return test.ToList();
            }
        }

        /// <summary>
        /// Complements getExamListWritten: it uses the same filters but keeps only exams with no
        /// exam_result row for this student.
        /// </summary>
        [OperationContract]
        public List<exam_master> getExamListTobeWritten(int studentid, int categoryid, int courseid, string testType)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                // NOT IN with the subquery removes every exam the student has any result row for,
                // even a single answer row.
                SqlCommand cmd = new SqlCommand("select exam_id,exam_name,exam_date,duration_min,start_time,IsExactTime,subjects,IsExactDate from exam_master where category_id=@category_id and class_Id=@class_Id and testType=@testType and status='Y' and exam_id not in (select exam_id from exam_result where Reg_no=@Reg_no)");
                cmd.Parameters.AddWithValue("@category_id", categoryid);
                cmd.Parameters.AddWithValue("@class_Id", courseid);
                cmd.Parameters.AddWithValue("@testType", (object)testType ?? "");
                cmd.Parameters.AddWithValue("@Reg_no", studentid);
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);
                var test = from row in dt.AsEnumerable()
                           select new exam_master
                           {
                               exam_id = row.Field<int>("exam_id"),
                               exam_name = row.Field<string>("exam_name"),
                               exam_date = row.IsNull("exam_date") ? DateTime.MinValue : row.Field<DateTime>("exam_date"),
                               duration_min = row.Field<int>("duration_min"),
                               start_time = row.IsNull("start_time") ? DateTime.MinValue : row.Field<DateTime>("start_time"),
                               subjects = row.Field<string>("subjects"),
                               string_exam_date = row.IsNull("exam_date") ? "" : row.Field<DateTime>("exam_date").ToString("dd/MM/yyyy"),
                               string_start_time = row.IsNull("start_time") ? "" : row.Field<DateTime>("start_time").ToString("hh:mm tt"),
                               IsExactTime = row.Field<string>("IsExactTime"),
                               IsExactDate = row.Field<string>("IsExactDate")
                           };
                conn.Close();
                return test.ToList();
            }
        }

        /// <summary>
        /// Returns the question text and four choices linked to an exam through exam_trans, only
        /// when the exam's status equals the given status. The answer column is not selected.
        /// </summary>
        [OperationContract]
        public List<practice_questions> getExamsQuestionsOnly(int examid, string status)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                // The inner joins drop exam_trans rows whose QId has no matching
                // practice_questions row. No ORDER BY is given.
                SqlCommand cmd = new SqlCommand("select et.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four from ((exam_trans  et inner join exam_master em on em.exam_id=et.exam_id) inner join practice_questions pq on pq.QId=et.QId) where em.exam_id=@exam_id and em.status=@status");
                cmd.Parameters.AddWithValue("@exam_id", examid);
                cmd.Parameters.AddWithValue("@status", (object)status ?? "");
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);
                var test = from row in dt.AsEnumerable()
                           select new practice_questions
                           {
                               QId = row.Field<int>("QId"),
                               question = row.Field<string>("question"),
                               choice_one = row.Field<string>("choice_one"),
                               choice_two = row.Field<string>("choice_two"),
                               choice_three = row.Field<string>("choice_three"),
                               choice_four = row.Field<string>("choice_four"),
                           };
                conn.Close();
                return test.ToList();
            }
        }

        /// <summary>
        /// Stores a student's answers for an exam through exam_result_Insert. QIds, ans_givens,
        /// ans_times and ordernos are each sent as one value, so how they are split is up to the
        /// procedure. Rows it creates make the exam appear in getExamListWritten and getTestView.
        /// </summary>
        [OperationContract]
        public int Insert_ExamResult(exam_result InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("exam_result_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@exam_id", InsertRecord.exam_id);
                cmd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                cmd.Parameters.AddWithValue("@QIds", InsertRecord.QIds);
                cmd.Parameters.AddWithValue("@ans_givens", InsertRecord.ans_givens);
                cmd.Parameters.AddWithValue("@ans_times", InsertRecord.ans_times);
                cmd.Parameters.AddWithValue("@ordernos", InsertRecord.ordernos);
                
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                int Return = (int)cmd.Parameters["@Return"].Value;

                return Return;
            }
        }

        /// <summary>
        /// Builds one score summary per exam the student has result rows for. Each summary holds
        /// the total, right and unanswered counts, plus the exam name, subjects, testType and
        /// latest answer time.
        /// </summary>
        [OperationContract]
        public List<exam_result> getTestView(int studentid)
        {
          using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();
                // count(er.QId) counts this student's result rows per exam. rtans counts rows
                // whose ans_given equals practice_questions.answer; a null ans_given never
                // compares equal, so unanswered rows fall only into nullans. For example, 10 rows
                // with 6 matching and 2 null give totalqs 10, rtans 6 and nullans 2.
                SqlCommand cmd = new SqlCommand("select em.exam_id,count(er.QId) as totalqs,(select count(*) from exam_result err inner join practice_questions pq on pq.QId=err.QId where err.exam_id=em.exam_id and err.Reg_no=@Reg_no and err.ans_given=pq.answer) as rtans,(select count(*) from exam_result err inner join practice_questions pq on pq.QId=err.QId where err.exam_id=em.exam_id and err.Reg_no=@Reg_no and err.ans_given is null) as nullans from exam_master em inner join exam_result er on er.exam_id=em.exam_id where er.Reg_no=@Reg_no  group by em.exam_id");
                cmd.Parameters.AddWithValue("@Reg_no", studentid);
                conn.Open();
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);

                // The second query reuses the open connection and the same adapter. It returns
                // every result row newest first, so the details can be merged by exam_id below.
                cmd = new SqlCommand("select em.exam_id,em.exam_name,er.ans_time,em.subjects,em.testType from exam_master em inner join exam_result er on em.exam_id=er.exam_id where er.Reg_no=@Reg_no order by er.ans_time desc");
                cmd.Parameters.AddWithValue("@Reg_no", studentid);
                cmd.Connection = conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(dt1);

                // These columns are added after Fill and start as DBNull in every row. ans_time is
                // typed DateTime so Field<DateTime> can read it later.
                dt.Columns.Add("exam_name");
                dt.Columns.Add("ans_time", typeof(DateTime));
                dt.Columns.Add("subjects");
                dt.Columns.Add("testType");

                foreach (DataRow row in dt.Rows)
                {
                    // The filter is built as text such as "exam_id=12". Select without a sort
                    // keeps dt1's row order, so examRows[0] is the row with the latest ans_time
                    // for that exam.
                    var examRows = dt1.Select("exam_id=" + row["exam_id"]);
                    // Both queries join the same tables with the same Reg_no filter, so each exam
                    // in dt has matching rows here. The Length check guards the indexer.
                    if (examRows.Length > 0)
                    {
                        row["exam_name"] = examRows[0]["exam_name"];
                        row["ans_time"] = examRows[0]["ans_time"];
                        row["subjects"] = examRows[0]["subjects"];
                        row["testType"] = examRows[0]["testType"];
                    }
                }

                var test = from row in dt.AsEnumerable()
                           select new exam_result
                           {
                               exam_id = row.Field<int>("exam_id"),
                               totalqs = row.Field<int>("totalqs"),
                               rightans = row.Field<int>("rtans"),
                               nullans = row.Field<int>("nullans"),
                               exam_name = row.Field<string>("exam_name"),
                               ans_time = row.Field<DateTime>("ans_time").Date,
                               ans_times = row.Field<DateTime>("ans_time").ToString("dd/MM/yyyy hh:mm tt"),
                               subjects = row.Field<string>("subjects"),
                               testType = row.Field<string>("testType")
                           };
                conn.Close();
                return test.ToList();
            }
        }
    }
}
