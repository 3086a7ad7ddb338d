-- Sample data for the receipt booking (parts 012, 026) on top of SampleData.sql: the receipt status
-- values that booking sets and that the download settings offer.
INSERT INTO dbo."N_BELEG_STATUS" ("BELEG_STATUS_ID", "BELEG_STATUS_BEZ", "BELEG_STATUS_REIHENFOLGE", "BELEG_STATUS_NICHTEDITIERBAR", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (1, 'zu buchen', 1, 0, localtimestamp, 0, 'SAMPLERECEIPTSTATE1000000000000000000000000'),
       (2, 'gebucht', 2, 0, localtimestamp, 0, 'SAMPLERECEIPTSTATE2000000000000000000000000');
