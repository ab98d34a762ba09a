/*
 * Exposes WCF operations over SQL Server for title questions, question search, hierarchy
 * categories and their level names, hierarchy items and parent/child item links, placing questions
 * at hierarchy positions, and paper templates with nested sections. Each method opens its own
 * connection from ConnectionClass inside a using block. Readers fill a DataTable through a
 * SqlDataAdapter and project its rows into entity objects with LINQ. Writers call a stored
 * procedure and hand back its RETURN value, whose meaning the procedure defines.
 * getHierarchyCategory calls getHierarchyNames once per category, and the template insert and
 * modify methods write the template row first, then its sections in list order, remapping parent
 * ids as new section ids come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using FenviTo.Database;
using System.Data.SqlClient;
using System.Data;
using FenviTo;
using System.Web.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace FenviTo
{
    public partial class TorrarelService
    {

        /// <summary>
        /// Returns every question stored against one title with isTitle set to 'Y', mapping all
        /// twelve selected columns into e_Questions. Field&lt;int&gt; throws InvalidCastException
        /// if Question_ID or qtype_id is NULL in a row, while NULL text columns come back as null
        /// strings. An unknown Title_Id yields an empty list.
        /// </summary>
        [OperationContract]
        public List<e_Questions> getTitleQuestions(int Title_Id)
        {
            // The using block disposes the connection on every exit path, including an exception
            // from Fill or from the row projection.
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                // Title_Id is an int, so the appended text is only digits (or a leading minus
                // sign); for example, 5 gives "... where Title_ID=5 and isTitle='Y'".
                SqlCommand cmd = new SqlCommand("select Question_ID,qtype_id,question,choice_one,choice_two,choice_three,choice_four,choice_five,choice_six,answer_type,answer,answer_explanation from e_Questions where Title_ID=" + Title_Id+" and isTitle='Y'");
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                // The LINQ query is deferred and reads only the in-memory DataTable, so it still
                // works after the connection is closed below; it runs at ToList.
                var query = from row in dataTable.AsEnumerable()
                            select new e_Questions
                            {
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
                                answer_explanation = row.Field<string>("answer_explanation"),
                            };
                conn.Close();
                return query.ToList();
            }
        }

        /// <summary>
        /// Finds questions whose text contains the given fragment, ordered by title and then by
        /// group description. A null argument is sent as an empty string, so the pattern becomes
        /// '%%' and every question with non-null text matches. Any % or _ in the argument acts as a
        /// LIKE wildcard.
        /// </summary>
        [OperationContract]
        public List<e_Questions> searchQuestions(string Question)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                // The two inner joins drop any question whose Title_ID has no e_title_master row,
                // and any title whose subject_Id has no e_question_Group_categories row. The
                // search text stays a bound parameter and is concatenated between the % signs on
                // the server.
                SqlCommand cmd = new SqlCommand("select q.Question_ID, q.question, t.Title, g.QG_description, q.Title_ID from ((e_Questions q inner join e_title_master t on q.Title_ID = t.Title_Id) inner join e_question_Group_categories g on t.subject_Id = g.Qgroup_Id) where q.question like '%' + @Question + '%' order by t.Title, g.QG_description");
                cmd.Parameters.AddWithValue("@Question", Question ?? "");
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                // The result reuses e_Questions fields for other data. answer_type carries the
                // title text, answer carries the group description, and Criteria_Id carries the
                // question's Title_ID. Callers must read those fields with these meanings rather
                // than as answer data.
                var query = from row in dataTable.AsEnumerable()
                            select new e_Questions
                            {
                                Question_ID = row.Field<int>("Question_ID"),
                                question = row.Field<string>("question"),
                                answer_type = row.Field<string>("Title"),
                                answer = row.Field<string>("QG_description"),
                                Criteria_Id = row.Field<int>("Title_ID")
                            };
                conn.Close();
                return query.ToList();
            }
        }

        /// <summary>
        /// Creates a hierarchy category by passing its name, level count, organisation, and the
        /// HC_Nos and HC_Names values from the record to e_HierarchyCategory_Insert. It returns the
        /// procedure's integer RETURN value.
        /// </summary>
        [OperationContract]
        public int Insert_HierarchyCategory(e_HierarchyCategory InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_HierarchyCategory_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HC_Name", InsertRecord.HC_Name);
                cmd.Parameters.AddWithValue("@no_of_levels", InsertRecord.no_of_levels);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@HC_Nos", InsertRecord.HC_Nos);
                cmd.Parameters.AddWithValue("@HC_Names", InsertRecord.HC_Names);
                // A ReturnValue parameter receives the procedure's RETURN status; SQL Server
                // reports 0 when the procedure ends without an explicit RETURN.
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                // The value is only filled in once ExecuteNonQuery has completed, which is why it
                // is read after the call.
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Deletes one hierarchy category by id through e_HierarchyCategory_Delete and returns the
        /// procedure's RETURN code unchanged.
        /// </summary>
        [OperationContract]
        public int Delete_HierarchyCategory(int HierarchyCategory)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_HierarchyCategory_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HierarchyCategory", HierarchyCategory);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }



        /// <summary>
        /// Loads an organisation's categories, then fills each one's HC_Names by joining its level
        /// names with '~'. For example, levels "Board", "Class" and "Subject" become
        /// "Board~Class~Subject". Each category costs one extra query on its own connection through
        /// getHierarchyNames.
        /// </summary>
        [OperationContract]
        public List<e_HierarchyCategory> getHierarchyCategory(int org)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                // org is an int, so the filter text holds only its digits, for example "where
                // OrgId=12".
                SqlCommand cmd = new SqlCommand("select HierarchyCategory,HC_Name,no_of_levels from e_HierarchyCategory where OrgId=" + org);
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                var query = from row in dataTable.AsEnumerable()
                            select new e_HierarchyCategory
                            {
                                HierarchyCategory = row.Field<int>("HierarchyCategory"),
                                HC_Name = row.Field<string>("HC_Name"),
                                no_of_levels = row.Field<Int16>("no_of_levels")
                            };
                conn.Close();
                // The list is materialised before the loop because HC_Names is set on these
                // objects. Re-enumerating the deferred query would build fresh objects and lose
                // those assignments.
                List<e_HierarchyCategory> iList = query.ToList();
                foreach (var item in iList)
                {
                    // The outer connection is already closed at this point, and getHierarchyNames
                    // opens and disposes its own.
                    var list = getHierarchyNames(item.HierarchyCategory);
                    string names = "";
                    foreach (var data in list)
                    {
                        names = names + data.HC_Name + "~";
                    }
                    // This strips the trailing '~' left by the loop. A category with no names
                    // keeps "", while a single empty name leaves "~" untouched because its length
                    // is not greater than 1.
                    if (names.Length > 1)
                        names = names.Substring(0, names.Length - 1);
                    item.HC_Names = names;
                }
                return iList;
            }
        }

        /// <summary>
        /// Returns the level names of one category, reusing e_HierarchyCategory: no_of_levels
        /// carries the level number HC_No and HC_Name carries that level's name. The query has no
        /// ORDER BY, so the order, and with it the '~' order built in getHierarchyCategory, is
        /// whatever the server returns.
        /// </summary>
        [OperationContract]
        public List<e_HierarchyCategory> getHierarchyNames(int HierarchyCategory)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select HC_No,HC_Name from e_HierarchyNames where HierarchyCategory=" + HierarchyCategory);
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                var query = from row in dataTable.AsEnumerable()
                            select new e_HierarchyCategory
                            {
                                no_of_levels = row.Field<Int16>("HC_No"),
                                HC_Name = row.Field<string>("HC_Name")
                            };
                conn.Close();
                return query.ToList();
            }
        }

        /// <summary>
        /// Adds one item at a hierarchy level by passing its Item_Id_inner, name, level number and
        /// category to e_HierarchyItems_Insert, and returns the RETURN code. Item_Id_inner is the
        /// same field that getHierarchyItems fills with the item that lists this one as a sub-item.
        /// </summary>
        [OperationContract]
        public int Insert_HierarchyItems(e_HierarchyItems InsertRecord)    
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_HierarchyItems_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@Item_Id_inner", InsertRecord.Item_Id_inner);
                cmd.Parameters.AddWithValue("@Item_Name", InsertRecord.Item_Name);
                cmd.Parameters.AddWithValue("@HC_No", InsertRecord.HC_No);
                cmd.Parameters.AddWithValue("@HierarchyCategory", InsertRecord.HierarchyCategory);
                // Image_Path is always sent as an empty string; no value from the record is used
                // for it.
                cmd.Parameters.AddWithValue("@Image_Path", "");
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Returns the items of one category, each with Item_Id_inner set to the item that has it
        /// as a sub-item. Two queries run: the category's items, then the whole
        /// e_HierarchyItems_Relation table, unfiltered by category. The two results are matched in
        /// memory.
        /// </summary>
        [OperationContract]
        public List<e_HierarchyItems> getHierarchyItems(int HierarchyCategory)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select Item_ID,Item_Name,HC_No from e_HierarchyItems where HierarchyCategory=" + HierarchyCategory);
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                // The deferred query captures the first DataTable's row source now. ToList below
                // therefore still enumerates the items, even though the dataTable variable is
                // reassigned to the relation data.
                var query = from row in dataTable.AsEnumerable()
                            select new e_HierarchyItems
                            {
                                HC_No = row.Field<Int16>("HC_No"),
                                Item_ID = row.Field<int>("Item_ID"),
                                Item_Name = row.Field<string>("Item_Name")
                            };
                conn.Close();
                cmd = new SqlCommand("select Item_ID,Sub_Item_ID from e_HierarchyItems_Relation");
                // A new table is required here. Refilling the first one would add the relation
                // columns and rows to the item rows that the captured query enumerates at ToList.
                dataTable = new DataTable();
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);

                List<e_HierarchyItems> iList = query.ToList();
                foreach (var item in iList)
                {
                    // The filter expression is built per item, for example "Sub_Item_ID=12", and
                    // finds relation rows where this item is the child.
                    var dr = dataTable.Select("Sub_Item_ID="+item.Item_ID);
                    // Only the first matching relation row is used, in table order. An item with
                    // no parent row keeps Item_Id_inner at whatever value a new e_HierarchyItems
                    // starts with.
                    if (dr.Length > 0)
                        item.Item_Id_inner = Convert.ToInt32(dr[0]["Item_ID"]);
                }

                return iList;
            }
        }

        /// <summary>
        /// Lists parent/child item links whose parent item belongs to the given category, with both
        /// item names. e_HierarchyItems is joined twice, as eh for the parent's name and as ehh for
        /// the child's name. The inner joins drop links whose parent or child item row is missing.
        /// </summary>
        [OperationContract]
        public List<e_HierarchyItems_Relation> getHierarchyItemsRelation(int HierarchyCategory)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter dataAdapter = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand(@"select ei.ID,ei.Item_ID,ei.Sub_Item_ID,eh.Item_Name,ehh.Item_Name as sub_itemName from ((e_HierarchyItems eh inner join e_HierarchyItems_Relation ei on ei.Item_ID=eh.Item_ID)inner join e_HierarchyItems ehh on ehh.Item_ID=ei.Sub_Item_ID) where eh.HierarchyCategory=" + HierarchyCategory);
                conn.Open();
                cmd.Connection = conn;
                dataAdapter.SelectCommand = cmd;
                dataAdapter.Fill(dataTable);
                var query = from row in dataTable.AsEnumerable()
                            select new e_HierarchyItems_Relation
                            {
                                ID = row.Field<int>("ID"),
                                Item_ID = row.Field<int>("Item_ID"),
                                Sub_Item_ID = row.Field<int>("Sub_Item_ID"),
                                Item_Name = row.Field<string>("Item_Name"),
                                sub_itemName = row.Field<string>("sub_itemName")
                            };
                conn.Close();
                return query.ToList();
            }
        }

        /// <summary>
        /// Places questions at a position in the hierarchy. The position is given by up to six
        /// level item ids, one per level. The call also passes the record's Question_IDs,
        /// priority_ids, Group_ids and OrgId to e_Questions_Hierarchywise_Insert. How those id
        /// values are split and stored is up to the procedure; the method only returns its RETURN
        /// code.
        /// </summary>
        [OperationContract]
        public int Insert_Questions_Hierarchywise(e_Questions_Hierarchywise InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_Questions_Hierarchywise_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HNo1_Item_ID", InsertRecord.HNo1_Item_ID);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID", InsertRecord.HNo2_Item_ID);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID", InsertRecord.HNo3_Item_ID);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID", InsertRecord.HNo4_Item_ID);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID", InsertRecord.HNo5_Item_ID);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID", InsertRecord.HNo6_Item_ID);
                cmd.Parameters.AddWithValue("@Question_IDs", InsertRecord.Question_IDs);
                cmd.Parameters.AddWithValue("@priority_ids", InsertRecord.priority_ids);
                cmd.Parameters.AddWithValue("@Group_ids", InsertRecord.Group_ids);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Uses the same parameters as Insert_Questions_Hierarchywise, plus a second set of six
        /// level item ids taken from the *_From fields, and sends them to
        /// e_Questions_Hierarchywise_moving_Insert. The target and source positions therefore
        /// travel in one call, and the method returns that procedure's RETURN code.
        /// </summary>
        [OperationContract]
        public int Insert_Questions_Hierarchywise_Moving(e_Questions_Hierarchywise InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_Questions_Hierarchywise_moving_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HNo1_Item_ID", InsertRecord.HNo1_Item_ID);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID", InsertRecord.HNo2_Item_ID);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID", InsertRecord.HNo3_Item_ID);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID", InsertRecord.HNo4_Item_ID);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID", InsertRecord.HNo5_Item_ID);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID", InsertRecord.HNo6_Item_ID);
                cmd.Parameters.AddWithValue("@Question_IDs", InsertRecord.Question_IDs);
                cmd.Parameters.AddWithValue("@priority_ids", InsertRecord.priority_ids);
                cmd.Parameters.AddWithValue("@Group_ids", InsertRecord.Group_ids);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);

                // These six values come from the record's HNoN_Item_ID_From fields, separate from
                // the six HNoN_Item_ID values above; a caller must set both sets.
                cmd.Parameters.AddWithValue("@HNo1_Item_ID_From", InsertRecord.HNo1_Item_ID_From);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID_From", InsertRecord.HNo2_Item_ID_From);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID_From", InsertRecord.HNo3_Item_ID_From);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID_From", InsertRecord.HNo4_Item_ID_From);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID_From", InsertRecord.HNo5_Item_ID_From);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID_From", InsertRecord.HNo6_Item_ID_From);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }


        /// <summary>
        /// Sends only the six level item ids and Question_IDs to
        /// e_Questions_Hierarchywise_Deleting; priorities, groups and OrgId are not passed. Despite
        /// the Insert prefix, it calls that deleting procedure and returns its RETURN code.
        /// </summary>
        [OperationContract]
        public int Insert_Questions_Hierarchywise_Delete(e_Questions_Hierarchywise InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_Questions_Hierarchywise_Deleting", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HNo1_Item_ID", InsertRecord.HNo1_Item_ID);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID", InsertRecord.HNo2_Item_ID);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID", InsertRecord.HNo3_Item_ID);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID", InsertRecord.HNo4_Item_ID);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID", InsertRecord.HNo5_Item_ID);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID", InsertRecord.HNo6_Item_ID);
                cmd.Parameters.AddWithValue("@Question_IDs", InsertRecord.Question_IDs);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Sends the six level item ids, Question_IDs, priority_ids and Group_ids to
        /// e_Questions_PriorityUpdate, without OrgId, and returns its RETURN code.
        /// </summary>
        [OperationContract]
        public int Insert_Questions_Hierarchywise_PriorityUpdate(e_Questions_Hierarchywise InsertRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_Questions_PriorityUpdate", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@HNo1_Item_ID", InsertRecord.HNo1_Item_ID);
                cmd.Parameters.AddWithValue("@HNo2_Item_ID", InsertRecord.HNo2_Item_ID);
                cmd.Parameters.AddWithValue("@HNo3_Item_ID", InsertRecord.HNo3_Item_ID);
                cmd.Parameters.AddWithValue("@HNo4_Item_ID", InsertRecord.HNo4_Item_ID);
                cmd.Parameters.AddWithValue("@HNo5_Item_ID", InsertRecord.HNo5_Item_ID);
                cmd.Parameters.AddWithValue("@HNo6_Item_ID", InsertRecord.HNo6_Item_ID);
                cmd.Parameters.AddWithValue("@Question_IDs", InsertRecord.Question_IDs);
                cmd.Parameters.AddWithValue("@priority_ids", InsertRecord.priority_ids);
                // The parameter is named in lower case here (@group_ids), unlike @Group_ids in the
                // insert and move calls.
                cmd.Parameters.AddWithValue("@group_ids", InsertRecord.Group_ids);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Creates a paper template, then inserts its sections in list order on the same open
        /// connection. Sections are inserted only when the template insert returns a value greater
        /// than 0. No transaction is opened, and the returned value is the template insert's code
        /// alone: section results never change it.
        /// </summary>
        [OperationContract]
        public int Insert_Paper_Templates(e_paper_templates TemplateRecord, List<e_paper_template_sections> TemplateSections)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_paper_templates_Insert", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // @paper_Id is an output parameter that the procedure fills with the new
                // template's id.
                cmd.Parameters.Add("@paper_Id", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@paperTitle", TemplateRecord.paperTitle);
                cmd.Parameters.AddWithValue("@OrgId", TemplateRecord.OrgId);
                cmd.Parameters.AddWithValue("@User_ID", TemplateRecord.User_ID);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                if (result > 0)
                {
                    // The new id is read only after a positive result, because on failure the
                    // output may be unset and the cast could throw.
                    int paper_Id = (int)cmd.Parameters["@paper_Id"].Value;
                    // Parents must precede their children in TemplateSections. A child listed
                    // before its parent is sent with its caller-side parent id, because the
                    // remapping below only affects sections that are still to be inserted.
                    foreach (e_paper_template_sections sectionRec in TemplateSections)
                    {
                        cmd = new SqlCommand("e_paper_template_sections_Insert", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@section_Id", SqlDbType.Int).Direction = ParameterDirection.Output;
                        cmd.Parameters.AddWithValue("@paper_Id", paper_Id);
                        cmd.Parameters.AddWithValue("@section_title", sectionRec.section_title);
                        cmd.Parameters.AddWithValue("@heading", sectionRec.heading);
                        cmd.Parameters.AddWithValue("@isQuestions", sectionRec.isquestions);
                        cmd.Parameters.AddWithValue("@parent_section_Id", sectionRec.parent_section_Id);
                        
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        cmd.ExecuteNonQuery();
                        int section_result = (int)cmd.Parameters["@Return"].Value;
                        // After a section is inserted, every section whose parent_section_Id
                        // equals this section's caller-side section_Id is pointed at the database
                        // id just returned. For example, A (section_Id 1) returns 57, so a later B
                        // with parent 1 is sent with parent 57. A section result of 0 or less
                        // leaves its children unmapped.
                        if (section_result > 0)
                        {
                            int new_section_Id = (int)cmd.Parameters["@section_Id"].Value;
                            // The query is re-evaluated at the foreach over the whole list,
                            // including sections already sent. It also changes the caller's
                            // objects, which still hold the rewritten parent ids after the call
                            // returns.
                            var subSections = from section in TemplateSections where section.parent_section_Id == sectionRec.section_Id select section;
                            foreach (e_paper_template_sections subSection in subSections)
                            {
                                subSection.parent_section_Id = new_section_Id;
                            }
                        }

                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Updates a template by paper_Id, then sends each section with its pk_Id to
        /// e_paper_template_sections_Modify in list order, without a transaction. The method
        /// returns only the template modify's RETURN code. As in Insert_Paper_Templates, sections
        /// are sent only when that code is greater than 0.
        /// </summary>
        [OperationContract]
        public int Modify_Paper_Templates(e_paper_templates TemplateRecord, List<e_paper_template_sections> TemplateSections)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_paper_templates_Modify", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@paper_Id", TemplateRecord.paper_Id);
                cmd.Parameters.AddWithValue("@paperTitle", TemplateRecord.paperTitle);
                cmd.Parameters.AddWithValue("@OrgId", TemplateRecord.OrgId);
                cmd.Parameters.AddWithValue("@User_ID", TemplateRecord.User_ID);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                if (result > 0)
                {
                    foreach (e_paper_template_sections sectionRec in TemplateSections)
                    {
                        cmd = new SqlCommand("e_paper_template_sections_Modify", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The procedure reports the section's database id through this output
                        // parameter, which may differ from the pk_Id sent.
                        cmd.Parameters.Add("@section_Id", SqlDbType.Int).Direction = ParameterDirection.Output;
                        cmd.Parameters.AddWithValue("@pk_Id", sectionRec.pk_Id);
                        cmd.Parameters.AddWithValue("@paper_Id", TemplateRecord.paper_Id);
                        cmd.Parameters.AddWithValue("@section_title", sectionRec.section_title);
                        cmd.Parameters.AddWithValue("@heading", sectionRec.heading);
                        cmd.Parameters.AddWithValue("@isQuestions", sectionRec.isquestions);
                        cmd.Parameters.AddWithValue("@parent_section_Id", sectionRec.parent_section_Id);
                        
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        cmd.ExecuteNonQuery();
                        int section_result = (int)cmd.Parameters["@Return"].Value;
                        if (section_result > 0)
                        {
                            int new_section_Id = (int)cmd.Parameters["@section_Id"].Value;
                            // When the reported id differs from pk_Id (for example pk_Id 3 comes
                            // back as 88), later sections whose parent_section_Id is 3 are
                            // repointed to 88 before they are sent. Matching here uses pk_Id, not
                            // section_Id as in Insert_Paper_Templates, so callers must fill
                            // parent_section_Id with pk_Id values for this method.
                            if (new_section_Id != sectionRec.pk_Id)
                            {
                                var subSections = from section in TemplateSections where section.parent_section_Id == sectionRec.pk_Id select section;
                                foreach (e_paper_template_sections subSection in subSections)
                                {
                                    subSection.parent_section_Id = new_section_Id;
                                }
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Deletes a template identified by paper_Id and OrgId through e_paper_templates_Delete and
        /// returns its RETURN code. What happens to the template's sections is decided by the
        /// procedure.
        /// </summary>
        [OperationContract]
        public int Delete_Paper_Templates(e_paper_templates TemplateRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_paper_templates_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@paper_Id", TemplateRecord.paper_Id);
                cmd.Parameters.AddWithValue("@OrgId", TemplateRecord.OrgId);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }

        /// <summary>
        /// Deletes one section identified by paper_Id and section_Id through
        /// e_paper_template_sections_Delete and returns its RETURN code. Unlike
        /// Modify_Paper_Templates, which keys sections by pk_Id, this call sends section_Id.
        /// </summary>
        [OperationContract]
        public int Delete_Section_Templates(e_paper_template_sections SectionRecord)
        {
            using (SqlConnection conn = ConnectionClass.GetConnection())
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("e_paper_template_sections_Delete", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@paper_Id", SectionRecord.paper_Id);
                cmd.Parameters.AddWithValue("@section_Id", SectionRecord.section_Id);
                cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int result = (int)cmd.Parameters["@Return"].Value;
                return result;
            }
        }
    }
}
