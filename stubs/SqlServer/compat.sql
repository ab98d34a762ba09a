-- Stand-in for Microsoft SQL Server, used only to run the service on this machine: the T-SQL functions
-- and operator the service's SQL uses that PostgreSQL lacks. Idempotent; the stand-in runs it once per
-- database per process, on the first login to that database.
CREATE OR REPLACE FUNCTION isnull(anyelement, anyelement) RETURNS anyelement
    LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

CREATE OR REPLACE FUNCTION newid() RETURNS uuid
    LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';

DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator
                   WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    END IF;
END
$$;
