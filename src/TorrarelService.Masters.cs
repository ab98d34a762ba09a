/*
 * Reads and maintains organisation-scoped lookup rows for topics, priorities, question types and
 * grouping types, plus the criteria rows that tie a category, class, subject, chapter and topic
 * together, and exposes each operation as a WCF service call. Each method takes its own connection
 * from Database.ConnectionClass.GetConnection and disposes it in a using block, so calls share no
 * state and need no particular order. Writes run stored procedures and hand back the integer each
 * procedure RETURNs through a ReturnValue parameter. Reads build SELECT text with the integer ids
 * written into it and map the rows onto the model objects. Every query and every procedure call
 * receives the organisation id, which limits the rows it works on to one organisation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
namespace FenviTo
{
    public partial class TorrarelService
    {
        #region topicMaster

        /// <summary>
        /// Sends an edited topic to topic_master_Update, where topic_id and OrgId identify the row
        /// and description, status and orderno carry the new values. It returns the procedure's
        /// integer RETURN code unchanged, so that procedure defines what each code means.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Update_topic(topic_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                // ExecuteNonQuery needs an open connection, so the connection is opened first; the
                // using block closes and disposes it on return and also when the procedure throws.
                Conn.Open();
                SqlCommand Command = new SqlCommand("topic_master_Update", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@topic_Id", InsertRecord.topic_id);
                // AddWithValue infers the SQL type from the .NET value, so strings go as nvarchar
                // and ids and orderno as int. A null string gives a parameter whose Value is null,
                // and SqlClient then treats it as not supplied, so description and status need to
                // be non-null here.
                Command.Parameters.AddWithValue("@topic_description", InsertRecord.topic_description);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);

                // A ReturnValue parameter receives the integer from the procedure's RETURN
                // statement. SQL Server returns 0 when a procedure ends without an explicit
                // RETURN, so the value read below is still an int.
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                // The return value is filled in only after execution finishes, so this read has to
                // come after ExecuteNonQuery. The unboxing cast needs the value to be a boxed int.
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Removes a topic through topic_master_Delete. Only topic_id and OrgId are taken from the
        /// passed record and its other fields are ignored. The RETURN code comes back the same way
        /// as in the update.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_topic(topic_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("topic_master_Delete", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@topic_Id", InsertRecord.topic_id);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }

        

        /// <summary>
        /// Returns the topics of one organisation, sorted by orderno and, where orderno ties, by
        /// the status text. An organisation with no topics gives an empty list, not null.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<topic_master> gettopicList(int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

                // orgid is an int, so concatenation writes only its decimal digits into the SQL;
                // for orgid 7 the filter reads "where orgId=7  order by orderno,status".
                SqlCommand cmd = new SqlCommand("select topic_Id,topic_description,orderno,status from topic_master where orgId=" + orgid + "  order by orderno,status");
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                // Fill runs the query and copies all rows into the in-memory DataTable, so the
                // mapping below no longer reads from the database.
                adapter.Fill(table);


                // This query is deferred and runs only at ToList, after the connection is closed;
                // that still works because it enumerates the filled DataTable. Field<int> throws
                // on a NULL topic_Id or orderno, while Field<string> gives null for a NULL
                // description or status. OrgId is not selected, so it is left unset on each
                // object.
                var result = (from row in table.AsEnumerable()
                              select new topic_master
                              {
                                  topic_id = row.Field<int>("topic_Id"),
                                  topic_description = row.Field<string>("topic_description"),
                                  orderno = row.Field<int>("orderno"),
                                  status = row.Field<string>("status")
                              });
                Conn.Close();
                return result.ToList();
            }
        }


        /// <summary>
        /// Looks up one topic by id within one organisation. It returns null when no row matches,
        /// and the first row read when more than one matches.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public topic_master gettopic(int topic_id, int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                topic_master topic_master = null;


                SqlCommand Command;
                Command = new SqlCommand("select topic_Id,topic_description,orderno,status from topic_master where topic_Id=" + topic_id + " and orgId=" + orgid);
                Conn.Open();
                Command.Connection = Conn;
                // The reader is disposed before the connection is closed, because an open reader
                // keeps the connection busy.
                using (SqlDataReader reader = Command.ExecuteReader())
                {
                    // HasRows guards the single Read, so an empty result leaves the variable null
                    // instead of reading a row that does not exist.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // The indexer finds "topic_id" although the select names topic_Id, because
                        // SqlDataReader falls back to a case-insensitive name match. The direct
                        // casts throw InvalidCastException when a column is NULL, since the reader
                        // then returns DBNull.Value.
                        topic_master = new topic_master()
                        {
                            topic_description = (string)reader["topic_description"],
                            status = (string)reader["status"],
                            topic_id = (int)reader["topic_id"],
                            orderno = (int)reader["orderno"]
                        };
                    }
                }
                Conn.Close();
                return topic_master;
            }
        }

        #endregion

        #region priorityMaster

        /// <summary>
        /// Adds a priority through priority_master_Insert. No id is sent, so any key for the new
        /// row is made inside the database, and the caller receives whatever integer the procedure
        /// RETURNs.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_priority(priority_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("priority_master_Insert", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@priority_description", InsertRecord.priority_description);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);

                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Follows the topic update pattern for priorities: priority_id and OrgId pick the row, and
        /// description, status and orderno are the new values. It returns the procedure's RETURN
        /// code.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Update_priority(priority_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("priority_master_Update", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@priority_Id", InsertRecord.priority_id);
                Command.Parameters.AddWithValue("@priority_description", InsertRecord.priority_description);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);

                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Only priority_id and OrgId from the record reach priority_master_Delete; the
        /// description, status and order fields are not sent.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_priority(priority_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("priority_master_Delete", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@priority_Id", InsertRecord.priority_id);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Lists one organisation's priorities ordered by orderno and then by status text. The NULL
        /// rules are the same as in the topic list: NULL ids or orderno throw, and NULL strings
        /// become null.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<priority_master> getpriorityList(int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

                SqlCommand cmd = new SqlCommand("select priority_Id,priority_description,orderno,status from priority_master where orgId=" + orgid + "  order by orderno,status");
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(table);


                var result = (from row in table.AsEnumerable()
                              select new priority_master
                              {
                                  priority_id = row.Field<int>("priority_Id"),
                                  priority_description = row.Field<string>("priority_description"),
                                  orderno = row.Field<int>("orderno"),
                                  status = row.Field<string>("status")
                              });
                Conn.Close();
                return result.ToList();
            }
        }

        /// <summary>
        /// Reads the rows of the grouping_types table into grouping_master objects. Ordering, the
        /// empty-list result and the NULL handling match the topic list.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<grouping_master> getGroupingList(int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

                SqlCommand cmd = new SqlCommand("select Group_id,Group_description,orderno,status from grouping_types where orgId=" + orgid + "  order by orderno,status");
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(table);


                var result = (from row in table.AsEnumerable()
                              select new grouping_master
                              {
                                  Group_id = row.Field<int>("Group_id"),
                                  Group_description = row.Field<string>("Group_description"),
                                  orderno = row.Field<int>("orderno"),
                                  status = row.Field<string>("status")
                              });
                Conn.Close();
                return result.ToList();
            }
        }


        /// <summary>
        /// Fetches one priority by id and organisation. It returns null when nothing matches and
        /// uses only the first row when several match.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public priority_master getpriority(int priority_id,int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                priority_master priority_master = null;


                SqlCommand Command;
                Command = new SqlCommand("select priority_Id,priority_description,orderno,status from priority_master where priority_Id="+priority_id+" and orgId="+orgid);
                Conn.Open();
                Command.Connection = Conn;
                using (SqlDataReader reader = Command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // "priority_id" resolves against the selected priority_Id column through
                        // the reader's case-insensitive fallback. A NULL in any of the four
                        // columns makes its cast throw.
                        priority_master = new priority_master()
                        {
                            priority_description = (string)reader["priority_description"],
                            status = (string)reader["status"],
                            priority_id = (int)reader["priority_id"],
                            orderno = (int)reader["orderno"]
                        };
                    }
                }
                Conn.Close();
                return priority_master;
            }
        }


        #endregion

        #region questionType

        /// <summary>
        /// Adds a question type through questionType_Insert with description, status, orderno and
        /// OrgId. No id or isMCQ value is passed, so any values for those are set inside the
        /// database.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_questionType(questionType InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("questionType_Insert", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@qtype_description", InsertRecord.qtype_description);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);

                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// qtype_id and OrgId identify the question type to change. isMCQ is not among the
        /// parameters, so this call cannot change it.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Update_questionType(questionType InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("questionType_Update", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                Command.Parameters.AddWithValue("@qtype_description", InsertRecord.qtype_description);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);

                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Removes a question type by qtype_id and OrgId and returns the procedure's RETURN code.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_questionType(questionType InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("questionType_Delete", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Unlike the single lookup below, this list also selects isMCQ and maps it as a string, so
        /// a NULL isMCQ becomes null instead of throwing.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<questionType> getquestionTypeList(int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

                SqlCommand cmd = new SqlCommand("select qtype_id,qtype_description,orderno,status,isMCQ from questionType where orgId=" + orgid + "  order by orderno,status");
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(table);


                var result = (from row in table.AsEnumerable()
                              select new questionType
                              {
                                  qtype_id = row.Field<int>("qtype_id"),
                                  qtype_description = row.Field<string>("qtype_description"),
                                  orderno = row.Field<int>("orderno"),
                                  status = row.Field<string>("status"),
                                  isMCQ = row.Field<string>("isMCQ")
                              });
                Conn.Close();
                return result.ToList();
            }
        }


        /// <summary>
        /// Fetches one question type by id and organisation, or returns null when none matches.
        /// isMCQ is not selected here, so the returned object leaves it unset even when the list
        /// shows a value.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public questionType getquestionType(int questionType_id, int orgid)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                questionType questionType = null;


                SqlCommand Command;
                Command = new SqlCommand("select qtype_id,qtype_description,orderno,status from questionType where qtype_id=" + questionType_id + " and orgId=" + orgid);
                Conn.Open();
                Command.Connection = Conn;
                using (SqlDataReader reader = Command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        questionType = new questionType()
                        {
                            qtype_description = (string)reader["qtype_description"],
                            status = (string)reader["status"],
                            qtype_id = (int)reader["qtype_id"],
                            orderno = (int)reader["orderno"]
                        };
                    }
                }
                Conn.Close();
                return questionType;
            }
        }
        #endregion

        #region criteriaMaster

        /// <summary>
        /// Finds the criteria row that matches the full category, class, subject, chapter and topic
        /// path within one organisation and status. It returns 0 when no row matches, and the first
        /// row read when several do.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int getCriteriaID(int category_id,int class_Id, int subject_Id, int chapter_id, int topic_id, int orgid, string status)
        {
            int value = 0;
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {

                // The integer ids are written into the SQL text, while status, the only string
                // filter, is bound as the @status parameter.
                SqlCommand cmd = new SqlCommand("select Criteria_Id from criteria_master where category_id=" + category_id +" and class_Id="+class_Id+" and subject_Id=" + subject_Id + " and chapter_id=" + chapter_id + " and topic_id=" + topic_id + " and orgId=" + orgid + " and status=@status");
                // A null status is sent as the empty string so the parameter always has a value.
                // Such a call then matches only rows whose status is the empty string, never rows
                // where status is NULL.
                cmd.Parameters.AddWithValue("@status", status ?? string.Empty);
                Conn.Open();
                cmd.Connection = Conn;
                
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // value stays 0 unless a row is read, so 0 serves as "not found"; the cast
                        // throws if Criteria_Id is NULL.
                        value = (int)reader["Criteria_Id"];
                    }
                }

                return value;
            }
        }


        /// <summary>
        /// Lists the criteria for one category, class and subject with their chapter and topic
        /// names and the number of linked questions. Rows are ordered by chapter orderno and then
        /// by topic orderno, so topics appear grouped under their chapters.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<criteria_master> getChaptersList(int category_id,int class_Id, int subject_Id, int orgid, string status)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

              // The inner joins drop any criteria whose chapter or topic row is missing. The left
              // join keeps criteria with no questions, and count(cq.QId) counts only non-NULL
              // matches, so such a criteria reports noq 0, while one with three linked rows that
              // have QIds reports 3. The group by lists every selected column that is not
              // aggregated.
              SqlCommand cmd = new SqlCommand("select cm.Criteria_Id,cm.chapter_id,cm.topic_id,ch.chapter_description,tm.topic_description,ch.orderno,cm.status,count(cq.QId) as noq,tm.orderno as topicorder from (((criteria_master cm inner join chapter_master ch on ch.chapter_id=cm.chapter_id) inner join topic_master tm on tm.topic_id=cm.topic_id)left join criteria_questions cq on cq.Criteria_Id=cm.Criteria_Id) where cm.category_id=" + category_id + " and cm.class_Id="+class_Id+" and cm.subject_Id=" + subject_Id + " and cm.OrgId=" + orgid + "  and cm.status=@status group by cm.Criteria_Id,cm.chapter_id,cm.topic_id,ch.chapter_description,tm.topic_description,ch.orderno,tm.orderno,cm.status order by ch.orderno,tm.orderno");
                // As in getCriteriaID, a null status becomes the empty string and matches only
                // empty-status rows.
                cmd.Parameters.AddWithValue("@status", status ?? string.Empty);
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(table);


                var result = (from row in table.AsEnumerable()
                              select new criteria_master
                              {
                                  // noq is read as int, which matches the int result of COUNT.
                                  // orderno here holds the chapter's order and Topicorderno holds
                                  // the topic's order through the topicorder alias.
                                  Criteria_Id = row.Field<int>("Criteria_Id"),
                                  chapter_id = row.Field<int>("chapter_id"),
                                  chapter_description = row.Field<string>("chapter_description"),
                                  topic_id = row.Field<int>("topic_id"),
                                  topic_description = row.Field<string>("topic_description"),
                                  orderno = row.Field<int>("orderno"),
                                  status = row.Field<string>("status"),
                                  noq = row.Field<int>("noq"),
                                  Topicorderno = row.Field<int>("topicorder")
                              });
                Conn.Close();
                return result.ToList();
            }
        }

        /// <summary>
        /// Returns every criteria of one organisation and status, with the names of its category,
        /// class, subject, chapter and topic. The query has no ORDER BY, so SQL Server does not
        /// guarantee any row order.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<criteria_master> getAllCriterias(int orgid, string status)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                DataTable table = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter();

                // All five joins are inner, so a criteria row is left out when any of its
                // category, class, subject, chapter or topic rows is missing. orderno here is
                // cm.orderno from criteria_master, not the chapter order that getChaptersList
                // returns.
                SqlCommand cmd = new SqlCommand("select cm.Criteria_Id,cm.category_id,cg.cat_description,cm.class_Id,cl.class_description,cm.subject_Id,sm.subject_description,cm.chapter_id,ch.chapter_description,cm.topic_id,tm.topic_description,cm.orderno from(((((criteria_master cm inner join chapter_master ch on ch.chapter_id=cm.chapter_id) inner join topic_master tm on tm.topic_id=cm.topic_id)inner join category_master cg on cg.category_id=cm.category_id) inner join class_master cl on cl.class_Id=cm.class_Id)inner join subject_master sm on sm.subject_Id=cm.subject_Id) where cm.OrgId=" + orgid + " and cm.status=@status");
                cmd.Parameters.AddWithValue("@status", status ?? string.Empty);
                Conn.Open();
                cmd.Connection = Conn;
                adapter.SelectCommand = cmd;
                adapter.Fill(table);


                var result = (from row in table.AsEnumerable()
                              select new criteria_master
                              {
                                  Criteria_Id = row.Field<int>("Criteria_Id"),
                                  category_id = row.Field<int>("category_id"),
                                  cat_description = row.Field<string>("cat_description"),
                                  class_Id = row.Field<int>("class_Id"),
                                  class_description = row.Field<string>("class_description"),
                                  subject_Id = row.Field<int>("subject_Id"),
                                  subject_description = row.Field<string>("subject_description"),
                                  chapter_id = row.Field<int>("chapter_id"),
                                  chapter_description = row.Field<string>("chapter_description"),
                                  topic_id = row.Field<int>("topic_id"),
                                  topic_description = row.Field<string>("topic_description"),
                                  orderno = row.Field<int>("orderno")
                              });
                Conn.Close();
                return result.ToList();
            }
        }


        [System.ServiceModel.OperationContract]
        public int Insert_Criteria(criteria_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                // A chapter_id of 0 means no existing chapter was chosen, so the chapter has to be
                // created from chapter_description along with the topic.
                if (InsertRecord.chapter_id == 0)
                {
                    SqlCommand Command1 = new SqlCommand("criteria_Newchapter_Insert", Conn);
                    Command1.CommandType = CommandType.StoredProcedure;


                    Command1.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                    Command1.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                    Command1.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id); 
                    Command1.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                    Command1.Parameters.AddWithValue("@chapter_description", InsertRecord.chapter_description);
                    Command1.Parameters.AddWithValue("@topic_description", InsertRecord.topic_description);
                    Command1.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                    Command1.Parameters.AddWithValue("@Topicorderno", InsertRecord.Topicorderno);
                    Command1.Parameters.AddWithValue("@status", InsertRecord.status);
                    Command1.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    Command1.ExecuteNonQuery();
                    int result1 = (int)Command1.Parameters["@Return"].Value;
                    // Returning inside the using block still disposes the connection before
                    // control leaves the method.
                    return result1;
                }
                else
                {
                    SqlCommand Command = new SqlCommand("criteria_Insert", Conn);
                    Command.CommandType = CommandType.StoredProcedure;
                    Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                    Command.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                    Command.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                    Command.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                    Command.Parameters.AddWithValue("@chapter_id", InsertRecord.chapter_id);
                    Command.Parameters.AddWithValue("@topic_description", InsertRecord.topic_description);
                    // On this path the topic order travels under the parameter name @orderno. The
                    // record's own orderno field is not sent, because the chapter already exists.
                    Command.Parameters.AddWithValue("@orderno", InsertRecord.Topicorderno);
                    Command.Parameters.AddWithValue("@status", InsertRecord.status);
                    Command.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    Command.ExecuteNonQuery();
                    int result = (int)Command.Parameters["@Return"].Value;
                    return result;
                }

                
            }
        }

        /// <summary>
        /// Sends chapter and topic ids, their descriptions, both order numbers and status to
        /// criteria_Update, and that procedure decides which rows change. category_id, class_Id and
        /// subject_Id are not passed, so this call cannot move a criteria to another subject.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Update_Criteria(criteria_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("criteria_Update", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@Criteria_Id", InsertRecord.Criteria_Id);
                Command.Parameters.AddWithValue("@chapter_id", InsertRecord.chapter_id);
                Command.Parameters.AddWithValue("@chapter_description", InsertRecord.chapter_description);
                Command.Parameters.AddWithValue("@topic_id", InsertRecord.topic_id);
                Command.Parameters.AddWithValue("@topic_description", InsertRecord.topic_description);
                Command.Parameters.AddWithValue("@status", InsertRecord.status);
                Command.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                // Topicorderno goes as @topicorderno, while orderno carries the chapter order, the
                // same split that getChaptersList returns.
                Command.Parameters.AddWithValue("@topicorderno", InsertRecord.Topicorderno);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Besides Criteria_Id and OrgId, the record's topic_id and chapter_id are sent, so the
        /// caller has to fill all three ids for criteria_Delete.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Delete_Criteria(criteria_master InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("criteria_Delete", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@Criteria_Id", InsertRecord.Criteria_Id);
                Command.Parameters.AddWithValue("@topic_id", InsertRecord.topic_id);
                Command.Parameters.AddWithValue("@chapter_id", InsertRecord.chapter_id);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Stores practice question settings directly from the category, class, subject, chapter
        /// and topic ids plus priority and question type. No Criteria_Id is passed, and the
        /// procedure's RETURN value comes back as the result.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Insert_practice_questions_NoCriteria(practice_questions InsertRecord)
        {
            using (SqlConnection Conn = Database.ConnectionClass.GetConnection())
            {
                Conn.Open();
                SqlCommand Command = new SqlCommand("practice_questions_Nocriteria_Insert", Conn);
                Command.CommandType = CommandType.StoredProcedure;
                Command.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                Command.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                Command.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                Command.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                Command.Parameters.AddWithValue("@chapter_id", InsertRecord.chapter_id);
                Command.Parameters.AddWithValue("@topic_id", InsertRecord.topic_id);
                Command.Parameters.AddWithValue("@priority_id", InsertRecord.priority_id);
                Command.Parameters.AddWithValue("@qtype_id", InsertRecord.qtype_id);
                Command.Parameters.Add("@Return", SqlDbType.Int).Direction =
                                                              ParameterDirection.ReturnValue;
                Command.ExecuteNonQuery();
                int result = (int)Command.Parameters["@Return"].Value;
                return result;
            }
        }
        #endregion

    }
}
