/*
 * Keeps five per-organisation lookup tables (category, class, subject, chapter and topic) for a
 * WCF service that Silverlight clients call, with Silverlight fault handling. Insert, update and
 * delete calls run stored procedures and pass back the integer each procedure RETURNs. List and
 * single-record reads run parameterized SELECT text and map the rows into the matching *_master
 * objects. Every method gets its own connection from ConnectionClass.GetConnection inside a using
 * block, so no state is shared between calls and the methods can be called in any order.
 */
using System.Web;
using System.Linq;
using System.ServiceModel.Activation;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using FenviTo.Database;
using System.Data.SqlClient;

namespace FenviTo
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    public partial class TorrarelService
    {
        #region category

        /// <summary>
        /// Adds a category by running category_master_Insert and returns the procedure's RETURN
        /// value. No category_id is sent, only description, organisation, status and order number.
        /// What the returned number means is set inside the procedure. A procedure that ends
        /// without an explicit RETURN yields 0.
        /// </summary>
        [OperationContract]
        public int Insert_Category(category_master InsertRecord)
        {
            // The connection is created and disposed within this call, so it never outlives the
            // method and is never shared between concurrent service requests.
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {

                // The connection must be open before ExecuteNonQuery. The command is bound to it
                // through the constructor just below.
                cn.Open();
                SqlCommand cmd = new SqlCommand("category_master_Insert", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                // AddWithValue infers each SQL type from the runtime value. A null property leaves
                // the parameter with a null Value, which SqlClient does not send. The procedure
                // then falls back on its own default or reports the parameter as missing.
                cmd.Parameters.AddWithValue("@cat_description", InsertRecord.cat_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                // A ReturnValue parameter is filled only after the command has executed. Its name
                // is local to this client and does not have to match anything declared in the
                // procedure.
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                // The unboxing cast expects an int, which a stored procedure's RETURN value always
                // is. If the procedure raises an error, ExecuteNonQuery throws and this line is
                // never reached.
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Follows the same pattern as Insert_Category but adds category_id and calls
        /// category_master_Update. Any check that the row belongs to OrgId happens inside the
        /// procedure, not here.
        /// </summary>
        [OperationContract]
        public int Update_Category(category_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("category_master_Update", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@cat_description", InsertRecord.cat_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Only category_id and OrgId are read from the record passed in. The caller may leave its
        /// other fields unset.
        /// </summary>
        [OperationContract]
        public int Delete_Category(category_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("category_master_Delete", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@category_id", InsertRecord.category_id);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Returns every category of one organisation, sorted by orderno and then by status. For
        /// example, rows (2,"A"), (1,"B") and (1,"A") come back as (1,"A"), (1,"B"), (2,"A"). An
        /// organisation with no categories yields an empty list, not null.
        /// </summary>
        [OperationContract]
        public List<category_master> getCategoryList(int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                // The rows are buffered into this DataTable so they can be mapped into objects
                // after the connection is closed.
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                // The command is built without a connection and attached once the connection is
                // open. orgId travels as a parameter rather than being concatenated into the SQL
                // text.
                SqlCommand cmd = new SqlCommand("select category_id,cat_description,orderno,status from category_master where orgId=@orgId  order by orderno,status");
                cmd.Parameters.AddWithValue("@orgId", orgid);
                cn.Open();
                cmd.Connection = cn;

                da.SelectCommand = cmd;
                // Fill reads all matching rows in one pass. Because the connection is already
                // open, the adapter leaves it open afterwards.
                da.Fill(dt);
                // This query is deferred and maps rows only when ToList runs below. That is
                // harmless here because it reads the in-memory DataTable, not the database.
                // Field<int> throws on a NULL category_id or orderno, while Field<string> turns a
                // NULL description or status into null.
                var result = from row in dt.AsEnumerable()
                             select new category_master
                             {
                                 category_id = row.Field<int>("category_id"),
                                 cat_description = row.Field<string>("cat_description"),
                                 orderno = row.Field<int>("orderno"),
                                 status = row.Field<string>("status"),

                             };
                // Disposing the using block would also close the connection. Closing here does not
                // touch the table that has already been filled.
                cn.Close();

                return result.ToList();
            }
        }

        /// <summary>
        /// Looks up one category by id within the given organisation. It returns null when nothing
        /// matches, so a valid id that belongs to another organisation is not found.
        /// </summary>
        [OperationContract]
        public category_master getCategory(int category_id, int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("select category_id,cat_description,orderno,status from category_master where category_id=@category_id and orgId=@orgId");
                cmd.Parameters.AddWithValue("@category_id", category_id);
                cmd.Parameters.AddWithValue("@orgId", orgid);

                cn.Open();
                cmd.Connection = cn;
                // Stays null unless the reader yields a row. Callers rely on this to tell "not
                // found" from a hit.
                category_master rtnrec = null;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {


                    // Only the first row is mapped and any further matches are ignored. Without an
                    // ORDER BY, which row comes first is not fixed.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // Unlike the Field<string> mapping in getCategoryList, these direct casts
                        // throw InvalidCastException on a DBNull column. A NULL description or
                        // status therefore makes this call fail instead of returning null fields.
                        rtnrec = new category_master()
                        {
                            category_id = (int)dr["category_id"],
                            cat_description = (string)dr["cat_description"],
                            orderno = (int)dr["orderno"],
                            status = (string)dr["status"]

                        };
                    }
                }
                // The reader is already disposed at this point. The using block would close the
                // connection anyway when it ends.
                cn.Close();
                return rtnrec;
            }
        }
        #endregion

        #region class

        /// <summary>
        /// Class counterpart of Insert_Category: sends class_description, OrgId, status and orderno
        /// to class_master_Insert and returns its RETURN value unchanged.
        /// </summary>
        [OperationContract]
        public int Insert_Class(class_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {

                cn.Open();
                SqlCommand cmd = new SqlCommand("class_master_Insert", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@class_description", InsertRecord.class_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Sends class_Id together with the editable fields to class_master_Update. Fields left
        /// unset on the record are sent as their current values, including null strings, which are
        /// sent as unset parameters.
        /// </summary>
        [OperationContract]
        public int Update_Class(class_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("class_master_Update", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@class_description", InsertRecord.class_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Only class_Id and OrgId are taken from the record. The result is whatever integer
        /// class_master_Delete returns.
        /// </summary>
        [OperationContract]
        public int Delete_Class(class_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("class_master_Delete", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@class_Id", InsertRecord.class_Id);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Same buffering and mapping as getCategoryList, over class_master, with the same
        /// orderno-then-status ordering and the same NULL behaviour.
        /// </summary>
        [OperationContract]
        public List<class_master> getClassList(int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                // The column names in this select list must match the names passed to Field below.
                // A column missing from the select makes Field throw ArgumentException when ToList
                // runs.
                SqlCommand cmd = new SqlCommand("select class_Id,class_description,orderno,status from class_master where orgId=@orgId  order by orderno,status");
                cmd.Parameters.AddWithValue("@orgId", orgid);
                cn.Open();
                cmd.Connection = cn;

                da.SelectCommand = cmd;
                da.Fill(dt);
                var result = from row in dt.AsEnumerable()
                             select new class_master
                             {
                                 class_Id = row.Field<int>("class_Id"),
                                 class_description = row.Field<string>("class_description"),
                    orderno =row.Field<int>("orderno"),
                                 status = row.Field<string>("status"),

                             };
                cn.Close();

                return result.ToList();
            }
        }

        [OperationContract]
        public class_master getClass(int clss_id, int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("select class_Id,class_description,orderno,status from class_master where class_Id=@class_Id and orgId=@orgId");
                cmd.Parameters.AddWithValue("@class_Id", clss_id);
                cmd.Parameters.AddWithValue("@orgId", orgid);

                cn.Open();
                cmd.Connection = cn;
                class_master rtnrec = null;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {


                    // Only the first matching row is used. The initializer sets properties by
                    // name, so the order in which they are listed does not matter.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        rtnrec = new class_master()
                        {

                            class_description = (string)dr["class_description"],
                          
                            status = (string)dr["status"],
                            class_Id = (int)dr["class_Id"],
                            orderno= (int)dr["orderno"],
                         
                        };
                    }
                }
                cn.Close();
                return rtnrec;
            }
        }
        #endregion

        #region subject

        /// <summary>
        /// Subject counterpart of Insert_Category, calling subject_master_Insert with description,
        /// organisation, status and order number.
        /// </summary>
        [OperationContract]
        public int Insert_subject(subject_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {

                cn.Open();
                SqlCommand cmd = new SqlCommand("subject_master_Insert", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@subject_description", InsertRecord.subject_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Adds subject_Id to the insert's parameters and calls subject_master_Update. The record's
        /// own OrgId is sent as well.
        /// </summary>
        [OperationContract]
        public int Update_subject(subject_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("subject_master_Update", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                cmd.Parameters.AddWithValue("@subject_description", InsertRecord.subject_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// subject_master_Delete receives only subject_Id and OrgId.
        /// </summary>
        [OperationContract]
        public int Delete_subject(subject_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("subject_master_Delete", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@subject_Id", InsertRecord.subject_Id);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Lists one organisation's subjects in orderno-then-status order. An empty result gives an
        /// empty list.
        /// </summary>
        [OperationContract]
        public List<subject_master> getsubjectList(int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select subject_Id,subject_description,orderno,status from subject_master where orgId=@orgId  order by orderno,status");
                cmd.Parameters.AddWithValue("@orgId", orgid);
                cn.Open();
                cmd.Connection = cn;

                da.SelectCommand = cmd;
                da.Fill(dt);
                // Mapping runs when ToList is called after the close below. It reads only the
                // buffered table.
                var result = from row in dt.AsEnumerable()
                             select new subject_master
                             {
                                 subject_Id = row.Field<int>("subject_Id"),
                                 subject_description = row.Field<string>("subject_description"),
                   orderno=     row.Field<int>("orderno"),
                                 status = row.Field<string>("status"),

                             };
                cn.Close();

                return result.ToList();
            }
        }

        /// <summary>
        /// Single-subject lookup scoped to orgid. It returns null when absent and throws if
        /// description or status is NULL.
        /// </summary>
        [OperationContract]
        public subject_master getsubject(int subject_id, int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("select subject_Id,subject_description,orderno,status from subject_master where subject_Id=@subject_Id and orgId=@orgId");
                cmd.Parameters.AddWithValue("@subject_Id", subject_id);
                cmd.Parameters.AddWithValue("@orgId", orgid);

                cn.Open();
                cmd.Connection = cn;
                subject_master rtnrec = null;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {


                    // Read is called once, so at most one row becomes the returned object.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        rtnrec = new subject_master()
                        {

                            subject_description = (string)dr["subject_description"],
                           
                            status = (string)dr["status"],
                            subject_Id = (int)dr["subject_Id"],
                            orderno=(int)dr["orderno"]
                        };
                    }
                }
                cn.Close();
                return rtnrec;
            }
        }
        #endregion

        #region chapter

        /// <summary>
        /// Chapter counterpart of Insert_Category, calling chapter_master_Insert.
        /// </summary>
        [OperationContract]
        public int Insert_Chapter(chapter_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {

                cn.Open();
                SqlCommand cmd = new SqlCommand("chapter_master_Insert", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@chapter_description", InsertRecord.chapter_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        [OperationContract]
        public int Update_chapter(chapter_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("chapter_master_Update", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@chapter_Id", InsertRecord.chapter_id);
                cmd.Parameters.AddWithValue("@chapter_description", InsertRecord.chapter_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        [OperationContract]
        public int Delete_chapter(chapter_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("chapter_master_Delete", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@chapter_Id", InsertRecord.chapter_id);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }

        /// <summary>
        /// Lists one organisation's chapters, ordered by orderno and then status, using the same
        /// DataTable approach as the other lists.
        /// </summary>
        [OperationContract]
        public List<chapter_master> getchapterList(int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand("select chapter_Id,chapter_description,orderno,status from chapter_master where orgId=@orgId  order by orderno,status");
                cmd.Parameters.AddWithValue("@orgId", orgid);
                cn.Open();
                cmd.Connection = cn;

                da.SelectCommand = cmd;
                da.Fill(dt);
                var result = from row in dt.AsEnumerable()
                             select new chapter_master
                             {
                                 // The select list names the column chapter_Id, and Field looks it
                                 // up under that same name before storing it in chapter_id.
                                 chapter_id= row.Field<int>("chapter_Id"),
                                 chapter_description = row.Field<string>("chapter_description"),
             orderno = row.Field<int>("orderno"),                             
              status = row.Field<string>("status"),

                             };
                cn.Close();

                return result.ToList();
            }
        }
        
        /// <summary>
        /// Returns one chapter of the organisation, or null when the id is not found there.
        /// </summary>
        [OperationContract]
        public chapter_master getchapter(int chapter_id, int orgid)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("select chapter_Id,chapter_description,orderno,status from chapter_master where chapter_Id=@chapter_Id and orgId=@orgId");
                cmd.Parameters.AddWithValue("@chapter_Id", chapter_id);
                cmd.Parameters.AddWithValue("@orgId", orgid);
                cn.Open();
                cmd.Connection = cn;
                chapter_master rtnrec = null;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {


                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The reader is indexed with "chapter_id" while the query selects
                        // chapter_Id. SqlDataReader falls back to a case-insensitive name match,
                        // so the column is still found.
                        rtnrec = new chapter_master()
                        {

                            chapter_description = (string)dr["chapter_description"],
                           
                            status = (string)dr["status"],
                            chapter_id = (int)dr["chapter_id"],
                            orderno=(int)dr["orderno"],
                           
                        };
                    }
                }
                cn.Close();
                return rtnrec;
            }
        }
        #endregion

        #region topic

        /// <summary>
        /// Topic counterpart of Insert_Category: sends topic_description, OrgId, status and orderno
        /// to topic_master_Insert and returns the procedure's RETURN value.
        /// </summary>
        [OperationContract]
        public int Insert_topic(topic_master InsertRecord)
        {
            using (SqlConnection cn = ConnectionClass.GetConnection())
            {

                cn.Open();
                SqlCommand cmd = new SqlCommand("topic_master_Insert", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@topic_description", InsertRecord.topic_description);
                cmd.Parameters.AddWithValue("@OrgId", InsertRecord.OrgId);
                cmd.Parameters.AddWithValue("@status", InsertRecord.status);
                cmd.Parameters.AddWithValue("@orderno", InsertRecord.orderno);
                cmd.Parameters.Add("@Return", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int _returnValue = (int)cmd.Parameters["@Return"].Value;

                return _returnValue;
            }
        }
        #endregion
    }
}
