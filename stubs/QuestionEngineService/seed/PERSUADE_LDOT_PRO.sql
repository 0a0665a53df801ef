-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Persuade
-- study's LDOT database (study 2), added after schema-ldot.sql. Dates are relative to the day the
-- database is made. Log in as 2.15.00000NN (subject NN).
-- Event actions (SurveyEngine.Other.EventActionsPersuade): 272 screening start date, 317 treatment
-- start date, 572/573 possible inclusion / possible inclusion rejected (the formula), 575/576
-- inclusion confirmed / rejected (the researcher); a screening day's questionnaire finished is one
-- of 220, 223, 281, 284, ..., 314 (day 0 to 13), not completed the next number.

INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (20, 2, '15.0000020'),  -- screening ended yesterday, no decision yet
    (21, 2, '15.0000021'),  -- screening starts in 3 days
    (22, 2, '15.0000022'),  -- screening day 2 (of 0-13)
    (23, 2, '15.0000023'),  -- screening ended 7 days ago, no decision yet
    (24, 2, '15.0000024'),  -- inclusion rejected
    (25, 2, '15.0000025'),  -- treatment day 10 (of 0-55)
    (26, 2, '15.0000026'),  -- treatment ended 15 days ago
    (27, 2, '15.0000027'),  -- screening day 2 (the questionnaire tests)
    (28, 2, '15.0000028'),  -- no screening date yet
    (30, 2, '15.0000030'),  -- screening ended yesterday: 10 days finished, score 4
    (31, 2, '15.0000031'),  -- screening ended yesterday: 10 days finished, score 2
    (32, 2, '15.0000032');  -- screening ended yesterday: 7 days finished, score 5

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (20, 272, datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours')),
    (21, 272, datetime('now', 'localtime', 'start of day', '+3 days', '+9 hours')),
    (22, 272, datetime('now', 'localtime', 'start of day', '-2 days', '+9 hours')),
    (27, 272, datetime('now', 'localtime', 'start of day', '-2 days', '+9 hours')),
    (23, 272, datetime('now', 'localtime', 'start of day', '-20 days', '+9 hours')),
    (24, 272, datetime('now', 'localtime', 'start of day', '-20 days', '+9 hours')),
    (24, 576, datetime('now', 'localtime', 'start of day', '-5 days', '+9 hours')),
    (25, 272, datetime('now', 'localtime', 'start of day', '-40 days', '+9 hours')),
    (25, 575, datetime('now', 'localtime', 'start of day', '-20 days', '+9 hours')),
    (25, 317, datetime('now', 'localtime', 'start of day', '-10 days', '+9 hours')),
    (26, 272, datetime('now', 'localtime', 'start of day', '-100 days', '+9 hours')),
    (26, 575, datetime('now', 'localtime', 'start of day', '-80 days', '+9 hours')),
    (26, 317, datetime('now', 'localtime', 'start of day', '-70 days', '+9 hours')),
    (30, 272, datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours')),
    (31, 272, datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours')),
    (32, 272, datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours'));

-- The screening days that subjects 30 and 31 (days 0-9) and 32 (days 0-6) finished.
WITH FINISHED (DAY, EAID) AS (VALUES (0, 220), (1, 223), (2, 281), (3, 284), (4, 287), (5, 290), (6, 293), (7, 296), (8, 299), (9, 302))
INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE)
SELECT S.SUBJECT_ID, EAID, datetime('now', 'localtime', 'start of day', (DAY - 14) || ' days', '+20 hours')
FROM FINISHED JOIN (SELECT 30 AS SUBJECT_ID, 9 AS LAST_DAY UNION ALL SELECT 31, 9 UNION ALL SELECT 32, 6) S
WHERE DAY <= S.LAST_DAY;
