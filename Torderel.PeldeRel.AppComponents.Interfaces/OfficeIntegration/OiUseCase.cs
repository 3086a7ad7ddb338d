/*
 * The use cases of the office integration, each with the name that messages show. Archive is the
 * archiving of the active document (also named ARCHIVE_ACTIVE), ArchiveNew that of a new DMS
 * document; OpenDocument, CheckOut and CheckIn take a DMS document into Office and back, Close
 * lets it go; TriggerReload asks an open DMS mail to be read again.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.MetaData;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiUseCase
    {
        [UseCase("Unbekannt")]
        Undefined = 0,

        [UseCase("Ablegen")]
        Archive = 1,
        ARCHIVE_ACTIVE = Archive,

        [UseCase("Als neues Dokument ablegen")]
        ArchiveNew = 2,

        [UseCase("An Dokument anhängen")]
        Add = 3,

        [UseCase("E-Mails ablegen")]
        ArchiveMails = 4,

        [UseCase("Dokument öffnen")]
        OpenDocument = 5,

        [UseCase("Auschecken")]
        CheckOut = 6,

        [UseCase("Einchecken")]
        CheckIn = 7,

        [UseCase("Verweis einfügen")]
        InsertLink = 8,

        [UseCase("Vorlage erstellen")]
        CreateTemplate = 9,

        [UseCase("Dokument schließen")]
        Close = 10,

        [UseCase("Neu laden")]
        TriggerReload = 12
    }
}
