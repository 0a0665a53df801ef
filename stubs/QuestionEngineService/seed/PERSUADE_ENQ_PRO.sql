-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Persuade
-- study's ENQ database (study 2), added after schema-enq.sql. Dates are relative to the day the
-- database is made. Persuade's status, notification and main view texts are in the app.

INSERT INTO LANGUAGE (ID, CODE) VALUES (1, 'nl');

-- The login view: TRANSLATION.TranslationTexts 1-4, type label.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Gebruikersnaam', 'label', 2),
    (2, 1, 'Wachtwoord', 'label', 2),
    (3, 1, 'Inloggen', 'label', 2),
    (4, 1, 'Het inloggen is niet gelukt.', 'label', 2);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 2);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (2, 'Persuade', 2, 'MainViewPersuade', 'Persuade', 0, 0);

-- The survey packages of the main view: 1 and 2 span screening, 3 is a screening day, 4 and 5 span
-- treatment, 6 is a treatment day (EnginePersuade.GetRealIds); each is one item on page 1.
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 1, 1, 201, 2), (2, 1, 2, 202, 2), (3, 1, 3, 203, 2),
    (4, 1, 4, 204, 2), (5, 1, 5, 205, 2), (6, 1, 6, 206, 2);
INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, STUDY_ID) VALUES
    (200, 1, 1, 201, 2), (200, 1, 2, 202, 2), (200, 1, 3, 203, 2),
    (200, 1, 4, 204, 2), (200, 1, 5, 205, 2), (200, 1, 6, 206, 2);

-- The answers to question 204 (the daily score of the inclusion formula) on the screening days:
-- survey package 3, survey package events 3 (day 0) to 16 (day 13).
-- Subject 30: days 0-9, score 4; subject 31: days 0-9, score 2; subject 32: days 0-6, score 5.
WITH RECURSIVE DAYS (DAY) AS (SELECT 0 UNION ALL SELECT DAY + 1 FROM DAYS WHERE DAY < 9)
INSERT INTO QUESTION_VALUES (KEY, SUBJECT_ID, SURVEY_PACKAGE_ID, SURVEY_PACKAGE_EVENT_ID, SURVEY_ID, BLOCK_ID, BLOCK_SEQ, QUESTION_ID, QUESTION_VALUE, INSERT_DATETIME)
SELECT S.SUBJECT_ID || '_204_' || (3 + DAY) || '_1', S.SUBJECT_ID, 3, 3 + DAY, 3, 0, 1, 204, S.SCORE,
       datetime('now', 'localtime', 'start of day', (DAY - 14) || ' days', '+20 hours')
FROM DAYS JOIN (SELECT 30 AS SUBJECT_ID, '4' AS SCORE, 9 AS LAST_DAY UNION ALL SELECT 31, '2', 9 UNION ALL SELECT 32, '5', 6) S
WHERE DAY <= S.LAST_DAY;
