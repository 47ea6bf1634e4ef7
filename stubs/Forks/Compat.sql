-- Stand-in for SQL Server's built-ins on PostgreSQL: the functions, operator and catalog view that
-- the project's hand-written T-SQL calls (SqlRewriter leaves these names as they are). Run once per
-- database set-up by SqlCompat.Install; every statement can run again (CREATE OR REPLACE / checks).
-- This text itself passes through SqlRewriter, so it stays plain PostgreSQL.

-- ISNULL(a, b): the first non-null of two values of compatible types.
CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce($1, $2) $$;

-- GETDATE(): the server's local date and time (time zone of the session).
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$ SELECT statement_timestamp()::timestamp $$;

-- DAY/MONTH/YEAR(d) as int.
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::integer $$;
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::integer $$;
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::integer $$;

-- LEN(s): characters without the trailing blanks. CHARINDEX(find, s[, start]): 1-based position, 0 if absent.
CREATE OR REPLACE FUNCTION len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1, ' ')) $$;
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT strpos($2, $1) $$;
CREATE OR REPLACE FUNCTION charindex(text, text, integer) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
        SELECT CASE WHEN $3 <= 1 THEN strpos($2, $1)
                    WHEN strpos(substr($2, $3), $1) = 0 THEN 0
                    ELSE strpos(substr($2, $3), $1) + $3 - 1 END $$;

