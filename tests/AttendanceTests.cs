/*
 * Sends device punch logs through the attendance SOAP operations, then reads PostgreSQL directly
 * to check which ds_on_ catalog, if any, each row was written to and which device and time it
 * kept. Each test draws random user ids so that a row can be looked up by user alone, with little
 * chance of meeting rows from earlier runs.
 */
using System;
using System.Linq;
using FenviTo;
using Microsoft.VisualBasic;
using Xunit;

namespace Tests
{
    public class AttendanceTests
    {
        static readonly DateTime Punch = new DateTime(2024, 3, 25, 14, 30, 5);

        /// <summary>
        /// Returns the operation's result as an int; the tests expect 1 even for logs that end up
        /// stored nowhere.
        /// </summary>
        static int Send(string op, int device, int user, string remarks = null) => Soap.Call(op, ("InsertRecord", new
        { DeviceId = device, DeviceLogId = 1, DownloadDate = Punch.AddHours(1), LogDate = Punch, Remarks = remarks, UserId = user })).Int();

        /// <summary>DeviceId and LogDate stored for a user in a catalog, or null.</summary>
        static string Stored(string db, int user) =>
            Soap.Sql(db, "select DeviceId || ' ' || to_char(LogDate, 'YYYY-MM-DD HH24:MI:SS') from Attn_DeviceLogs where UserId=$1", user) as string;

        [Fact]
        public void LogsAreStoredInTheCatalogTheirDeviceNames()
        {
            int[] users = Enumerable.Range(0, 4).Select(_ => Random.Shared.Next(1_000_000, int.MaxValue)).ToArray();
            Assert.Equal(1, Send("Attn_DeviceLogs_Insert", 110, users[0]));
            Assert.Equal("110 2024-03-25 14:30:05", Stored("ds_on_schooldefault", users[0]));

            Assert.Equal(1, Send("Attn_DeviceLogs_Insert_New", 110, users[1]));
            Assert.Equal(1, Send("Attn_DeviceLogs_Insert_New", 701, users[2]));
            // The _New operation drops the seconds, so 14:30:05 is stored as 14:30:00, while the
            // older operation above kept them.
            Assert.Equal("110 2024-03-25 14:30:00", Stored("ds_on_school33", users[1]));
            Assert.Equal("701 2024-03-25 14:30:00", Stored("ds_on_school01", users[2]));
            Assert.Null(Stored("ds_on_school01", users[1]));

            // A device's remarks: "UserId~ss/HH/mm/dd/yyyy/MM~DeviceId" encoded, then reversed; routing keeps the outer DeviceId.
            string remarks = Strings.StrReverse(EncryptClass.Enc_Dec_String(users[3] + "~07/09/45/02/2023/11~705", true));
            Assert.Equal(1, Send("Attn_DeviceLogs_Insert_New", 120, 0, remarks));
            // The remarks give ss 07, HH 09, mm 45, dd 02, yyyy 2023 and MM 11, so 2023-11-02
            // 09:45:07, stored without its seconds; the user comes from the remarks, since the
            // outer UserId is 0.
            Assert.Equal("705 2023-11-02 09:45:00", Stored("ds_on_school45", users[3]));
        }

        [Fact]
        public void CamerasAndUnknownDevicesAreSkipped()
        {
            int user = Random.Shared.Next(1_000_000, int.MaxValue);
            Assert.Equal(1, Send("Attn_DeviceLogs_Insert_New", 2, user));
            Assert.Equal(1, Send("Attn_DeviceLogs_Insert_New", 999, user));
            var dbs = ((string)Soap.Sql("postgres", "select string_agg(datname, ',') from pg_database where datname like 'ds_on_%'")).Split(',');
            Assert.All(dbs, db => Assert.Null(Stored(db, user)));
        }
    }
}
