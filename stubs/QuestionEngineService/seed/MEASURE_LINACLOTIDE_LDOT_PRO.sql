-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- Linaclotide study's LDOT database (study 5), added after schema-ldot.sql. Dates are relative to
-- the day the database is made. Log in as 5.15.00000NN (subject NN).
-- Event actions (SurveyEngine.Other.EventActionsMeasureLinaclotide): the start dates of the three
-- one-week periods are 969, 3180 and 3183.

INSERT INTO SUBJECT (ID, STUDY_ID, REGISTRATION_ID) VALUES
    (50, 5, '15.0000050'),  -- period 1 ended 3 days ago, period 2 starts tomorrow
    (51, 5, '15.0000051'),  -- period 1 starts in 2 days
    (52, 5, '15.0000052'),  -- period 1 started 2 days ago
    (53, 5, '15.0000053'),  -- periods 1 and 2 over, period 3 not planned yet
    (54, 5, '15.0000054'),  -- all three periods over
    (55, 5, '15.0000055'),  -- no start date yet
    (56, 5, '15.0000056'),  -- period 1 started 2 days ago (the questionnaire tests)
    (57, 5, '15.0000057');  -- no start date yet (the offline test)

INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES
    (50, 969, datetime('now', 'localtime', 'start of day', '-10 days')),
    (50, 3180, datetime('now', 'localtime', 'start of day', '+1 days')),
    (51, 969, datetime('now', 'localtime', 'start of day', '+2 days')),
    (52, 969, datetime('now', 'localtime', 'start of day', '-2 days')),
    (56, 969, datetime('now', 'localtime', 'start of day', '-2 days')),
    (53, 969, datetime('now', 'localtime', 'start of day', '-20 days')),
    (53, 3180, datetime('now', 'localtime', 'start of day', '-10 days')),
    (54, 969, datetime('now', 'localtime', 'start of day', '-30 days')),
    (54, 3180, datetime('now', 'localtime', 'start of day', '-20 days')),
    (54, 3183, datetime('now', 'localtime', 'start of day', '-10 days'));
