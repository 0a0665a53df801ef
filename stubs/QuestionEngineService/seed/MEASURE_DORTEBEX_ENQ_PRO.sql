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

-- The main view's questionnaires: survey package 1 the beep, 2 the morning questionnaire.
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 1, 1, 601, 6), (2, 1, 2, 602, 6);
INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, STUDY_ID) VALUES
    (600, 1, 1, 601, 6), (600, 1, 2, 602, 6);
