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

-- The other texts the app shows (Dutch only; the app sets language 1 at login). TYPE is the
-- lower-case TRANSLATION.TranslationType that the caller names:
-- ui 10/12/15: the timeline's status text (TimeLineGeneral.DisplayText; {0} is the period),
-- ui 16/17: notification title and text ({0} is the day of the survey),
-- questionintroduction 4-7: the contact screen (InfoViewModel),
-- button 11/12 (TranslationType.MAINFORM/WEBURL): the web screen (CustomWebViewModel),
-- harvestsurvey 8: the Bristol chart's text before a choice.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (10, 1, 'Periode {0} van het onderzoek begint zodra de onderzoeker uw startdatum heeft vastgelegd.', 'ui', 1),
    (12, 1, 'Periode {0} van het onderzoek begint op', 'ui', 1),
    (15, 1, 'Het onderzoek is afgelopen. Hartelijk dank voor uw deelname!', 'ui', 1),
    (16, 1, 'Tender dag {0}', 'ui', 1),
    (17, 1, 'Vul de vragenlijst van dag {0} in.', 'ui', 1),
    (4, 1, 'Hoofdscherm', 'questionintroduction', 1),
    (5, 1, 'Onderzoeker: dr. A. de Vries', 'questionintroduction', 1),
    (6, 1, 'Telefoon: 043 387 00 00', 'questionintroduction', 1),
    (7, 1, 'E-mail: tender@example.org', 'questionintroduction', 1),
    (11, 1, 'Hoofdscherm', 'button', 1),
    (12, 1, 'https://tender.example.org/uitleg', 'button', 1),
    (8, 1, 'Kies het plaatje dat het best bij uw ontlasting past', 'harvestsurvey', 1);

INSERT INTO VERSION (ID, VERSION, STUDY_ID) VALUES (1, '1', 1);

INSERT INTO STUDY_INFO (ID, NAME, STUDY_ID, MAIN_VIEW, LAYOUT, TEST_SURVEY_ID, START_SURVEY_ID) VALUES
    (1, 'Tender', 1, 'MainViewTender', 'Tender', 300, 200);

