-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Fortitude
-- study's ENQ database (study 4), added after schema-enq.sql.

INSERT INTO LANGUAGE (ID, CODE) VALUES (1, 'nl');

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    -- The login view: TRANSLATION.TranslationTexts 1-4, type label.
    (1, 1, 'Gebruikersnaam', 'label', 4),
    (2, 1, 'Wachtwoord', 'label', 4),
    (3, 1, 'Inloggen', 'label', 4),
    (4, 1, 'Het inloggen is niet gelukt.', 'label', 4),
    -- The main view's status (TimeLineFortitude), {0} the period: 22 before any start date, 10
    -- between periods (the next one), 23 before period 1 and 12 before a later period (the date
    -- follows), 15 after the last period.
    (22, 1, 'Fortitude begint binnenkort met periode {0}.', 'ui', 4),
    (10, 1, 'Periode {0} is nog niet gepland.', 'ui', 4),
    (23, 1, 'De eerste periode ({0}) begint op', 'ui', 4),
    (12, 1, 'Periode {0} begint op', 'ui', 4),
    (15, 1, 'Fortitude is afgelopen.', 'ui', 4),
    -- A day's notification title and text (NotificationPlannerGeneral), {0} the day of the period.
    (16, 1, 'Dag {0}', 'ui', 4),
    (17, 1, 'Vul de vragenlijst van dag {0} in.', 'ui', 4);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 4);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (4, 'Fortitude', 4, 'MainViewPersuade', 'Fortitude', 0, 0);

-- The info (CustomWebView: TranslationType MAINFORM, WEBURL = 11, 12, type button) and contact
-- (InfoViewModel: 4-7, type questionintroduction) screens.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (11, 1, 'Hoofdscherm', 'button', 4),
    (12, 1, 'https://fortitude.example.org/uitleg', 'button', 4),
    (4, 1, 'Hoofdscherm', 'questionintroduction', 4),
    (5, 1, 'Onderzoeker: dr. D. Smit', 'questionintroduction', 4),
    (6, 1, 'Telefoon: 043 387 00 04', 'questionintroduction', 4),
    (7, 1, 'E-mail: fortitude@example.org', 'questionintroduction', 4);

-- The questionnaires: a period's daily questionnaire is the survey of its SURVEY_ID in the LDOT
-- database (1 and 2), started by the main view's first image (StartSurvey2Command); the second
-- image (StartSurvey1Command) starts survey 1. A survey's package id is its item id; the surveys
-- hang under form 10 on page 0, so that a survey's first page is page 1. Each: page 1 a question
-- and Volgende, page 2 the end (Ldot).
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 0, 1, 1, 4), (2, 0, 2, 2, 4);

INSERT INTO META_ITEM (ITEM_ID, PAGE_ID, SURVEY_ID, MNAME, ITEMTYPE, CONTROLTYPE, DISPLAYTYPE, SCALE_ID, QUESTION_COMMENT, QUESTION_COMMENT_TYPE, STUDY_ID) VALUES
    (10, 0, 0, 'FORTITUDE', 'Form', NULL, NULL, 0, NULL, NULL, 4),
    (1, 0, 1, 'PERIODE_1', 'Survey', 'survey', NULL, 0, NULL, NULL, 4),
    (2, 0, 2, 'PERIODE_2', 'Survey', 'survey', NULL, 0, NULL, NULL, 4),
    (11, 1, 1, 'P1_VRAAG', 'Question', 'radiobuttonlist', 'Vertical', 1, NULL, NULL, 4),
    (12, 1, 1, 'P1_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 4),
    (13, 1, 1, 'P1_VOLGENDE', 'Question', 'label', NULL, 0, '2', NULL, 4),
    (14, 2, 1, 'P1_EINDE', 'Question', 'label', NULL, 0, NULL, 'Ldot', 4),
    (15, 2, 1, 'P1_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 4),
    (16, 2, 1, 'P1_HOOFD', 'Question', 'label', 'button', 0, 'Main', 'Page', 4),
    (21, 1, 2, 'P2_VRAAG', 'Question', 'radiobuttonlist', 'Vertical', 1, NULL, NULL, 4),
    (22, 1, 2, 'P2_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 4),
    (23, 1, 2, 'P2_VOLGENDE', 'Question', 'label', NULL, 0, '2', NULL, 4),
    (24, 2, 2, 'P2_EINDE', 'Question', 'label', NULL, 0, NULL, 'Ldot', 4),
    (25, 2, 2, 'P2_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 4),
    (26, 2, 2, 'P2_HOOFD', 'Question', 'label', 'button', 0, 'Main', 'Page', 4);

INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, SHOW, STUDY_ID) VALUES
    (10, 0, 1, 1, 1, 4), (10, 0, 2, 2, 1, 4),
    (1, 1, 1, 11, 1, 4), (1, 1, 2, 12, 1, 4), (12, 1, 1, 13, 1, 4),
    (1, 2, 1, 14, 1, 4), (1, 2, 2, 15, 1, 4), (15, 2, 1, 16, 1, 4),
    (2, 1, 1, 21, 1, 4), (2, 1, 2, 22, 1, 4), (22, 1, 1, 23, 1, 4),
    (2, 2, 1, 24, 1, 4), (2, 2, 2, 25, 1, 4), (25, 2, 1, 26, 1, 4);

-- The answer scale; each ID has a text of type scale (the app requires one).
INSERT INTO META_SCALE (ID, SCALE_ID, SCALE_DESCRIPTION, RANKED, VALUE, LABEL, ISACTIVE, STUDY_ID) VALUES
    (1, 1, 'JaNee', 1, '1', 'Ja', 1, 4), (2, 1, 'JaNee', 2, '0', 'Nee', 1, 4);

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Ja', 'scale', 4), (2, 1, 'Nee', 'scale', 4),
    (11, 1, 'Had u vandaag buikpijn?', 'question', 4),
    (14, 1, 'Bedankt! U heeft de vragenlijst van vandaag ingevuld.', 'question', 4),
    (13, 1, 'Volgende', 'answertext', 4),
    (16, 1, 'Naar het hoofdscherm', 'answertext', 4),
    (21, 1, 'Had u vandaag buikpijn?', 'question', 4),
    (24, 1, 'Bedankt! U heeft de vragenlijst van vandaag ingevuld.', 'question', 4),
    (23, 1, 'Volgende', 'answertext', 4),
    (26, 1, 'Naar het hoofdscherm', 'answertext', 4);
