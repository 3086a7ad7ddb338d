-- Sample data for the document tray's index mask of the companies (part 032) on top of
-- SampleData.sql: a company (with its tax number) with a debtor and a creditor, the booking
-- assistant's account assignment of the creditor by its VAT id, the areas of the filing plan that
-- the company mask's configuration maps to its extenders (CompanyConfiguration.xml), the folder and
-- register of incoming invoices in the accounting area (examples/DocTray/korb.sh names them as the
-- host's invoice filing location), and a cost center of the company.
INSERT INTO dbo."N_MANDANT" ("MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ", "MANDANT_GUID", "MANDANT_ORT", "MANDANT_STEUER", "MANDANT_PARTNER_ID", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES ('MD00030001', '30001', 'Nordhandel GmbH', 'A0000000-0000-0000-0000-000000030001', 'Musterstadt', '22/815/30001', 0, localtimestamp, 0, 'SAMPLECOMPANY00000000000000000000000000000');
INSERT INTO dbo."N_DEBKRED" ("DEBKRED_ID", "DEBKRED_NR", "DEBKRED_BEZ", "DEBKRED_MANDANTNR", "DEBKRED_ORT", "DEBKRED_SATZART", "SYSTIMESTAMP", "SYSINDEXSTATE")
VALUES (30101, '10100', 'Kunde Ostwind KG', '30001', 'Musterstadt', 'D', localtimestamp, 0),
       (30701, '70100', 'Lieferant Papierwerk AG', '30001', 'Musterstadt', 'K', localtimestamp, 0);
INSERT INTO dbo."N_BA_KONTIERUNG" ("BA_MANDANT_NR", "BA_STEUERNR", "BA_USTID", "BA_KONTO", "SYSTIMESTAMP", "SYSINDEXSTATE")
VALUES ('30001', NULL, 'DE123456789', '70100', localtimestamp, 0);
INSERT INTO dbo."N_ARP_BEREICH" ("ARP_BEREICH_ID", "ARP_BEREICH_BEZ", "ARP_BEREICH_BEZ_DMS", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (30, 'Rechnungswesen', 'Rechnungswesen', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000000'),
       (31, 'Vertragswesen', 'Vertragswesen', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000031'),
       (32, 'Personalwesen', 'Personalwesen', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000032'),
       (33, 'Artikel', 'Artikel', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000033'),
       (34, 'Auftragsverwaltung', 'Auftragsverwaltung', localtimestamp, 0, 'SAMPLECOMPANYAREA0000000000000000000000034');
INSERT INTO dbo."N_ARP_ORDNER" ("ARP_ORDNER_ID", "ARP_ORDNER_BEZ", "ARP_BEREICH_LINK", "ARP_BEREICH_BEZ", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (30, 'Eingangsrechnungen', 30, 'Rechnungswesen', localtimestamp, 0, 'SAMPLECOMPANYFOLDER00000000000000000000000');
INSERT INTO dbo."N_ARP_REGISTER" ("ARP_REGISTER_ID", "ARP_REGISTER_BEZ", "ARP_ORDNER_LINK", "SYSTIMESTAMP", "SYSINDEXSTATE", "SYSROWID")
VALUES (30, 'Lieferantenrechnungen', 30, localtimestamp, 0, 'SAMPLECOMPANYREGISTER0000000000000000000000');
INSERT INTO dbo."N_KOST1" ("KOST_ID", "KOST_NR", "KOST_KURZBEZ", "KOST_LANGBEZ", "KOST_MANDANTNR", "SYSTIMESTAMP", "SYSINDEXSTATE")
VALUES (30401, '4000', 'Verwaltung', 'Verwaltung', '30001', localtimestamp, 0);
