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

-- The main view's questionnaires: period p's beep is survey package 2p-1, its morning one 2p.
INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 1, 1, 501, 5), (2, 1, 2, 502, 5), (3, 1, 3, 503, 5),
    (4, 1, 4, 504, 5), (5, 1, 5, 505, 5), (6, 1, 6, 506, 5);
INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, STUDY_ID) VALUES
    (500, 1, 1, 501, 5), (500, 1, 2, 502, 5), (500, 1, 3, 503, 5),
    (500, 1, 4, 504, 5), (500, 1, 5, 505, 5), (500, 1, 6, 506, 5);
