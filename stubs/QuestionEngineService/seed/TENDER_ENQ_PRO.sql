-- Stand-in for the QuestionEngine server, which can't be had here: the content of the Tender
-- study's ENQ database (study 1), added after schema-enq.sql. Write dates relative to the day the
-- database is made, e.g. datetime('now', 'localtime', 'start of day', '+1 day').

-- Ids as the app knows them: TRANSLATION.Language.P_NETHERLANDS = 1; the language choice screen
-- looks the codes nl, uk, us and se up.
INSERT INTO LANGUAGE (ID, CODE) VALUES
    (1, 'nl'),
    (2, 'uk'),
    (3, 'us'),
    (4, 'se');

-- The login view: TRANSLATION.TranslationTexts 1-4, type label.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Gebruikersnaam', 'label', 1),
    (2, 1, 'Wachtwoord', 'label', 1),
    (3, 1, 'Inloggen', 'label', 1),
    (4, 1, 'Het inloggen is niet gelukt. Controleer uw gebruikersnaam en wachtwoord.', 'label', 1),
    (1, 2, 'Username', 'label', 1),
    (2, 2, 'Password', 'label', 1),
    (3, 2, 'Log in', 'label', 1),
    (4, 2, 'Logging in failed. Please check your username and password.', 'label', 1);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 1);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (1, 'Tender', 1, 'MainViewTender', 'Tender', 0, 0);
