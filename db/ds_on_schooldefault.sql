-- Schema of the DS_ON_SchoolDefault catalog on PostgreSQL (database ds_on_schooldefault), applied by
-- scripts/start.sh; every statement may run again. Conventions as in torrarel_questions.sql.

-- staff sign-in and privileges
CREATE TABLE IF NOT EXISTS Users (
    User_Id serial PRIMARY KEY,
    Emp_Id int NOT NULL,
    UserName varchar(100),
    Pwd varchar(100),
    RoleId int NOT NULL,
    OrgId int,
    status varchar(1) DEFAULT 'Y'
);

CREATE TABLE IF NOT EXISTS UserRoles (
    RoleId serial PRIMARY KEY,
    RoleTitle varchar(100)
);

CREATE TABLE IF NOT EXISTS emp_master (
    Emp_Id serial PRIMARY KEY,
    FirstName varchar(100),
    MiddleName varchar(100),
    LastName varchar(100)
);

CREATE TABLE IF NOT EXISTS Privilege_Master (
    Id serial PRIMARY KEY,
    Module varchar(100),
    Privilege_Name varchar(100),
    Privilege_Title varchar(200),
    OrderNo numeric NOT NULL,
    SplOrg int,
    Main_Module varchar(50)
);

CREATE TABLE IF NOT EXISTS UserPrivileges (
    Id serial PRIMARY KEY,
    Privilege_Id int NOT NULL,
    Role_Id int NOT NULL,
    IsAdd varchar(1),
    IsModify varchar(1),
    IsDelete varchar(1),
    IsView varchar(1),
    IsPrint varchar(1)
);

-- organisations (also read by generate_QuestionPaper)
CREATE TABLE IF NOT EXISTS orgnization_master (
    OrgId int PRIMARY KEY,
    OrgCode varchar(50),
    OrgName varchar(200),
    address1 varchar(200),
    address2 varchar(200),
    city varchar(100),
    state varchar(100),
    country varchar(100),
    PinCode varchar(20),
    PhoneNo varchar(50),
    Fax varchar(50),
    Email varchar(100),
    Website varchar(200),
    orgModel smallint NOT NULL DEFAULT 0,
    Promotion varchar(1),
    IsWizard varchar(1),
    OrgType varchar(50),
    SubDomain varchar(200),
    status varchar(1) NOT NULL DEFAULT 'Y'
);

-- attendance device logs
CREATE TABLE IF NOT EXISTS Attn_DeviceLogs (
    DeviceLogId int,
    DownloadDate timestamp,
    DeviceId int,
    UserId int,
    LogDate timestamp
);

CREATE OR REPLACE FUNCTION Attn_DeviceLogs_Insert(DeviceLogId int DEFAULT NULL, DownloadDate timestamp DEFAULT NULL,
    DeviceId int DEFAULT NULL, UserId int DEFAULT NULL, LogDate timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO Attn_DeviceLogs (DeviceLogId, DownloadDate, DeviceId, UserId, LogDate)
    VALUES (DeviceLogId, DownloadDate, DeviceId, UserId, LogDate);
    RETURN 1;
END $$;
