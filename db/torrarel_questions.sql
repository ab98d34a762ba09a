-- Schema of the TORRAREL_Questions catalog on PostgreSQL (database torrarel_questions), applied by
-- scripts/start.sh; every statement may run again. One function per stored procedure: same name, the
-- parameters' names less @, all DEFAULT NULL; its result is the procedure's return value (1: success).
-- Inside the functions a bare name is the parameter (#variable_conflict use_variable): columns are qualified.

-- J1 categories
CREATE TABLE IF NOT EXISTS category_master (
    category_id serial PRIMARY KEY,
    cat_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION category_master_Insert(cat_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO category_master (cat_description, OrgId, status, orderno) VALUES (cat_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION category_master_Update(category_id int DEFAULT NULL, cat_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE category_master c SET cat_description = cat_description, status = status, orderno = orderno
    WHERE c.category_id = category_id AND c.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION category_master_Delete(category_id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM category_master c WHERE c.category_id = category_id AND c.OrgId = OrgId;
    RETURN 1;
END $$;
