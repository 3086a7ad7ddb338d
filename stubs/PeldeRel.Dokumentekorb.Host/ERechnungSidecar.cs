/*
 * Stand-in for the document tray's e-invoice recognition: the tray stand-in reads a document's
 * result from the file beside it, "<document>.korb.xml" (root element <Dokument>), whose child
 * <ERechnung> is the invoice the recognition found, e.g.
 *   <ERechnung Nummer="RE-4711" Datum="2024-03-15" Betrag="1190.00" Waehrung="EUR"
 *              Info="ZUGFeRD 2.1 EN 16931" Pruefung="bestanden" Testrechnung="false">
 *     <Verkaeufer UStIdNr="DE123456789" Steuernummer="..." />
 *     <Kaeufer Steuernummer="22/815/30001" />
 *   </ERechnung>
 * Datum (yyyy-MM-dd), Betrag (with a decimal point), Waehrung (EUR unless given), Info, Pruefung
 * (the legal check: "bestanden" passed, anything else failed, none: no check) and Testrechnung are
 * optional. The document then carries a finished recognition whose result (the XML the tray keeps:
 * the data contract serializer's) holds the invoice info, the invoice with its seller and buyer
 * (UStIdNr a tax registration VA, Steuernummer FC) and the legal check. A document without the file
 * or without <ERechnung> has no e-invoice result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.ZUGFeRD.Interface.BusinessObjects;

namespace PeldeRel.Dokumentekorb.Host
{
    public static class ERechnungSidecar
    {
        public const string Suffix = ".korb.xml";

        /// <summary>Gives the document the e-invoice result of its file "*.korb.xml", when that names one.</summary>
        public static void Read(TrayDocument document)
        {
            string path = document.Id + Suffix;
            XElement invoice = File.Exists(path) ? XDocument.Load(path).Root?.Element("ERechnung") : null;
            if (invoice == null)
                return;
            var result = new OperationResult();
            result.Results.Add(new InvoiceInfo { ResultType = ResultType.Success, InfoText = (string)invoice.Attribute("Info") });
            result.Results.Add(new Invoice
            {
                ResultType = ResultType.Success,
                NumberFormatted = (string)invoice.Attribute("Nummer"),
                InvoiceDateFormatted = invoice.Attribute("Datum") == null ? DateTime.MinValue : DateTime.ParseExact((string)invoice.Attribute("Datum"), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                AmountFormatted = invoice.Attribute("Betrag") == null ? null
                    : new Amount { Value = decimal.Parse((string)invoice.Attribute("Betrag"), CultureInfo.InvariantCulture), Currency = (string)invoice.Attribute("Waehrung") ?? "EUR" },
                IsTestInvoice = (bool?)invoice.Attribute("Testrechnung") ?? false,
                Seller = Party(invoice.Element("Verkaeufer")),
                Buyer = Party(invoice.Element("Kaeufer"))
            });
            if (invoice.Attribute("Pruefung") != null)
                result.Results.Add(new LegalCheckResult { ResultType = ResultType.Success, CheckPassed = (string)invoice.Attribute("Pruefung") == "bestanden" });

            var serializer = new DataContractSerializer(typeof(OperationResult), new[] { typeof(InvoiceInfo), typeof(Invoice), typeof(LegalCheckResult), typeof(Company) });
            var xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml))
                serializer.WriteObject(writer, result);
            document.ZugferdResult = xml.ToString();
            document.ZugferdStatus = ZugferdStatus.RequestFinished;
        }

        private static TradeParty Party(XElement party)
        {
            if (party == null)
                return null;
            var result = new TradeParty();
            if (party.Attribute("UStIdNr") != null)
                result.TaxRegistrations.Add(new TaxRegistration { Type = "VA", Value = (string)party.Attribute("UStIdNr") });
            if (party.Attribute("Steuernummer") != null)
                result.TaxRegistrations.Add(new TaxRegistration { Type = "FC", Value = (string)party.Attribute("Steuernummer") });
            return result;
        }
    }
}
