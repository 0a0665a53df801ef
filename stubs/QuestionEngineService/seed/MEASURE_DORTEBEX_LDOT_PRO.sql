-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- Dortebex study's LDOT database (study 6), added after schema-ldot.sql. Dates are relative to the
-- day the database is made. Log in as 6.15.00000NN (subject NN).
-- Event actions (SurveyEngine.Other.EventActionsMeasureDortebex): 969 the start date of the week.

INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (60, 6, '15.0000060'),  -- the week started 2 days ago
    (61, 6, '15.0000061'),  -- the week starts in 2 days
    (62, 6, '15.0000062'),  -- the week ended
    (63, 6, '15.0000063'),  -- no start date yet
    (64, 6, '15.0000064'),  -- the week started 2 days ago (the questionnaire tests)
    (65, 6, '15.0000065');  -- no start date yet (the offline test)

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (60, 969, datetime('now', 'localtime', 'start of day', '-2 days')),
    (64, 969, datetime('now', 'localtime', 'start of day', '-2 days')),
    (61, 969, datetime('now', 'localtime', 'start of day', '+2 days')),
    (62, 969, datetime('now', 'localtime', 'start of day', '-10 days'));
