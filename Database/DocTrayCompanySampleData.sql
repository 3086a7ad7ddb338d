-- Sample data for the document tray's index mask of the companies (part 032) on top of
-- SampleData.sql: a company (with its tax number) with a debtor and a creditor, the booking
-- assistant's account assignment of the creditor by its VAT id, and the accounting area of the
-- filing plan.
INSERT INTO dbo."N_MANDANT" ("MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ", "MANDANT_GUID", "MANDANT_ORT", "MANDANT_STEUER", "MANDANT_PARTNER_ID", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('MD00030001', '30001', 'Nordhandel GmbH', 'A0000000-0000-0000-0000-000000030001', 'Musterstadt', '22/815/30001', 0, localtimestamp, 0, 'SAMPLECOMPANY00000000000000000000000000000');
INSERT INTO dbo."N_DEBKRED" ("DEBKRED_ID", "DEBKRED_NR", "DEBKRED_BEZ", "DEBKRED_MANDANTNR", "DEBKRED_ORT", "DEBKRED_SATZART", "SYSTIMESTAMP", "SYSINDEXSTATE")
VALUES (30101, '10100', 'Kunde Ostwind KG', '30001', 'Musterstadt', 'D', localtimestamp, 0),
       (30701, '70100', 'Lieferant Papierwerk AG', '30001', 'Musterstadt', 'K', localtimestamp, 0);
INSERT INTO dbo."N_BA_KONTIERUNG" ("BA_MANDANT_NR", "BA_STEUERNR", "BA_USTID", "BA_KONTO", "SYSTIMESTAMP", "SYSINDEXSTATE")
VALUES ('30001', NULL, 'DE123456789', '70100', localtimestamp, 0);
INSERT INTO dbo."N_ARP_BEREICH" ("ARP_BEREICH_ID", "ARP_BEREICH_BEZ", "ARP_BEREICH_BEZ_DMS", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (30, 'Rechnungswesen', 'Rechnungswesen', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000000');
