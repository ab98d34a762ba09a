/*
 * WCF service operations over SQL Server: a self-exam review that scores each exam from its answer
 * rows, two attendance-log inserts that skip some device ids and call stored procedures, two
 * credential checks, loading a user with role title and employee name, a role's privilege matrix,
 * an employee record, and organization lookup by subdomain or id. Each operation opens its own
 * connection from Database.ConnectionClass inside a using block, so calls share no connection
 * state. Validate_User is the only operation that chains into another method: once it finds a
 * User_Id it calls getUser_for_Local, which opens a second connection while the first is still
 * open.
 */
using System.Data;
using System.Data.SqlClient;
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;

namespace FenviTo
{
    public partial class TorrarelService
    {
        /// <summary>
        /// Returns one summary per self-exam (exam_type 'S') taken by the student in the date
        /// range, newest first. The summary holds a "correct/total" string in qContents and a
        /// rounded percentage in negative_marks.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<e_exam_master> get_e_SelfExamsReviewList(int studentID, DateTime examFrom, DateTime examTo)
        {
            //Create a Connection and Dataset
            using (SqlConnection aConnection = Database.ConnectionClass.GetConnection())
            {
                DataTable aTable = new DataTable();
                SqlDataAdapter adptr = new SqlDataAdapter();
                // The start is cut to midnight and the end is moved one day later, and the query
                // compares with >= and < on date-only strings. So both end days are covered in
                // full: a range from day D at 10:30 to day E at 15:00 queries from D up to but not
                // including E+1.
                examFrom = examFrom.Date;
                examTo = examTo.AddDays(1);

                //Fill the DataSet
                SqlCommand cmd = new SqlCommand("select em.exam_id,er.QId,er.ans_given,eq.answer,em.exam_name,em.exam_date "
                    + " from ((e_exam_master em inner join exam_result er on er.exam_id=em.exam_id) inner join e_Questions eq on eq.Question_ID=er.QId)"
                    + " where em.exam_type='S' and er.Reg_no=" + studentID + " and em.exam_date >= '" + examFrom.ToString("yyyy/MM/dd") + "' and em.exam_date < '"
                    + examTo.ToString("yyyy/MM/dd") + "' order by em.exam_date desc");
                aConnection.Open();
                cmd.Connection = aConnection;
                adptr.SelectCommand = cmd;
                adptr.Fill(aTable);
                // rObj is a deferred query over the in-memory DataTable, not over the connection.
                // Each later ToList() re-runs the projection, and this still works after Close
                // because the rows are already filled. The correct answer is stored in coursename
                // so that it can be compared with ans_given further down.
                var rObj = (from row in aTable.AsEnumerable()
                            select new e_exam_master()
                            {
                                exam_id = row.Field<int>("exam_id"),
                                ans_given = row.Field<string>("ans_given"),
                                coursename = row.Field<string>("answer"),
                                exam_name = row.Field<string>("exam_name"),
                                string_exam_date = row.IsNull("exam_date") ? "Any" : row.Field<DateTime>("exam_date").ToString("dd/MM/yyyy")
                            });

                aConnection.Close();
                List<e_exam_master> Res = new List<e_exam_master>();
                // Grouping keeps keys in order of first appearance, so the exams stay in the SQL's
                // exam_date descending order. Only exam_id is set on these placeholders.
                List<e_exam_master> distinctObj = (from x in rObj.ToList()
                                                   group x by x.exam_id into g
                                                   select new e_exam_master
                                                   {
                                                       exam_id = g.Key
                                                   }).ToList();
                foreach (var rec in distinctObj)
                {
                    e_exam_master ee = new e_exam_master();

                    // An answer counts as correct only when ans_given equals the stored answer
                    // exactly, using ordinary string equality. A null given answer matches only a
                    // null stored answer.
                    int correctAns = rObj.ToList().Where(t => t.exam_id == rec.exam_id && t.ans_given == t.coursename).ToList().Count;
                    // totAns is at least 1, because every exam_id here came from at least one row,
                    // so the division below cannot be by zero.
                    int totAns = rObj.ToList().Where(t => t.exam_id == rec.exam_id).ToList().Count;
                    ee.qContents = correctAns.ToString() + "/" + totAns.ToString();
                    // Decimal Math.Round rounds halves to even by default. For example, 7 of 10
                    // gives 70; 2 of 3 gives 66.67 and then 67; 1 of 8 gives 12.5 and then 12.
                    ee.negative_marks = Math.Round((Convert.ToDecimal(correctAns) / Convert.ToDecimal(totAns)) * 100);

                    // Where(...).ToList() never returns null and holds at least one row for this
                    // exam_id, so masterObj[0] always exists. Name and date are taken from the
                    // first row of the exam.
                    List<e_exam_master> masterObj = rObj.ToList().Where(t => t.exam_id == rec.exam_id).ToList();
                    if (masterObj != null)
                    {
                        ee.exam_id = masterObj[0].exam_id;
                        ee.exam_name = masterObj[0].exam_name;
                        ee.string_exam_date = masterObj[0].string_exam_date;
                    }

                    Res.Add(ee);
                }

                return Res.ToList();
            }
        }

