-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Measure
-- study's ENQ database (study 3), added after schema-enq.sql.

-- The language choice screen (Measure's start view) looks the codes nl, uk, us and se up.
INSERT INTO LANGUAGE (ID, CODE) VALUES (1, 'nl'), (2, 'uk'), (3, 'us'), (4, 'se');

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    -- The login view: TRANSLATION.TranslationTexts 1-4, type label.
    (1, 1, 'Gebruikersnaam', 'label', 3),
    (2, 1, 'Wachtwoord', 'label', 3),
    (3, 1, 'Inloggen', 'label', 3),
    (4, 1, 'Het inloggen is niet gelukt.', 'label', 3),
    (1, 2, 'Username', 'label', 3),
    (2, 2, 'Password', 'label', 3),
    (3, 2, 'Log in', 'label', 3),
    (4, 2, 'Logging in failed.', 'label', 3),
    -- The main view's status (TimeLineMeasure): 10 before and during the week, 12 before its
    -- start (the date follows), 15 after it.
    (10, 1, 'Welkom bij Measure.', 'agenda_34_42', 3),
    (12, 1, 'De meetweek begint op', 'agenda_34_42', 3),
    (15, 1, 'De meetweek is afgelopen.', 'agenda_34_42', 3),
    -- A beep's notification title and text (NotificationPlannerMeasure), {0} the beep of the day.
    (16, 1, 'Beep {0}', 'form', 3),
    (17, 1, 'Vul vragenlijst {0} in.', 'form', 3);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 3);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (3, 'Measure', 3, 'MainViewMeasure', 'Measure', 0, 0);

-- The main view's questionnaires: survey package 1 the beep, 2 the morning questionnaire.
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 1, 1, 301, 3), (2, 1, 2, 302, 3);
INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, STUDY_ID) VALUES
    (300, 1, 1, 301, 3), (300, 1, 2, 302, 3);
