-- Stand-in for the Access engine: Access's DateValue(text), which the data layer's SQL calls, as a
-- PostgreSQL function. It reads the ToShortDateString text (MM/dd/yyyy) under DateStyle ISO, MDY.
CREATE OR REPLACE FUNCTION DateValue(TEXT) RETURNS DATE AS 'SELECT $1::date' LANGUAGE SQL STABLE;