        /// <summary>
        /// Inserts one raw attendance punch through the Attn_DeviceLogs_Insert stored procedure on
        /// the default school connection. It returns the procedure's return value, or 1 without
        /// touching the database for the skipped ids.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Attn_DeviceLogs_Insert(Attn_DeviceLogs InsertRecord)
        {
            // The second test looks at DeviceLogId, not DeviceId, so a log whose own id is 2 or 3
            // is also skipped with the same result of 1. The single | evaluates both sides but
            // acts as a logical OR here.
            if (InsertRecord.DeviceId == 2 | InsertRecord.DeviceId == 3) // Cameras not required
                return 1;
            else if (InsertRecord.DeviceLogId == 2 | InsertRecord.DeviceLogId == 3)
                return 1;
            else
            {
                using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
                {
                    aConnection.Open();
                    SqlCommand cmd = new SqlCommand("Attn_DeviceLogs_Insert", aConnection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DeviceLogId", InsertRecord.DeviceLogId);
                    cmd.Parameters.AddWithValue("@DownloadDate", InsertRecord.DownloadDate);
                    cmd.Parameters.AddWithValue("@DeviceId", InsertRecord.DeviceId);
                    cmd.Parameters.AddWithValue("@UserId", InsertRecord.UserId);
                    cmd.Parameters.AddWithValue("@LogDate", InsertRecord.LogDate);
                    // The stored procedure's RETURN value is read through a ReturnValue parameter
                    // after execution, and it becomes this method's result.
                    cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    cmd.ExecuteNonQuery();
                    int Res = (int)cmd.Parameters["@Return"].Value;
                    return Res;
                }
            }
        }

        /// <summary>
        /// Like Attn_DeviceLogs_Insert, but it first picks a numbered school connection from the
        /// device id. If Remarks is filled in, it also takes user, time and device from the decoded
        /// remarks. LogDate is sent as text cut to the minute.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Attn_DeviceLogs_Insert_New(Attn_DeviceLogs InsertRecord)
        {
            if (InsertRecord.DeviceId == 2 | InsertRecord.DeviceId == 3) // Cameras not required
                return 1;
            else if (InsertRecord.DeviceLogId == 2 | InsertRecord.DeviceLogId == 3)
                return 1;
            else
            {
                // The first matching branch wins, and ranges are inclusive: device 500 or 550 goes
                // to connection 40, and 551 goes to 41. Any device id not listed returns 1 with no
                // insert.
                int connectionNumber = 5; // Main

                if (InsertRecord.DeviceId >= 500 & InsertRecord.DeviceId <= 550)
                    connectionNumber = 40;
                else if (InsertRecord.DeviceId >= 551 & InsertRecord.DeviceId <= 599)
                    connectionNumber = 41;
                else if ((InsertRecord.DeviceId == 601 | InsertRecord.DeviceId == 602))
                    connectionNumber = 42;
                else if ((InsertRecord.DeviceId == 651 | InsertRecord.DeviceId == 652 | InsertRecord.DeviceId == 653))
                    connectionNumber = 62;
                else if (InsertRecord.DeviceId == 110)
                    connectionNumber = 33;
                else if (InsertRecord.DeviceId == 111)
                    connectionNumber = 34;
                else if (InsertRecord.DeviceId == 120)
                    connectionNumber = 45;
                else if (InsertRecord.DeviceId == 130 | InsertRecord.DeviceId == 131)
                    connectionNumber = 50;
                else if (InsertRecord.DeviceId == 140 | InsertRecord.DeviceId == 141)
                    connectionNumber = 56;
                else if (InsertRecord.DeviceId == 100)
                    connectionNumber = 63;
                else if (InsertRecord.DeviceId == 101)
                    connectionNumber = 30;
                else if (InsertRecord.DeviceId == 105)
                    connectionNumber = 84;
                else if (InsertRecord.DeviceId == 102 | InsertRecord.DeviceId == 103 | InsertRecord.DeviceId == 104)
                    connectionNumber = 64;
                else if (InsertRecord.DeviceId == 401 | InsertRecord.DeviceId == 402 | InsertRecord.DeviceId == 403 | InsertRecord.DeviceId == 404 | InsertRecord.DeviceId == 405 | InsertRecord.DeviceId == 406 | InsertRecord.DeviceId == 407 | InsertRecord.DeviceId == 408)
                    connectionNumber = 65;
                else if (InsertRecord.DeviceId == 144 | InsertRecord.DeviceId == 145 | InsertRecord.DeviceId == 146 | InsertRecord.DeviceId == 147)
                    connectionNumber = 67;
                else if (InsertRecord.DeviceId == 154)
                    connectionNumber = 71;
                else if (InsertRecord.DeviceId == 701 | InsertRecord.DeviceId == 702 | InsertRecord.DeviceId == 703 | InsertRecord.DeviceId == 704 | InsertRecord.DeviceId == 705 | InsertRecord.DeviceId == 706 | InsertRecord.DeviceId == 707 | InsertRecord.DeviceId == 708 | InsertRecord.DeviceId == 709 | InsertRecord.DeviceId == 710 | InsertRecord.DeviceId == 711)
                    connectionNumber = 1;
                else if (InsertRecord.DeviceId == 801)
                    connectionNumber = 72;
                else if (InsertRecord.DeviceId == 802)
                    connectionNumber = 73;
                else if (InsertRecord.DeviceId == 901)
                    connectionNumber = 39;
                else
                    return 1;


                // Routing above has already used the incoming DeviceId. The device id read from
                // the remarks below replaces it only in the values passed to the procedure, not in
                // the choice of connection.
                if (InsertRecord.Remarks != null)
                {
                    if (InsertRecord.Remarks.Trim() != "")
                    {
                        // The remarks string is reversed, passed to EncryptClass.Enc_Dec_String
                        // with false, and split on '~'. Field 0 is the user id, field 1 the log
                        // time and field 2 the device id. Fewer than three fields, or non-numeric
                        // ones, throw before any database work.
                        string remarks = InsertRecord.Remarks;
                        remarks = Strings.StrReverse(remarks);
                        remarks = EncryptClass.Enc_Dec_String(remarks, false);
                        string[] remarkFields = remarks.Split('~');
                        InsertRecord.UserId = Convert.ToInt32(remarkFields[0]);
                        InsertRecord.DeviceId = Convert.ToInt32(remarkFields[2]);
                        string logTime = remarkFields[1];
                        string[] logTimeParts = logTime.Split('/');
                        // The log time is split on '-' if it holds one and on '/' otherwise, and
                        // it needs at least six parts.
                        if (logTime.Contains("-"))
                        {
                            logTimeParts = logTime.Split('-');
                        }
                        // The parts are read in the order second, hour, minute, day, year, month.
                        // DateTime takes them as (parts[4] year, parts[5] month, parts[3] day,
                        // parts[1] hour, parts[2] minute, parts[0] second), and it throws if any
                        // value is out of range.
                        InsertRecord.LogDate = new DateTime(Convert.ToInt32(logTimeParts[4]), Convert.ToInt32(logTimeParts[5]), Convert.ToInt32(logTimeParts[3]), Convert.ToInt32(logTimeParts[1]), Convert.ToInt32(logTimeParts[2]), Convert.ToInt32(logTimeParts[0]));
                    }
                }

                try
                {
                    using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection(connectionNumber))
                    {
                        aConnection.Open();
                        SqlCommand cmd = new SqlCommand("Attn_DeviceLogs_Insert_New", aConnection);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DeviceLogId", InsertRecord.DeviceLogId);
                        cmd.Parameters.AddWithValue("@DownloadDate", InsertRecord.DownloadDate);
                        cmd.Parameters.AddWithValue("@DeviceId", InsertRecord.DeviceId);
                        cmd.Parameters.AddWithValue("@UserId", InsertRecord.UserId);
                        // Formatting to "yyyy/MM/dd HH:mm" drops the seconds, so the procedure
                        // receives the log time only to the minute, even when the remarks supplied
                        // seconds.
                        cmd.Parameters.AddWithValue("@LogDate", InsertRecord.LogDate.ToString("yyyy/MM/dd HH:mm"));
                        cmd.Parameters.Add("@Return", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        cmd.ExecuteNonQuery();
                        int Res = (int)cmd.Parameters["@Return"].Value;
                        return Res;
                    }
                }
                catch (Exception sse)
                {
                    // WriteAllText replaces the file's contents each time, so only the latest
                    // failure message is kept. The new exception carries only the message text,
                    // not the original exception type.
                    System.IO.File.WriteAllText(@"C:\Development\AttnLogsErr.txt", sse.Message);
                    throw new Exception(sse.Message);
                }
            }
        }

        /// <summary>
        /// Returns the Emp_ID of the active user (status 'Y') matching username, password and
        /// organization, or 0 when none matches or the column is NULL.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int IsUserLogin(Users UserRecord)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetConnection())
            {
                aConnection.Open();
                SqlCommand cmd = new SqlCommand("Select Emp_ID from userlogin Where username=@Username and pwd=@Pwd and orgid=@OrgId and status='Y'", aConnection);
                // A null username or password is sent as an empty string so that the parameter
                // always has a value.
                cmd.Parameters.AddWithValue("@Username", (object)UserRecord.Username ?? string.Empty);
                cmd.Parameters.AddWithValue("@Pwd", (object)UserRecord.pwd ?? string.Empty);
                cmd.Parameters.AddWithValue("@OrgId", UserRecord.OrgId);
                // ExecuteScalar returns null when no row matches and DBNull when the first row's
                // Emp_ID is NULL; both cases map to 0. If several rows match, the first one is
                // used.
                object Res = cmd.ExecuteScalar();
                int empId = 0;
                if (Res is System.DBNull)
                    empId = 0;
                else if (Res == null)
                    empId = 0;
                else
                    empId = Convert.ToInt32(Res);

                return empId;
            }
        }

