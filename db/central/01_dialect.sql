-- Database objects for the code's own SQL dialect on PostgreSQL.
-- GenericDbCommand sends GETDATE(), ADD_DAYS, TRUNCDATE, DIFF_DAYS, DATE_MINUTES, NVL and FROM DUAL
-- unchanged to Postgres; GenericDbConnection.SelectNextval sends get_unique_key(table) FROM DUAL;
-- user_tables / user_tab_columns are read with upper-case names; seq_<table> sequences give the ids.

CREATE OR REPLACE VIEW dual AS SELECT CAST('X' AS varchar(1)) AS dummy;

CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
  LANGUAGE sql STABLE AS $$ SELECT LOCALTIMESTAMP $$;

-- Days may be fractional: ADD_DAYS(d, 10/1440.0) adds ten minutes.
CREATE OR REPLACE FUNCTION add_days(d timestamp, days double precision) RETURNS timestamp
  LANGUAGE sql IMMUTABLE AS $$ SELECT d + days * INTERVAL '1 day' $$;

CREATE OR REPLACE FUNCTION truncdate(d timestamp) RETURNS timestamp
  LANGUAGE sql IMMUTABLE AS $$ SELECT date_trunc('day', d) $$;

-- d1 - d2 in days, with the time of day as a fraction (DIFF_DAYS(GETDATE(), x) * 1440 = minutes).
CREATE OR REPLACE FUNCTION diff_days(d1 timestamp, d2 timestamp) RETURNS numeric
  LANGUAGE sql IMMUTABLE AS $$ SELECT EXTRACT(EPOCH FROM (d1 - d2)) / 86400 $$;

-- Minutes after midnight, 0 to 1439.
CREATE OR REPLACE FUNCTION date_minutes(d timestamp) RETURNS integer
  LANGUAGE sql IMMUTABLE AS $$ SELECT CAST(EXTRACT(HOUR FROM d) * 60 + EXTRACT(MINUTE FROM d) AS integer) $$;

CREATE OR REPLACE FUNCTION nvl(a anyelement, b anyelement) RETURNS anyelement
  LANGUAGE sql IMMUTABLE AS $$ SELECT COALESCE(a, b) $$;

-- TO_NUMBER(text) with no format (068 reads its price levels' codes as numbers): the number the text holds.
CREATE OR REPLACE FUNCTION to_number(t varchar) RETURNS numeric
  LANGUAGE sql IMMUTABLE AS $$ SELECT CAST(t AS numeric) $$;

-- Next key of a table from its sequence seq_<table>; the name comes in any case ("audit_Log", "RT_VATS").
CREATE OR REPLACE FUNCTION get_unique_key(table_name varchar) RETURNS integer
  LANGUAGE sql VOLATILE AS $$ SELECT CAST(nextval('seq_' || lower(table_name)) AS integer) $$;

-- Creates seq_<table> where missing and moves it past the table's highest id, where the id is a
-- number (ad_admins keys its rows by text); without an argument for every table that has an id column.
CREATE OR REPLACE FUNCTION sync_sequences(table_name varchar) RETURNS void
  LANGUAGE plpgsql AS $$
DECLARE
  t text := lower(table_name);
  maxid bigint;
BEGIN
  IF to_regclass(quote_ident('seq_' || t)) IS NULL THEN
    EXECUTE format('CREATE SEQUENCE %I', 'seq_' || t);
  END IF;
  IF EXISTS (SELECT 1 FROM information_schema.columns c
             WHERE c.table_schema = current_schema() AND c.table_name = t AND c.column_name = 'id'
               AND c.data_type IN ('smallint', 'integer', 'bigint', 'numeric')) THEN
    EXECUTE format('SELECT MAX(id) FROM %I', t) INTO maxid;
    IF maxid IS NOT NULL AND maxid > 0 THEN
      PERFORM setval('seq_' || t, GREATEST(maxid, (SELECT last_value FROM pg_sequences
        WHERE schemaname = current_schema() AND sequencename = 'seq_' || t AND last_value IS NOT NULL)));
    END IF;
  END IF;
END $$;

CREATE OR REPLACE FUNCTION sync_sequences() RETURNS void
  LANGUAGE plpgsql AS $$
DECLARE
  r record;
BEGIN
  FOR r IN SELECT c.table_name FROM information_schema.columns c
           JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
           WHERE c.table_schema = current_schema() AND c.column_name = 'id' AND t.table_type = 'BASE TABLE'
  LOOP
    PERFORM sync_sequences(CAST(r.table_name AS varchar));
  END LOOP;
END $$;

-- Oracle-style dictionary views, names in upper case.
CREATE OR REPLACE VIEW user_tables AS
  SELECT CAST(upper(table_name) AS varchar(128)) AS table_name
  FROM information_schema.tables
  WHERE table_schema = current_schema() AND table_type = 'BASE TABLE';

CREATE OR REPLACE VIEW user_tab_columns AS
  SELECT CAST(upper(c.table_name) AS varchar(128)) AS table_name,
         CAST(upper(c.column_name) AS varchar(128)) AS column_name,
         CAST(upper(c.data_type) AS varchar(128)) AS data_type,
         c.character_maximum_length AS data_length,
         c.character_maximum_length AS char_length,
         c.numeric_precision AS data_precision,
         c.numeric_scale AS data_scale,
         CAST(CASE WHEN c.is_nullable = 'YES' THEN 'Y' ELSE 'N' END AS varchar(1)) AS nullable,
         c.ordinal_position AS column_id,
         CAST(c.column_default AS varchar(4000)) AS data_default
  FROM information_schema.columns c
  JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
  WHERE c.table_schema = current_schema() AND t.table_type = 'BASE TABLE';

-- Text codes compared with unquoted numbers (WHERE tl.code = 1 AND s.code = 1), which the other
-- databases convert implicitly: the number is compared as text. Declared on text (not varchar), so
-- a varchar column compared with a quoted literal still takes text = text.
CREATE OR REPLACE FUNCTION text_eq_integer(a text, b integer) RETURNS boolean
  LANGUAGE sql IMMUTABLE AS $$ SELECT a = CAST(b AS text) $$;
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'text'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = text_eq_integer);
  END IF;
END $$;

-- Flag columns (numeric(1)) compared with a check box's True/False (the operators form's search adds
-- AND enabled=True), which the other databases take as 1/0.
CREATE OR REPLACE FUNCTION numeric_eq_boolean(a numeric, b boolean) RETURNS boolean
  LANGUAGE sql IMMUTABLE AS $$ SELECT a = CAST(b AS integer) $$;
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'numeric'::regtype AND oprright = 'boolean'::regtype) THEN
    CREATE OPERATOR = (LEFTARG = numeric, RIGHTARG = boolean, FUNCTION = numeric_eq_boolean);
  END IF;
END $$;