-- ISNUMERIC(x): 1 when x reads as a number, else 0.
CREATE OR REPLACE FUNCTION isnumeric(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
        SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;
CREATE OR REPLACE FUNCTION isnumeric(numeric) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $1 IS NULL THEN 0 ELSE 1 END $$;

-- DATEDIFF(part, a, b): part boundaries crossed from a to b, as int (the rewriter quotes the part:
-- datediff('day', a, b)). Weeks start on Sunday whatever DATEFIRST is, as in SQL Server.
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
        SELECT (CASE lower($1)
            WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
            WHEN 'quarter' THEN (extract(year FROM $3) * 4 + extract(quarter FROM $3)) - (extract(year FROM $2) * 4 + extract(quarter FROM $2))
            WHEN 'month' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
            WHEN 'day' THEN $3::date - $2::date
            WHEN 'dayofyear' THEN $3::date - $2::date
            WHEN 'weekday' THEN $3::date - $2::date
            WHEN 'week' THEN (($3::date - extract(dow FROM $3)::integer) - ($2::date - extract(dow FROM $2)::integer)) / 7
            WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', $3)) - extract(epoch FROM date_trunc('hour', $2))) / 3600
            WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', $3)) - extract(epoch FROM date_trunc('minute', $2))) / 60
            WHEN 'second' THEN extract(epoch FROM date_trunc('second', $3)) - extract(epoch FROM date_trunc('second', $2))
            WHEN 'millisecond' THEN (extract(epoch FROM date_trunc('milliseconds', $3)) - extract(epoch FROM date_trunc('milliseconds', $2))) * 1000
            ELSE NULL END)::integer $$;

-- DATEADD(part, n, d): n (truncated to a whole number) parts added to d.
CREATE OR REPLACE FUNCTION dateadd(text, double precision, timestamp) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$
        SELECT CASE lower($1)
            WHEN 'year' THEN $3 + make_interval(years => trunc($2)::integer)
            WHEN 'quarter' THEN $3 + make_interval(months => 3 * trunc($2)::integer)
            WHEN 'month' THEN $3 + make_interval(months => trunc($2)::integer)
            WHEN 'day' THEN $3 + make_interval(days => trunc($2)::integer)
            WHEN 'dayofyear' THEN $3 + make_interval(days => trunc($2)::integer)
            WHEN 'weekday' THEN $3 + make_interval(days => trunc($2)::integer)
            WHEN 'week' THEN $3 + make_interval(weeks => trunc($2)::integer)
            WHEN 'hour' THEN $3 + make_interval(hours => trunc($2)::integer)
            WHEN 'minute' THEN $3 + make_interval(mins => trunc($2)::integer)
            WHEN 'second' THEN $3 + make_interval(secs => trunc($2))
            WHEN 'millisecond' THEN $3 + make_interval(secs => trunc($2) / 1000)
            ELSE NULL END $$;

-- DATEPART(part, d) as int; weekday 1 = Sunday … 7 = Saturday (DATEFIRST 7, and @@DATEFIRST is
-- rewritten to 7); week 1 is the week of 1 January, weeks starting on Sunday.
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
        SELECT CASE lower($1)
            WHEN 'year' THEN extract(year FROM $2)::integer
            WHEN 'quarter' THEN extract(quarter FROM $2)::integer
            WHEN 'month' THEN extract(month FROM $2)::integer
            WHEN 'dayofyear' THEN extract(doy FROM $2)::integer
            WHEN 'day' THEN extract(day FROM $2)::integer
            WHEN 'week' THEN (extract(doy FROM $2)::integer - 1 + extract(dow FROM date_trunc('year', $2))::integer) / 7 + 1
            WHEN 'weekday' THEN extract(dow FROM $2)::integer + 1
            WHEN 'hour' THEN extract(hour FROM $2)::integer
            WHEN 'minute' THEN extract(minute FROM $2)::integer
            WHEN 'second' THEN floor(extract(second FROM $2))::integer
            WHEN 'millisecond' THEN floor(extract(milliseconds FROM $2))::integer % 1000
            WHEN 'iso_week' THEN extract(week FROM $2)::integer
            ELSE NULL END $$;

-- CAST/CONVERT to an integer type (the rewriter calls these): '' and blanks give 0, decimals are
-- truncated, as in SQL Server.
CREATE OR REPLACE FUNCTION tsql_to_bigint(anyelement) RETURNS bigint
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN btrim($1::text) = '' THEN 0 ELSE trunc($1::text::numeric)::bigint END $$;
CREATE OR REPLACE FUNCTION tsql_to_int(anyelement) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN btrim($1::text) = '' THEN 0 ELSE trunc($1::text::numeric)::integer END $$;
CREATE OR REPLACE FUNCTION tsql_to_smallint(anyelement) RETURNS smallint
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN btrim($1::text) = '' THEN 0 ELSE trunc($1::text::numeric)::smallint END $$;

-- After explicit IDs went into a table (SET IDENTITY_INSERT … OFF), its identity continues past them.
CREATE OR REPLACE FUNCTION tsql_identity_sync(tbl text) RETURNS void
    LANGUAGE plpgsql AS $$
DECLARE
    seq text := pg_get_serial_sequence(tbl, 'id');
    top_id bigint; next_id bigint; was_called boolean;
BEGIN
    IF seq IS NULL THEN RETURN; END IF;
    EXECUTE format('SELECT max(id) FROM %s', tbl) INTO top_id;
    EXECUTE format('SELECT last_value, is_called FROM %s', seq) INTO next_id, was_called;
    IF was_called THEN next_id := next_id + 1; END IF;
    IF top_id >= next_id THEN
        PERFORM setval(seq, top_id, true);
    END IF;
END $$;

-- sysobjects / OBJECT_ID(name[, type]) over the tables and views of the current schema.
CREATE OR REPLACE VIEW sysobjects AS
    SELECT c.oid::integer AS id, c.relname::varchar AS name,
           (CASE c.relkind WHEN 'r' THEN 'U' WHEN 'p' THEN 'U' WHEN 'v' THEN 'V' WHEN 'm' THEN 'V' ELSE 'SO' END)::char(2) AS xtype,
           (CASE c.relkind WHEN 'r' THEN 'U' WHEN 'p' THEN 'U' WHEN 'v' THEN 'V' WHEN 'm' THEN 'V' ELSE 'SO' END)::char(2) AS type
    FROM pg_class c
    WHERE c.relkind IN ('r', 'p', 'v', 'm', 'S')
      AND c.relnamespace = (SELECT n.oid FROM pg_namespace n WHERE n.nspname = current_schema());
CREATE OR REPLACE FUNCTION object_id(text) RETURNS integer
    LANGUAGE sql STABLE AS $$
        SELECT to_regclass(regexp_replace(translate($1, '[]', ''), '^dbo\.', '', 'i'))::oid::integer $$;
CREATE OR REPLACE FUNCTION object_id(text, text) RETURNS integer
    LANGUAGE sql STABLE AS $$ SELECT object_id($1) $$;

-- String concatenation with +: text + text (varchar and literals reach it by implicit casts);
-- numbers keep their own +, and NULL still gives NULL.
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator
                   WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    END IF;
END $$;