        /// <summary>
        /// Returns the RoleId of an active matching user, or -1 with User set to null. When a role
        /// is found, the user details are loaded into the out parameter.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public int Validate_User(string UserName, string Password, Int16 OrgId, out Users User)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
            {
                aConnection.Open();
                SqlCommand cmd = new SqlCommand("Select RoleId from Users Where UserName=@UserName and Pwd=@Password and OrgId=@OrgId and status='Y'", aConnection);
                cmd.Parameters.AddWithValue("@UserName", UserName);
                cmd.Parameters.AddWithValue("@Password", Password);
                cmd.Parameters.AddWithValue("@OrgId", OrgId);

                object Res = cmd.ExecuteScalar();
                if (Res is System.DBNull)
                {
                    User = null;
                    return -1;
                }
                else if (Res == null)
                {
                    User = null;
                    return -1;
                }
                else
                {
                    // This second lookup has no status filter, so it finds the User_Id of any row
                    // with the same credentials. That id then selects the record that
                    // getUser_for_Local loads.
                    cmd = new SqlCommand("Select User_Id from Users Where UserName=@UserName and Pwd=@Password and OrgId=@OrgId", aConnection);
                    cmd.Parameters.AddWithValue("@UserName", UserName);
                    cmd.Parameters.AddWithValue("@Password", Password);
                    cmd.Parameters.AddWithValue("@OrgId", OrgId);

                    
                    object Res1 = cmd.ExecuteScalar();
                    if (Res1 is System.DBNull)
                        Res1 = 0;
                    else if (Res1 == null)
                        Res1 = 0;

                    // If no User_Id is found, User stays null but the role id from the first query
                    // is still returned. Callers must check both values.
                    if (Convert.ToInt32(Res1) != 0)
                    {
                        User = getUser_for_Local(Convert.ToInt32(Res1));
                    }
                    else
                        User = null;

                    // If RoleId were 0 or -1 in the table, the caller could not tell it apart from
                    // the -1 used for no match.
                    return Convert.ToInt32(Res);
                }
            }
        }

