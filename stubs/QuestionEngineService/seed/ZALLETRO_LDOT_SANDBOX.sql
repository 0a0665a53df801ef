-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Fortitude
-- study's LDOT database (study 4), added after schema-ldot.sql. Dates are relative to the day the
-- database is made. Log in as 4.15.00000NN (subject NN).

-- The survey periods (General timeline), one row each, with the event action of its start date: one
-- questionnaire a day for 7 days, open the whole day, with a notification at 19:00. SURVEY_ID
-- equals SURVEY_PACKAGE_ID: the app finds a period's event actions by that id. The app's local
-- copy keeps these IDs and asks for the event actions of each row by its ID. Period 1 ends with
-- a decision: 4003 when question 11 averages 1 or more, else 4004.
INSERT INTO APP_GEN_SURVEY_PACKAGE (ID, STUDY_ID, SURVEY_ID, SURVEY_PACKAGE_ID, SURVEY_DURATION_IN_DAYS, FIRST_BLOCK_START_TIME,
                                    BLOCK_COUNT, BLOCK_SIZE, BLOCK_MINIMUM_WINDOW_SIZE, BLOCK_DURATION_AVAILABLE, START_DATE_EAID,
                                    POSITIVE_DECISION_EAID, NEGATIVE_DECISION_EAID, INCLUSION_EAID, EXCLUSION_EAID, PRELOF_EAID, LOF_EAID,
                                    DECISION_FORMULA, HAS_NOTIFICATION, NOTIFICATION_DELAY, PERIOD, IS_RANDOM) VALUES
    (1, 4, 1, 1, 7, '2000-01-01 00:00:00', 1, 0, 0, 1439, 4001, 4003, 4004, 0, 0, 0, 0, 'average;11;0;1;1', 1, 1140, 1, 0),
    (2, 4, 2, 2, 7, '2000-01-01 00:00:00', 1, 0, 0, 1439, 4002, 0, 0, 0, 0, 0, 0, NULL, 1, 1140, 2, 0);

-- A day's questionnaire: finished 4101-4107 (period 1) and 4201-4207 (period 2), not completed
-- 4111-4117 and 4211-4217.
WITH RECURSIVE DAYS (DAY) AS (SELECT 0 UNION ALL SELECT DAY + 1 FROM DAYS WHERE DAY < 6)
INSERT INTO APP_GEN_SP_EVENT_ACTIONS (GEN_APP_SURVEY_PACKAGE_ID, TODO_EAID, COMPLETED_EAID, NOT_COMPLETED_EAID)
SELECT P.ID, P.BASE + 20 + DAY, P.BASE + 1 + DAY, P.BASE + 11 + DAY
FROM DAYS JOIN (SELECT 1 AS ID, 4100 AS BASE UNION ALL SELECT 2, 4200) P;

INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (70, 4, '15.0000070'),  -- no start date yet
    (71, 4, '15.0000071'),  -- period 1 starts in 2 days
    (72, 4, '15.0000072'),  -- period 1 started 2 days ago
    (73, 4, '15.0000073'),  -- period 1 over, period 2 not planned yet
    (74, 4, '15.0000074'),  -- period 1 over, period 2 starts in 3 days
    (75, 4, '15.0000075'),  -- both periods over
    (76, 4, '15.0000076');  -- period 1 started 2 days ago (the questionnaire tests)

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (71, 4001, datetime('now', 'localtime', 'start of day', '+2 days')),
    (72, 4001, datetime('now', 'localtime', 'start of day', '-2 days')),
    (76, 4001, datetime('now', 'localtime', 'start of day', '-2 days')),
    (73, 4001, datetime('now', 'localtime', 'start of day', '-10 days')),
    (74, 4001, datetime('now', 'localtime', 'start of day', '-10 days')),
    (74, 4002, datetime('now', 'localtime', 'start of day', '+3 days')),
    (75, 4001, datetime('now', 'localtime', 'start of day', '-30 days')),
    (75, 4002, datetime('now', 'localtime', 'start of day', '-15 days'));
