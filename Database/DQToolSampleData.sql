-- Sample documents for a manual run of the data-quality checks (not part of the schema), to load
-- after SampleData.sql: archive documents with a duplicated, a badly formatted unique id, a
-- document number 0, a not editable and an unknown status, a deleted client, a folder name that
-- does not fit its folder id and a control character, and receipts with a not editable status, a
-- deleted client, a duplicated number and a control character.
--   PGPASSWORD=dmsdb psql -h 127.0.0.1 -U dmsdb dmsdb -f Database/DQToolSampleData.sql

INSERT INTO dbo."N_BELEG_STATUS" ("BELEG_STATUS_ID", "BELEG_STATUS_BEZ", "BELEG_STATUS_NICHTEDITIERBAR", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (1, 'gebucht', 0, localtimestamp, 0, 'DQSAMPLERECEIPTSTATE1000000000000000000000'),
       (2, 'storniert', 1, localtimestamp, 0, 'DQSAMPLERECEIPTSTATE2000000000000000000000');

INSERT INTO dbo."I_ARCHIV" ("XXSYSID", "XHDOC", "DOKU_NR", "UNIQUE_DOK_ID", "BETREFF", "DOKU_STATUS", "MANDANT_ID", "MANDANT_NR",
    "MANDANT_BEZ", "ARP_BEREICH_ID", "ARP_BEREICH_BEZ", "ARP_ORDNER_ID", "ARP_ORDNER_BEZ", "ARP_REGISTER_ID", "ARP_REGISTER_BEZ",
    "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (101, 'XH0000000101', 101, 'D0000000-0000-0000-0000-000000000101', 'Bescheid 2022', 'erledigt', 'MD00000001', '10001',
    'Beispiel GmbH', 1, 'Steuern', 1, 'Einkommensteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT101000000000000000000000000'),
       (102, 'XH0000000102', 102, 'D0000000-0000-0000-0000-000000000101', 'Bescheid 2021', 'archiviert', 'MD00000001', '10001',
    'Beispiel GmbH', 1, 'Steuern', 1, 'Einkommensteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT102000000000000000000000000'),
       (103, 'XH0000000103', 0, '{D0000000-0000-0000-0000-000000000103}', 'Vollmacht', 'offen', 'MD00000001', '10001',
    'Beispiel GmbH', 1, 'Steuern', 1, 'Einkommensteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT103000000000000000000000000'),
       (104, 'XH0000000104', 104, 'D0000000-0000-0000-0000-000000000104', 'Anfrage', 'offen', 'MD00000099', '10099',
    'Alt AG', 1, 'Steuern', 1, 'Einkommensteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT104000000000000000000000000'),
       (105, 'XH0000000105', 105, 'D0000000-0000-0000-0000-000000000105', 'Voranmeldung', 'offen', 'MD00000001', '10001',
    'Beispiel GmbH', 1, 'Steuern', 1, 'Umsatzsteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT105000000000000000000000000'),
       (106, 'XH0000000106', 106, 'D0000000-0000-0000-0000-000000000106', 'Bescheid' || chr(2) || '2020', 'offen', 'MD00000001', '10001',
    'Beispiel GmbH', 1, 'Steuern', 1, 'Einkommensteuer', 1, 'Bescheide', localtimestamp, 0, 'DQSAMPLEDOCUMENT106000000000000000000000000');

INSERT INTO dbo."I_BELEG" ("XXSYSID", "XHDOC", "BELEG_NR", "UNIQUE_DOK_ID", "BUCHUNGSTEXT", "BELEG_STATUS", "MANDANT_ID", "MANDANT_NR",
    "MANDANT_BEZ", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (201, 'XH0000000201', 201, 'B0000000-0000-0000-0000-000000000201', 'Miete', 'storniert', 'MD00000099', '10099', 'Alt AG',
    localtimestamp, 0, 'DQSAMPLERECEIPT201000000000000000000000000'),
       (202, 'XH0000000202', 201, 'B0000000-0000-0000-0000-000000000202', 'Strom' || chr(7), 'gebucht', 'MD00000001', '10001',
    'Beispiel GmbH', localtimestamp, 0, 'DQSAMPLERECEIPT202000000000000000000000000');
