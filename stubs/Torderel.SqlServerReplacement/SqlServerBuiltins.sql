-- Stand-in for SQL Server (part of the SQL Server replacement): the SQL Server built-ins that
-- translated statements call, created or replaced at every start of the replacement:
-- tsql.like (LIKE with [..] classes), tsql.patindex, tsql.object_id and the catalog view
-- sys.columns. Patterns match case-insensitively, as in the DMS database's collation.

CREATE SCHEMA IF NOT EXISTS tsql;
CREATE SCHEMA IF NOT EXISTS sys;

-- A T-SQL LIKE pattern (%, _, [abc], [a-z], [^a]) as a regular expression without anchors.
CREATE OR REPLACE FUNCTION tsql.like_regex(pattern text, escape_char text) RETURNS text
    LANGUAGE plpgsql IMMUTABLE AS
$$
DECLARE
    result text := '';
    i integer := 1;
    n integer := length(pattern);
    c text;
    close_at integer;
    class text;
BEGIN
    WHILE i <= n LOOP
        c := substr(pattern, i, 1);
        IF escape_char IS NOT NULL AND c = escape_char AND i < n THEN
            i := i + 1;
            result := result || '\' || substr(pattern, i, 1);
        ELSIF c = '%' THEN
            result := result || '.*';
        ELSIF c = '_' THEN
            result := result || '.';
        ELSIF c = '[' AND strpos(substr(pattern, i + 1), ']') > 0 THEN
            close_at := strpos(substr(pattern, i + 1), ']');
            class := replace(substr(pattern, i + 1, close_at - 1), '\', '\\');
            result := result || '[' || class || ']';
            i := i + close_at;
        ELSIF strpos('.^$*+?()[]{}|\', c) > 0 THEN
            result := result || '\' || c;
        ELSE
            result := result || c;
        END IF;
        i := i + 1;
    END LOOP;
    RETURN result;
END
$$;

CREATE OR REPLACE FUNCTION tsql.like(value text, pattern text) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT value ~* ('^' || tsql.like_regex(pattern, NULL) || '$') $$;

CREATE OR REPLACE FUNCTION tsql.like(value text, pattern text, escape_char text) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT value ~* ('^' || tsql.like_regex(pattern, escape_char) || '$') $$;

-- PATINDEX: the 1-based start of the first match of the pattern, 0 when there is none.
CREATE OR REPLACE FUNCTION tsql.patindex(pattern text, value text) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS
$$
SELECT regexp_instr(value,
    CASE WHEN left(pattern, 1) = '%' THEN '' ELSE '^' END
    || tsql.like_regex(regexp_replace(regexp_replace(pattern, '^%', ''), '%$', ''), NULL)
    || CASE WHEN right(pattern, 1) = '%' THEN '' ELSE '$' END, 1, 1, 0, 'i')
$$;

-- OBJECT_ID('[schema].[name]'): the object's id, NULL when there is no such table or view.
CREATE OR REPLACE FUNCTION tsql.object_id(name text) RETURNS integer
    LANGUAGE sql STABLE STRICT AS
$$
SELECT CAST(CAST(c.oid AS bigint) AS integer)
FROM pg_class c
JOIN pg_namespace ns ON ns.oid = c.relnamespace,
     LATERAL (SELECT regexp_split_to_array(translate(name, '[]"', ''), '\.') AS parts) p
WHERE lower(c.relname) = lower(p.parts[array_length(p.parts, 1)])
  AND lower(ns.nspname) = lower(COALESCE(p.parts[array_length(p.parts, 1) - 1], 'dbo'))
LIMIT 1
$$;

CREATE OR REPLACE VIEW sys.columns AS
    SELECT CAST(a.attname AS text) AS name, CAST(CAST(a.attrelid AS bigint) AS integer) AS object_id, CAST(a.attnum AS integer) AS column_id
    FROM pg_attribute a
    WHERE a.attnum > 0 AND NOT a.attisdropped;