        /// <summary>
        /// Loads one user with role title and employee full name by User_Id. The left joins keep
        /// the user row even without a matching role or employee.
        /// </summary>
        private Users getUser_for_Local(int UserId)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
            {
                DataTable aTable = new DataTable();
                SqlDataAdapter adptr = new SqlDataAdapter();

                //Fill the DataSet
                SqlCommand cmd = new SqlCommand("select u.User_Id, u.Emp_Id, u.UserName, u.Pwd, u.RoleId, u.Status, ur.RoleTitle, "
                    + "(IsNull(e.FirstName, '') + ' ' + IsNull(e.MiddleName, '') + ' ' + IsNull(e.LastName, '')) as Employee "
                    + "from ((Users u LEFT JOIN UserRoles ur ON u.RoleId = ur.RoleId) LEFT JOIN emp_master e ON u.Emp_Id=e.Emp_Id) where u.User_Id=" + UserId);
                aConnection.Open();
                cmd.Connection = aConnection;
                adptr.SelectCommand = cmd;
                adptr.Fill(aTable);
                var rObj = (from row in aTable.AsEnumerable()
                            select new Users()
                            {
                                // Field<int> throws on NULL, so Emp_Id and RoleId must be present
                                // in Users even though the joins are outer joins. A missing role
                                // row is covered by the "Admin" default on RoleTitle instead.
                                User_ID = row.Field<int>("User_Id"),
                                Emp_ID = row.Field<int>("Emp_Id"),
                                Username = row.Field<string>("UserName"),
                                pwd = row.Field<string>("Pwd"),
                                Role_ID = row.Field<int>("RoleId"),
                                status = row.Field<string>("Status"),
                                RoleTitle = row.IsNull("RoleTitle") ? "Admin" : row.Field<string>("RoleTitle"),
                                EmployeeName = row.Field<string>("Employee")
                            });

                aConnection.Close();
                // Indexing [0] throws when no row matches. From Validate_User the id has just been
                // read from Users, so a row is expected.
                return rObj.ToList()[0];
            }
        }

        /// <summary>
        /// Lists every QSOFT privilege that has no SplOrg, ordered by module and OrderNo, with the
        /// given role's Add, Modify, Delete, View and Print flags.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public List<UserPrivileges> getUserPrivileges_List(int RoleId)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
            {
                DataTable aTable = new DataTable();
                SqlDataAdapter adptr = new SqlDataAdapter();
                // The role filter sits inside the LEFT JOIN condition rather than in WHERE, so
                // privileges the role has no row for still appear, with Id NULL and all flags 'N'.
                SqlCommand cmd = new SqlCommand("select up.Id, pm.Id as Privilege_Id, pm.Module, pm.Privilege_Name, pm.Privilege_Title, pm.OrderNo, IsNull(up.IsAdd,'N') as IsAdd, IsNull(up.IsModify,'N') as IsModify, IsNull(up.IsDelete,'N') as IsDelete, IsNull(up.IsView,'N') as IsView, IsNull(up.IsPrint,'N') as IsPrint from (Privilege_Master pm LEFT JOIN UserPrivileges up ON (up.Privilege_Id=pm.Id and up.Role_Id=" + RoleId + ")) Where pm.SplOrg is null and pm.Main_Module='QSOFT' order by pm.Module,pm.OrderNo");

                //Fill the DataSet
                aConnection.Open();
                cmd.Connection = aConnection;
                adptr.SelectCommand = cmd;
                adptr.Fill(aTable);
                var rObj = (from row in aTable.AsEnumerable()
                            select new UserPrivileges()
                            {
                                // Id is 0 for privileges the role has no UserPrivileges row for,
                                // which tells those rows apart from saved ones.
                                Id = row.IsNull("Id") ? 0 : row.Field<int>("Id"),
                                Privilege_Id = row.Field<int>("Privilege_Id"),
                                Module = row.Field<string>("Module"),
                                Privilege_Name = row.Field<string>("Privilege_Name"),
                                Privilege_Title = row.Field<string>("Privilege_Title"),
                                OrderNo = Convert.ToInt32(row.Field<decimal>("OrderNo")),
                                IsAdd = row.Field<string>("IsAdd"),
                                IsModify = row.Field<string>("IsModify"),
                                IsDelete = row.Field<string>("IsDelete"),
                                IsView = row.Field<string>("IsView"),
                                IsPrint = row.Field<string>("IsPrint")
                            });

                aConnection.Close();
                List<UserPrivileges> lst = rObj.ToList();

                foreach (UserPrivileges crRec in lst)
                {
                    // Each _Status flag is set to true only when the matching letter is exactly
                    // "Y". It is never assigned false here, so other letters leave the property at
                    // whatever value UserPrivileges gives it.
                    if (crRec.IsAdd == "Y")
                        crRec.IsAdd_Status = true;
                    if (crRec.IsModify == "Y")
                        crRec.IsModify_Status = true;
                    if (crRec.IsDelete == "Y")
                        crRec.IsDelete_Status = true;
                    if (crRec.IsView == "Y")
                        crRec.IsView_Status = true;
                    if (crRec.IsPrint == "Y")
                        crRec.IsPrint_Status = true;

                    // Module is overwritten with a fixed key for these exact, case-sensitive
                    // privilege names. Any other privilege keeps the Module value from
                    // Privilege_Master.
                    if (crRec.Privilege_Name == "MANAGE HIERARCHY")
                        crRec.Module = "Hierarchy";
                    else if (crRec.Privilege_Name == "HIERARCHY ITEMS")
                        crRec.Module = "HierarchyItems";
                    else if (crRec.Privilege_Name == "QUESTION PAPER TEMPLATE")
                        crRec.Module = "PaperTemplate";
                    else if (crRec.Privilege_Name == "MANAGE QUESTIONS")
                        crRec.Module = "Question";
                    else if (crRec.Privilege_Name == "AUTOMATIC QUESTION PAPER")
                        crRec.Module = "AutomaticPaper";
                    else if (crRec.Privilege_Name == "MANUAL QUESTION PAPER")
                        crRec.Module = "ManualPaper";
                    else if (crRec.Privilege_Name == "PRINT QUESTION PAPER")
                        crRec.Module = "PrintPaper";
                    else if (crRec.Privilege_Name == "QUESTIONS MOVE")
                        crRec.Module = "QuestionMove";
                    else if (crRec.Privilege_Name == "ALLOTMENT")
                        crRec.Module = "Allotment";
                    else if (crRec.Privilege_Name == "ABSENTEES")
                        crRec.Module = "Absentees";
                    else if (crRec.Privilege_Name == "PERFORMANCE")
                        crRec.Module = "Performance";
                    else if (crRec.Privilege_Name == "ONLINE EXAM REPORT")
                        crRec.Module = "OnlineExamReport";
                    else if (crRec.Privilege_Name == "PROGRAM STUDENTS")
                        crRec.Module = "ProgStudents";
                    else if (crRec.Privilege_Name == "PRIORITY")
                        crRec.Module = "Priority";
                    else if (crRec.Privilege_Name == "GROUPING")
                        crRec.Module = "Grouping";
                    else if (crRec.Privilege_Name == "APPEARENCE")
                        crRec.Module = "Appearence";
                }

                return lst;
            }
        }

        /// <summary>
        /// Returns the employee with the given Emp_ID from EmployeeMaster, or null when no row
        /// exists.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public EmployeeMaster getEmployeeMasterById(int Emp_ID)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetConnection())
            {
                SqlCommand cmd;
                SqlDataReader dr;
                EmployeeMaster aRecord = null;
                // The CASE maps STATUS 'Y' to "Active" and every other value, NULL included, to
                // "Inactive".
                cmd = new SqlCommand("select Emp_ID,Agency_ID,Emp_Type_ID,Emp_code,FirstName,LastName,Address,MobileNumber,AlternateContacts,DOJ,DOB,Qualification,email_ID,Reference,OtherDetails,(CASE WHEN STATUS = 'Y' THEN 'Active' ELSE 'Inactive' END) as Status from EmployeeMaster where Emp_ID=" + Emp_ID);
                aConnection.Open();
                cmd.Connection = aConnection;
                using (dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        // Only the first row is read. The direct casts throw InvalidCastException
                        // if any of these columns is NULL, for example an empty DOB or Reference.
                        dr.Read();
                        aRecord = new EmployeeMaster()
                        {
                            Emp_ID = (int)dr["Emp_ID"],
                            Agency_ID = (int)dr["Agency_ID"],
                            Emp_Type_ID = (int)dr["Emp_Type_ID"],
                            Emp_code = (string)dr["Emp_code"],
                            FirstName = (string)dr["FirstName"],
                            LastName = (string)dr["LastName"],
                            Address = (string)dr["Address"],
                            MobileNumber = (string)dr["MobileNumber"],
                            AlternateContacts = (string)dr["AlternateContacts"],
                            DOJ = (DateTime)dr["DOJ"],
                            DOB = (DateTime)dr["DOB"],
                            Qualification = (string)dr["Qualification"],
                            email_ID = (string)dr["email_ID"],
                            Reference = (string)dr["Reference"],
                            OtherDetails = (string)dr["OtherDetails"],
                            Status = (string)dr["Status"]
                        };
                    }
                }
                aConnection.Close();
                return aRecord;
            }
        }

        /// <summary>
        /// Returns the OrgId whose SubDomain contains the given text, or 0 when nothing matches.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public Int16 getOrganizationId(String SubDomain)
        {
            // The pattern is wrapped in % on both sides, so any subdomain containing the text
            // matches. A null argument becomes "" and the pattern becomes '%%', which matches
            // every non-null SubDomain. When several rows match, ExecuteScalar takes the first one
            // returned, and no ORDER BY is given.
            SqlCommand cmd = new SqlCommand("Select OrgId from orgnization_master Where SubDomain like '%' + @SubDomain + '%'");
            cmd.Parameters.AddWithValue("@SubDomain", (object)SubDomain ?? string.Empty);
            object Res;
            using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
            {
                aConnection.Open();
                cmd.Connection = aConnection;
                Res = cmd.ExecuteScalar();
                aConnection.Close();
            }
            if (Res is System.DBNull)
                return 0;
            else if (Res == null)
                return 0;
            else
                return Convert.ToInt16(Res);
        }

        /// <summary>
        /// Returns the active organization with this id and throws when none is active or present.
        /// The caller never gets null.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public orgnization_master getOrganization(int OrgId)
        {
            using (SqlConnection aConnection = Database.ConnectionClass.GetSchoolConnection())
            {
                aConnection.Open();
                // Only rows with status 'Y' are found, so an inactive organization produces the
                // same exception as a missing one.
                SqlCommand cmd = new SqlCommand("Select OrgCode, OrgName, address1, address2, city, state, country, PinCode, PhoneNo, Fax, Email, Website, orgModel, Promotion, IsWizard, OrgType from orgnization_master Where OrgId=" + OrgId + " and status='Y'");
                cmd.Connection = aConnection;
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // ToString() on a DBNull column gives an empty string, so the text fields
                        // never come back null. The (Int16) casts differ: OrgId wraps silently in
                        // an unchecked context above 32767, and orgModel must be stored as
                        // smallint or the unboxing throws.
                        return new orgnization_master()
                        {
                            OrgId = (Int16)OrgId,
                            OrgCode = dr["OrgCode"].ToString(),
                            OrgName = dr["OrgName"].ToString(),
                            address1 = dr["address1"].ToString(),
                            address2 = dr["address2"].ToString(),
                            city = dr["city"].ToString(),
                            state = dr["state"].ToString(),
                            country = dr["country"].ToString(),
                            PinCode = dr["PinCode"].ToString(),
                            PhoneNo = dr["PhoneNo"].ToString(),
                            Fax = dr["Fax"].ToString(),
                            Email = dr["Email"].ToString(),
                            Website = dr["Website"].ToString(),
                            orgModel = (Int16)dr["orgModel"]                           
                        };
                    }
                    else
                        throw new Exception("Internal Server Error");
                }
            }
        }
    }
}
