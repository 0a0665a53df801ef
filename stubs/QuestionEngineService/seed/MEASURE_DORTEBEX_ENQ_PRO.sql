-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- Dortebex study's ENQ database (study 6), added after schema-enq.sql.

INSERT INTO LANGUAGE (ID, CODE) VALUES (1, 'nl');

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    -- The login view: TRANSLATION.TranslationTexts 1-4, type label.
    (1, 1, 'Gebruikersnaam', 'label', 6),
    (2, 1, 'Wachtwoord', 'label', 6),
    (3, 1, 'Inloggen', 'label', 6),
    (4, 1, 'Het inloggen is niet gelukt.', 'label', 6),
    -- The main view's status (TimeLineMeasureDortebex): 10 without a start date, 12 before the
    -- start (the date follows), 15 after the week.
    (10, 1, 'De meetweek is nog niet gepland.', 'nonquestionnaireitems', 6),
    (12, 1, 'De meetweek begint op', 'nonquestionnaireitems', 6),
    (15, 1, 'De meetweek is afgelopen.', 'nonquestionnaireitems', 6),
    -- A beep's notification title and text, {0} the beep of the day.
    (16, 1, 'Beep {0}', 'survey', 6),
    (17, 1, 'Vul vragenlijst {0} in.', 'survey', 6);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 6);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (6, 'Measure Dortebex', 6, 'MainViewMeasure', 'Measure', 0, 0);

-- The info (DisclaimerView: TranslationType MAINFORM, DISCLAIMER, PARTNER1, PARTNER2 = 11, 13, 15,
-- 16, type button) and contact (InfoViewModel: 4-7, type questionintroduction) screens.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (11, 1, 'Hoofdscherm', 'button', 6),
    (13, 1, 'Uw antwoorden worden alleen voor het Dortebex-onderzoek gebruikt.', 'button', 6),
    (15, 1, 'Partner: Maastricht UMC+', 'button', 6),
    (16, 1, 'Partner: Universiteit Maastricht', 'button', 6),
    (4, 1, 'Hoofdscherm', 'questionintroduction', 6),
    (5, 1, 'Onderzoeker: dr. C. Peters', 'questionintroduction', 6),
    (6, 1, 'Telefoon: 043 387 00 06', 'questionintroduction', 6),
    (7, 1, 'E-mail: dortebex@example.org', 'questionintroduction', 6);

-- The survey packages: 1 the beep, 2 the morning questionnaire. Each holds one survey, whose item
-- id (1, 1000) EngineMeasureDortebex.GetRealIds maps back to the package. The surveys hang under
-- form 10 on page 0, so that a survey's first page is page 1. Only the beep (survey 1) has a start
-- path (the main view's second image, StartSurvey1Command); the morning questionnaires are the main
-- view's survey list alone. The beep: page 1 a question and Volgende, page 2 the end (Ldot).
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 0, 1, 1, 6), (2, 0, 2, 1000, 6);

INSERT INTO META_ITEM (ITEM_ID, PAGE_ID, SURVEY_ID, MNAME, ITEMTYPE, CONTROLTYPE, DISPLAYTYPE, SCALE_ID, QUESTION_COMMENT, QUESTION_COMMENT_TYPE, STUDY_ID) VALUES
    (10, 0, 0, 'DORTEBEX', 'Form', NULL, NULL, 0, NULL, NULL, 6),
    (1, 0, 1, 'BEEP', 'Survey', 'survey', NULL, 0, NULL, NULL, 6),
    (1000, 0, 1000, 'OCHTEND', 'Survey', 'survey', NULL, 0, NULL, NULL, 6),
    (11, 1, 1, 'BEEP_VRAAG', 'Question', 'radiobuttonlist', 'Vertical', 1, NULL, NULL, 6),
    (12, 1, 1, 'BEEP_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 6),
    (13, 1, 1, 'BEEP_VOLGENDE', 'Question', 'label', NULL, 0, '2', NULL, 6),
    (14, 2, 1, 'BEEP_EINDE', 'Question', 'label', NULL, 0, NULL, 'Ldot', 6),
    (15, 2, 1, 'BEEP_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 6),
    (16, 2, 1, 'BEEP_HOOFD', 'Question', 'label', 'button', 0, 'Main', 'Page', 6);

INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, SHOW, STUDY_ID) VALUES
    (10, 0, 1, 1, 1, 6), (10, 0, 2, 1000, 1, 6),
    (1, 1, 1, 11, 1, 6), (1, 1, 2, 12, 1, 6), (12, 1, 1, 13, 1, 6),
    (1, 2, 1, 14, 1, 6), (1, 2, 2, 15, 1, 6), (15, 2, 1, 16, 1, 6);

-- The answer scale; each ID has a text of type scale (the app requires one).
INSERT INTO META_SCALE (ID, SCALE_ID, SCALE_DESCRIPTION, RANKED, VALUE, LABEL, ISACTIVE, STUDY_ID) VALUES
    (1, 1, 'JaNee', 1, '1', 'Ja', 1, 6), (2, 1, 'JaNee', 2, '0', 'Nee', 1, 6);

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Ja', 'scale', 6), (2, 1, 'Nee', 'scale', 6),
    (11, 1, 'Voelt u zich op dit moment somber?', 'question', 6),
    (14, 1, 'Bedankt! De vragenlijst is ingevuld.', 'question', 6),
    (13, 1, 'Volgende', 'answertext', 6),
    (16, 1, 'Naar het hoofdscherm', 'answertext', 6);
