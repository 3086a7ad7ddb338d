/*
 * The lists the index masks offer, read from the DMS database: clients, users of the archive, the
 * filing plan (areas, their folders, the folders' registers), subjects, document states, access
 * control lists, and the reference data of the chambers and associations (reference numbers,
 * occasions, courses, persons, priorities, places of finding). Only live records are listed.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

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

        IList<IBusinessPartnerType> ReadBusinessPartnerTypes();

        /// <summary>The business partners of the company (by its number) of the type (their Satzart).</summary>
        IList<IDmsBaseField> ReadBusinessPartner(string companyNumber, string businessPartnerType);

        /// <summary>The cost centres ("Kost1") or cost units ("Kost2") of the company.</summary>
        IList<IDmsBaseField> ReadKost(string companyNumber, string kostType);

        IList<IVertragStatus> ReadVertragStatus();

        /// <summary>The impersonal accounts of the company.</summary>
        IList<IDmsBaseField> ReadImpersonalAccounts(string companyNumber);

        IList<IDmsBaseField> ReadArtikel(string companyNumber);

        IList<IDmsBaseField> ReadProjekt(string companyNumber);

        IList<IDmsBaseField> ReadVorgang(string companyNumber);

        IList<IDmsBaseField> ReadAuftragsakte(string companyNumber);

        /// <summary>The employees of the company (by its id).</summary>
        IList<IWorker> ReadWorker(string companyId);

        IClient GetDmsClientInformation(Guid clientId);

        IOrder GetDmsClientAndOrderInformation(Guid clientId, string yearNumber);

        ICaseFile GetDmsCasefileInformation(Guid caseFileId);

        IDmsBaseField ReadPhantasyMandant();

        IDmsBaseField ReadPhantasyAuftrag();

        /// <summary>State 1: the number is a live employee (name: his name); 0: no employee has it.</summary>
        void CheckUserId(string employeeNumber, out int state, out string name);

        IList<IBetreffKnigge> ReadBetreffKnigge();

        IList<IBelegStatus> ReadBelegStatus();
    }
}
