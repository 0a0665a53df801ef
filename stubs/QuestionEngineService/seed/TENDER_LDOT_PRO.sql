-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Tender
-- study's LDOT database (study 1), added after schema-ldot.sql. Write dates relative to the day
-- the database is made, e.g. datetime('now', 'localtime', 'start of day', '+1 day').

-- Participants: log in as 1.15.000000N (study 1, registration 15.000000N) with any password.
-- A subject's start date is the first registration of event action 1000 (START_DATE_EAID below):
-- 2 starts today (survey running), 3 has no start date yet, 4 starts in three days, 5 started
-- 30 days ago (study ended), 6 starts today but is registered on another device (ENQ
-- SUBJECT_DEVICE).
INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (2, 1, '15.0000002'),
    (3, 1, '15.0000003'),
    (4, 1, '15.0000004'),
    (5, 1, '15.0000005'),
    (6, 1, '15.0000006');

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (2, 1000, datetime('now', 'localtime', 'start of day')),
    (4, 1000, datetime('now', 'localtime', 'start of day', '+3 days')),
    (5, 1000, datetime('now', 'localtime', 'start of day', '-30 days')),
    (6, 1000, datetime('now', 'localtime', 'start of day'));

-- One survey period: the daily questionnaire (survey 100) once a day for seven days, open the
-- whole day, notification at 20:00.
INSERT INTO APP_GEN_SURVEY_PACKAGE (ID, STUDY_ID, SURVEY_ID, SURVEY_PACKAGE_ID, SURVEY_DURATION_IN_DAYS, FIRST_BLOCK_START_TIME,
    BLOCK_COUNT, BLOCK_SIZE, BLOCK_MINIMUM_WINDOW_SIZE, BLOCK_DURATION_AVAILABLE, START_DATE_EAID, POSITIVE_DECISION_EAID,
    NEGATIVE_DECISION_EAID, INCLUSION_EAID, EXCLUSION_EAID, PRELOF_EAID, LOF_EAID, DECISION_FORMULA, HAS_NOTIFICATION,
    NOTIFICATION_DELAY, PERIOD, IS_RANDOM) VALUES
    (1, 1, 100, 100, 7, '2000-01-01 00:00:00', 1, 0, 0, 1439, 1000, 0, 0, 0, 0, 0, 0, NULL, 1, 1200, 1, 0);

-- Its days: the event action registered when the day's questionnaire is completed, and when
-- the day passed without it.
INSERT INTO APP_GEN_SP_EVENT_ACTIONS (ID, GEN_APP_SURVEY_PACKAGE_ID, TODO_EAID, COMPLETED_EAID, NOT_COMPLETED_EAID) VALUES
    (1, 1, 1001, 1101, 1201),
    (2, 1, 1002, 1102, 1202),
    (3, 1, 1003, 1103, 1203),
    (4, 1, 1004, 1104, 1204),
    (5, 1, 1005, 1105, 1205),
    (6, 1, 1006, 1106, 1206),
    (7, 1, 1007, 1107, 1207);
