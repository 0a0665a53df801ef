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
