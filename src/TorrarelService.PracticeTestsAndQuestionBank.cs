/*
 * Exposes service operations that read and write practice-test data in SQL Server: exam reviews,
 * test types, chapter and topic templates, per-criterion question counts, video links,
 * question-group titles and questions. Each read opens a connection from
 * ConnectionClass.GetConnection, fills a DataTable through a SqlDataAdapter, and maps the rows
 * into model objects with a LINQ query. The query is turned into a list after the connection is
 * closed. Each write calls a stored procedure and returns or translates its integer return value.
 * Insert_Exam_Master_Auto first draws distinct questions for a blueprint through QGenerator, which
 * picks random indexes with RndGen and the shared rnd. getChapterWiseTest_Template places the
 * topic rows from getChapterWiseSubList under each chapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using FenviTo.Database;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Static, so every call on every service instance shares this one generator. RndGen locks
        /// on it because a System.Random instance must not be used by several threads at once.
        /// </summary>
        private static readonly Random rnd = new Random();

        /// <summary>
        /// Returns one row per question of the exam that the student answered, joined with the
        /// question text and the student's answer, in the order held in exam_result.orderno. Rows
        /// come only from questions present in exam_trans, exam_master, practice_questions and
        /// exam_result for that exam and Reg_no. An unknown exam or student gives an empty list.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<practice_questions> getReView(int examid, int studentid)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select et.QId,pq.question,pq.choice_one,pq.choice_two,pq.choice_three,pq.choice_four,pq.answer,pq.answer_explanation,er.ans_given,er.orderno,er.ans_time from (((exam_trans  et inner join exam_master em on em.exam_id=et.exam_id) inner join practice_questions pq on pq.QId=et.QId) inner join exam_result er on er.QId=et.QId and er.exam_id=et.exam_id) where em.exam_id=" + examid + " and er.Reg_no=" + studentid + "  order by er.orderno");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                // The query is deferred and runs at ToList after conn.Close. That works because it
                // reads the already filled DataTable, not the connection.
                var records = from row in dtble.AsEnumerable()
                              select new practice_questions()
                              {
                                  // Field<int> and Field<DateTime> throw when the column holds
                                  // NULL, so a NULL QId, orderno or ans_time fails the whole call.
                                  // The string columns come back as null instead.
                                  QId = row.Field<int>("QId"),
                                  question = row.Field<string>("question"),
                                  choice_one = row.Field<string>("choice_one"),
                                  choice_two = row.Field<string>("choice_two"),
                                  choice_three = row.Field<string>("choice_three"),
                                  choice_four = row.Field<string>("choice_four"),
                                  answer = row.Field<string>("answer"),
                                  answer_explanation = row.Field<string>("answer_explanation"),
                                  ans_given = row.Field<string>("ans_given"),
                                  orderno = row.Field<int>("orderno"),
                                  AnsTime = row.Field<DateTime>("ans_time")
                              };
                conn.Close();

                List<practice_questions> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Returns one exam_master per testTypes row of the organization, with only testType set;
        /// all other fields keep their defaults. An organization with no rows gives an empty list.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<exam_master> getTestTypes(int org)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select testType from testTypes where OrgId=" + org);

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                var records = from row in dtble.AsEnumerable()
                              select new exam_master()
                              {
                                  testType = row.Field<string>("testType")
                              };
                conn.Close();

                List<exam_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Builds a chapter list for a subject: each distinct chapter that has a criteria_master
        /// row with the given status, ordered by chapter orderno. Each chapter carries its topics
        /// from getChapterWiseSubList.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<criteria_master> getChapterWiseTest_Template(int subjectid, int org, string Status)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select chm.chapter_id,chm.chapter_description,chm.orderno from criteria_master cm inner join chapter_master chm on chm.chapter_id=cm.chapter_id  where subject_Id=" + subjectid + " and cm.status=@Status group by chm.chapter_id,chm.chapter_description,chm.orderno order by chm.orderno");
                // A null Status is sent as an empty string, so it matches rows whose status is ''
                // rather than rows where status is NULL. The cast to object lets the null check
                // work on any value.
                comd.Parameters.AddWithValue("@Status", (object)Status ?? "");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                // Loaded before the projection so each chapter filters an in-memory list instead
                // of querying again. It opens a second connection while conn is still open. Its
                // topics are filtered by status 'Y' whatever Status is passed here.
                var subList = getChapterWiseSubList(subjectid);

                var records = from row in dtble.AsEnumerable()
                              select new criteria_master()
                              {
                                  chapter_id = row.Field<int>("chapter_id"),
                                  chapter_description = row.Field<string>("chapter_description"),
                                  orderno = row.Field<int>("orderno"),
                                  criteriamaster = subList.Where(tt => tt.chapter_id == row.Field<int>("chapter_id")).ToList()
                              };
                conn.Close();

                List<criteria_master> RecordList = records.ToList();
                return RecordList;
            }

        }
        /// <summary>
        /// Returns the topics of a subject that have status 'Y' criteria, ordered by topic orderno,
        /// with the chapter each belongs to. Grouping includes chapter_id, so a topic used under
        /// two chapters appears once per chapter.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<criteria_master> getChapterWiseSubList(int subjectid)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                // noq counts criteria_questions rows for every criteria_master row of the topic.
                // The status filter applies only to the outer query, so criteria with other
                // statuses are still counted. COUNT(*) yields an int, which matches Field<int>.
                SqlCommand comd = new SqlCommand("select chm.topic_id,chm.topic_description,chm.orderno,cm.chapter_id,(select COUNT(*) from criteria_questions where Criteria_Id in(select Criteria_Id from criteria_master where topic_id=chm.topic_id)) as noq from criteria_master cm inner join topic_master chm on chm.topic_id=cm.topic_id  where subject_Id=" + subjectid + " and cm.status='Y' group by chm.topic_id,chm.topic_description,chm.orderno,cm.chapter_id order by chm.orderno");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);
                var records = from row in dtble.AsEnumerable()
                              select new criteria_master()
                              {
                                  topic_id = row.Field<int>("topic_id"),
                                  topic_description = row.Field<string>("topic_description"),
                                  orderno = row.Field<int>("orderno"),
                                  chapter_id = row.Field<int>("chapter_id"),
                                  noq = row.Field<int>("noq")
                              };
                conn.Close();

                List<criteria_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Returns how many questions each criterion of an organization holds, split by priority
        /// and question type. Callers can compare these counts with a blueprint before generating a
        /// test.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<criteria_master> getCriteriaWiseCount(int orgid)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                // Example: criterion 9 with three priority-1 type-2 questions and one priority-2
                // type-2 question gives two rows, with noq 3 and noq 1. Criteria with no questions
                // produce no row because of the inner join.
                SqlCommand comd = new SqlCommand("select cq.Criteria_Id,cq.priority_id,cq.qtype_id,count(cq.QId)as noq from criteria_questions cq inner join criteria_master cm on cm.Criteria_Id= cq.Criteria_Id  where cm.OrgId=" + orgid + " group by cq.Criteria_Id,cq.priority_id,cq.qtype_id");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);
                var records = from row in dtble.AsEnumerable()
                              select new criteria_master()
                              {
                                  Criteria_Id = row.Field<int>("Criteria_Id"),
                                  priority_id = row.Field<int>("priority_id"),
                                  qtype_id = row.Field<int>("qtype_id"),
                                  noq = row.Field<int>("noq")
                              };
                conn.Close();

                List<criteria_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Creates an exam through exam_master_manual_Insert with questions drawn at random from
        /// InsertRecord.blueprint. It returns 3 when nothing could be drawn; otherwise it returns
        /// the procedure's return value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_Exam_Master_Auto(exam_master InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("exam_master_manual_Insert", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                comd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);
                comd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                comd.Parameters.AddWithValue("@duration_min", InsertRecord.duration_min);
                comd.Parameters.AddWithValue("@start_time", InsertRecord.start_time);
                comd.Parameters.AddWithValue("@IsExactTime", InsertRecord.IsExactTime);
                comd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                comd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                comd.Parameters.AddWithValue("@Reg_no", InsertRecord.Reg_no);
                comd.Parameters.AddWithValue("@subjects", InsertRecord.subjects);
                comd.Parameters.AddWithValue("@Qseltype", InsertRecord.Qseltype);
                comd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                comd.Parameters.AddWithValue("@status", InsertRecord.status);
                String Qids = "";
                String crids = "";
                // Questions are drawn before the procedure runs. An empty draw returns 3 without
                // executing anything, and the using block still disposes the opened connection.
                var qids = QGenerator(InsertRecord.blueprint);
                if (qids.Count == 0) return 3;
                // Builds two parallel lists: the nth criterion id belongs to the nth question id.
                // Example: picks (Criteria 5, QId 12) and (Criteria 5, QId 30) give crids "5,5,"
                // and Qids "12,30,".
                foreach (var item in qids)
                {
                    crids += item.Criteria_Id + ",";
                    Qids += item.QId + ",";
                }
                // qids holds at least one item here, so each string ends in exactly one comma to
                // drop, giving "5,5" and "12,30".
                crids = crids.Substring(0, crids.Length - 1);
                Qids = Qids.Substring(0, Qids.Length - 1);
                if (crids.Split(',').Count() != Qids.Split(',').Count()) return 3;
                // criteriaids, reqs, prioritids and qtypeids are passed through from the caller
                // unchanged. qcriterias and qids carry the pairs actually drawn, which can be
                // fewer than the blueprint asked for.
                comd.Parameters.AddWithValue("@criteriaids", InsertRecord.criteriaids);
                comd.Parameters.AddWithValue("@reqs", InsertRecord.reqs);
                comd.Parameters.AddWithValue("@qcriterias", crids);
                comd.Parameters.AddWithValue("@qids", Qids);
                comd.Parameters.AddWithValue("@IsExactDate", InsertRecord.IsExactDate);
                comd.Parameters.AddWithValue("@testType", InsertRecord.testType);
                comd.Parameters.AddWithValue("@priorities", InsertRecord.prioritids);
                comd.Parameters.AddWithValue("@qtypeids", InsertRecord.qtypeids);
                // Filled with the procedure's RETURN value after ExecuteNonQuery, and read back as
                // int.
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }

        }
        /// <summary>
        /// Draws questions for every blueprint entry into one list, so a question already chosen
        /// for an earlier entry is not chosen again. For each entry, getALLQsIds supplies the
        /// candidates for its Criteria_Id, priority_id and qtype_id, and item.req slots are filled
        /// by random picks. Duplicates are detected with List.Contains, so they follow
        /// practice_questions equality.
        /// </summary>
        private List<practice_questions> QGenerator(List<criteria_master> blueprint)
        {
            List<practice_questions> qlist1 = new List<practice_questions>();
            foreach (var item in blueprint)
            {
                List<practice_questions> qlist = getALLQsIds(item.Criteria_Id, item.priority_id, item.qtype_id);
                int count = qlist.Count();
                // An entry with no candidates is skipped and adds nothing, even if its req is
                // positive.
                if (count == 0) continue;
                int itemCount = 0;
                // One pass per required question. A req of 0 or less draws nothing for this entry.
                for (int k = 1; k <= item.req; k++)
                {
                    // Reset per slot, so each slot gets its own allowance of failed attempts.
                    itemCount = 0;
                    while (true)
                    {
                        // Uniform index in 0..count-1. For example, count 5 gives an index from 0
                        // to 4.
                        int rnogen = RndGen(0, count - 1);
                        var item1 = qlist[rnogen];
                        if (!qlist1.Contains(item1))
                        {
                            qlist1.Add(item1);
                        }
                        else if (rnogen + 1 < count)
                        {
                            // The random pick was already taken, so its right-hand neighbour is
                            // tried. Example: count 5, pick 2 taken, index 3 is tried.
                            item1 = qlist[rnogen + 1];
                            if (!qlist1.Contains(item1))
                            {
                                qlist1.Add(item1);
                            }
                            else
                            {
                                // Both the pick and the neighbour are taken, so the attempt is
                                // counted and a new draw is made. Failures 1 to 11 retry; the 12th
                                // leaves the loop through the break, and that slot stays unfilled.
                                itemCount++;
                                if (itemCount <= 11) continue;
                            }
                        }
                        else if (rnogen - 1 >= 0)
                        {
                            // Reached only when the pick was the last index, so the left neighbour
                            // is tried. Example: count 5, pick 4 taken, index 3 is tried.
                            item1 = qlist[rnogen - 1];
                            if (!qlist1.Contains(item1))
                            {
                                qlist1.Add(item1);
                            }
                            else
                            {
                                itemCount++;
                                if (itemCount <= 11) continue;
                            }
                        }
                        else if (rnogen + 2 < count)
                        {
                            item1 = qlist[rnogen + 2];
                            if (!qlist1.Contains(item1))
                            {
                                qlist1.Add(item1);
                            }
                            else
                            {
                                itemCount++;
                                if (itemCount <= 11) continue;
                            }
                        }
                        else if (rnogen - 2 >= 0)
                        {
                            item1 = qlist[rnogen - 2];
                            if (!qlist1.Contains(item1))
                            {
                                qlist1.Add(item1);
                            }
                            else
                            {
                                itemCount++;
                                if (itemCount <= 11) continue;
                            }
                        }
                        else
                        {
                            // Reached when the candidate list holds a single question that is
                            // already taken. Each retry draws the same index, so the slot ends
                            // unfilled after the 12th counted attempt.
                            itemCount++;
                            if (itemCount <= 11) continue;
                        }
                        // Reached after a question was added, or after the failure limit is
                        // passed; either way the current slot is finished.
                        break;
                    }
                }
            }
            // Can hold fewer than the sum of all req values when candidates run short or repeated
            // picks collide.
            return qlist1;
        }
        /// <summary>
        /// Returns a random integer from min to max, both inclusive, using the shared generator.
        /// </summary>
        private static int RndGen(int min, int max)
        {
            int retVal;
            // Serializes access to the shared Random across concurrent service calls.
            lock (rnd)
            {
                // Next excludes its upper bound, so passing max + 1 makes max itself reachable.
                // RndGen(0, 4) returns 0, 1, 2, 3 or 4.
                retVal = rnd.Next(min, max + 1);
            }
            if (retVal == max + 1) return max;
            else return retVal;
        }
        /// <summary>
        /// Adds a video link for a criterion through video_links_Insert and returns the procedure's
        /// return value as is.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_VideoLink(VideoLinks InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("video_links_Insert", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                comd.Parameters.AddWithValue("@Criteria_Id", InsertRecord.Criteria_Id);
                comd.Parameters.AddWithValue("@url", InsertRecord.url);
                comd.Parameters.AddWithValue("@caption", InsertRecord.caption);
                comd.Parameters.AddWithValue("@status", InsertRecord.status);
                comd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }
        }
        /// <summary>
        /// Updates the link identified by id. Criteria_Id is not sent, so the link's criterion
        /// cannot be changed here. Returns the procedure's return value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Update_VideoLink(VideoLinks InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("video_links_Update", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                comd.Parameters.AddWithValue("@id", InsertRecord.id);
                comd.Parameters.AddWithValue("@url", InsertRecord.url);
                comd.Parameters.AddWithValue("@caption", InsertRecord.caption);
                comd.Parameters.AddWithValue("@status", InsertRecord.status);
                comd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }
        }
        /// <summary>
        /// Deletes by InsertRecord.id only; the other fields of the record are ignored. Returns the
        /// procedure's return value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_VideoLink(VideoLinks InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("video_links_Delete", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                comd.Parameters.AddWithValue("@id", InsertRecord.id);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }

        }
        /// <summary>
        /// Lists the video links of a criterion in orderno order, with all statuses included. An
        /// unknown criterion gives an empty list.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<VideoLinks> getVideoLinkList(int criteriaid)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select id,url,caption,orderno,status from video_links where Criteria_Id=" + criteriaid + " order by orderno");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                // orderno is read as Int16, so the column must come back as smallint; any other
                // type makes Field throw InvalidCastException.
                var records = from row in dtble.AsEnumerable()
                              select new VideoLinks()
                              {
                                  id = row.Field<int>("id"),
                                  url = row.Field<string>("url"),
                                  caption = row.Field<string>("caption"),
                                  orderno = row.Field<Int16>("orderno"),
                                  status = row.Field<string>("status")
                              };
                conn.Close();

                List<VideoLinks> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Lists the question-group categories of an organization that have the given status. A
        /// null status is sent as an empty string.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<e_title_master> getQuestionsGroupCategories(int org, string status)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select Qgroup_Id,QG_description from e_question_Group_categories where OrgId=" + org + " and status=@status");
                comd.Parameters.AddWithValue("@status", status ?? "");

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                // e_title_master serves only as an id and text pair here: Title_Id holds Qgroup_Id
                // and Title holds QG_description.
                var records = from row in dtble.AsEnumerable()
                              select new e_title_master()
                              {
                                  Title_Id = row.Field<int>("Qgroup_Id"),
                                  Title = row.Field<string>("QG_description")
                              };
                conn.Close();

                List<e_title_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Lists the titles of an organization for one question group.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<e_title_master> getTitles(int org, int qgroup)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                // qgroup is matched against the subject_Id column, the same column getSingleTitle
                // returns as subject_Id.
                SqlCommand comd = new SqlCommand("select Title_Id,Title,subject_Id,DOC from e_title_master where OrgId=" + org + " and subject_Id=" + qgroup);

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                var records = from row in dtble.AsEnumerable()
                              select new e_title_master()
                              {
                                  Title_Id = row.Field<int>("Title_Id"),
                                  Title = row.Field<string>("Title"),
                                  subject_Id = row.Field<int>("subject_Id"),
                                  DOC = row.Field<DateTime>("DOC")
                              };
                conn.Close();

                List<e_title_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Creates a title through e_title_master_Insert and translates the result for the caller.
        /// On success it returns the new Title_Id, so callers can attach questions to it.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_Title(e_title_master InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("e_title_master_Insert", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                // Output parameter with no input value, filled by the procedure with the new
                // title's id.
                comd.Parameters.Add("@Title_Id", SqlDbType.Int).Direction = ParameterDirection.Output;
                comd.Parameters.AddWithValue("@Title", InsertRecord.Title);
                comd.Parameters.AddWithValue("@DOC", InsertRecord.DOC);
                comd.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                comd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                comd.Parameters.AddWithValue("@User_ID", InsertRecord.User_ID);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                var ReturnVal = (int)comd.Parameters["@Return"].Value;
                // Procedure return 1 yields the new Title_Id (for example 57), return 3 yields -2,
                // and any other return yields -1. The output parameter is read only in the success
                // case.
                if (ReturnVal == 1)
                {
                    ReturnVal = (int)comd.Parameters["@Title_Id"].Value;
                    return ReturnVal;
                }
                else if (ReturnVal == 3)
                    return -2;
                return -1;
            }
        }
        /// <summary>
        /// Returns every e_title_master row with the given Title_Id, without Title_Id or OrgId set.
        /// A missing id gives an empty list rather than null.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<e_title_master> getSingleTitle(int Title_Id)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select Title,subject_Id,DOC from e_title_master where Title_Id=" + Title_Id);

                conn.Open();

                comd.Connection = conn;
                adapt.SelectCommand = comd;
                adapt.Fill(dtble);

                var records = from row in dtble.AsEnumerable()
                              select new e_title_master()
                              {
                                  Title = row.Field<string>("Title"),
                                  subject_Id = row.Field<int>("subject_Id"),
                                  DOC = row.Field<DateTime>("DOC")
                              };
                conn.Close();

                List<e_title_master> RecordList = records.ToList();
                return RecordList;
            }
        }
        /// <summary>
        /// Saves a question with one of three procedures chosen from isTitle and Question_ID, and
        /// returns that procedure's return value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_e_questions(e_Questions InsertRecord)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd;
                // The comparison is ordinal and case-sensitive. "Y" with Question_ID 0 inserts,
                // "Y" with any other id modifies that question, and anything else, including "y"
                // or null, uses the criteria insert, where Question_ID is not sent.
                if (InsertRecord.isTitle == "Y")
                {
                    if (InsertRecord.Question_ID == 0)
                    {
                        comd = new SqlCommand("e_Questions_Insert", Conn);
                        comd.CommandType = CommandType.StoredProcedure;
                    }
                    else
                    {
                        comd = new SqlCommand("e_Questions_Modify", Conn);
                        comd.CommandType = CommandType.StoredProcedure;
                        comd.Parameters.AddWithValue("@Question_ID", InsertRecord.Question_ID);
                    }
                }
                else
                {
                    comd = new SqlCommand("e_Questions_criteria_Insert", Conn);
                    comd.CommandType = CommandType.StoredProcedure;
                }
                comd.Parameters.AddWithValue("@Title_ID", InsertRecord.Title_ID);
                comd.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                comd.Parameters.AddWithValue("@question", InsertRecord.question);
                comd.Parameters.AddWithValue("@choice_one", InsertRecord.choice_one);
                comd.Parameters.AddWithValue("@choice_two", InsertRecord.choice_two);
                comd.Parameters.AddWithValue("@choice_three", InsertRecord.choice_three);
                comd.Parameters.AddWithValue("@choice_four", InsertRecord.choice_four);
                comd.Parameters.AddWithValue("@choice_five", InsertRecord.choice_five);
                comd.Parameters.AddWithValue("@choice_six", InsertRecord.choice_six);
                comd.Parameters.AddWithValue("@answer", InsertRecord.answer);
                comd.Parameters.AddWithValue("@answer_explanation", InsertRecord.answer_explanation);
                comd.Parameters.AddWithValue("@answer_type", InsertRecord.answer_type);
                // 0 stands for no reference and is stored as NULL, so a real reference id of 0
                // cannot be saved.
                if (InsertRecord.Reference_id == 0)
                    comd.Parameters.AddWithValue("@Reference_id", DBNull.Value);
                else
                    comd.Parameters.AddWithValue("@Reference_id", InsertRecord.Reference_id);
                comd.Parameters.AddWithValue("@User_ID", InsertRecord.User_ID);
                comd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                comd.Parameters.AddWithValue("@isTitle", InsertRecord.isTitle);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }

        }
        /// <summary>
        /// Deletes a question through e_Questions_Delete, passing the criterion and organization
        /// along with the id, and returns the procedure's return value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_e_questions(int Question_ID, int Criteria_Id, int OrgId)
        {
            using (SqlConnection Conn = ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand comd = new SqlCommand("e_Questions_Delete", Conn);
                comd.CommandType = CommandType.StoredProcedure;
                comd.Parameters.AddWithValue("@Question_ID", Question_ID);
                comd.Parameters.AddWithValue("@Criteria_Id", Criteria_Id);
                comd.Parameters.AddWithValue("@OrgId", OrgId);
                comd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                comd.ExecuteNonQuery();
                int ReturnVal = (int)comd.Parameters["@Return"].Value;
                return ReturnVal;
            }

        }

        /// <summary>
        /// Loads one title question by id, or returns null when no row with that id has isTitle
        /// 'Y'.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public e_Questions get_e_QuestionById(int Question_ID)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dtble = new DataTable();
                SqlDataAdapter adapt = new SqlDataAdapter();
                SqlCommand comd = new SqlCommand("select Question_ID,qtype_id,question,choice_one,choice_two,choice_three,choice_four,choice_five,choice_six,answer_type,answer,answer_explanation from e_Questions where Question_ID=" + Question_ID + " and isTitle='Y'");



                conn.Open();



                comd.Connection = conn;

                SqlDataReader reader = comd.ExecuteReader();
                e_Questions Questions = null;
                using (reader)
                {
                    // Only the first row is read; any further rows with the same id are ignored.
                    if (reader.HasRows)
                    {

                        reader.Read();
                        // The direct casts throw InvalidCastException when a column is NULL, so
                        // every listed column, including choice_five and choice_six, must hold a
                        // value.
                        Questions = new e_Questions()
                        {
                            Question_ID = (int)reader["Question_ID"],
                            qtype_id = (int)reader["qtype_id"],
                            question = (String)reader["question"],
                            choice_one = (String)reader["choice_one"],
                            choice_two = (String)reader["choice_two"],
                            choice_three = (String)reader["choice_three"],
                            choice_four = (String)reader["choice_four"],
                            choice_five = (String)reader["choice_five"],
                            choice_six = (String)reader["choice_six"],
                            answer_type = (String)reader["answer_type"],
                            answer = (String)reader["answer"],
                            answer_explanation = (String)reader["answer_explanation"]
                        };
                    } 
                }
                conn.Close();

                // Still null when the reader had no rows.
                return Questions;
            }
        }
    }
}
