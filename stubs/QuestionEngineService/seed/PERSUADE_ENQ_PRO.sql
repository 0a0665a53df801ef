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

-- The info (DisclaimerView: TranslationType MAINFORM, DISCLAIMER, PARTNER1, PARTNER2 = 11, 13, 15,
-- 16, type button) and contact (InfoViewModel: 4-7, type questionintroduction) screens.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (11, 1, 'Hoofdscherm', 'button', 2),
    (13, 1, 'Uw antwoorden worden alleen voor het Persuade-onderzoek gebruikt.', 'button', 2),
    (15, 1, 'Partner: Maastricht UMC+', 'button', 2),
    (16, 1, 'Partner: Universiteit Maastricht', 'button', 2),
    (4, 1, 'Hoofdscherm', 'questionintroduction', 2),
    (5, 1, 'Onderzoeker: dr. B. Jansen', 'questionintroduction', 2),
    (6, 1, 'Telefoon: 043 387 00 02', 'questionintroduction', 2),
    (7, 1, 'E-mail: persuade@example.org', 'questionintroduction', 2);

-- The survey packages: 1 and 2 span screening, 3 is a screening day, 4 and 5 span treatment, 6 is a
-- treatment day. Each holds one survey, whose item id (1, 101, 201, 301, 401, 501)
-- EnginePersuade.GetRealIds maps back to the package. The surveys hang under form 10 on page 0, so
-- that a survey's first page is page 1. Only survey 1, the medicine list, has a start path (the
-- main view's second image, StartSurvey1Command); the others are the main view's survey list alone.
-- Survey 1: page 1 a question and Volgende, page 2 the end (Ldot).
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 0, 1, 1, 2), (2, 0, 2, 101, 2), (3, 0, 3, 201, 2), (4, 0, 4, 301, 2), (5, 0, 5, 401, 2), (6, 0, 6, 501, 2);

INSERT INTO META_ITEM (ITEM_ID, PAGE_ID, SURVEY_ID, MNAME, ITEMTYPE, CONTROLTYPE, DISPLAYTYPE, SCALE_ID, QUESTION_COMMENT, QUESTION_COMMENT_TYPE, STUDY_ID) VALUES
    (10, 0, 0, 'PERSUADE', 'Form', NULL, NULL, 0, NULL, NULL, 2),
    (1, 0, 1, 'MEDICIJNEN', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (101, 0, 101, 'SCREENING', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (201, 0, 201, 'SCREENING_DAG', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (301, 0, 301, 'BEHANDELING', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (401, 0, 401, 'BEHANDELING_EIND', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (501, 0, 501, 'BEHANDELING_DAG', 'Survey', 'survey', NULL, 0, NULL, NULL, 2),
    (11, 1, 1, 'MED_VRAAG', 'Question', 'radiobuttonlist', 'Vertical', 1, NULL, NULL, 2),
    (12, 1, 1, 'MED_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 2),
    (13, 1, 1, 'MED_VOLGENDE', 'Question', 'label', NULL, 0, '2', NULL, 2),
    (14, 2, 1, 'MED_EINDE', 'Question', 'label', NULL, 0, NULL, 'Ldot', 2),
    (15, 2, 1, 'MED_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 2),
    (16, 2, 1, 'MED_HOOFD', 'Question', 'label', 'button', 0, 'Main', 'Page', 2);

INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, SHOW, STUDY_ID) VALUES
    (10, 0, 1, 1, 1, 2), (10, 0, 2, 101, 1, 2), (10, 0, 3, 201, 1, 2), (10, 0, 4, 301, 1, 2), (10, 0, 5, 401, 1, 2), (10, 0, 6, 501, 1, 2),
    (1, 1, 1, 11, 1, 2), (1, 1, 2, 12, 1, 2), (12, 1, 1, 13, 1, 2),
    (1, 2, 1, 14, 1, 2), (1, 2, 2, 15, 1, 2), (15, 2, 1, 16, 1, 2);

-- The answer scale; each ID has a text of type scale (the app requires one).
INSERT INTO META_SCALE (ID, SCALE_ID, SCALE_DESCRIPTION, RANKED, VALUE, LABEL, ISACTIVE, STUDY_ID) VALUES
    (1, 1, 'JaNee', 1, '1', 'Ja', 1, 2), (2, 1, 'JaNee', 2, '0', 'Nee', 1, 2);

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Ja', 'scale', 2), (2, 1, 'Nee', 'scale', 2),
    (11, 1, 'Heeft u vandaag uw medicijnen genomen?', 'question', 2),
    (14, 1, 'Bedankt! Uw antwoord is opgeslagen.', 'question', 2),
    (13, 1, 'Volgende', 'answertext', 2),
    (16, 1, 'Naar het hoofdscherm', 'answertext', 2);

-- The answers to question 204 (the daily score of the inclusion formula) on the screening days:
-- survey package 3, survey package events 3 (day 0) to 16 (day 13).
-- Subject 30: days 0-9, score 4; subject 31: days 0-9, score 2; subject 32: days 0-6, score 5.
WITH RECURSIVE DAYS (DAY) AS (SELECT 0 UNION ALL SELECT DAY + 1 FROM DAYS WHERE DAY < 9)
INSERT INTO QUESTION_VALUES (KEY, SUBJECT_ID, SURVEY_PACKAGE_ID, SURVEY_PACKAGE_EVENT_ID, SURVEY_ID, BLOCK_ID, BLOCK_SEQ, QUESTION_ID, QUESTION_VALUE, INSERT_DATETIME)
SELECT S.SUBJECT_ID || '_204_' || (3 + DAY) || '_1', S.SUBJECT_ID, 3, 3 + DAY, 3, 0, 1, 204, S.SCORE,
       datetime('now', 'localtime', 'start of day', (DAY - 14) || ' days', '+20 hours')
FROM DAYS JOIN (SELECT 30 AS SUBJECT_ID, '4' AS SCORE, 9 AS LAST_DAY UNION ALL SELECT 31, '2', 9 UNION ALL SELECT 32, '5', 6) S
WHERE DAY <= S.LAST_DAY;
