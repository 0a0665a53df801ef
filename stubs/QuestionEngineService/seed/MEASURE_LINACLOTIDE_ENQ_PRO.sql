-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- Linaclotide study's ENQ database (study 5), added after schema-enq.sql.

INSERT INTO LANGUAGE (ID, CODE) VALUES (1, 'nl');

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    -- The login view: TRANSLATION.TranslationTexts 1-4, type label.
    (1, 1, 'Gebruikersnaam', 'label', 5),
    (2, 1, 'Wachtwoord', 'label', 5),
    (3, 1, 'Inloggen', 'label', 5),
    (4, 1, 'Het inloggen is niet gelukt.', 'label', 5),
    -- The main view's status (TimeLineMeasureLinaclotide), {0} the period: 10 between periods
    -- (the next one), 12 before a period's start (the date follows), 15 after the last period.
    (10, 1, 'Periode {0} is nog niet gepland.', 'agenda_34_42', 5),
    (12, 1, 'Periode {0} begint op', 'agenda_34_42', 5),
    (15, 1, 'Het onderzoek is afgelopen.', 'agenda_34_42', 5),
    -- A beep's notification title and text, {0} the beep of the day.
    (16, 1, 'Beep {0}', 'survey', 5),
    (17, 1, 'Vul vragenlijst {0} in.', 'survey', 5);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 5);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (5, 'Measure Linaclotide', 5, 'MainViewMeasure', 'Measure', 0, 0);

-- The info (DisclaimerView: TranslationType MAINFORM, DISCLAIMER, PARTNER1, PARTNER2 = 11, 13, 15,
-- 16, type button) and contact (InfoViewModel: 4-7, type questionintroduction) screens.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (11, 1, 'Hoofdscherm', 'button', 5),
    (13, 1, 'Uw antwoorden worden alleen voor het Measure-onderzoek gebruikt.', 'button', 5),
    (15, 1, 'Partner: Maastricht UMC+', 'button', 5),
    (16, 1, 'Partner: Universiteit Maastricht', 'button', 5),
    (4, 1, 'Hoofdscherm', 'questionintroduction', 5),
    (5, 1, 'Onderzoeker: dr. C. Peters', 'questionintroduction', 5),
    (6, 1, 'Telefoon: 043 387 00 05', 'questionintroduction', 5),
    (7, 1, 'E-mail: linaclotide@example.org', 'questionintroduction', 5);

-- The survey packages: period p's beep is 2p-1, its morning questionnaire 2p. Each holds one
-- survey, whose item id (1, 1000, 2001, 3000, 4001, 5000) EngineMeasureLinaclotide.GetRealIds maps
-- back to the package. The surveys hang under form 10 on page 0, so that a survey's first page is
-- page 1. Only the beep (survey 1) has a start path (the main view's second image,
-- StartSurvey1Command); the morning questionnaires are the main view's survey list alone. The beep:
-- page 1 a question and Volgende, page 2 the end (Ldot).
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 0, 1, 1, 5), (2, 0, 2, 1000, 5), (3, 0, 3, 2001, 5), (4, 0, 4, 3000, 5), (5, 0, 5, 4001, 5), (6, 0, 6, 5000, 5);

INSERT INTO META_ITEM (ITEM_ID, PAGE_ID, SURVEY_ID, MNAME, ITEMTYPE, CONTROLTYPE, DISPLAYTYPE, SCALE_ID, QUESTION_COMMENT, QUESTION_COMMENT_TYPE, STUDY_ID) VALUES
    (10, 0, 0, 'LINACLOTIDE', 'Form', NULL, NULL, 0, NULL, NULL, 5),
    (1, 0, 1, 'BEEP_1', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (1000, 0, 1000, 'OCHTEND_1', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (2001, 0, 2001, 'BEEP_2', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (3000, 0, 3000, 'OCHTEND_2', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (4001, 0, 4001, 'BEEP_3', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (5000, 0, 5000, 'OCHTEND_3', 'Survey', 'survey', NULL, 0, NULL, NULL, 5),
    (11, 1, 1, 'BEEP_VRAAG', 'Question', 'radiobuttonlist', 'Vertical', 1, NULL, NULL, 5),
    (12, 1, 1, 'BEEP_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 5),
    (13, 1, 1, 'BEEP_VOLGENDE', 'Question', 'label', NULL, 0, '2', NULL, 5),
    (14, 2, 1, 'BEEP_EINDE', 'Question', 'label', NULL, 0, NULL, 'Ldot', 5),
    (15, 2, 1, 'BEEP_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', 0, NULL, NULL, 5),
    (16, 2, 1, 'BEEP_HOOFD', 'Question', 'label', 'button', 0, 'Main', 'Page', 5);

INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, SHOW, STUDY_ID) VALUES
    (10, 0, 1, 1, 1, 5), (10, 0, 2, 1000, 1, 5), (10, 0, 3, 2001, 1, 5), (10, 0, 4, 3000, 1, 5), (10, 0, 5, 4001, 1, 5), (10, 0, 6, 5000, 1, 5),
    (1, 1, 1, 11, 1, 5), (1, 1, 2, 12, 1, 5), (12, 1, 1, 13, 1, 5),
    (1, 2, 1, 14, 1, 5), (1, 2, 2, 15, 1, 5), (15, 2, 1, 16, 1, 5);

-- The answer scale; each ID has a text of type scale (the app requires one).
INSERT INTO META_SCALE (ID, SCALE_ID, SCALE_DESCRIPTION, RANKED, VALUE, LABEL, ISACTIVE, STUDY_ID) VALUES
    (1, 1, 'JaNee', 1, '1', 'Ja', 1, 5), (2, 1, 'JaNee', 2, '0', 'Nee', 1, 5);

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Ja', 'scale', 5), (2, 1, 'Nee', 'scale', 5),
    (11, 1, 'Voelt u zich op dit moment somber?', 'question', 5),
    (14, 1, 'Bedankt! De vragenlijst is ingevuld.', 'question', 5),
    (13, 1, 'Volgende', 'answertext', 5),
    (16, 1, 'Naar het hoofdscherm', 'answertext', 5);
