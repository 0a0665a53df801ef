-- Stand-in for the QuestionEngine server, which can't be had here: the tables of an LDOT database
-- (subjects and their event actions; connection names like TENDER_LDOT_PRO), with the columns that
-- the app reads and the service's subject and event action operations use. Dates are DATETIME
-- columns (the service returns them as DateTime); yes/no columns hold 0/1.

-- Subjects: the ID is the subject id, REGISTRATION_ID the code the participant logs in with after
-- the study id (login 1.15.0000002 = study 1, registration 15.0000002).
CREATE TABLE SUBJECT (
    ID INTEGER PRIMARY KEY,
    STUDY_ID INTEGER NOT NULL,
    REGISTRATION_ID TEXT NOT NULL
);

-- Every event action registered for a subject (SetEventAction), and when.
CREATE TABLE SUBJECT_EVENT_ACTION_REGISTRY (
    ID INTEGER PRIMARY KEY,
    SUBJECT_ID INTEGER NOT NULL,
    STUDY_EVENT_ACTION_ID INTEGER NOT NULL,
    REGISTRATION_DATE DATETIME NOT NULL
);

-- The study's survey periods (SURVEY_PACKAGE_LDOT in the app).
CREATE TABLE APP_GEN_SURVEY_PACKAGE (
    ID INTEGER PRIMARY KEY,
    STUDY_ID INTEGER NOT NULL,
    SURVEY_ID INTEGER,
    SURVEY_PACKAGE_ID INTEGER,
    SURVEY_DURATION_IN_DAYS INTEGER,
    FIRST_BLOCK_START_TIME DATETIME,
    BLOCK_COUNT INTEGER,
    BLOCK_SIZE INTEGER,
    BLOCK_MINIMUM_WINDOW_SIZE INTEGER,
    BLOCK_DURATION_AVAILABLE INTEGER,
    START_DATE_EAID INTEGER,
    POSITIVE_DECISION_EAID INTEGER,
    NEGATIVE_DECISION_EAID INTEGER,
    INCLUSION_EAID INTEGER,
    EXCLUSION_EAID INTEGER,
    PRELOF_EAID INTEGER,
    LOF_EAID INTEGER,
    DECISION_FORMULA TEXT,
    HAS_NOTIFICATION INTEGER,
    NOTIFICATION_DELAY INTEGER,
    PERIOD INTEGER,
    IS_RANDOM INTEGER
);

-- The event actions of each day of a survey period (LDOT_EVENT_ACTIONS in the app).
CREATE TABLE APP_GEN_SP_EVENT_ACTIONS (
    ID INTEGER PRIMARY KEY,
    GEN_APP_SURVEY_PACKAGE_ID INTEGER NOT NULL,
    TODO_EAID INTEGER,
    COMPLETED_EAID INTEGER,
    NOT_COMPLETED_EAID INTEGER
);
