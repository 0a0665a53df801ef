-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Tender
-- study's LDOT database (study 1), added after schema-ldot.sql. Write dates relative to the day
-- the database is made, e.g. datetime('now', 'localtime', 'start of day', '+1 day').

-- One participant: log in as 1.15.0000002 (subject id 2).
INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES (2, 1, '15.0000002');
