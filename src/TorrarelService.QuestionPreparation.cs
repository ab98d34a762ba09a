/*
 * Builds question papers from a blueprint. For each blueprint entry it draws a random pool of
 * questions that match the entry's criteria, priority and question type. From that pool it keeps
 * up to No_of_Qs questions, skipping repeats and extra questions from a group already used, and
 * falls back to the same pool without the group check when the count is not reached. The picks
 * build up in one list shared across entries, and are then numbered, given their reference text
 * and cleared of any given answer. One method saves an exam master row holding the chosen question
 * IDs; the self-test path draws only MCQs, passes over questions the student already answered
 * correctly, and is saved by a separate stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using FenviTo.Database;
using Spire.Doc;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace FenviTo
{
    public partial class TorrarelService
    {
        // Question paper preparation

        [OperationContract]
        public List<e_Questions> get_e_QPPreparationAutoQuestions(List<QsFrom> bluePrint, int OrgId)
        {
            // Reference contents for the organization are loaded once here and searched in memory
            // in the numbering loop at the end, rather than queried once per question.
            List<e_reference_content> allreferenceContents = get_e_reference_content(OrgId);

            // q holds the picks from every blueprint entry, not just the current one, so the
            // repeat and group checks below also compare against questions chosen for earlier
            // entries.
            List<e_Questions> q = new List<e_Questions>();
            // One connection serves every blueprint entry, and the using block disposes it when
            // the method leaves, including when a query throws.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                // Entries are handled in list order. An earlier entry claims questions and groups
                // first, so a later entry that overlaps it may come up short. An empty blueprint
                // yields an empty list.
                foreach (QsFrom qf in bluePrint)
                {
                    DataTable dt = new DataTable();
                    SqlDataAdapter ad = new SqlDataAdapter();
                    // Fetches at most TotalnoQs rows in random order, since ORDER BY NEWID()
                    // shuffles on each call. At most No_of_Qs of them are kept for this entry, so
                    // when TotalnoQs is below No_of_Qs the entry can never be filled. For example,
                    // TotalnoQs 10 with No_of_Qs 4 keeps the first 4 rows that pass the checks.
                    SqlCommand cmd = new SqlCommand("SELECT TOP " + qf.TotalnoQs + " eh.Question_ID,eh.Criteria_Id,eh.priority_id,eq.qtype_id,eh.Group_id,eq.Reference_id, " +
                                                                      "eq.question,eq.choice_one,eq.choice_two,eq.choice_three,eq.choice_four,eq.choice_five,eq.choice_six,eq.answer " +
                                                                      "FROM e_Questions_Hierarchywise eh inner join e_Questions eq on eq.Question_ID=eh.Question_ID " +
                                                                      " where eh.priority_id =" + qf.priority_id + " and eh.Criteria_Id=" + qf.criteriaID + " and eq.qtype_id=" + qf.qtype_id + " " +
                                                                      "ORDER BY NEWID()");

                    // Close is a no-op on a connection that is not open, so this Close and Open
                    // pair leaves the connection open before Fill on the first entry and on each
                    // later one.
                    conn.Close();
                    conn.Open();
                    cmd.Connection = conn;
                    ad.SelectCommand = cmd;
                    ad.Fill(dt);
                    // Set once this entry reaches No_of_Qs, so that the fallback pass below is
                    // skipped.
                    bool entryFilled = false;
                    // Records how many questions were picked before this entry, so the stop check
                    // counts only this entry's picks. For example, with 5 already picked and
                    // No_of_Qs 3, the entry is full when q.Count reaches 8.
                    int entryStart = q.Count;
                    foreach (DataRow dr in dt.Rows)
                    {
                        bool isRepeat = false;

                        if (q != null)
                        {
                            // A row whose Question_ID is already in q, picked by this entry or an
                            // earlier one, is marked as a repeat and not added.
                            if ((q.Where(f => f.Question_ID == Convert.ToInt32(dr["Question_ID"])).ToList()).Count > 0)
                            {
                                isRepeat = true;
                            }
                        }


                        if (!isRepeat)
                        {
                            if (q != null)
                            {
                                // A nonzero Group_id lets a row in only when no picked question
                                // has that group, so the first pass keeps at most one question per
                                // group. Rows with Group_id 0 skip this check.
                                if (Convert.ToInt32(dr["Group_id"]) != 0)
                                {
                                    // For example, if question 41 with Group_id 7 is already in q,
                                    // a later row with Group_id 7 is passed over here and can only
                                    // come in through the fallback pass.
                                    if ((q.Where(f => f.Group_id == Convert.ToInt32(dr["Group_id"])).ToList()).Count == 0)
                                    {
                                        e_Questions eq = new e_Questions();
                                        eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                        eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                        // A NULL Reference_id is mapped to 0, which the numbering
                                        // loop reads as having no reference, so no description is
                                        // looked up.
                                        eq.Reference_id = dr.IsNull("Reference_id") ? 0 : dr.Field<int>("Reference_id");
                                        eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                        eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                        eq.question = Convert.ToString(dr["question"]);
                                        eq.choice_one = Convert.ToString(dr["choice_one"]);
                                        eq.choice_two = Convert.ToString(dr["choice_two"]);
                                        eq.choice_three = Convert.ToString(dr["choice_three"]);
                                        eq.choice_four = Convert.ToString(dr["choice_four"]);
                                        eq.choice_five = Convert.ToString(dr["choice_five"]);
                                        eq.choice_six = Convert.ToString(dr["choice_six"]);
                                        eq.answer = Convert.ToString(dr["answer"]);
                                        eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                        eq.qtype_id = Convert.ToInt32(dr["qtype_id"]); 
                                        q.Add(eq);
                                    }
                                }
                                else
                                {
                                    e_Questions eq = new e_Questions();
                                    eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                    eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                    // Same mapping as the grouped branch; the row is added without
                                    // any group check because its Group_id is 0.
                                    eq.Reference_id = dr.IsNull("Reference_id") ? 0 : dr.Field<int>("Reference_id");
                                    eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                    eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                    eq.question = Convert.ToString(dr["question"]);
                                    eq.choice_one = Convert.ToString(dr["choice_one"]);
                                    eq.choice_two = Convert.ToString(dr["choice_two"]);
                                    eq.choice_three = Convert.ToString(dr["choice_three"]);
                                    eq.choice_four = Convert.ToString(dr["choice_four"]);
                                    eq.choice_five = Convert.ToString(dr["choice_five"]);
                                    eq.choice_six = Convert.ToString(dr["choice_six"]);
                                    eq.answer = Convert.ToString(dr["answer"]);
                                    eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                    eq.qtype_id = Convert.ToInt32(dr["qtype_id"]);
                                    q.Add(eq);
                                }
                            }
                            else
                            {
                                e_Questions eq = new e_Questions();
                                eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                eq.Reference_id = dr.IsNull("Reference_id") ? 0 : dr.Field<int>("Reference_id");
                                eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                eq.question = Convert.ToString(dr["question"]);
                                eq.choice_one = Convert.ToString(dr["choice_one"]);
                                eq.choice_two = Convert.ToString(dr["choice_two"]);
                                eq.choice_three = Convert.ToString(dr["choice_three"]);
                                eq.choice_four = Convert.ToString(dr["choice_four"]);
                                eq.choice_five = Convert.ToString(dr["choice_five"]);
                                eq.choice_six = Convert.ToString(dr["choice_six"]);
                                eq.answer = Convert.ToString(dr["answer"]);
                                eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                eq.qtype_id = Convert.ToInt32(dr["qtype_id"]);
                                q.Add(eq);
                            }

                            // Stops filling this blueprint entry once the questions picked for
                            // it (those added to q since entryStart) reach No_of_Qs. Entries
                            // that share a priority each get their own count.
                            if (q != null && qf.No_of_Qs == q.Count - entryStart)
                            {
                                entryFilled = true;
                                break;
                            }

                        }
                    }
                    // Runs only when the filtered pass did not reach No_of_Qs. It walks the same
                    // rows again and adds those not chosen yet without the group check. It stops
                    // as soon as this entry's count reaches No_of_Qs.
                    if (!entryFilled)
                    {
                        // The rows in dt are the same shuffled pool as above, so this pass adds
                        // them in the same random order.
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Only a Question_ID match is skipped here. A row that was passed over
                            // for its group is now accepted.
                            if ((q.Where(f => f.Question_ID == Convert.ToInt32(dr["Question_ID"])).ToList()).Count > 0)
                                continue;
                            e_Questions eq = new e_Questions();
                            eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                            eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                            // NULL Reference_id again maps to 0, as in the first pass.
                            eq.Reference_id = dr.IsNull("Reference_id") ? 0 : dr.Field<int>("Reference_id");
                            eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                            eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                            eq.question = Convert.ToString(dr["question"]);
                            eq.choice_one = Convert.ToString(dr["choice_one"]);
                            eq.choice_two = Convert.ToString(dr["choice_two"]);
                            eq.choice_three = Convert.ToString(dr["choice_three"]);
                            eq.choice_four = Convert.ToString(dr["choice_four"]);
                            eq.choice_five = Convert.ToString(dr["choice_five"]);
                            eq.choice_six = Convert.ToString(dr["choice_six"]);
                            eq.answer = Convert.ToString(dr["answer"]);
                            eq.qtype_id = Convert.ToInt32(dr["qtype_id"]);
                            q.Add(eq);
                            // If the pool runs out before No_of_Qs is reached, the loop just ends.
                            // The entry stays short and no error is raised, so the paper has fewer
                            // questions than the blueprint asks for.
                            if (q != null && qf.No_of_Qs == q.Count - entryStart)
                            {
                                entryFilled = true;
                                break;
                            }
                        }
                    }
                }
                conn.Close();
            }

            // sno numbers the whole paper from 1 in the order questions were picked, so blueprint
            // order and pick order decide each question's number.
            int s = 1;
            foreach (e_Questions eq in q)
            {
                eq.sno = s;
                s++;
                //for reference based questions place reference desciption
                if (eq.Reference_id != 0)
                {
                    // SingleOrDefault throws if two reference contents share the same Reference_id.
                    // It returns null when there is no match, and in that case the description is
                    // left unset.
                    e_reference_content reCon = allreferenceContents.Where(x => x.Reference_id == eq.Reference_id).SingleOrDefault();
                    // No match leaves reference_description as it was on the new object.
                    if (reCon != null)
                    {
                        eq.reference_description = reCon.Description;
                    }
                }


                // Every returned question gets answergiven set to an empty string.
                eq.answergiven = "";
            }

            return q;
        }

        /// <summary>
        /// Picks questions through get_e_QPPreparationAutoQuestions and stores an exam master row
        /// through the e_exam_master_Insert procedure. Only the comma-joined question IDs reach the
        /// database, and the procedure's integer return value is passed back to the caller. Each
        /// call draws a fresh random set, so two calls with the same blueprint can save different
        /// papers.
        /// </summary>
        [OperationContract]
        public int Insert_e_Exam_Master_for_Auto_Questionpaper(e_exam_master InsertRecord, List<QsFrom> bluePrint, int OrgId)
        {
            string qstr = "";

            // The questions are drawn here, inside the insert. The paper saved is therefore not
            // necessarily one the caller saw from an earlier call to the picking method.
            List<e_Questions> q = get_e_QPPreparationAutoQuestions(bluePrint, OrgId);
            if (q == null)
            {
                return 0;
            }

            foreach (e_Questions eq in q)
            {
                // For example, picks with IDs 12, 7 and 30 build "12,7,30,", and the trailing
                // comma is trimmed below to "12,7,30". Order follows sno.
                qstr += eq.Question_ID.ToString() + ",";

            }
            // With no picks qstr stays empty, and the empty string is sent as @questionids.
            if (qstr != "")
            {
                qstr = qstr.Substring(0, qstr.Length - 1);
            }

            // The connection is opened inside try so that the finally block disposes it whether
            // Open, the insert or the return-value read throws. Exceptions still reach the caller.
            SqlConnection con = ConnectionClass.GetConnection();
            try
            {
                con.Open();
                SqlCommand cmd = new SqlCommand("e_exam_master_Insert", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);

                // An unset value (DateTime.MinValue) is stored as null rather than as a placeholder date in 1900.
                if (InsertRecord.exam_date == DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                }




                // The *_type values are passed straight through alongside their matching fields,
                // without any checks here.
                cmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);

                // An unset value (DateTime.MinValue) is stored as null rather than as a placeholder date in 1900.
                if (InsertRecord.start_time == DateTime.MinValue)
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
                // linenumbers, ttypes, qContents and student_ids are copied from InsertRecord
                // unchanged; only @questionids is built in this method.
                cmd.Parameters.AddWithValue("@linenumbers", InsertRecord.linenumbers);
                cmd.Parameters.AddWithValue("@ttypes", InsertRecord.ttypes);
                cmd.Parameters.AddWithValue("@qContents", InsertRecord.qContents);
                cmd.Parameters.AddWithValue("@student_ids", InsertRecord.student_ids);
                cmd.Parameters.AddWithValue("@questionids", qstr);
                // The prepared date is the server's local time when the insert runs, not a value
                // from InsertRecord.
                cmd.Parameters.AddWithValue("@prepared_date", DateTime.Now);
                // The procedure's RETURN value arrives through this ReturnValue parameter. It is
                // read after ExecuteNonQuery and cast to int.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int Id = (int)cmd.Parameters["@Return"].Value;
                return Id;
            }
            finally
            {
                if (con != null)
                    con.Dispose();
            }
        }


        #region Self Test

        /// <summary>
        /// Builds a self-test with the same blueprint walk as the auto question paper, with three
        /// differences. Only the single MCQ question type is drawn, and questions the student
        /// already answered correctly are passed over in the first pass. A blueprint entry with
        /// priority_id 0 draws without a priority filter. The method returns null when no MCQ type
        /// is set up for the organization.
        /// </summary>
        [OperationContract]
        public List<e_Questions> get_e_PrepareSelfTest(int studentID, List<QsFrom> bluePrint, int OrgId)
        {
            //code for selftest questions

            List<questionType> listOfquestionTypes = getquestionTypeList(OrgId);
            // SingleOrDefault throws if more than one question type has isMCQ "Y". When none has
            // it, mcqQ is null and mcq_qtype_id stays 0.
            questionType mcqQ = listOfquestionTypes.Where(x => x.isMCQ == "Y").SingleOrDefault();
            int mcq_qtype_id = 0;
            if (mcqQ != null)
            {
                mcq_qtype_id = mcqQ.qtype_id;
            }
            // Returning null here, rather than an empty list, means callers must check for null
            // before using the result.
            if (mcq_qtype_id == 0)
            {
                return null;
            }
            List<e_reference_content> allreferenceContents = get_e_reference_content(OrgId);

            //whnen the question comes again then it has to go to last level and come back. so that right answered question should not
            //come again while random
            List<e_Questions> rightAnsweredQues = get_RightAnsweredQuestions(studentID);

            // As in the auto paper, q builds up across entries, so repeat and group checks span
            // the whole test.
            List<e_Questions> q = new List<e_Questions>();
            // One connection serves every entry and is disposed at the end of the using block.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                foreach (QsFrom qf in bluePrint)
                {
                    DataTable dt = new DataTable();
                    SqlDataAdapter ad = new SqlDataAdapter();
                    SqlCommand cmd;

                    //for selftest for reference quetion we dont need to give reference description
                    if (qf.priority_id == 0) //if there is no priority take random mcq questions; thie  arise for weak chater selftest
                    {
                        // A priority_id of 0 removes the priority filter, so any MCQ under the
                        // criteria can be drawn.
                        cmd = new SqlCommand("SELECT TOP " + qf.TotalnoQs + " eh.Question_ID,eh.Criteria_Id,eh.priority_id,eh.Group_id,eq.Reference_id, " +
                                                                      "eq.question,eq.choice_one,eq.choice_two,eq.choice_three,eq.choice_four,eq.choice_five,eq.choice_six,eq.answer " +
                                                                      "FROM e_Questions_Hierarchywise eh inner join e_Questions eq on eq.Question_ID=eh.Question_ID " +
                                                                      " where eh.Criteria_Id=" + qf.criteriaID + " and eq.qtype_id=" + mcq_qtype_id + " " +
                                                                      "ORDER BY NEWID()");
                    }
                    else
                    {
                        // With a nonzero priority the query also filters on priority_id. Either
                        // way, qtype_id is fixed to the MCQ type, not taken from the entry.
                        cmd = new SqlCommand("SELECT TOP " + qf.TotalnoQs + " eh.Question_ID,eh.Criteria_Id,eh.priority_id,eh.Group_id,eq.Reference_id, " +
                                                                      "eq.question,eq.choice_one,eq.choice_two,eq.choice_three,eq.choice_four,eq.choice_five,eq.choice_six,eq.answer " +
                                                                      "FROM e_Questions_Hierarchywise eh inner join e_Questions eq on eq.Question_ID=eh.Question_ID " +
                                                                      " where eh.priority_id =" + qf.priority_id + " and eh.Criteria_Id=" + qf.criteriaID + " and eq.qtype_id=" + mcq_qtype_id + " " +
                                                                      "ORDER BY NEWID()");
                    }


                    // Close on a connection that is not open does nothing, so the connection is
                    // open before each Fill.
                    conn.Close();
                    conn.Open();
                    cmd.Connection = conn;
                    ad.SelectCommand = cmd;
                    ad.Fill(dt);
                    // Marks that this entry reached No_of_Qs, so the fallback pass is skipped.
                    bool entryFilled = false;
                    // Per-entry start index. For example, with 6 picks so far and No_of_Qs 5, the
                    // entry is full at q.Count 11.
                    int entryStart = q.Count;
                    foreach (DataRow dr in dt.Rows)
                    {
                        bool isRepeat = false;

                        // A null list from get_RightAnsweredQuestions turns this check off, and
                        // only the check against q below applies.
                        if (rightAnsweredQues != null)
                        {
                            // A question the student answered correctly is treated the same as one
                            // already picked, so it is kept out of the first pass.
                            if ((rightAnsweredQues.Where(f => f.Question_ID == Convert.ToInt32(dr["Question_ID"])).ToList()).Count > 0)
                            {
                                isRepeat = true;
                            }
                        }

                        if (q != null)
                        {
                            if ((q.Where(f => f.Question_ID == Convert.ToInt32(dr["Question_ID"])).ToList()).Count > 0)
                            {
                                isRepeat = true;
                            }
                        }


                        if (!isRepeat)
                        {
                            if (q != null)
                            {
                                // A nonzero Group_id admits the row only if no picked question
                                // shares that group. Group_id 0 rows are never blocked.
                                if (Convert.ToInt32(dr["Group_id"]) != 0)
                                {
                                    if ((q.Where(f => f.Group_id == Convert.ToInt32(dr["Group_id"])).ToList()).Count == 0)
                                    {
                                        // Unlike the auto paper, neither Reference_id nor qtype_id
                                        // is copied onto the question here, even though the query
                                        // selects Reference_id.
                                        e_Questions eq = new e_Questions();
                                        eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                        eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                        eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                        eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                        eq.question = Convert.ToString(dr["question"]);
                                        eq.choice_one = Convert.ToString(dr["choice_one"]);
                                        eq.choice_two = Convert.ToString(dr["choice_two"]);
                                        eq.choice_three = Convert.ToString(dr["choice_three"]);
                                        eq.choice_four = Convert.ToString(dr["choice_four"]);
                                        eq.choice_five = Convert.ToString(dr["choice_five"]);
                                        eq.choice_six = Convert.ToString(dr["choice_six"]);
                                        eq.answer = Convert.ToString(dr["answer"]);
                                        q.Add(eq);
                                    }
                                }
                                else
                                {
                                    e_Questions eq = new e_Questions();
                                    eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                    eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                    eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                    eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                    eq.question = Convert.ToString(dr["question"]);
                                    eq.choice_one = Convert.ToString(dr["choice_one"]);
                                    eq.choice_two = Convert.ToString(dr["choice_two"]);
                                    eq.choice_three = Convert.ToString(dr["choice_three"]);
                                    eq.choice_four = Convert.ToString(dr["choice_four"]);
                                    eq.choice_five = Convert.ToString(dr["choice_five"]);
                                    eq.choice_six = Convert.ToString(dr["choice_six"]);
                                    eq.answer = Convert.ToString(dr["answer"]);
                                    q.Add(eq);
                                }
                            }
                            else
                            {
                                e_Questions eq = new e_Questions();
                                eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                                eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                                eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                                eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                                eq.question = Convert.ToString(dr["question"]);
                                eq.choice_one = Convert.ToString(dr["choice_one"]);
                                eq.choice_two = Convert.ToString(dr["choice_two"]);
                                eq.choice_three = Convert.ToString(dr["choice_three"]);
                                eq.choice_four = Convert.ToString(dr["choice_four"]);
                                eq.choice_five = Convert.ToString(dr["choice_five"]);
                                eq.choice_six = Convert.ToString(dr["choice_six"]);
                                eq.answer = Convert.ToString(dr["answer"]);
                                q.Add(eq);
                            }

                            // The stop compares only this entry's picks with No_of_Qs, so entries
                            // that share a criteria still get their own counts.
                            if (q != null && qf.No_of_Qs == q.Count - entryStart)
                            {
                                entryFilled = true;
                                break;
                            }

                        }
                    }
                    // The fallback adds the rows not chosen yet, which may include same-group
                    // questions and questions already answered correctly.
                    if (!entryFilled)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Only questions already in q are skipped here; the right-answered
                            // list and the group rule are not checked.
                            if ((q.Where(f => f.Question_ID == Convert.ToInt32(dr["Question_ID"])).ToList()).Count > 0)
                                continue;
                            e_Questions eq = new e_Questions();
                            eq.Question_ID = Convert.ToInt32(dr["Question_ID"]);
                            eq.Criteria_Id = Convert.ToInt32(dr["Criteria_Id"]);
                            eq.priority_id = Convert.ToInt32(dr["priority_id"]);
                            eq.Group_id = Convert.ToInt32(dr["Group_id"]);
                            eq.question = Convert.ToString(dr["question"]);
                            eq.choice_one = Convert.ToString(dr["choice_one"]);
                            eq.choice_two = Convert.ToString(dr["choice_two"]);
                            eq.choice_three = Convert.ToString(dr["choice_three"]);
                            eq.choice_four = Convert.ToString(dr["choice_four"]);
                            eq.choice_five = Convert.ToString(dr["choice_five"]);
                            eq.choice_six = Convert.ToString(dr["choice_six"]);
                            eq.answer = Convert.ToString(dr["answer"]);

                            q.Add(eq);
                            // When the pool is used up first, the entry stays short without an
                            // error, and the next entry starts from the current q.Count.
                            if (q != null && qf.No_of_Qs == q.Count - entryStart)
                            {
                                entryFilled = true;
                                break;
                            }
                        }
                    }
                }
                conn.Close();
            }


            // Numbers the whole self-test from 1 in pick order.
            int s = 1;
            foreach (e_Questions eq in q)
            {
                eq.sno = s;
                s++;
                
                //for reference based questions place reference desciption
                if (eq.Reference_id != 0)
                {
                    // Reference_id is not set on the self-test picks above, so this lookup runs
                    // only when an e_Questions object starts with a nonzero Reference_id.
                    // SingleOrDefault throws if two contents share that id.
                    e_reference_content reCon = allreferenceContents.Where(x => x.Reference_id == eq.Reference_id).SingleOrDefault();
                    if (reCon != null)
                    {
                        eq.reference_description = reCon.Description;
                    }
                }


                // Clears answergiven on every returned question.
                eq.answergiven = "";
            }

            return q;


        }

        /// <summary>
        /// Saves a finished self-test through the e_selfexam_Insert procedure and returns its
        /// integer RETURN value. Unlike the auto insert, nothing is picked here: the question IDs
        /// and the given answers come ready-made in InsertRecord.qids and ans_given.
        /// </summary>
        [OperationContract]
        public int Insert_e_Self_Exam_Master(e_exam_master InsertRecord)
        {
            // The using block disposes the connection even if Open or the insert throws.
            // Exceptions still reach the caller.
            using (SqlConnection con = ConnectionClass.GetConnection())
            {
                con.Open();
                SqlCommand cmd = new SqlCommand("e_selfexam_Insert", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@exam_name", InsertRecord.exam_name);

                // An unset value (DateTime.MinValue) is stored as null rather than as a placeholder date in 1900.
                if (InsertRecord.exam_date == DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("@exam_date", DBNull.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("@exam_date", InsertRecord.exam_date);
                }


                cmd.Parameters.AddWithValue("@exam_date_type", InsertRecord.exam_date_type);

                // An unset value (DateTime.MinValue) is stored as null rather than as a placeholder date in 1900.
                if (InsertRecord.start_time == DateTime.MinValue)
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

                // student_id, qids and ans_given are passed through as given, and no check is made
                // that their lengths or order agree.
                cmd.Parameters.AddWithValue("@student_id", InsertRecord.student_id);
                cmd.Parameters.AddWithValue("@questionids", InsertRecord.qids);
                cmd.Parameters.AddWithValue("@ans_givens", InsertRecord.ans_given);
                // presenttime is the server's local time when the insert runs.
                cmd.Parameters.AddWithValue("@presenttime", DateTime.Now);
                // The procedure's RETURN value comes back through this parameter and is read after
                // ExecuteNonQuery.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int Id = (int)cmd.Parameters["@Return"].Value;
                return Id;
            }
        }

        #endregion
        

        
    }
}
