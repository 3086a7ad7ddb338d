-- Sample master data for the example of the archive mask semantics (examples/ArchiveMask, not part
-- of the schema), to load after SampleData.sql: a clerk and a partner, a client of the sample
-- company with its branch and subject group, an order of that client with its responsible employee,
-- and a case file of the order under a case-file number in the form the mask keeps it.
--   PGPASSWORD=dmsdb psql -h 127.0.0.1 -U dmsdb dmsdb -f Database/ArchiveMaskSampleData.sql

INSERT INTO dbo."XSUSR_Schema" ("ID", "ANMELDENAME", "LANGNAME", "VOLLNAME", "PNR", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (21, 'schulz', 'Schulz, Petra', 'Petra Schulz', '4', localtimestamp, 0, 'MASKSAMPLEUSER1000000000000000000000000000'),
       (22, 'berger', 'Berger, Dr. Hans', 'Dr. Hans Berger', '7', localtimestamp, 0, 'MASKSAMPLEUSER2000000000000000000000000000');

INSERT INTO dbo."N_MANDANT" ("MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ", "MANDANT_GRUPPE", "MANDANT_VERANTW", "MANDANT_ORT",
    "KZL_UNT_ID", "KZL_UNT_NR", "MANDANT_UNTERNEHMEN", "KZL_NL_ID", "KZL_NL_NR", "MANDANT_NL", "KZL_SG_ID", "KZL_SG_NR", "KZL_SG_BEZ",
    "MANDANT_PARTNER_ID", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('MD00000002', '10002', 'Nordlicht GmbH', 'Gewerbe', 'Schulz, Petra', 'Kiel', 1, '1', 'Kanzlei Muster', 'NL00000001', '10',
    'Niederlassung Mitte', 'SG00000001', '20', 'Steuerberatung', 0, localtimestamp, 0, 'MASKSAMPLECLIENT000000000000000000000000000');
INSERT INTO dbo."N_AUFTRAG" ("AUFTRAG_AJ_NR", "AUFTRAG_BEZ", "AUFTRAG_VERANTW", "AUFTRAG_ANLAGEDATUM", "MANDANT_ID", "MANDANT_NR",
    "KZL_UNT_ID", "KZL_UNT_NR", "KZL_NL_ID", "KZL_NL_NR", "KZL_SG_ID", "KZL_SG_NR", "AUFTRAG_PARTNER_ID", "SYSTIMESTAMP",
    "SYSINDEXSTATE", "SYSROWID")
VALUES ('2024100002', 'Lohnbuchhaltung 2024', 'Berger, Dr. Hans', localtimestamp, 'MD00000002', '10002', 1, '1', 'NL00000001', '10',
    'SG00000001', '20', 0, localtimestamp, 0, 'MASKSAMPLEORDER0000000000000000000000000000');
INSERT INTO dbo."N_AKTE" ("RA_AKTEN_NR", "RA_RUBRUM", "RA_SB_NR", "RA_PARTNER_NR", "AUFTRAG_AJ_NR", "AUFTRAG_BEZ", "MANDANT_ID",
    "MANDANT_NR", "MANDANT_BEZ", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('000002-2024/001:00', 'Nordlicht ./. Finanzamt Kiel', 4, 7, '2024100002', 'Lohnbuchhaltung 2024', 'MD00000002', '10002',
    'Nordlicht GmbH', localtimestamp, 0, 'MASKSAMPLECASEFILE0000000000000000000000000');
