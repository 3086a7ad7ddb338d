-- Sample data for the document tray's index mask of the tax offices (part 032) on top of
-- SampleData.sql: a tax client with an order of the office (its comfort assignment), an employee
-- of the office who is an archive user with her employee number (the states of records come with
-- DibuSampleData.sql).
INSERT INTO dbo."N_MANDANT" ("MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ", "MANDANT_GUID", "MANDANT_ORT", "MANDANT_VERANTW", "MANDANT_PARTNER_ID", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('MD00040001', '40001', 'Schreinerei Holm', 'b0000000-0000-0000-0000-000000040001', 'Musterstadt', 'Schulz, Petra', 0, localtimestamp, 0, 'SAMPLETAXCLIENT000000000000000000000000000');
INSERT INTO dbo."N_AUFTRAG" ("AUFTRAG_AJ_NR", "AUFTRAG_BEZ", "AUFTRAG_VJ", "MANDANT_ID", "MANDANT_NR", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('2025/400', 'Jahresabschluss 2025', '2025', 'MD00040001', '40001', localtimestamp, 0, 'SAMPLETAXORDER0000000000000000000000000000');
INSERT INTO dbo."N_PERSONAL" ("PERSONAL_NR", "PERSONAL_NAME", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (4711, 'Schulz, Petra', localtimestamp, 0, 'SAMPLETAXEMPLOYEE0000000000000000000000000');
INSERT INTO dbo."XSUSR_Schema" ("ID", "ANMELDENAME", "LANGNAME", "VOLLNAME", "PNR", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (41, 'schulz', 'Schulz, Petra', 'Petra Schulz', '4711', localtimestamp, 0, 'SAMPLETAXUSER0000000000000000000000000000');
