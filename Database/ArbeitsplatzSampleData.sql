-- Sample data of the workplace's document lists: the conditions of the office's saved queries of
-- bin/DmsContexts.xml (u_dms_filter, one row for each value a column may have). "Neue
-- Eingangsrechnungen" finds the open documents of I_ARCHIV, "Offene Belege" the receipts still to
-- be booked of I_BELEG; "Verträge" sets no condition and finds every document.
DELETE FROM dbo.u_dms_filter WHERE ersteller = 'Kanzlei' AND filtername IN ('Neue Eingangsrechnungen', 'Offene Belege');
INSERT INTO dbo.u_dms_filter (ersteller, filtername, spalte, wert)
VALUES ('Kanzlei', 'Neue Eingangsrechnungen', 'Document.DokuStatus', 'offen'),
       ('Kanzlei', 'Offene Belege', 'Beleg.BelegStatus', 'zu buchen');
