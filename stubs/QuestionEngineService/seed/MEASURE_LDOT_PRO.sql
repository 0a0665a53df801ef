-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- study's LDOT database (study 3), added after schema-ldot.sql. Dates are relative to the day the
-- database is made. Log in as 3.15.00000NN (subject NN).
-- Event actions (SurveyEngine.Other.EventActionsMeasure): 969 the screening (start) date; the week's
-- 70 beeps are finished with 328, 331, ... (10 a day), its 7 morning questionnaires with 984, 987,
-- ..., 1002; not completed is the next number.

INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (40, 3, '15.0000040'),  -- the week starts tomorrow; beep 2 already finished
    (41, 3, '15.0000041'),  -- no start date yet
    (42, 3, '15.0000042'),  -- the week started today; today's beeps and morning questionnaire finished
    (43, 3, '15.0000043'),  -- the week started today
    (44, 3, '15.0000044'),  -- the week started 7 days ago
    (45, 3, '15.0000045'),  -- the language choice
    (46, 3, '15.0000046'),
    (47, 3, '15.0000047');  -- the week started today (the questionnaire tests)

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (40, 969, datetime('now', 'localtime', 'start of day', '+1 days')),
    (40, 331, datetime('now', 'localtime', 'start of day')),
    (42, 969, datetime('now', 'localtime', 'start of day')),
    (43, 969, datetime('now', 'localtime', 'start of day')),
    (47, 969, datetime('now', 'localtime', 'start of day')),
    (44, 969, datetime('now', 'localtime', 'start of day', '-7 days'));

WITH FINISHED (EAID) AS (VALUES (328), (331), (334), (337), (340), (343), (346), (349), (352), (355), (984))
INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE)
SELECT 42, EAID, datetime('now', 'localtime', 'start of day') FROM FINISHED;
