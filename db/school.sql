-- Schema that every school catalog (DS_ON_Schoolnn, DS_ON_Others) gets on PostgreSQL, applied by
-- scripts/start.sh; every statement may run again. Conventions as in torrarel_questions.sql.

-- attendance device logs (@LogDate comes as text 'yyyy/MM/dd HH:mm')
CREATE TABLE IF NOT EXISTS Attn_DeviceLogs (
    DeviceLogId int,
    DownloadDate timestamp,
    DeviceId int,
    UserId int,
    LogDate timestamp
);

CREATE OR REPLACE FUNCTION Attn_DeviceLogs_Insert_New(DeviceLogId int DEFAULT NULL, DownloadDate timestamp DEFAULT NULL,
    DeviceId int DEFAULT NULL, UserId int DEFAULT NULL, LogDate text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO Attn_DeviceLogs (DeviceLogId, DownloadDate, DeviceId, UserId, LogDate)
    VALUES (DeviceLogId, DownloadDate, DeviceId, UserId, to_timestamp(LogDate, 'YYYY/MM/DD HH24:MI')::timestamp);
    RETURN 1;
END $$;
