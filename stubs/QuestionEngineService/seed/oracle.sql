-- Stand-in for the QuestionEngine server, which can't be had here: what its Oracle databases have
-- built in and the app's SQL relies on, made in every database first.
-- DUAL: Oracle's table of one row. The app's connection check sends "select * from dual" through
-- ExecuteScalarInt, so here its one value is a number.
CREATE TABLE DUAL (DUMMY INTEGER NOT NULL);
INSERT INTO DUAL (DUMMY) VALUES (1);