-- The questionnaires. A survey's package id is its item id (the app uses one for the other):
-- 1 medication list (the main view's medicine image always starts survey 1), 100 daily
-- questionnaire (started by the timeline, APP_GEN_SURVEY_PACKAGE in the LDOT database), 200
-- startup questionnaire, 300 test questionnaire. Each survey hangs under form 10 on page 0, so
-- that its first page is page 1.
INSERT INTO META_SURVEY_PACKAGE (SURVEY_PACKAGE_ID, MNAME, STUDY_ID) VALUES
    (1, 'Medicijnen', 1),
    (100, 'Dagvragenlijst', 1),
    (200, 'Startvragenlijst', 1),
    (300, 'Testvragenlijst', 1);

INSERT INTO SURVEY_PACKAGE_ITEM (SURVEY_PACKAGE_ID, PAGE, RANKED, ITEM_ID, STUDY_ID) VALUES
    (1, 0, 1, 1, 1),
    (100, 0, 2, 100, 1),
    (200, 0, 3, 200, 1),
    (300, 0, 4, 300, 1);

-- Items: control types as Models/Questions/Question.cs reads them (CONTROLTYPE, DISPLAYTYPE,
-- QUESTION_COMMENT_TYPE); a question with DATATYPE Date is a date, Number gets the number keyboard.
-- Group buttons go to the page in QUESTION_COMMENT; a page button with comment Main goes to the
-- main view; TimedPage "8;7,9" goes to page 8, on day 7 to page 9; a radio button list's comment
-- "4$5" is the page for the answer 1 and for 0; a drop-down's Routing "3,106" enables question
-- 106 for the answer 3; an image opens the page in its comment; a table lists the block in its
-- comment, and the block's ROUTING_VALUE is the page its delete mark opens.
INSERT INTO META_ITEM (ITEM_ID, PAGE_ID, SURVEY_ID, MNAME, ITEMTYPE, CONTROLTYPE, DISPLAYTYPE, DATATYPE, SCALE_ID, QUESTION_COMMENT, QUESTION_COMMENT_TYPE, STUDY_ID) VALUES
    (10, 0, 0, 'TENDER', 'Form', NULL, NULL, NULL, 0, NULL, NULL, 1),
    (1, 0, 1, 'MEDICIJNEN', 'Survey', 'survey', NULL, NULL, 0, NULL, NULL, 1),
    (100, 0, 100, 'DAG', 'Survey', 'survey', NULL, NULL, 0, NULL, NULL, 1),
    (200, 0, 200, 'START', 'Survey', 'survey', NULL, NULL, 0, NULL, NULL, 1),
    (300, 0, 300, 'TEST', 'Survey', 'survey', NULL, NULL, 0, NULL, NULL, 1),
    -- medication list: page 1 table, page 2 add (block 50), page 3 stop (block 50)
    (40, 1, 1, 'MED_TABEL', 'Question', 'table', NULL, NULL, 0, '50', NULL, 1),
    (41, 1, 1, 'MED_KNOPPEN', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (42, 1, 1, 'MED_TOEVOEGEN', 'Question', 'label', NULL, NULL, 0, '2', NULL, 1),
    (43, 1, 1, 'MED_HOOFD', 'Question', 'label', 'button', NULL, 0, 'Main', 'Page', 1),
    (50, 2, 1, 'MED_BLOK', 'Block', NULL, NULL, NULL, 0, NULL, NULL, 1),
    (51, 2, 1, 'MED_NAAM', 'Question', 'textbox', NULL, 'Text', 0, NULL, NULL, 1),
    (52, 2, 1, 'MED_DOSIS', 'Question', 'textbox', NULL, 'Text', 0, NULL, NULL, 1),
    (53, 2, 1, 'MED_FREQ', 'Question', 'textbox', NULL, 'Number', 0, NULL, NULL, 1),
    (55, 3, 1, 'MED_STOP', 'Question', 'textbox', NULL, 'Date', 0, NULL, NULL, 1),
    (56, 2, 1, 'MED_TOEV_KNOPPEN', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (57, 2, 1, 'MED_TOEV_ANNULEREN', 'Question', 'label', NULL, NULL, 0, '1', NULL, 1),
    (58, 2, 1, 'MED_TOEV_OPSLAAN', 'Question', 'label', NULL, NULL, 0, '1', NULL, 1),
    (59, 3, 1, 'MED_STOP_KNOPPEN', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (61, 3, 1, 'MED_STOP_ANNULEREN', 'Question', 'label', NULL, NULL, 0, '1', NULL, 1),
    (62, 3, 1, 'MED_STOP_OPSLAAN', 'Question', 'label', NULL, NULL, 0, '1', NULL, 1),
    -- daily questionnaire, page 1
    (101, 1, 100, 'DAG_WELKOM', 'Question', 'label', NULL, NULL, 0, 'Beantwoord de vragen over vandaag.', 'Tooltip', 1),
    (102, 1, 100, 'DAG_AANTAL', 'Question', 'textbox', NULL, 'Number', 0, 'bijv. 2', 'PlaceHolderText', 1),
    (103, 1, 100, 'DAG_DATUM', 'Question', 'textbox', NULL, 'Date', 0, NULL, NULL, 1),
    (104, 1, 100, 'DAG_PLEK_GROEP', 'Group', NULL, NULL, NULL, 0, NULL, NULL, 1),
    (105, 1, 100, 'DAG_PLEK', 'Question', 'dropdownlist', NULL, NULL, 1, '3,106', 'Routing', 1),
    (106, 1, 100, 'DAG_PLEK_ANDERS', 'Question', 'textbox', NULL, 'Text', 0, NULL, NULL, 1),
    (107, 1, 100, 'DAG_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (108, 1, 100, 'DAG_ANNULEREN', 'Question', 'label', NULL, NULL, 0, '1', NULL, 1),
    (109, 1, 100, 'DAG_VOLGENDE1', 'Question', 'label', NULL, NULL, 0, '2', NULL, 1),
    (110, 1, 100, 'DAG_HOOFD', 'Question', 'label', 'button', NULL, 0, 'Main', 'Page', 1),
    -- page 2
    (120, 2, 100, 'DAG_KLACHTEN', 'Question', 'checkboxlist', NULL, NULL, 0, NULL, NULL, 1),
    (121, 2, 100, 'DAG_KLACHT_MISSELIJK', 'Question', 'checkbox', NULL, NULL, 0, NULL, NULL, 1),
    (122, 2, 100, 'DAG_KLACHT_OPGEBLAZEN', 'Question', 'checkbox', NULL, NULL, 0, NULL, NULL, 1),
    (130, 2, 100, 'DAG_BUIK', 'Question', 'stomachache', NULL, NULL, 0, NULL, NULL, 1),
    (131, 2, 100, 'DAG_BUIK_BOVEN', 'Question', 'checkbox', NULL, NULL, 0, NULL, NULL, 1),
    (132, 2, 100, 'DAG_BUIK_ONDER', 'Question', 'checkbox', NULL, NULL, 0, NULL, NULL, 1),
    (134, 2, 100, 'DAG_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (135, 2, 100, 'DAG_VOLGENDE2', 'Question', 'label', NULL, NULL, 0, '3', NULL, 1),
    -- page 3
    (140, 3, 100, 'DAG_PIJN', 'Question', 'radiobuttonlist', NULL, NULL, 2, '4$5', NULL, 1),
    -- page 4
    (150, 4, 100, 'DAG_PIJN_ERNST', 'Question', 'vpss', NULL, NULL, 3, NULL, NULL, 1),
    (151, 4, 100, 'DAG_PIJN_LAST', 'Question', 'radiobuttonlist', 'ButtonWithHeader', NULL, 4, NULL, NULL, 1),
    (152, 4, 100, 'DAG_KNOPPEN4', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (153, 4, 100, 'DAG_VOLGENDE4', 'Question', 'label', NULL, NULL, 0, '5', NULL, 1),
    -- page 5
    (160, 5, 100, 'DAG_MEDICIJN', 'Question', 'radiobuttonlist', 'Vertical', NULL, 2, NULL, NULL, 1),
    (161, 5, 100, 'DAG_KNOPPEN5', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (162, 5, 100, 'DAG_VOLGENDE5', 'Question', 'label', NULL, NULL, 0, '6', NULL, 1),
    -- page 6 (hidden, and so skipped, when 160 is answered 0)
    (165, 6, 100, 'DAG_MEDICIJN_WELK', 'Question', 'textbox', NULL, 'Text', 0, NULL, NULL, 1),
    (166, 6, 100, 'DAG_KNOPPEN6', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (167, 6, 100, 'DAG_VOLGENDE6', 'Question', 'label', NULL, NULL, 0, '7', NULL, 1),
    -- page 7
    (170, 7, 100, 'DAG_BRISTOL', 'Question', 'bristolchart', NULL, NULL, 5, NULL, NULL, 1),
    (171, 7, 100, 'DAG_KNOPPEN7', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (172, 7, 100, 'DAG_VOLGENDE7', 'Question', 'label', NULL, NULL, 0, '8;7,9', 'TimedPage', 1),
    -- page 8
    (180, 8, 100, 'DAG_PLAATJE', 'Question', 'image', NULL, NULL, 0, '9', NULL, 1),
    (181, 8, 100, 'DAG_UITLEG', 'Question', 'label', 'button', NULL, 0, '9', 'Page', 1),
    (182, 8, 100, 'DAG_KNOPPEN8', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (183, 8, 100, 'DAG_VOLGENDE8', 'Question', 'label', NULL, NULL, 0, '9', NULL, 1),
    -- page 9: the formula (average of 150 and 151, stored as 190) and the end (Ldot)
    (190, 9, 100, 'DAG_SCORE', 'Question', 'label', NULL, NULL, 0, 'average;150,151;190', 'Formula', 1),
    (191, 9, 100, 'DAG_EINDE', 'Question', 'label', NULL, NULL, 0, NULL, 'Ldot', 1),
    (192, 9, 100, 'DAG_KNOPPEN9', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (193, 9, 100, 'DAG_KLAAR', 'Question', 'label', 'button', NULL, 0, 'Main', 'Page', 1),
    -- startup questionnaire
    (201, 1, 200, 'START_WELKOM', 'Question', 'label', NULL, NULL, 0, NULL, NULL, 1),
    (202, 1, 200, 'START_KNOPPEN', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (203, 1, 200, 'START_HOOFD', 'Question', 'label', 'button', NULL, 0, 'Main', 'Page', 1),
    -- test questionnaire
    (301, 1, 300, 'TEST_UITLEG', 'Question', 'label', NULL, NULL, 0, NULL, NULL, 1),
    (302, 1, 300, 'TEST_GETAL', 'Question', 'textbox', NULL, 'Number', 0, NULL, NULL, 1),
    (303, 1, 300, 'TEST_KNOPPEN1', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (304, 1, 300, 'TEST_VOLGENDE', 'Question', 'label', NULL, NULL, 0, '2', NULL, 1),
    (305, 2, 300, 'TEST_EINDE', 'Question', 'label', NULL, NULL, 0, NULL, 'Ldot', 1),
    (306, 2, 300, 'TEST_KNOPPEN2', 'Group', NULL, 'ButtonsAtEndOfPage', NULL, 0, NULL, NULL, 1),
    (307, 2, 300, 'TEST_HOOFD', 'Question', 'label', 'button', NULL, 0, 'Main', 'Page', 1);

-- The table shows its rows for the whole study (answers without survey package event); its block
-- opens page 3 from the delete mark; the stop date there ends a row.
UPDATE META_ITEM SET SHOW_ALL_FOR_STUDY = 1 WHERE ITEM_ID = 40;
UPDATE META_ITEM SET ROUTING_VALUE = '3' WHERE ITEM_ID = 50;
UPDATE META_ITEM SET IS_STOP_QUESTION = 1 WHERE ITEM_ID = 55;

-- Which item is on which page of which parent; SHOW 1 makes a block's text box a table column.
INSERT INTO ITEM_ITEM (PARENTITEM_ID, PAGE, RANKED, CHILDITEM_ID, SHOW, STUDY_ID) VALUES
    (10, 0, 1, 1, 1, 1), (10, 0, 2, 100, 1, 1), (10, 0, 3, 200, 1, 1), (10, 0, 4, 300, 1, 1),
    (1, 1, 1, 40, 1, 1), (1, 1, 2, 41, 1, 1), (41, 1, 1, 42, 1, 1), (41, 1, 2, 43, 1, 1),
    (1, 2, 3, 50, 1, 1),
    (50, 2, 1, 51, 1, 1), (50, 2, 2, 52, 1, 1), (50, 2, 3, 53, 1, 1), (50, 3, 4, 55, 0, 1),
    (50, 2, 5, 56, 0, 1), (56, 2, 1, 57, 1, 1), (56, 2, 2, 58, 1, 1),
    (50, 3, 6, 59, 0, 1), (59, 3, 1, 61, 1, 1), (59, 3, 2, 62, 1, 1),
    (100, 1, 1, 101, 1, 1), (100, 1, 2, 102, 1, 1), (100, 1, 3, 103, 1, 1), (100, 1, 4, 104, 1, 1),
    (104, 1, 1, 105, 1, 1), (104, 1, 2, 106, 1, 1),
    (100, 1, 5, 107, 1, 1), (107, 1, 1, 108, 1, 1), (107, 1, 2, 109, 1, 1), (107, 1, 3, 110, 1, 1),
    (100, 2, 1, 120, 1, 1), (120, 2, 1, 121, 1, 1), (120, 2, 2, 122, 1, 1),
    (100, 2, 2, 130, 1, 1), (130, 2, 1, 131, 1, 1), (130, 2, 2, 132, 1, 1),
    (100, 2, 3, 134, 1, 1), (134, 2, 1, 135, 1, 1),
    (100, 3, 1, 140, 1, 1),
    (100, 4, 1, 150, 1, 1), (100, 4, 2, 151, 1, 1), (100, 4, 3, 152, 1, 1), (152, 4, 1, 153, 1, 1),
    (100, 5, 1, 160, 1, 1), (100, 5, 2, 161, 1, 1), (161, 5, 1, 162, 1, 1),
    (100, 6, 1, 165, 1, 1), (100, 6, 2, 166, 1, 1), (166, 6, 1, 167, 1, 1),
    (100, 7, 1, 170, 1, 1), (100, 7, 2, 171, 1, 1), (171, 7, 1, 172, 1, 1),
    (100, 8, 1, 180, 1, 1), (100, 8, 2, 181, 1, 1), (100, 8, 3, 182, 1, 1), (182, 8, 1, 183, 1, 1),
    (100, 9, 1, 190, 1, 1), (100, 9, 2, 191, 1, 1), (100, 9, 3, 192, 1, 1), (192, 9, 1, 193, 1, 1),
    (200, 1, 1, 201, 1, 1), (200, 1, 2, 202, 1, 1), (202, 1, 1, 203, 1, 1),
    (300, 1, 1, 301, 1, 1), (300, 1, 2, 302, 1, 1), (300, 1, 3, 303, 1, 1), (303, 1, 1, 304, 1, 1),
    (300, 2, 1, 305, 1, 1), (300, 2, 2, 306, 1, 1), (306, 2, 1, 307, 1, 1);

-- Answer scales; each ID has a text of type scale (the app requires one).
INSERT INTO META_SCALE (ID, SCALE_ID, SCALE_DESCRIPTION, RANKED, VALUE, LABEL, ISACTIVE, STUDY_ID) VALUES
    (1, 1, 'Plek', 1, '1', 'Boven', 1, 1), (2, 1, 'Plek', 2, '2', 'Onder', 1, 1), (3, 1, 'Plek', 3, '3', 'Anders', 1, 1),
    (4, 2, 'JaNee', 1, '1', 'Ja', 1, 1), (5, 2, 'JaNee', 2, '0', 'Nee', 1, 1),
    (6, 3, 'Ernst', 1, '0', 'Geen', 1, 1), (7, 3, 'Ernst', 2, '1', 'Licht', 1, 1), (8, 3, 'Ernst', 3, '2', 'Matig', 1, 1), (9, 3, 'Ernst', 4, '3', 'Ernstig', 1, 1),
    (10, 4, 'Last', 1, '1', 'Weinig', 1, 1), (11, 4, 'Last', 2, '2', '.', 1, 1), (12, 4, 'Last', 3, '3', '.', 1, 1), (13, 4, 'Last', 4, '4', '.', 1, 1), (14, 4, 'Last', 5, '5', 'Veel', 1, 1),
    (15, 5, 'Bristol', 1, '1', 'Type 1', 1, 1), (16, 5, 'Bristol', 2, '2', 'Type 2', 1, 1), (17, 5, 'Bristol', 3, '3', 'Type 3', 1, 1), (18, 5, 'Bristol', 4, '4', 'Type 4', 1, 1),
    (19, 5, 'Bristol', 5, '5', 'Type 5', 1, 1), (20, 5, 'Bristol', 6, '6', 'Type 6', 1, 1), (21, 5, 'Bristol', 7, '7', 'Type 7', 1, 1);

INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (1, 1, 'Boven', 'scale', 1), (2, 1, 'Onder', 'scale', 1), (3, 1, 'Anders', 'scale', 1),
    (4, 1, 'Ja', 'scale', 1), (5, 1, 'Nee', 'scale', 1),
    (6, 1, 'Geen', 'scale', 1), (7, 1, 'Licht', 'scale', 1), (8, 1, 'Matig', 'scale', 1), (9, 1, 'Ernstig', 'scale', 1),
    (10, 1, 'Weinig', 'scale', 1), (11, 1, '.', 'scale', 1), (12, 1, '.', 'scale', 1), (13, 1, '.', 'scale', 1), (14, 1, 'Veel', 'scale', 1),
    (15, 1, 'Type 1: harde keutels', 'scale', 1), (16, 1, 'Type 2: klonterige worst', 'scale', 1), (17, 1, 'Type 3: worst met barsten', 'scale', 1),
    (18, 1, 'Type 4: gladde worst', 'scale', 1), (19, 1, 'Type 5: zachte klodders', 'scale', 1), (20, 1, 'Type 6: papperig', 'scale', 1),
    (21, 1, 'Type 7: waterig', 'scale', 1);

-- Question texts (type question); an image's text is its file name; a group button's caption
-- is its text of type answertext, and a button whose question text is Annuleren cancels.
INSERT INTO TRANSLATION (ITEM_ID, LANGUAGE_ID, TEXT, TYPE, STUDY_ID) VALUES
    (40, 1, 'Mijn medicijnen', 'question', 1),
    (51, 1, 'Naam van het medicijn', 'question', 1),
    (52, 1, 'Hoeveelheid per keer', 'question', 1),
    (53, 1, 'Hoe vaak per dag?', 'question', 1),
    (55, 1, 'Sinds wanneer gebruikt u dit medicijn niet meer?', 'question', 1),
    (57, 1, 'Annuleren', 'question', 1),
    (61, 1, 'Annuleren', 'question', 1),
    (101, 1, 'Welkom bij de dagvragenlijst', 'question', 1),
    (102, 1, 'Hoe vaak had u vandaag ontlasting?', 'question', 1),
    (103, 1, 'Datum', 'question', 1),
    (106, 1, 'Anders', 'question', 1),
    (108, 1, 'Annuleren', 'question', 1),
    (120, 1, 'Welke klachten had u vandaag?', 'question', 1),
    (121, 1, 'Misselijk', 'question', 1),
    (122, 1, 'Opgeblazen gevoel', 'question', 1),
    (130, 1, 'Waar had u buikpijn?', 'question', 1),
    (131, 1, 'Bovenbuik', 'question', 1),
    (132, 1, 'Onderbuik', 'question', 1),
    (140, 1, 'Had u vandaag buikpijn?', 'question', 1),
    (150, 1, 'Hoe erg was de buikpijn?', 'question', 1),
    (151, 1, 'Hoeveel last had u ervan?', 'question', 1),
    (160, 1, 'Heeft u vandaag medicijnen genomen?', 'question', 1),
    (165, 1, 'Welke medicijnen heeft u genomen?', 'question', 1),
    (170, 1, 'Ontlasting', 'question', 1),
    (180, 1, 'tender_uitleg.png', 'question', 1),
    (181, 1, 'Meer uitleg', 'question', 1),
    (190, 1, 'Uw score van vandaag is berekend.', 'question', 1),
    (191, 1, 'Bedankt! U heeft de vragenlijst van vandaag ingevuld.', 'question', 1),
    (201, 1, 'Welkom bij Tender! Via het hoofdscherm vult u elke dag de vragenlijst in.', 'question', 1),
    (301, 1, 'Dit is de testvragenlijst: uw antwoorden worden niet bewaard.', 'question', 1),
    (302, 1, 'Vul een getal in', 'question', 1),
    (305, 1, 'Einde van de testvragenlijst', 'question', 1),
    (42, 1, 'Medicijn toevoegen', 'answertext', 1),
    (43, 1, 'Hoofdscherm', 'answertext', 1),
    (57, 1, 'Annuleren', 'answertext', 1),
    (58, 1, 'Opslaan', 'answertext', 1),
    (61, 1, 'Annuleren', 'answertext', 1),
    (62, 1, 'Stoppen', 'answertext', 1),
    (108, 1, 'Annuleren', 'answertext', 1),
    (109, 1, 'Volgende', 'answertext', 1),
    (110, 1, 'Hoofdscherm', 'answertext', 1),
    (135, 1, 'Volgende', 'answertext', 1),
    (153, 1, 'Volgende', 'answertext', 1),
    (162, 1, 'Volgende', 'answertext', 1),
    (167, 1, 'Volgende', 'answertext', 1),
    (172, 1, 'Volgende', 'answertext', 1),
    (183, 1, 'Volgende', 'answertext', 1),
    (193, 1, 'Naar het hoofdscherm', 'answertext', 1),
    (203, 1, 'Naar het hoofdscherm', 'answertext', 1),
    (304, 1, 'Volgende', 'answertext', 1),
    (307, 1, 'Hoofdscherm', 'answertext', 1);

-- Routing: the answer 0 (Nee) to 160 hides 165, the only question of page 6.
INSERT INTO SURVEY_QUESTION_ROUTING (QUESTION_ID, REQUIRED_VALUE1, QUESTION_ID1, TURNON, SURVEY_ID, STUDY_ID) VALUES
    (160, '0', 165, '0', 100, 1);

-- Subject 6 is registered on another device.
INSERT INTO SUBJECT_DEVICE (ID, DEVICE_ID, SUBJECT_ID, MODEL) VALUES (1, '0f1e2d3c4b5a6978', 6, 'Pixel 4a');
