/*
 * The lists the index masks offer, read from the DMS database: clients, users of the archive, the
 * filing plan (areas, their folders, the folders' registers), subjects, document states, access
 * control lists, and the reference data of the chambers and associations (reference numbers,
 * occasions, courses, persons, priorities, places of finding). Only live records are listed.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IDmsDataAccess
    {
        IList<IMandant> ReadAlleMandanten();

        IList<IBenutzer> ReadBenutzer();

        IList<IBereich> ReadBereich();

        /// <summary>The folders of the area (by its id); none without an area.</summary>
        IList<IOrdner> ReadOrdner(string bereich);

        /// <summary>The registers of the folder (by its id) of the area; none without a folder.</summary>
        IList<IRegister> ReadRegister(string bereich, string ordner);

        IList<IBetreff> ReadBetreff();

        IList<IDocumentStatus> ReadDocumentStatus();

        IList<IZugriffsliste> ReadZugriffsliste();

        IList<IAktenzeichen> ReadActiveReferenceNumbers();

        IList<IEreignis> ReadAllOccasions();

        IList<ILehrgang> ReadAllActiveCoursesOfLecture();

        IList<IPerson> ReadAllActivePersons();

        IList<IPrioritaet> ReadAllPriorities();

        IList<IFundstelle> ReadAllPlacesOfFinding();
    }
}
