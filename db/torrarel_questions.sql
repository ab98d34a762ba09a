-- Schema of the TORRAREL_Questions catalog on PostgreSQL (database torrarel_questions), applied by
-- scripts/start.sh; every statement may run again. One function per stored procedure: same name, the
-- parameters' names less @, all DEFAULT NULL; its result is the procedure's return value (1: success).
-- Inside the functions a bare name is the parameter (#variable_conflict use_variable): columns are qualified.

-- categories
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

-- classes (courses)
CREATE TABLE IF NOT EXISTS class_master (
    class_Id serial PRIMARY KEY,
    class_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION class_master_Insert(class_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO class_master (class_description, OrgId, status, orderno) VALUES (class_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION class_master_Update(class_Id int DEFAULT NULL, class_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE class_master c SET class_description = class_description, status = status, orderno = orderno
    WHERE c.class_Id = class_Id AND c.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION class_master_Delete(class_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM class_master c WHERE c.class_Id = class_Id AND c.OrgId = OrgId;
    RETURN 1;
END $$;

-- subjects
CREATE TABLE IF NOT EXISTS subject_master (
    subject_Id serial PRIMARY KEY,
    subject_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION subject_master_Insert(subject_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO subject_master (subject_description, OrgId, status, orderno) VALUES (subject_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION subject_master_Update(subject_Id int DEFAULT NULL, subject_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE subject_master s SET subject_description = subject_description, status = status, orderno = orderno
    WHERE s.subject_Id = subject_Id AND s.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION subject_master_Delete(subject_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM subject_master s WHERE s.subject_Id = subject_Id AND s.OrgId = OrgId;
    RETURN 1;
END $$;

-- chapters (no subject_Id column: the criteria queries name criteria_master's subject_Id unqualified)
CREATE TABLE IF NOT EXISTS chapter_master (
    chapter_id serial PRIMARY KEY,
    chapter_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION chapter_master_Insert(chapter_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO chapter_master (chapter_description, OrgId, status, orderno) VALUES (chapter_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION chapter_master_Update(chapter_Id int DEFAULT NULL, chapter_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE chapter_master c SET chapter_description = chapter_description, status = status, orderno = orderno
    WHERE c.chapter_id = chapter_Id AND c.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION chapter_master_Delete(chapter_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM chapter_master c WHERE c.chapter_id = chapter_Id AND c.OrgId = OrgId;
    RETURN 1;
END $$;

-- topics (no subject_Id column, as for chapters)
CREATE TABLE IF NOT EXISTS topic_master (
    topic_id serial PRIMARY KEY,
    topic_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION topic_master_Insert(topic_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO topic_master (topic_description, OrgId, status, orderno) VALUES (topic_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION topic_master_Update(topic_Id int DEFAULT NULL, topic_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE topic_master t SET topic_description = topic_description, status = status, orderno = orderno
    WHERE t.topic_id = topic_Id AND t.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION topic_master_Delete(topic_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM topic_master t WHERE t.topic_id = topic_Id AND t.OrgId = OrgId;
    RETURN 1;
END $$;

-- priorities and groupings (grouping_types has no writer in the service)
CREATE TABLE IF NOT EXISTS priority_master (
    priority_id serial PRIMARY KEY,
    priority_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS grouping_types (
    Group_id serial PRIMARY KEY,
    Group_description varchar(200),
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION priority_master_Insert(priority_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO priority_master (priority_description, OrgId, status, orderno) VALUES (priority_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION priority_master_Update(priority_Id int DEFAULT NULL, priority_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE priority_master p SET priority_description = priority_description, status = status, orderno = orderno
    WHERE p.priority_id = priority_Id AND p.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION priority_master_Delete(priority_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM priority_master p WHERE p.priority_id = priority_Id AND p.OrgId = OrgId;
    RETURN 1;
END $$;

-- question types
CREATE TABLE IF NOT EXISTS questionType (
    qtype_id serial PRIMARY KEY,
    qtype_description varchar(200) NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0,
    isMCQ varchar(1) DEFAULT 'N'
);

CREATE OR REPLACE FUNCTION questionType_Insert(qtype_description text DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO questionType (qtype_description, OrgId, status, orderno) VALUES (qtype_description, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION questionType_Update(qtype_id int DEFAULT NULL, qtype_description text DEFAULT NULL,
    OrgId int DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE questionType q SET qtype_description = qtype_description, status = status, orderno = orderno
    WHERE q.qtype_id = qtype_id AND q.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION questionType_Delete(qtype_id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM questionType q WHERE q.qtype_id = qtype_id AND q.OrgId = OrgId;
    RETURN 1;
END $$;

-- criteria (course structure: category, class, subject, chapter, topic); criteria_questions is filled by the practice question bank
CREATE TABLE IF NOT EXISTS criteria_master (
    Criteria_Id serial PRIMARY KEY,
    category_id int NOT NULL,
    class_Id int NOT NULL,
    subject_Id int NOT NULL,
    chapter_id int NOT NULL,
    topic_id int NOT NULL,
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y',
    orderno int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS criteria_questions (
    id serial PRIMARY KEY,
    Criteria_Id int NOT NULL,
    QId int NOT NULL,
    priority_id int NOT NULL DEFAULT 0,
    qtype_id int NOT NULL DEFAULT 0,
    status varchar(1) NOT NULL DEFAULT 'Y'
);

CREATE OR REPLACE FUNCTION criteria_Newchapter_Insert(OrgId int DEFAULT NULL, category_id int DEFAULT NULL,
    class_Id int DEFAULT NULL, subject_Id int DEFAULT NULL, chapter_description text DEFAULT NULL,
    topic_description text DEFAULT NULL, orderno int DEFAULT NULL, Topicorderno int DEFAULT NULL,
    status text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    new_chapter int;
    new_topic int;
BEGIN
    INSERT INTO chapter_master (chapter_description, OrgId, status, orderno)
    VALUES (chapter_description, OrgId, status, orderno) RETURNING chapter_master.chapter_id INTO new_chapter;
    INSERT INTO topic_master (topic_description, OrgId, status, orderno)
    VALUES (topic_description, OrgId, status, Topicorderno) RETURNING topic_master.topic_id INTO new_topic;
    INSERT INTO criteria_master (category_id, class_Id, subject_Id, chapter_id, topic_id, OrgId, status, orderno)
    VALUES (category_id, class_Id, subject_Id, new_chapter, new_topic, OrgId, status, Topicorderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION criteria_Insert(OrgId int DEFAULT NULL, category_id int DEFAULT NULL,
    class_Id int DEFAULT NULL, subject_Id int DEFAULT NULL, chapter_id int DEFAULT NULL,
    topic_description text DEFAULT NULL, orderno int DEFAULT NULL, status text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    new_topic int;
BEGIN
    INSERT INTO topic_master (topic_description, OrgId, status, orderno)
    VALUES (topic_description, OrgId, status, orderno) RETURNING topic_master.topic_id INTO new_topic;
    INSERT INTO criteria_master (category_id, class_Id, subject_Id, chapter_id, topic_id, OrgId, status, orderno)
    VALUES (category_id, class_Id, subject_Id, chapter_id, new_topic, OrgId, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION criteria_Update(OrgId int DEFAULT NULL, Criteria_Id int DEFAULT NULL,
    chapter_id int DEFAULT NULL, chapter_description text DEFAULT NULL, topic_id int DEFAULT NULL,
    topic_description text DEFAULT NULL, status text DEFAULT NULL, orderno int DEFAULT NULL,
    topicorderno int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE chapter_master ch SET chapter_description = chapter_description, orderno = orderno
    WHERE ch.chapter_id = chapter_id AND ch.OrgId = OrgId;
    UPDATE topic_master tm SET topic_description = topic_description, orderno = topicorderno
    WHERE tm.topic_id = topic_id AND tm.OrgId = OrgId;
    UPDATE criteria_master cm SET status = status, orderno = topicorderno
    WHERE cm.Criteria_Id = Criteria_Id AND cm.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION criteria_Delete(OrgId int DEFAULT NULL, Criteria_Id int DEFAULT NULL,
    topic_id int DEFAULT NULL, chapter_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM criteria_master cm WHERE cm.Criteria_Id = Criteria_Id AND cm.OrgId = OrgId;
    DELETE FROM topic_master tm WHERE tm.topic_id = topic_id AND tm.OrgId = OrgId
        AND NOT EXISTS (SELECT 1 FROM criteria_master c WHERE c.topic_id = topic_id);
    DELETE FROM chapter_master ch WHERE ch.chapter_id = chapter_id AND ch.OrgId = OrgId
        AND NOT EXISTS (SELECT 1 FROM criteria_master c WHERE c.chapter_id = chapter_id);
    RETURN 1;
END $$;

-- video links
CREATE TABLE IF NOT EXISTS video_links (
    id serial PRIMARY KEY,
    Criteria_Id int NOT NULL,
    url text,
    caption text,
    status varchar(1),
    orderno smallint NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION video_links_Insert(Criteria_Id int DEFAULT NULL, url text DEFAULT NULL,
    caption text DEFAULT NULL, status text DEFAULT NULL, orderno smallint DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO video_links (Criteria_Id, url, caption, status, orderno) VALUES (Criteria_Id, url, caption, status, orderno);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION video_links_Update(id int DEFAULT NULL, url text DEFAULT NULL,
    caption text DEFAULT NULL, status text DEFAULT NULL, orderno smallint DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE video_links v SET url = url, caption = caption, status = status, orderno = orderno WHERE v.id = id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION video_links_Delete(id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM video_links v WHERE v.id = id;
    RETURN 1;
END $$;

-- question titles and groups (e_question_Group_categories has no writer in the service; a title's
-- subject_Id holds its group's Qgroup_Id)
CREATE TABLE IF NOT EXISTS e_question_Group_categories (
    Qgroup_Id serial PRIMARY KEY,
    QG_description varchar(200),
    OrgId int NOT NULL,
    status varchar(1) NOT NULL DEFAULT 'Y'
);

CREATE TABLE IF NOT EXISTS e_title_master (
    Title_Id serial PRIMARY KEY,
    Title text,
    subject_Id int NOT NULL,
    DOC timestamp NOT NULL,
    OrgId int NOT NULL,
    User_ID int
);

CREATE OR REPLACE FUNCTION e_title_master_Insert(Title text DEFAULT NULL, DOC timestamp DEFAULT NULL,
    subject_Id int DEFAULT NULL, OrgId int DEFAULT NULL, User_ID int DEFAULT NULL,
    OUT Title_Id int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF EXISTS (SELECT 1 FROM e_title_master t WHERE t.Title = Title AND t.subject_Id = subject_Id AND t.OrgId = OrgId) THEN
        ret := 3;
        RETURN;
    END IF;
    INSERT INTO e_title_master (Title, DOC, subject_Id, OrgId, User_ID) VALUES (Title, DOC, subject_Id, OrgId, User_ID)
    RETURNING e_title_master.Title_Id INTO Title_Id;
    ret := 1;
END $$;

-- practice question bank
CREATE TABLE IF NOT EXISTS practice_questions (
    QId serial PRIMARY KEY,
    question text NOT NULL DEFAULT '',
    choice_one text NOT NULL DEFAULT '',
    choice_two text NOT NULL DEFAULT '',
    choice_three text NOT NULL DEFAULT '',
    choice_four text NOT NULL DEFAULT '',
    answer text NOT NULL DEFAULT '',
    answer_explanation text NOT NULL DEFAULT '',
    OrgId int NOT NULL
);

CREATE OR REPLACE FUNCTION practice_questions_criteria_Insert(question text DEFAULT NULL, choice_one text DEFAULT NULL,
    choice_two text DEFAULT NULL, choice_three text DEFAULT NULL, choice_four text DEFAULT NULL, answer text DEFAULT NULL,
    answer_explanation text DEFAULT NULL, OrgId int DEFAULT NULL, Criteria_Id int DEFAULT NULL, priority_id int DEFAULT NULL,
    qtype_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int;
BEGIN
    INSERT INTO practice_questions (question, choice_one, choice_two, choice_three, choice_four, answer, answer_explanation, OrgId)
    VALUES (coalesce(question, ''), coalesce(choice_one, ''), coalesce(choice_two, ''), coalesce(choice_three, ''),
            coalesce(choice_four, ''), coalesce(answer, ''), coalesce(answer_explanation, ''), OrgId)
    RETURNING QId INTO new_id;
    INSERT INTO criteria_questions (Criteria_Id, QId, priority_id, qtype_id, status)
    VALUES (Criteria_Id, new_id, priority_id, qtype_id, 'Y');
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION practice_questions_criteria_Update(question text DEFAULT NULL, choice_one text DEFAULT NULL,
    choice_two text DEFAULT NULL, choice_three text DEFAULT NULL, choice_four text DEFAULT NULL, answer text DEFAULT NULL,
    answer_explanation text DEFAULT NULL, OrgId int DEFAULT NULL, QId int DEFAULT NULL, qtype_id int DEFAULT NULL,
    priority_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE practice_questions p SET question = coalesce(question, ''), choice_one = coalesce(choice_one, ''),
        choice_two = coalesce(choice_two, ''), choice_three = coalesce(choice_three, ''), choice_four = coalesce(choice_four, ''),
        answer = coalesce(answer, ''), answer_explanation = coalesce(answer_explanation, '')
    WHERE p.QId = QId AND p.OrgId = OrgId;
    UPDATE criteria_questions c SET priority_id = priority_id, qtype_id = qtype_id
    WHERE c.QId = QId AND EXISTS (SELECT 1 FROM practice_questions p WHERE p.QId = QId AND p.OrgId = OrgId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION practice_questions_criteria_Delete(OrgId int DEFAULT NULL, QId int DEFAULT NULL,
    Criteria_Id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM criteria_questions c WHERE c.QId = QId AND c.Criteria_Id = Criteria_Id
        AND EXISTS (SELECT 1 FROM practice_questions p WHERE p.QId = QId AND p.OrgId = OrgId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION practice_questions_criteria_of(OrgId int, category_id int, class_Id int, subject_Id int,
    chapter_id int, topic_id int) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE crit int;
BEGIN
    SELECT cm.Criteria_Id INTO crit FROM criteria_master cm
    WHERE cm.OrgId = OrgId AND cm.category_id = category_id AND cm.class_Id = class_Id AND cm.subject_Id = subject_Id
      AND cm.chapter_id = chapter_id AND cm.topic_id = topic_id
    ORDER BY cm.Criteria_Id LIMIT 1;
    IF crit IS NULL THEN
        INSERT INTO criteria_master (category_id, class_Id, subject_Id, chapter_id, topic_id, OrgId, status, orderno)
        VALUES (category_id, class_Id, subject_Id, chapter_id, topic_id, OrgId, 'Y',
                coalesce((SELECT t.orderno FROM topic_master t WHERE t.topic_id = topic_id), 0))
        RETURNING Criteria_Id INTO crit;
    END IF;
    RETURN crit;
END $$;

CREATE OR REPLACE FUNCTION practice_questions_Nocriteria_Insert(OrgId int DEFAULT NULL, category_id int DEFAULT NULL,
    class_Id int DEFAULT NULL, subject_Id int DEFAULT NULL, chapter_id int DEFAULT NULL, topic_id int DEFAULT NULL,
    priority_id int DEFAULT NULL, qtype_id int DEFAULT NULL, question text DEFAULT NULL, choice_one text DEFAULT NULL,
    choice_two text DEFAULT NULL, choice_three text DEFAULT NULL, choice_four text DEFAULT NULL, answer text DEFAULT NULL,
    answer_explanation text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    RETURN practice_questions_criteria_Insert(question, choice_one, choice_two, choice_three, choice_four, answer,
        answer_explanation, OrgId, practice_questions_criteria_of(OrgId, category_id, class_Id, subject_Id, chapter_id, topic_id),
        priority_id, qtype_id);
END $$;

CREATE OR REPLACE FUNCTION practice_questions_Move(OrgId int DEFAULT NULL, QId int DEFAULT NULL,
    Criteria_Id_from int DEFAULT NULL, Criteria_Id_to int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE criteria_questions c SET Criteria_Id = Criteria_Id_to
    WHERE c.QId = QId AND c.Criteria_Id = Criteria_Id_from
      AND EXISTS (SELECT 1 FROM practice_questions p WHERE p.QId = QId AND p.OrgId = OrgId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION practice_questions_Noid_move(QId int DEFAULT NULL, OrgId int DEFAULT NULL,
    Criteria_Id_from int DEFAULT NULL, category_id int DEFAULT NULL, class_Id int DEFAULT NULL, subject_Id int DEFAULT NULL,
    chapter_id int DEFAULT NULL, topic_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    RETURN practice_questions_Move(OrgId, QId, Criteria_Id_from,
        practice_questions_criteria_of(OrgId, category_id, class_Id, subject_Id, chapter_id, topic_id));
END $$;

-- practice exams
CREATE TABLE IF NOT EXISTS exam_master (
    exam_id serial PRIMARY KEY,
    exam_name text,
    exam_date timestamp,
    duration_min int NOT NULL DEFAULT 0,
    start_time timestamp,
    IsExactTime text,
    category_id int NOT NULL DEFAULT 0,
    class_Id int NOT NULL DEFAULT 0,
    Reg_no int NOT NULL DEFAULT 0,
    subjects text,
    Qseltype text,
    OrgId int NOT NULL,
    status varchar(1),
    IsExactDate text,
    testType text
);

CREATE TABLE IF NOT EXISTS exam_trans (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    Criteria_id int NOT NULL,
    QId int NOT NULL
);

CREATE TABLE IF NOT EXISTS testTypes (
    testType text NOT NULL,
    OrgId int NOT NULL
);

CREATE OR REPLACE FUNCTION exam_master_new(exam_name text, exam_date timestamp, duration_min int, start_time timestamp,
    IsExactTime text, category_id int, class_Id int, Reg_no int, subjects text, Qseltype text, OrgId int, status text,
    IsExactDate text, testType text) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int;
BEGIN
    INSERT INTO exam_master (exam_name, exam_date, duration_min, start_time, IsExactTime, category_id, class_Id, Reg_no,
        subjects, Qseltype, OrgId, status, IsExactDate, testType)
    VALUES (exam_name, exam_date, duration_min, start_time, IsExactTime, category_id, class_Id, coalesce(Reg_no, 0),
        subjects, Qseltype, OrgId, status, IsExactDate, testType)
    RETURNING exam_master.exam_id INTO new_id;
    RETURN new_id;
END $$;

CREATE OR REPLACE FUNCTION exam_master_Insert(exam_name text DEFAULT NULL, exam_date timestamp DEFAULT NULL,
    duration_min int DEFAULT NULL, start_time timestamp DEFAULT NULL, IsExactTime text DEFAULT NULL,
    category_id int DEFAULT NULL, class_Id int DEFAULT NULL, Reg_no int DEFAULT NULL, subjects text DEFAULT NULL,
    Qseltype text DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL, criteriaids text DEFAULT NULL,
    reqs text DEFAULT NULL, IsExactDate text DEFAULT NULL, testType text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int; r record;
BEGIN
    new_id := exam_master_new(exam_name, exam_date, duration_min, start_time, IsExactTime, category_id, class_Id, Reg_no,
        subjects, Qseltype, OrgId, status, IsExactDate, testType);
    FOR r IN SELECT trim(c.v)::int AS crit, trim(n.v)::int AS req
             FROM unnest(string_to_array(criteriaids, ',')) WITH ORDINALITY c(v, i)
             JOIN unnest(string_to_array(reqs, ',')) WITH ORDINALITY n(v, i) ON n.i = c.i
             WHERE trim(c.v) <> '' AND trim(n.v) <> '' ORDER BY c.i LOOP
        INSERT INTO exam_trans (exam_id, Criteria_id, QId)
        SELECT new_id, r.crit, q.QId FROM (
            SELECT DISTINCT cq.QId FROM criteria_questions cq
            WHERE cq.Criteria_Id = r.crit AND cq.status = 'Y'
              AND cq.QId NOT IN (SELECT t.QId FROM exam_trans t WHERE t.exam_id = new_id)) q
        ORDER BY random() LIMIT r.req;
    END LOOP;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION exam_master_manual_Insert(exam_name text DEFAULT NULL, exam_date timestamp DEFAULT NULL,
    duration_min int DEFAULT NULL, start_time timestamp DEFAULT NULL, IsExactTime text DEFAULT NULL,
    category_id int DEFAULT NULL, class_Id int DEFAULT NULL, Reg_no int DEFAULT NULL, subjects text DEFAULT NULL,
    Qseltype text DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL, criteriaids text DEFAULT NULL,
    reqs text DEFAULT NULL, qcriterias text DEFAULT NULL, qids text DEFAULT NULL, IsExactDate text DEFAULT NULL,
    testType text DEFAULT NULL, priorities text DEFAULT NULL, qtypeids text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int;
BEGIN
    new_id := exam_master_new(exam_name, exam_date, duration_min, start_time, IsExactTime, category_id, class_Id, Reg_no,
        subjects, Qseltype, OrgId, status, IsExactDate, testType);
    INSERT INTO exam_trans (exam_id, Criteria_id, QId)
    SELECT new_id, trim(c.v)::int, trim(q.v)::int
    FROM unnest(string_to_array(qids, ',')) WITH ORDINALITY q(v, i)
    JOIN unnest(string_to_array(qcriterias, ',')) WITH ORDINALITY c(v, i) ON c.i = q.i
    WHERE trim(q.v) <> '' AND trim(c.v) <> '' ORDER BY q.i;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION exam_master_Update(exam_id int DEFAULT NULL, exam_name text DEFAULT NULL,
    exam_date timestamp DEFAULT NULL, duration_min int DEFAULT NULL, start_time timestamp DEFAULT NULL,
    IsExactTime text DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL, IsExactDate text DEFAULT NULL)
    RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE exam_master e SET exam_name = exam_name, exam_date = exam_date, duration_min = duration_min,
        start_time = start_time, IsExactTime = IsExactTime, status = status, IsExactDate = IsExactDate
    WHERE e.exam_id = exam_id AND e.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION exam_trans_Add(exam_id int DEFAULT NULL, QId int DEFAULT NULL, Criteria_id int DEFAULT NULL)
    RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO exam_trans (exam_id, Criteria_id, QId) VALUES (exam_id, Criteria_id, QId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION exam_trans_Update(exam_id int DEFAULT NULL, act_QId int DEFAULT NULL,
    act_Criteria_id int DEFAULT NULL, QId int DEFAULT NULL, Criteria_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE exam_trans t SET QId = QId, Criteria_id = Criteria_id
    WHERE t.exam_id = exam_id AND t.QId = act_QId AND t.Criteria_id = act_Criteria_id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION exam_trans_Delete(exam_id int DEFAULT NULL, QId int DEFAULT NULL, Criteria_id int DEFAULT NULL)
    RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM exam_trans t WHERE t.exam_id = exam_id AND t.QId = QId AND t.Criteria_id = Criteria_id;
    RETURN 1;
END $$;

-- exam print layout
CREATE TABLE IF NOT EXISTS print_view (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    sno int NOT NULL DEFAULT 0,
    heading text,
    noq int NOT NULL DEFAULT 0,
    marks numeric NOT NULL DEFAULT 0,
    Qids text
);

CREATE OR REPLACE FUNCTION print_view_Insert(ids text DEFAULT NULL, exam_id int DEFAULT NULL, snos text DEFAULT NULL,
    headings text DEFAULT NULL, noqs text DEFAULT NULL, marks text DEFAULT NULL, Qids text DEFAULT NULL)
    RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE r record;
BEGIN
    FOR r IN SELECT nullif(trim(d.v), '')::int AS id, nullif(trim(s.v), '')::int AS sno, h.v AS heading,
                    nullif(trim(n.v), '')::int AS noq, nullif(trim(m.v), '')::numeric AS mark, q.v AS qids
             FROM unnest(string_to_array(snos, ',')) WITH ORDINALITY s(v, i)
             LEFT JOIN unnest(string_to_array(ids, ',')) WITH ORDINALITY d(v, i) ON d.i = s.i
             LEFT JOIN unnest(string_to_array(headings, ',')) WITH ORDINALITY h(v, i) ON h.i = s.i
             LEFT JOIN unnest(string_to_array(noqs, ',')) WITH ORDINALITY n(v, i) ON n.i = s.i
             LEFT JOIN unnest(string_to_array(marks, ',')) WITH ORDINALITY m(v, i) ON m.i = s.i
             LEFT JOIN unnest(string_to_array(Qids, ',')) WITH ORDINALITY q(v, i) ON q.i = s.i
             WHERE trim(s.v) <> '' ORDER BY s.i LOOP
        UPDATE print_view p SET sno = r.sno, heading = r.heading, noq = coalesce(r.noq, 0), marks = coalesce(r.mark, 0),
            Qids = r.qids
        WHERE p.id = r.id AND p.exam_id = exam_id;
        IF NOT FOUND THEN
            INSERT INTO print_view (exam_id, sno, heading, noq, marks, Qids)
            VALUES (exam_id, r.sno, r.heading, coalesce(r.noq, 0), coalesce(r.mark, 0), r.qids);
        END IF;
    END LOOP;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION print_view_Delete(exam_id int DEFAULT NULL, id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM print_view p WHERE p.id = id AND p.exam_id = exam_id;
    RETURN 1;
END $$;

-- student registration
CREATE TABLE IF NOT EXISTS registration (
    Reg_no serial PRIMARY KEY,
    reg_date timestamp NOT NULL DEFAULT localtimestamp,
    Firstname text NOT NULL DEFAULT '',
    Middlename text NOT NULL DEFAULT '',
    Lastname text NOT NULL DEFAULT '',
    address text NOT NULL DEFAULT '',
    email text NOT NULL DEFAULT '',
    mobile text NOT NULL DEFAULT '',
    phone text NOT NULL DEFAULT '',
    username text NOT NULL DEFAULT '',
    password text NOT NULL DEFAULT '',
    category_id int NOT NULL DEFAULT 0,
    class_Id int NOT NULL DEFAULT 0,
    student_id int NOT NULL DEFAULT 0,
    status text NOT NULL DEFAULT '',
    OrgId int NOT NULL
);

CREATE OR REPLACE FUNCTION registration_Insert(reg_date timestamp DEFAULT NULL, Firstname text DEFAULT NULL,
    Middlename text DEFAULT NULL, Lastname text DEFAULT NULL, address text DEFAULT NULL, email text DEFAULT NULL,
    mobile text DEFAULT NULL, phone text DEFAULT NULL, username text DEFAULT NULL, password text DEFAULT NULL,
    category_id int DEFAULT NULL, class_Id int DEFAULT NULL, student_id int DEFAULT NULL, status text DEFAULT NULL,
    OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO registration (reg_date, Firstname, Middlename, Lastname, address, email, mobile, phone, username, password,
        category_id, class_Id, student_id, status, OrgId)
    VALUES (coalesce(reg_date, localtimestamp), coalesce(Firstname, ''), coalesce(Middlename, ''), coalesce(Lastname, ''),
        coalesce(address, ''), coalesce(email, ''), coalesce(mobile, ''), coalesce(phone, ''), coalesce(username, ''),
        coalesce(password, ''), coalesce(category_id, 0), coalesce(class_Id, 0), coalesce(student_id, 0),
        coalesce(status, ''), OrgId);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION registration_Update(Reg_no int DEFAULT NULL, reg_date timestamp DEFAULT NULL,
    Firstname text DEFAULT NULL, Middlename text DEFAULT NULL, Lastname text DEFAULT NULL, address text DEFAULT NULL,
    email text DEFAULT NULL, mobile text DEFAULT NULL, phone text DEFAULT NULL, username text DEFAULT NULL,
    password text DEFAULT NULL, category_id int DEFAULT NULL, class_Id int DEFAULT NULL, student_id int DEFAULT NULL,
    status text DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE registration r SET reg_date = coalesce(reg_date, r.reg_date), Firstname = coalesce(Firstname, ''),
        Middlename = coalesce(Middlename, ''), Lastname = coalesce(Lastname, ''), address = coalesce(address, ''),
        email = coalesce(email, ''), mobile = coalesce(mobile, ''), phone = coalesce(phone, ''),
        username = coalesce(username, ''), password = coalesce(password, ''), category_id = coalesce(category_id, 0),
        class_Id = coalesce(class_Id, 0), student_id = coalesce(student_id, 0), status = coalesce(status, ''),
        OrgId = OrgId
    WHERE r.Reg_no = Reg_no;
    RETURN 1;
END $$;

-- students sitting practice exams (exam_result: also online exams and self tests)
CREATE TABLE IF NOT EXISTS exam_result (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    Reg_no int NOT NULL,
    QId int NOT NULL,
    ans_given text,
    ans_time timestamp NOT NULL DEFAULT localtimestamp,
    orderno int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION exam_result_Insert(exam_id int DEFAULT NULL, Reg_no int DEFAULT NULL, QIds text DEFAULT NULL,
    ans_givens text DEFAULT NULL, ans_times text DEFAULT NULL, ordernos text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO exam_result (exam_id, Reg_no, QId, ans_given, ans_time, orderno)
    SELECT exam_id, Reg_no, trim(q.v)::int, nullif(a.v, ''), coalesce(nullif(trim(t.v), '')::timestamp, localtimestamp),
           coalesce(nullif(trim(o.v), '')::int, q.i::int)
    FROM unnest(string_to_array(QIds, ',')) WITH ORDINALITY q(v, i)
    LEFT JOIN unnest(string_to_array(ans_givens, ',')) WITH ORDINALITY a(v, i) ON a.i = q.i
    LEFT JOIN unnest(string_to_array(ans_times, ',')) WITH ORDINALITY t(v, i) ON t.i = q.i
    LEFT JOIN unnest(string_to_array(ordernos, ',')) WITH ORDINALITY o(v, i) ON o.i = q.i
    WHERE trim(q.v) <> '' ORDER BY q.i;
    RETURN 1;
END $$;

-- question bank
CREATE TABLE IF NOT EXISTS e_Questions (
    Question_ID serial PRIMARY KEY,
    Title_ID int NOT NULL DEFAULT 0,
    qtype_id int NOT NULL DEFAULT 0,
    question text NOT NULL DEFAULT '',
    choice_one text NOT NULL DEFAULT '',
    choice_two text NOT NULL DEFAULT '',
    choice_three text NOT NULL DEFAULT '',
    choice_four text NOT NULL DEFAULT '',
    choice_five text NOT NULL DEFAULT '',
    choice_six text NOT NULL DEFAULT '',
    answer_type text NOT NULL DEFAULT '',
    answer text NOT NULL DEFAULT '',
    answer_explanation text NOT NULL DEFAULT '',
    Reference_id int,
    User_ID int,
    OrgId int,
    isTitle varchar(1)
);

CREATE TABLE IF NOT EXISTS e_reference_content (
    Reference_id serial PRIMARY KEY,
    Reference_name text,
    Description text,
    OrgId int NOT NULL
);

CREATE OR REPLACE FUNCTION e_Questions_Insert(Title_ID int DEFAULT NULL, qtype_id int DEFAULT NULL, question text DEFAULT NULL,
    choice_one text DEFAULT NULL, choice_two text DEFAULT NULL, choice_three text DEFAULT NULL, choice_four text DEFAULT NULL,
    choice_five text DEFAULT NULL, choice_six text DEFAULT NULL, answer text DEFAULT NULL, answer_explanation text DEFAULT NULL,
    answer_type text DEFAULT NULL, Reference_id int DEFAULT NULL, User_ID int DEFAULT NULL, OrgId int DEFAULT NULL,
    isTitle text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO e_Questions (Title_ID, qtype_id, question, choice_one, choice_two, choice_three, choice_four, choice_five,
        choice_six, answer, answer_explanation, answer_type, Reference_id, User_ID, OrgId, isTitle)
    VALUES (coalesce(Title_ID, 0), coalesce(qtype_id, 0), coalesce(question, ''), coalesce(choice_one, ''),
        coalesce(choice_two, ''), coalesce(choice_three, ''), coalesce(choice_four, ''), coalesce(choice_five, ''),
        coalesce(choice_six, ''), coalesce(answer, ''), coalesce(answer_explanation, ''), coalesce(answer_type, ''),
        Reference_id, User_ID, OrgId, isTitle);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_Modify(Question_ID int DEFAULT NULL, Title_ID int DEFAULT NULL, qtype_id int DEFAULT NULL,
    question text DEFAULT NULL, choice_one text DEFAULT NULL, choice_two text DEFAULT NULL, choice_three text DEFAULT NULL,
    choice_four text DEFAULT NULL, choice_five text DEFAULT NULL, choice_six text DEFAULT NULL, answer text DEFAULT NULL,
    answer_explanation text DEFAULT NULL, answer_type text DEFAULT NULL, Reference_id int DEFAULT NULL, User_ID int DEFAULT NULL,
    OrgId int DEFAULT NULL, isTitle text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_Questions q SET Title_ID = coalesce(Title_ID, 0), qtype_id = coalesce(qtype_id, 0), question = coalesce(question, ''),
        choice_one = coalesce(choice_one, ''), choice_two = coalesce(choice_two, ''), choice_three = coalesce(choice_three, ''),
        choice_four = coalesce(choice_four, ''), choice_five = coalesce(choice_five, ''), choice_six = coalesce(choice_six, ''),
        answer = coalesce(answer, ''), answer_explanation = coalesce(answer_explanation, ''), answer_type = coalesce(answer_type, ''),
        Reference_id = Reference_id, User_ID = User_ID, isTitle = isTitle
    WHERE q.Question_ID = Question_ID AND q.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_criteria_Insert(Title_ID int DEFAULT NULL, qtype_id int DEFAULT NULL, question text DEFAULT NULL,
    choice_one text DEFAULT NULL, choice_two text DEFAULT NULL, choice_three text DEFAULT NULL, choice_four text DEFAULT NULL,
    choice_five text DEFAULT NULL, choice_six text DEFAULT NULL, answer text DEFAULT NULL, answer_explanation text DEFAULT NULL,
    answer_type text DEFAULT NULL, Reference_id int DEFAULT NULL, User_ID int DEFAULT NULL, OrgId int DEFAULT NULL,
    isTitle text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    RETURN e_Questions_Insert(Title_ID, qtype_id, question, choice_one, choice_two, choice_three, choice_four, choice_five,
        choice_six, answer, answer_explanation, answer_type, Reference_id, User_ID, OrgId, isTitle);
END $$;

CREATE OR REPLACE FUNCTION e_Questions_Delete(Question_ID int DEFAULT NULL, Criteria_Id int DEFAULT NULL, OrgId int DEFAULT NULL)
RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_Questions q WHERE q.Question_ID = Question_ID AND q.OrgId = OrgId;
    IF FOUND THEN
        DELETE FROM e_Questions_Hierarchywise h WHERE h.Question_ID = Question_ID;
    END IF;
    RETURN 1;
END $$;

-- hierarchies
CREATE TABLE IF NOT EXISTS e_HierarchyCategory (
    HierarchyCategory serial PRIMARY KEY,
    HC_Name text,
    no_of_levels smallint NOT NULL DEFAULT 0,
    OrgId int NOT NULL
);

CREATE TABLE IF NOT EXISTS e_HierarchyNames (
    ID serial PRIMARY KEY,
    HierarchyCategory int NOT NULL,
    HC_No smallint NOT NULL,
    HC_Name text
);

CREATE TABLE IF NOT EXISTS e_HierarchyItems (
    Item_ID serial PRIMARY KEY,
    Item_Name text,
    HC_No smallint NOT NULL,
    HierarchyCategory int NOT NULL,
    Image_Path text
);

CREATE TABLE IF NOT EXISTS e_HierarchyItems_Relation (
    ID serial PRIMARY KEY,
    Item_ID int NOT NULL,
    Sub_Item_ID int NOT NULL
);

CREATE OR REPLACE FUNCTION e_HierarchyCategory_Insert(HC_Name text DEFAULT NULL, no_of_levels smallint DEFAULT NULL,
    OrgId int DEFAULT NULL, HC_Nos text DEFAULT NULL, HC_Names text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE hc int;
BEGIN
    INSERT INTO e_HierarchyCategory (HC_Name, no_of_levels, OrgId) VALUES (HC_Name, coalesce(no_of_levels, 0), OrgId)
    RETURNING HierarchyCategory INTO hc;
    INSERT INTO e_HierarchyNames (HierarchyCategory, HC_No, HC_Name)
    SELECT hc, trim(n.v)::smallint, m.v
    FROM unnest(string_to_array(HC_Nos, ',')) WITH ORDINALITY AS n(v, i)
    JOIN unnest(string_to_array(HC_Names, ',')) WITH ORDINALITY AS m(v, i) ON m.i = n.i
    WHERE trim(n.v) <> ''
    ORDER BY n.i;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_HierarchyCategory_Delete(HierarchyCategory int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_HierarchyItems_Relation r USING e_HierarchyItems i
    WHERE i.HierarchyCategory = HierarchyCategory AND r.Sub_Item_ID = i.Item_ID;
    DELETE FROM e_HierarchyItems i WHERE i.HierarchyCategory = HierarchyCategory;
    DELETE FROM e_HierarchyNames n WHERE n.HierarchyCategory = HierarchyCategory;
    DELETE FROM e_HierarchyCategory c WHERE c.HierarchyCategory = HierarchyCategory;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_HierarchyItems_Insert(Item_Id_inner int DEFAULT NULL, Item_Name text DEFAULT NULL, HC_No int DEFAULT NULL,
    HierarchyCategory int DEFAULT NULL, Image_Path text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE item int;
BEGIN
    INSERT INTO e_HierarchyItems (Item_Name, HC_No, HierarchyCategory, Image_Path)
    VALUES (Item_Name, coalesce(HC_No, 0), HierarchyCategory, Image_Path) RETURNING Item_ID INTO item;
    IF coalesce(Item_Id_inner, 0) <> 0 THEN
        INSERT INTO e_HierarchyItems_Relation (Item_ID, Sub_Item_ID) VALUES (Item_Id_inner, item);
    END IF;
    RETURN 1;
END $$;

-- placing questions in the hierarchy
CREATE TABLE IF NOT EXISTS e_Questions_Criteria (
    Criteria_Id serial PRIMARY KEY,
    HNo1_Item_ID int NOT NULL DEFAULT 0,
    HNo2_Item_ID int NOT NULL DEFAULT 0,
    HNo3_Item_ID int NOT NULL DEFAULT 0,
    HNo4_Item_ID int NOT NULL DEFAULT 0,
    HNo5_Item_ID int NOT NULL DEFAULT 0,
    HNo6_Item_ID int NOT NULL DEFAULT 0,
    OrgId int
);

CREATE TABLE IF NOT EXISTS e_Questions_Hierarchywise (
    ID serial PRIMARY KEY,
    Criteria_Id int NOT NULL,
    Question_ID int NOT NULL,
    priority_id int NOT NULL DEFAULT 0,
    Group_id int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION e_Criteria_Insert(OUT Criteria_Id int, HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    OrgId int DEFAULT NULL, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    SELECT c.Criteria_Id INTO Criteria_Id FROM e_Questions_Criteria c
    WHERE c.HNo1_Item_ID = coalesce(HNo1_Item_ID, 0) AND c.HNo2_Item_ID = coalesce(HNo2_Item_ID, 0)
      AND c.HNo3_Item_ID = coalesce(HNo3_Item_ID, 0) AND c.HNo4_Item_ID = coalesce(HNo4_Item_ID, 0)
      AND c.HNo5_Item_ID = coalesce(HNo5_Item_ID, 0) AND c.HNo6_Item_ID = coalesce(HNo6_Item_ID, 0)
    ORDER BY c.Criteria_Id LIMIT 1;
    IF Criteria_Id IS NULL THEN
        INSERT INTO e_Questions_Criteria (HNo1_Item_ID, HNo2_Item_ID, HNo3_Item_ID, HNo4_Item_ID, HNo5_Item_ID, HNo6_Item_ID, OrgId)
        VALUES (coalesce(HNo1_Item_ID, 0), coalesce(HNo2_Item_ID, 0), coalesce(HNo3_Item_ID, 0), coalesce(HNo4_Item_ID, 0),
            coalesce(HNo5_Item_ID, 0), coalesce(HNo6_Item_ID, 0), OrgId)
        RETURNING e_Questions_Criteria.Criteria_Id INTO Criteria_Id;
    END IF;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_Hierarchywise_Insert(HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    Question_IDs text DEFAULT NULL, priority_ids text DEFAULT NULL, Group_ids text DEFAULT NULL, OrgId int DEFAULT NULL)
RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE cid int; r record;
BEGIN
    SELECT c.Criteria_Id INTO cid FROM e_Criteria_Insert(HNo1_Item_ID => HNo1_Item_ID, HNo2_Item_ID => HNo2_Item_ID,
        HNo3_Item_ID => HNo3_Item_ID, HNo4_Item_ID => HNo4_Item_ID, HNo5_Item_ID => HNo5_Item_ID, HNo6_Item_ID => HNo6_Item_ID,
        OrgId => OrgId) c;
    FOR r IN SELECT trim(q.v)::int AS qid, coalesce(nullif(trim(p.v), '')::int, 0) AS pid, coalesce(nullif(trim(g.v), '')::int, 0) AS gid
             FROM unnest(string_to_array(Question_IDs, ',')) WITH ORDINALITY AS q(v, i)
             LEFT JOIN unnest(string_to_array(priority_ids, ',')) WITH ORDINALITY AS p(v, i) ON p.i = q.i
             LEFT JOIN unnest(string_to_array(Group_ids, ',')) WITH ORDINALITY AS g(v, i) ON g.i = q.i
             WHERE trim(q.v) <> '' ORDER BY q.i LOOP
        IF NOT EXISTS (SELECT 1 FROM e_Questions_Hierarchywise h WHERE h.Criteria_Id = cid AND h.Question_ID = r.qid) THEN
            INSERT INTO e_Questions_Hierarchywise (Criteria_Id, Question_ID, priority_id, Group_id) VALUES (cid, r.qid, r.pid, r.gid);
        END IF;
    END LOOP;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_Hierarchywise_moving_Insert(HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    Question_IDs text DEFAULT NULL, priority_ids text DEFAULT NULL, Group_ids text DEFAULT NULL, OrgId int DEFAULT NULL,
    HNo1_Item_ID_From int DEFAULT NULL, HNo2_Item_ID_From int DEFAULT NULL, HNo3_Item_ID_From int DEFAULT NULL,
    HNo4_Item_ID_From int DEFAULT NULL, HNo5_Item_ID_From int DEFAULT NULL, HNo6_Item_ID_From int DEFAULT NULL)
RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    PERFORM e_Questions_Hierarchywise_Deleting(HNo1_Item_ID_From, HNo2_Item_ID_From, HNo3_Item_ID_From, HNo4_Item_ID_From,
        HNo5_Item_ID_From, HNo6_Item_ID_From, Question_IDs);
    RETURN e_Questions_Hierarchywise_Insert(HNo1_Item_ID, HNo2_Item_ID, HNo3_Item_ID, HNo4_Item_ID, HNo5_Item_ID, HNo6_Item_ID,
        Question_IDs, priority_ids, Group_ids, OrgId);
END $$;

CREATE OR REPLACE FUNCTION e_Questions_Hierarchywise_Deleting(HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    Question_IDs text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_Questions_Hierarchywise h USING e_Questions_Criteria c
    WHERE h.Criteria_Id = c.Criteria_Id
      AND c.HNo1_Item_ID = coalesce(HNo1_Item_ID, 0) AND c.HNo2_Item_ID = coalesce(HNo2_Item_ID, 0)
      AND c.HNo3_Item_ID = coalesce(HNo3_Item_ID, 0) AND c.HNo4_Item_ID = coalesce(HNo4_Item_ID, 0)
      AND c.HNo5_Item_ID = coalesce(HNo5_Item_ID, 0) AND c.HNo6_Item_ID = coalesce(HNo6_Item_ID, 0)
      AND h.Question_ID IN (SELECT trim(q.v)::int FROM unnest(string_to_array(Question_IDs, ',')) AS q(v) WHERE trim(q.v) <> '');
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_PriorityUpdate(HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    Question_IDs text DEFAULT NULL, priority_ids text DEFAULT NULL, group_ids text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_Questions_Hierarchywise h SET priority_id = l.pid, Group_id = l.gid
    FROM e_Questions_Criteria c,
         (SELECT trim(q.v)::int AS qid, coalesce(nullif(trim(p.v), '')::int, 0) AS pid, coalesce(nullif(trim(g.v), '')::int, 0) AS gid
          FROM unnest(string_to_array(Question_IDs, ',')) WITH ORDINALITY AS q(v, i)
          LEFT JOIN unnest(string_to_array(priority_ids, ',')) WITH ORDINALITY AS p(v, i) ON p.i = q.i
          LEFT JOIN unnest(string_to_array(group_ids, ',')) WITH ORDINALITY AS g(v, i) ON g.i = q.i
          WHERE trim(q.v) <> '') l
    WHERE h.Criteria_Id = c.Criteria_Id AND h.Question_ID = l.qid
      AND c.HNo1_Item_ID = coalesce(HNo1_Item_ID, 0) AND c.HNo2_Item_ID = coalesce(HNo2_Item_ID, 0)
      AND c.HNo3_Item_ID = coalesce(HNo3_Item_ID, 0) AND c.HNo4_Item_ID = coalesce(HNo4_Item_ID, 0)
      AND c.HNo5_Item_ID = coalesce(HNo5_Item_ID, 0) AND c.HNo6_Item_ID = coalesce(HNo6_Item_ID, 0);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_Questions_PriorityUpdate_Single(HNo1_Item_ID int DEFAULT NULL, HNo2_Item_ID int DEFAULT NULL,
    HNo3_Item_ID int DEFAULT NULL, HNo4_Item_ID int DEFAULT NULL, HNo5_Item_ID int DEFAULT NULL, HNo6_Item_ID int DEFAULT NULL,
    Question_ID text DEFAULT NULL, priority_id text DEFAULT NULL, group_id text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    RETURN e_Questions_PriorityUpdate(HNo1_Item_ID, HNo2_Item_ID, HNo3_Item_ID, HNo4_Item_ID, HNo5_Item_ID, HNo6_Item_ID,
        Question_ID, priority_id, group_id);
END $$;

-- paper templates
CREATE TABLE IF NOT EXISTS e_paper_templates (
    paper_Id serial PRIMARY KEY,
    paperTitle text,
    OrgId int NOT NULL,
    User_ID int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS e_paper_template_sections (
    section_Id serial PRIMARY KEY,
    paper_Id int NOT NULL,
    section_title text,
    heading text,
    isQuestions text,
    parent_section_Id int NOT NULL DEFAULT 0
);

CREATE OR REPLACE FUNCTION e_paper_templates_Insert(paperTitle text DEFAULT NULL, OrgId int DEFAULT NULL,
    User_ID int DEFAULT NULL, OUT paper_Id int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO e_paper_templates (paperTitle, OrgId, User_ID) VALUES (paperTitle, OrgId, coalesce(User_ID, 0))
    RETURNING e_paper_templates.paper_Id INTO paper_Id;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_paper_templates_Modify(paper_Id int DEFAULT NULL, paperTitle text DEFAULT NULL,
    OrgId int DEFAULT NULL, User_ID int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_paper_templates t SET paperTitle = paperTitle, User_ID = coalesce(User_ID, 0)
    WHERE t.paper_Id = paper_Id AND t.OrgId = OrgId;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION e_paper_templates_Delete(paper_Id int DEFAULT NULL, OrgId int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_paper_template_sections s
    WHERE s.paper_Id IN (SELECT t.paper_Id FROM e_paper_templates t WHERE t.paper_Id = paper_Id AND t.OrgId = OrgId);
    DELETE FROM e_paper_templates t WHERE t.paper_Id = paper_Id AND t.OrgId = OrgId;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_paper_template_sections_Insert(paper_Id int DEFAULT NULL, section_title text DEFAULT NULL,
    heading text DEFAULT NULL, isQuestions text DEFAULT NULL, parent_section_Id int DEFAULT NULL,
    OUT section_Id int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO e_paper_template_sections (paper_Id, section_title, heading, isQuestions, parent_section_Id)
    VALUES (paper_Id, section_title, heading, isQuestions, coalesce(parent_section_Id, 0))
    RETURNING e_paper_template_sections.section_Id INTO section_Id;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_paper_template_sections_Modify(pk_Id int DEFAULT NULL, paper_Id int DEFAULT NULL,
    section_title text DEFAULT NULL, heading text DEFAULT NULL, isQuestions text DEFAULT NULL,
    parent_section_Id int DEFAULT NULL, OUT section_Id int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_paper_template_sections s SET section_title = section_title, heading = heading, isQuestions = isQuestions,
        parent_section_Id = coalesce(parent_section_Id, 0)
    WHERE s.section_Id = pk_Id AND s.paper_Id = paper_Id
    RETURNING s.section_Id INTO section_Id;
    IF NOT FOUND THEN
        INSERT INTO e_paper_template_sections (paper_Id, section_title, heading, isQuestions, parent_section_Id)
        VALUES (paper_Id, section_title, heading, isQuestions, coalesce(parent_section_Id, 0))
        RETURNING e_paper_template_sections.section_Id INTO section_Id;
    END IF;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_paper_template_sections_Delete(paper_Id int DEFAULT NULL, section_Id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    WITH RECURSIVE tree(id) AS (
        SELECT s.section_Id FROM e_paper_template_sections s WHERE s.section_Id = section_Id AND s.paper_Id = paper_Id
        UNION
        SELECT s.section_Id FROM e_paper_template_sections s JOIN tree ON s.parent_section_Id = tree.id
    )
    DELETE FROM e_paper_template_sections s WHERE s.section_Id IN (SELECT id FROM tree);
    RETURN 1;
END $$;

-- question papers and their records
CREATE TABLE IF NOT EXISTS e_exam_master (
    exam_id serial PRIMARY KEY,
    exam_code int GENERATED ALWAYS AS (exam_id) STORED,
    exam_name text,
    exam_date timestamp,
    exam_date_type text,
    start_time timestamp,
    start_time_type text,
    duration_min smallint NOT NULL DEFAULT 0,
    duration_min_type text,
    exam_for_subjectId int NOT NULL DEFAULT 0,
    exam_forsubject_type text,
    exam_type text,
    question_marks numeric NOT NULL DEFAULT 0,
    negative_marks numeric NOT NULL DEFAULT 0,
    OrgId int NOT NULL,
    status text,
    prepared_date timestamp NOT NULL DEFAULT now(),
    exam_for_courseId int NOT NULL DEFAULT 0,
    paper_Id int,
    no_of_sets int,
    no_of_papers int,
    paper_type text,
    hierarchy_id int,
    level1_id int,
    level2_id int,
    level3_id int,
    level4_id int,
    level5_id int,
    level6_id int
);

CREATE TABLE IF NOT EXISTS e_exam_questions (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    Question_ID int NOT NULL
);

CREATE TABLE IF NOT EXISTS e_exam_for_students (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    student_id int NOT NULL
);

CREATE TABLE IF NOT EXISTS e_exam_paper_sections (
    eps_id serial PRIMARY KEY,
    exam_id int NOT NULL,
    section_id int NOT NULL DEFAULT 0,
    hierarchy_id int,
    level1_id int,
    level2_id int,
    level3_id int,
    level4_id int,
    level5_id int,
    level6_id int,
    qtype_id int,
    priority_id int,
    no_q int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS e_exam_paper_section_questions (
    epse_id serial PRIMARY KEY,
    eps_id int NOT NULL,
    Question_ID int NOT NULL,
    set_no int NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS e_exam_set_paper_questions (
    paper_id serial PRIMARY KEY,
    paper_no int NOT NULL,
    set_no int NOT NULL,
    epse_id int NOT NULL,
    Question_ID int NOT NULL,
    choice_1 text,
    choice_2 text,
    choice_3 text,
    choice_4 text,
    choice_5 text,
    choice_6 text,
    answer text,
    paper_type text NOT NULL
);

CREATE OR REPLACE FUNCTION e_exam_id_list(list text) RETURNS TABLE (id int, n bigint) LANGUAGE sql IMMUTABLE AS $$
    SELECT trim(x)::int, n FROM unnest(string_to_array(list, ',')) WITH ORDINALITY AS u(x, n) WHERE trim(x) <> ''
$$;

CREATE OR REPLACE FUNCTION e_exam_master_Insert(exam_name text DEFAULT NULL, exam_date timestamp DEFAULT NULL,
    exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL, start_time_type text DEFAULT NULL,
    duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL, exam_for_subjectId int DEFAULT NULL,
    exam_forsubject_type text DEFAULT NULL, exam_type text DEFAULT NULL, question_marks numeric DEFAULT NULL,
    negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL,
    exam_for_courseId int DEFAULT NULL, linenumbers text DEFAULT NULL, ttypes text DEFAULT NULL,
    qContents text DEFAULT NULL, student_ids text DEFAULT NULL, questionids text DEFAULT NULL,
    prepared_date timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int;
BEGIN
    INSERT INTO e_exam_master (exam_name, exam_date, exam_date_type, start_time, start_time_type, duration_min,
        duration_min_type, exam_for_subjectId, exam_forsubject_type, exam_type, question_marks, negative_marks, OrgId,
        status, prepared_date, exam_for_courseId)
    VALUES (exam_name, exam_date, exam_date_type, start_time, start_time_type, coalesce(duration_min, 0),
        duration_min_type, coalesce(exam_for_subjectId, 0), exam_forsubject_type, exam_type, coalesce(question_marks, 0),
        coalesce(negative_marks, 0), OrgId, status, coalesce(prepared_date, now()), coalesce(exam_for_courseId, 0))
    RETURNING e_exam_master.exam_id INTO new_id;
    INSERT INTO e_exam_questions (exam_id, Question_ID) SELECT new_id, l.id FROM e_exam_id_list(questionids) l ORDER BY l.n;
    INSERT INTO e_exam_for_students (exam_id, student_id) SELECT new_id, l.id FROM e_exam_id_list(student_ids) l ORDER BY l.n;
    RETURN new_id;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_Insert_New(exam_name text DEFAULT NULL, exam_date timestamp DEFAULT NULL,
    exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL, start_time_type text DEFAULT NULL,
    duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL, exam_for_subjectId int DEFAULT NULL,
    exam_forsubject_type text DEFAULT NULL, exam_type text DEFAULT NULL, question_marks numeric DEFAULT NULL,
    negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL,
    prepared_date timestamp DEFAULT NULL, exam_for_courseId int DEFAULT NULL, paper_Id int DEFAULT NULL,
    no_of_sets int DEFAULT NULL, hierarchy_id int DEFAULT NULL, level1_id int DEFAULT NULL, level2_id int DEFAULT NULL,
    level3_id int DEFAULT NULL, level4_id int DEFAULT NULL, level5_id int DEFAULT NULL, level6_id int DEFAULT NULL,
    paper_type text DEFAULT NULL, no_of_papers int DEFAULT NULL, OUT exam_id int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO e_exam_master (exam_name, exam_date, exam_date_type, start_time, start_time_type, duration_min,
        duration_min_type, exam_for_subjectId, exam_forsubject_type, exam_type, question_marks, negative_marks, OrgId,
        status, prepared_date, exam_for_courseId, paper_Id, no_of_sets, hierarchy_id, level1_id, level2_id, level3_id,
        level4_id, level5_id, level6_id, paper_type, no_of_papers)
    VALUES (exam_name, exam_date, exam_date_type, start_time, start_time_type, coalesce(duration_min, 0),
        duration_min_type, coalesce(exam_for_subjectId, 0), exam_forsubject_type, exam_type, coalesce(question_marks, 0),
        coalesce(negative_marks, 0), OrgId, status, coalesce(prepared_date, now()), coalesce(exam_for_courseId, 0),
        paper_Id, no_of_sets, hierarchy_id, level1_id, level2_id, level3_id, level4_id, level5_id, level6_id,
        paper_type, no_of_papers)
    RETURNING e_exam_master.exam_id INTO exam_id;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_Modify_New(exam_id int DEFAULT NULL, exam_name text DEFAULT NULL,
    exam_date timestamp DEFAULT NULL, exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL,
    start_time_type text DEFAULT NULL, duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL,
    exam_for_subjectId int DEFAULT NULL, exam_forsubject_type text DEFAULT NULL, exam_type text DEFAULT NULL,
    question_marks numeric DEFAULT NULL, negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL,
    status text DEFAULT NULL, prepared_date timestamp DEFAULT NULL, exam_for_courseId int DEFAULT NULL,
    paper_Id int DEFAULT NULL, no_of_sets int DEFAULT NULL, hierarchy_id int DEFAULT NULL, level1_id int DEFAULT NULL,
    level2_id int DEFAULT NULL, level3_id int DEFAULT NULL, level4_id int DEFAULT NULL, level5_id int DEFAULT NULL,
    level6_id int DEFAULT NULL, no_of_papers int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_exam_master e SET exam_name = exam_name, exam_date = exam_date, exam_date_type = exam_date_type,
        start_time = start_time, start_time_type = start_time_type, duration_min = coalesce(duration_min, 0),
        duration_min_type = duration_min_type, exam_for_subjectId = coalesce(exam_for_subjectId, 0),
        exam_forsubject_type = exam_forsubject_type, exam_type = exam_type, question_marks = coalesce(question_marks, 0),
        negative_marks = coalesce(negative_marks, 0), OrgId = OrgId, status = status,
        prepared_date = coalesce(prepared_date, now()), exam_for_courseId = coalesce(exam_for_courseId, 0),
        paper_Id = paper_Id, no_of_sets = no_of_sets, hierarchy_id = hierarchy_id, level1_id = level1_id,
        level2_id = level2_id, level3_id = level3_id, level4_id = level4_id, level5_id = level5_id,
        level6_id = level6_id, no_of_papers = no_of_papers
    WHERE e.exam_id = exam_id;
    RETURN CASE WHEN FOUND THEN 1 ELSE 0 END;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_Modify(exam_id int DEFAULT NULL, exam_name text DEFAULT NULL,
    exam_date timestamp DEFAULT NULL, exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL,
    start_time_type text DEFAULT NULL, duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL,
    exam_for_subjectId int DEFAULT NULL, exam_forsubject_type text DEFAULT NULL, exam_for_courseId int DEFAULT NULL,
    student_ids text DEFAULT NULL, exam_type text DEFAULT NULL, question_marks numeric DEFAULT NULL,
    negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_exam_master e SET exam_name = exam_name, exam_date = exam_date, exam_date_type = exam_date_type,
        start_time = start_time, start_time_type = start_time_type, duration_min = coalesce(duration_min, 0),
        duration_min_type = duration_min_type, exam_for_subjectId = coalesce(exam_for_subjectId, 0),
        exam_forsubject_type = exam_forsubject_type, exam_for_courseId = coalesce(exam_for_courseId, 0),
        exam_type = exam_type, question_marks = coalesce(question_marks, 0), negative_marks = coalesce(negative_marks, 0),
        OrgId = OrgId, status = status
    WHERE e.exam_id = exam_id;
    IF NOT FOUND THEN RETURN 0; END IF;
    DELETE FROM e_exam_for_students s WHERE s.exam_id = exam_id;
    INSERT INTO e_exam_for_students (exam_id, student_id) SELECT exam_id, l.id FROM e_exam_id_list(student_ids) l ORDER BY l.n;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_SAVEAS(exam_id int DEFAULT NULL, exam_name text DEFAULT NULL,
    exam_date timestamp DEFAULT NULL, exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL,
    start_time_type text DEFAULT NULL, duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL,
    exam_for_subjectId int DEFAULT NULL, exam_forsubject_type text DEFAULT NULL, exam_for_courseId int DEFAULT NULL,
    student_ids text DEFAULT NULL, exam_type text DEFAULT NULL, question_marks numeric DEFAULT NULL,
    negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL,
    prepared_date timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    new_id int; new_eps int; new_epse int; s record; q record; olds int[]; news int[];
BEGIN
    INSERT INTO e_exam_master (exam_name, exam_date, exam_date_type, start_time, start_time_type, duration_min,
        duration_min_type, exam_for_subjectId, exam_forsubject_type, exam_type, question_marks, negative_marks, OrgId,
        status, prepared_date, exam_for_courseId, paper_Id, no_of_sets, no_of_papers, paper_type, hierarchy_id,
        level1_id, level2_id, level3_id, level4_id, level5_id, level6_id)
    SELECT exam_name, exam_date, exam_date_type, start_time, start_time_type, coalesce(duration_min, 0),
        duration_min_type, coalesce(exam_for_subjectId, 0), exam_forsubject_type, exam_type, coalesce(question_marks, 0),
        coalesce(negative_marks, 0), OrgId, status, coalesce(prepared_date, now()), coalesce(exam_for_courseId, 0),
        o.paper_Id, o.no_of_sets, o.no_of_papers, o.paper_type, o.hierarchy_id, o.level1_id, o.level2_id, o.level3_id,
        o.level4_id, o.level5_id, o.level6_id
    FROM (SELECT 1) one LEFT JOIN e_exam_master o ON o.exam_id = exam_id
    RETURNING e_exam_master.exam_id INTO new_id;
    INSERT INTO e_exam_questions (exam_id, Question_ID)
    SELECT new_id, x.Question_ID FROM e_exam_questions x WHERE x.exam_id = exam_id ORDER BY x.id;
    INSERT INTO e_exam_for_students (exam_id, student_id) SELECT new_id, l.id FROM e_exam_id_list(student_ids) l ORDER BY l.n;
    FOR s IN SELECT * FROM e_exam_paper_sections x WHERE x.exam_id = exam_id ORDER BY x.eps_id LOOP
        INSERT INTO e_exam_paper_sections (exam_id, section_id, hierarchy_id, level1_id, level2_id, level3_id, level4_id,
            level5_id, level6_id, qtype_id, priority_id, no_q)
        VALUES (new_id, s.section_id, s.hierarchy_id, s.level1_id, s.level2_id, s.level3_id, s.level4_id, s.level5_id,
            s.level6_id, s.qtype_id, s.priority_id, s.no_q)
        RETURNING eps_id INTO new_eps;
        INSERT INTO e_exam_set_paper_questions (paper_no, set_no, epse_id, Question_ID, choice_1, choice_2, choice_3,
            choice_4, choice_5, choice_6, answer, paper_type)
        SELECT p.paper_no, p.set_no, new_eps, p.Question_ID, p.choice_1, p.choice_2, p.choice_3, p.choice_4, p.choice_5,
            p.choice_6, p.answer, p.paper_type
        FROM e_exam_set_paper_questions p WHERE p.epse_id = s.eps_id AND p.paper_type = 'A' ORDER BY p.paper_id;
        olds := '{}'; news := '{}';
        FOR q IN SELECT * FROM e_exam_paper_section_questions x WHERE x.eps_id = s.eps_id ORDER BY x.epse_id LOOP
            INSERT INTO e_exam_paper_section_questions (eps_id, Question_ID, set_no) VALUES (new_eps, q.Question_ID, q.set_no)
            RETURNING epse_id INTO new_epse;
            olds := olds || q.epse_id; news := news || new_epse;
        END LOOP;
        INSERT INTO e_exam_set_paper_questions (paper_no, set_no, epse_id, Question_ID, choice_1, choice_2, choice_3,
            choice_4, choice_5, choice_6, answer, paper_type)
        SELECT p.paper_no, p.set_no, m.new_epse, p.Question_ID, p.choice_1, p.choice_2, p.choice_3, p.choice_4, p.choice_5,
            p.choice_6, p.answer, p.paper_type
        FROM e_exam_set_paper_questions p JOIN unnest(olds, news) AS m(old_epse, new_epse) ON p.epse_id = m.old_epse
        WHERE p.paper_type = 'M' ORDER BY p.paper_id;
    END LOOP;
    RETURN new_id;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_Delete(exam_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_exam_questions x WHERE x.exam_id = exam_id;
    DELETE FROM e_exam_for_students x WHERE x.exam_id = exam_id;
    DELETE FROM e_exam_master e WHERE e.exam_id = exam_id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_paper_sections_Delete(eps_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_exam_set_paper_questions p
    WHERE (p.paper_type = 'A' AND p.epse_id = eps_id)
       OR (p.paper_type = 'M' AND p.epse_id IN (SELECT q.epse_id FROM e_exam_paper_section_questions q WHERE q.eps_id = eps_id));
    DELETE FROM e_exam_paper_section_questions q WHERE q.eps_id = eps_id;
    DELETE FROM e_exam_paper_sections s WHERE s.eps_id = eps_id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_master_Delete_New(exam_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    PERFORM e_exam_paper_sections_Delete(s.eps_id) FROM e_exam_paper_sections s WHERE s.exam_id = exam_id;
    DELETE FROM e_exam_master e WHERE e.exam_id = exam_id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_paper_sections_Insert(eps_id int DEFAULT NULL, exam_id int DEFAULT NULL,
    section_id int DEFAULT NULL, hierarchy_id int DEFAULT NULL, level1_id int DEFAULT NULL, level2_id int DEFAULT NULL,
    level3_id int DEFAULT NULL, level4_id int DEFAULT NULL, level5_id int DEFAULT NULL, level6_id int DEFAULT NULL,
    qtype_id int DEFAULT NULL, priority_id int DEFAULT NULL, no_q int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE id int;
BEGIN
    UPDATE e_exam_paper_sections s SET exam_id = exam_id, section_id = coalesce(section_id, 0), hierarchy_id = hierarchy_id,
        level1_id = level1_id, level2_id = level2_id, level3_id = level3_id, level4_id = level4_id,
        level5_id = level5_id, level6_id = level6_id, qtype_id = qtype_id, priority_id = priority_id,
        no_q = coalesce(no_q, 0)
    WHERE s.eps_id = eps_id
    RETURNING s.eps_id INTO id;
    IF NOT FOUND THEN
        INSERT INTO e_exam_paper_sections (exam_id, section_id, hierarchy_id, level1_id, level2_id, level3_id,
            level4_id, level5_id, level6_id, qtype_id, priority_id, no_q)
        VALUES (exam_id, coalesce(section_id, 0), hierarchy_id, level1_id, level2_id, level3_id, level4_id, level5_id,
            level6_id, qtype_id, priority_id, coalesce(no_q, 0))
        RETURNING e_exam_paper_sections.eps_id INTO id;
    END IF;
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION e_exam_paper_section_questions_Insert(epse_id int DEFAULT NULL, eps_id int DEFAULT NULL,
    Question_ID int DEFAULT NULL, set_no int DEFAULT NULL, OUT epse_id_out int, OUT ret int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    UPDATE e_exam_paper_section_questions q SET eps_id = eps_id, Question_ID = Question_ID, set_no = coalesce(set_no, 1)
    WHERE q.epse_id = epse_id
    RETURNING q.epse_id INTO epse_id_out;
    IF NOT FOUND THEN
        INSERT INTO e_exam_paper_section_questions (eps_id, Question_ID, set_no) VALUES (eps_id, Question_ID, coalesce(set_no, 1))
        RETURNING e_exam_paper_section_questions.epse_id INTO epse_id_out;
    END IF;
    ret := 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_paper_section_questions_Delete(epse_id int DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM e_exam_set_paper_questions p WHERE p.paper_type = 'M' AND p.epse_id = epse_id;
    DELETE FROM e_exam_paper_section_questions q WHERE q.epse_id = epse_id;
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_set_paper_questions_Insert(paper_no int DEFAULT NULL, set_no int DEFAULT NULL,
    epse_id int DEFAULT NULL, Question_ID int DEFAULT NULL, choice_1 text DEFAULT NULL, choice_2 text DEFAULT NULL,
    choice_3 text DEFAULT NULL, choice_4 text DEFAULT NULL, choice_5 text DEFAULT NULL, choice_6 text DEFAULT NULL,
    answer text DEFAULT NULL, paper_type text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO e_exam_set_paper_questions (paper_no, set_no, epse_id, Question_ID, choice_1, choice_2, choice_3,
        choice_4, choice_5, choice_6, answer, paper_type)
    VALUES (paper_no, set_no, epse_id, Question_ID, coalesce(choice_1, ''), coalesce(choice_2, ''), coalesce(choice_3, ''),
        coalesce(choice_4, ''), coalesce(choice_5, ''), coalesce(choice_6, ''), answer, paper_type);
    RETURN 1;
END $$;

CREATE OR REPLACE FUNCTION e_exam_set_paper_questions_Delete(paper_no int DEFAULT NULL, epse_id int DEFAULT NULL,
    paper_type text DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF paper_type = 'M' THEN
        DELETE FROM e_exam_set_paper_questions p
        WHERE p.paper_no = paper_no AND p.paper_type = 'M'
          AND p.epse_id IN (SELECT q.epse_id FROM e_exam_paper_section_questions q
                            WHERE q.eps_id = (SELECT x.eps_id FROM e_exam_paper_section_questions x WHERE x.epse_id = epse_id));
    ELSE
        DELETE FROM e_exam_set_paper_questions p
        WHERE p.paper_no = paper_no AND p.epse_id = epse_id AND p.paper_type = paper_type;
    END IF;
    RETURN 1;
END $$;

-- online exams for students: a student's sitting of an exam (end_time NULL while it is under way)
CREATE TABLE IF NOT EXISTS exam_result_main (
    id serial PRIMARY KEY,
    exam_id int NOT NULL,
    Reg_no int NOT NULL,
    start_time timestamp,
    end_time timestamp
);

-- The student starts the exam (the first call records the start); 1 hands out the paper.
CREATE OR REPLACE FUNCTION exam_result_main_Insert(exam_id int DEFAULT NULL, Reg_no int DEFAULT NULL,
    presenttime timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO exam_result_main (exam_id, Reg_no, start_time)
    SELECT exam_id, Reg_no, presenttime
    WHERE NOT EXISTS (SELECT 1 FROM exam_result_main m WHERE m.exam_id = exam_id AND m.Reg_no = Reg_no);
    RETURN 1;
END $$;

-- The answers of @QIds and @ans_givens, in parallel (an empty answer is unanswered: NULL), replace the
-- earlier ones of that exam and student; the sitting ends at @presenttime.
CREATE OR REPLACE FUNCTION e_exam_result_Insert(exam_id int DEFAULT NULL, Reg_no int DEFAULT NULL, QIds text DEFAULT NULL,
    ans_givens text DEFAULT NULL, presenttime timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    DELETE FROM exam_result r WHERE r.exam_id = exam_id AND r.Reg_no = Reg_no;
    INSERT INTO exam_result (exam_id, Reg_no, QId, ans_given, ans_time, orderno)
    SELECT exam_id, Reg_no, trim(q.v)::int, nullif(trim(a.v), ''), coalesce(presenttime, localtimestamp), q.i::int
    FROM unnest(string_to_array(QIds, ',')) WITH ORDINALITY q(v, i)
    LEFT JOIN unnest(string_to_array(ans_givens, ',')) WITH ORDINALITY a(v, i) ON a.i = q.i
    WHERE trim(q.v) <> '' ORDER BY q.i;
    UPDATE exam_result_main m SET end_time = coalesce(presenttime, localtimestamp)
    WHERE m.exam_id = exam_id AND m.Reg_no = Reg_no;
    IF NOT FOUND THEN
        INSERT INTO exam_result_main (exam_id, Reg_no, start_time, end_time)
        VALUES (exam_id, Reg_no, coalesce(presenttime, localtimestamp), coalesce(presenttime, localtimestamp));
    END IF;
    RETURN 1;
END $$;

-- self tests: the attempt as an e_exam_master row of type 'S' dated @presenttime when no date is given,
-- with the answers of @questionids and @ans_givens as the student's results; returns the new exam id.
CREATE OR REPLACE FUNCTION e_selfexam_Insert(exam_name text DEFAULT NULL, exam_date timestamp DEFAULT NULL,
    exam_date_type text DEFAULT NULL, start_time timestamp DEFAULT NULL, start_time_type text DEFAULT NULL,
    duration_min smallint DEFAULT NULL, duration_min_type text DEFAULT NULL, exam_for_subjectId int DEFAULT NULL,
    exam_forsubject_type text DEFAULT NULL, exam_type text DEFAULT NULL, question_marks numeric DEFAULT NULL,
    negative_marks numeric DEFAULT NULL, OrgId int DEFAULT NULL, status text DEFAULT NULL,
    exam_for_courseId int DEFAULT NULL, student_id int DEFAULT NULL, questionids text DEFAULT NULL,
    ans_givens text DEFAULT NULL, presenttime timestamp DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE new_id int;
BEGIN
    INSERT INTO e_exam_master (exam_name, exam_date, exam_date_type, start_time, start_time_type, duration_min,
        duration_min_type, exam_for_subjectId, exam_forsubject_type, exam_type, question_marks, negative_marks, OrgId,
        status, prepared_date, exam_for_courseId)
    VALUES (exam_name, coalesce(exam_date, presenttime), exam_date_type, start_time, start_time_type,
        coalesce(duration_min, 0), duration_min_type, coalesce(exam_for_subjectId, 0), exam_forsubject_type, 'S',
        coalesce(question_marks, 0), coalesce(negative_marks, 0), OrgId, status, coalesce(presenttime, localtimestamp),
        coalesce(exam_for_courseId, 0))
    RETURNING e_exam_master.exam_id INTO new_id;
    INSERT INTO exam_result (exam_id, Reg_no, QId, ans_given, ans_time, orderno)
    SELECT new_id, student_id, trim(q.v)::int, nullif(trim(a.v), ''), coalesce(presenttime, localtimestamp), q.i::int
    FROM unnest(string_to_array(questionids, ',')) WITH ORDINALITY q(v, i)
    LEFT JOIN unnest(string_to_array(ans_givens, ',')) WITH ORDINALITY a(v, i) ON a.i = q.i
    WHERE trim(q.v) <> '' ORDER BY q.i;
    RETURN new_id;
END $$;

-- staff sign-in: userlogin (IsUserLogin), EmployeeMaster (getEmployeeMasterById)
CREATE TABLE IF NOT EXISTS userlogin (
    Emp_ID int NOT NULL,
    username varchar(100),
    pwd varchar(100),
    orgid int,
    status varchar(1) DEFAULT 'Y'
);

CREATE TABLE IF NOT EXISTS EmployeeMaster (
    Emp_ID serial PRIMARY KEY,
    Agency_ID int NOT NULL,
    Emp_Type_ID int NOT NULL,
    Emp_code varchar(50) NOT NULL,
    FirstName varchar(100) NOT NULL,
    LastName varchar(100) NOT NULL,
    Address varchar(500) NOT NULL,
    MobileNumber varchar(50) NOT NULL,
    AlternateContacts varchar(200) NOT NULL,
    DOJ timestamp NOT NULL,
    DOB timestamp NOT NULL,
    Qualification varchar(200) NOT NULL,
    email_ID varchar(100) NOT NULL,
    Reference varchar(200) NOT NULL,
    OtherDetails varchar(500) NOT NULL,
    STATUS varchar(1) DEFAULT 'Y'
);
