/*
 * The program's access to the lists of the index masks (see IDmsDataAccess). Clients, users, the
 * filing plan, subjects, document states and access control lists come from the shared data
 * layer's data model accesses; the reference data of the chambers and associations from their
 * tables (N_AKTENZEICHEN, N_EREIGNIS, N_LEHRGANG, N_PERSON, N_PRIORITAET, N_FUNDSTELLE) on the
 * data layer's connection, so that they are read in the transaction the thread has open. A record
 * is live while its SYSINDEXSTATE is below the first state of the archive's jobs (65000). The lists
 * of a company come from its tables the same way (N_DEBKRED, N_KOST1/N_KOST2, N_ARTIKEL, N_PROJEKT,
 * N_VORGANG, N_AUFTRAGSAKTE, N_PERSONAL, N_VERTRAGS_STATUS); the business partner types are the
 * record types (DEBKRED_SATZART) of the live partners after an empty entry (no type), and the
 * business partners of a type begin with an empty entry (no partner). For the tax offices' mask: a
 * client, order or case file by its Guid or year number, the law office's placeholder client and
 * order, the users with an employee number, the topic rules (the topics) and the record states
 * (N_BELEG_STATUS).
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Lists come from two paths: the filing plan, clients, users, subjects, document states and
    /// access lists through typed data model reads with a filter expression, and the reference and
    /// company tables through the private Read helper, which runs one parameterized SQL text on the
    /// handler's connection and transaction and maps each row with a delegate. Both paths keep rows
    /// whose SYSINDEXSTATE is below FirstJobState, except the access lists and the placeholder row,
    /// which are read without that filter. Each call returns a new list, so callers may insert into
    /// it, as the business partner methods do with their leading empty entry. Column values become
    /// invariant text through Text.
    /// </summary>
    [Service(typeof(IDmsDataAccess))]
    public sealed class DmsDataAccess : IDmsDataAccess
    {
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;

        /// <summary>
        /// Typed reads of the data model, used for clients, users, the filing plan, topics,
        /// document states, access lists, orders, case files and the placeholder row.
        /// </summary>
        private readonly IDmsDataModelAccessService dataModelAccess;
        /// <summary>
        /// Hands out a connection handler for each read; each handler is disposed after its single
        /// command.
        /// </summary>
        private readonly IDmsDataModelConnectionManager connectionManager;

        [InjectionConstructor]
        public DmsDataAccess([ServiceDependency] IDmsDataModelAccessService dataModelAccess, [ServiceDependency] IDmsDataModelConnectionManager connectionManager)
        {
            this.dataModelAccess = dataModelAccess;
            this.connectionManager = connectionManager;
        }

        /// <summary>
        /// Clients are sorted by number; the client's identifier is passed on as it stands, while
        /// the other lists convert their ids with Text.
        /// </summary>
        public IList<IMandant> ReadAlleMandanten()
        {
            return dataModelAccess.AsDataModelAccess<IClient>().Read(client => client.SysIndexState < FirstJobState)
                                  .OrderBy(client => client.Number)
                                  .Select(client => (IMandant)new Mandant { ID = client.Identifier, Number = client.Number, Description = client.Name })
                                  .ToList();
        }

        public IList<IBenutzer> ReadBenutzer()
        {
            // Users are sorted by long name. The numeric identifier becomes invariant text, and
            // the employee number becomes Number, the same value that CheckUserId matches.
            return dataModelAccess.AsDataModelAccess<IUserSchema>().Read(user => user.SysIndexState < FirstJobState)
                                  .OrderBy(user => user.LongName)
                                  .Select(user => (IBenutzer)new Benutzer { ID = Text(user.Identifier), Longname = user.LongName, Number = user.EmployeeNumber })
                                  .ToList();
        }

        public IList<IBereich> ReadBereich()
        {
            // Areas are sorted by Description, and the DMS name goes to Description_Dms. The id
            // becomes invariant text so that ReadOrdner can parse it back.
            return dataModelAccess.AsDataModelAccess<IArea>().Read(area => area.SysIndexState < FirstJobState)
                                  .OrderBy(area => area.Description)
                                  .Select(area => (IBereich)new Bereich { ID = Text(area.Identifier), Description = area.Description, Description_Dms = area.Name })
                                  .ToList();
        }

        public IList<IOrdner> ReadOrdner(string bereich)
        {
            int area;
            // The area id arrives as text. Anything that does not parse as an invariant integer,
            // including null or empty, gives an empty list and no query. Example: "12" reads the
            // folders of area 12, while "A1" reads nothing.
            if (!int.TryParse(bereich, NumberStyles.Integer, CultureInfo.InvariantCulture, out area))
                return new List<IOrdner>();
            return dataModelAccess.AsDataModelAccess<IFolder>().Read(folder => folder.Area.Identifier == area && folder.SysIndexState < FirstJobState)
                                  .OrderBy(folder => folder.Name)
                                  .Select(folder => (IOrdner)new Ordner { ID = Text(folder.Identifier), Description = folder.Name })
                                  .ToList();
        }

        public IList<IRegister> ReadRegister(string bereich, string ordner)
        {
            int folder;
            // The area is only checked for being non-empty. The registers are chosen by the folder
            // id alone, which must parse as an integer in the same way as the area id in
            // ReadOrdner.
            if (string.IsNullOrEmpty(bereich) || !int.TryParse(ordner, NumberStyles.Integer, CultureInfo.InvariantCulture, out folder))
                return new List<IRegister>();
            return dataModelAccess.AsDataModelAccess<Shared.Interfaces.DomainModel.IRegister>().Read(register => register.Folder.Identifier == folder && register.SysIndexState < FirstJobState)
                                  .OrderBy(register => register.Name)
                                  .Select(register => (IRegister)new Register { ID = Text(register.Identifier), Description = register.Name })
                                  .ToList();
        }

        public IList<IBetreff> ReadBetreff()
        {
            // Subjects are the live extended topics, with the topic name as both id and text, so
            // two topics with the same name give two equal entries.
            return dataModelAccess.AsDataModelAccess<IExtendedTopic>().Read(topic => topic.SysIndexState < FirstJobState)
                                  .OrderBy(topic => topic.Name)
                                  .Select(topic => (IBetreff)new Betreff { ID = topic.Name, Description = topic.Name })
                                  .ToList();
        }

        public IList<IDocumentStatus> ReadDocumentStatus()
        {
            // The sort uses the numeric identifier before it becomes text, so state 2 comes before
            // state 10; a text sort would put "10" first.
            return dataModelAccess.AsDataModelAccess<IDocumentState>().Read(state => state.SysIndexState < FirstJobState)
                                  .OrderBy(state => state.Identifier)
                                  .Select(state => (IDocumentStatus)new DocumentStatus { ID = Text(state.Identifier), Description = state.Name })
                                  .ToList();
        }

        public IList<IZugriffsliste> ReadZugriffsliste()
        {
            // All access lists are read, with no SysIndexState filter, sorted by name; the name
            // also serves as the id.
            return dataModelAccess.AsDataModelAccess<IAccessList>().Read()
                                  .OrderBy(list => list.Name)
                                  .Select(list => (IZugriffsliste)new Zugriffsliste { ID = list.Name, Description = list.Description })
                                  .ToList();
        }

        public IList<IAktenzeichen> ReadActiveReferenceNumbers()
        {
            // The reference tables below go through Read, which binds @state. Each mapper reads
            // columns by position, so the column order in the SELECT and the indexes in the mapper
            // must change together.
            return Read<IAktenzeichen>(@"SELECT [AKTENZEICHEN], [AZ_BEZEICHNUNG], [AZ_BEREICHNR], [AZ_BEREICH], [AZ_ZUSATZ], [AZ_JAHR]
                    FROM [dbo].[N_AKTENZEICHEN] WHERE [SYSINDEXSTATE] < @state ORDER BY [AKTENZEICHEN]",
                row => new Aktenzeichen { ReferenceNumber = Text(row, 0), Description = Text(row, 1), AreaNumber = Text(row, 2), Area = Text(row, 3), AdditionalInformation = Text(row, 4), Year = Text(row, 5) });
        }

        public IList<IEreignis> ReadAllOccasions()
        {
            return Read<IEreignis>(@"SELECT [EREIGNIS_ID], [EREIGNIS_KUERZEL], [EREIGNIS_BEZ], [EREIGNIS_JAHR], [EREIGNIS_GREMIUM], [EREIGNIS_TYP]
                    FROM [dbo].[N_EREIGNIS] WHERE [SYSINDEXSTATE] < @state ORDER BY [EREIGNIS_BEZ]",
                row => new Ereignis { ID = Text(row, 0), Shortname = Text(row, 1), Description = Text(row, 2), Year = Text(row, 3), Committee = Text(row, 4), Type = Text(row, 5) });
        }

        public IList<ILehrgang> ReadAllActiveCoursesOfLecture()
        {
            return Read<ILehrgang>(@"SELECT [LEHRGANG_SCHLUESSEL], [LEHRGANG_ID], [LEHRGANG_JAHR], [LEHRGANG_KURZNAME]
                    FROM [dbo].[N_LEHRGANG] WHERE [SYSINDEXSTATE] < @state ORDER BY [LEHRGANG_KURZNAME]",
                row => new Lehrgang { ID = Text(row, 0), ShortID = Text(row, 1), Year = Text(row, 2), Description = Text(row, 3) });
        }

        public IList<IPerson> ReadAllActivePersons()
        {
            return Read<IPerson>(@"SELECT [PERSON_ID], [PERSON_KENNUMMER], [PERSON_KURZNAME]
                    FROM [dbo].[N_PERSON] WHERE [SYSINDEXSTATE] < @state ORDER BY [PERSON_KURZNAME]",
                row => new Person { ID = Text(row, 0), ShortID = Text(row, 1), Description = Text(row, 2) });
        }

        public IList<IPrioritaet> ReadAllPriorities()
        {
            return Read<IPrioritaet>(@"SELECT [PRIORITAET_ID], [PRIORITAET_BEZ]
                    FROM [dbo].[N_PRIORITAET] WHERE [SYSINDEXSTATE] < @state ORDER BY [PRIORITAET_ID]",
                row => new Prioritaet { ID = Text(row, 0), Description = Text(row, 1) });
        }

        public IList<IFundstelle> ReadAllPlacesOfFinding()
        {
            return Read<IFundstelle>(@"SELECT [FUNDSTELLE_ID], [FUNDSTELLE_BEZ]
                    FROM [dbo].[N_FUNDSTELLE] WHERE [SYSINDEXSTATE] < @state ORDER BY [FUNDSTELLE_BEZ]",
                row => new Fundstelle { ID = Text(row, 0), Description = Text(row, 1) });
        }

        public IList<IBusinessPartnerType> ReadBusinessPartnerTypes()
        {
            // DISTINCT with IS NOT NULL gives each live record type once; ID and Description are
            // both the type text.
            IList<IBusinessPartnerType> types = Read<IBusinessPartnerType>(@"SELECT DISTINCT [DEBKRED_SATZART] FROM [dbo].[N_DEBKRED]
                    WHERE [SYSINDEXSTATE] < @state AND [DEBKRED_SATZART] IS NOT NULL ORDER BY [DEBKRED_SATZART]",
                row => new BusinessPartnerType { ID = Text(row, 0), Description = Text(row, 0) });
            // The empty entry, with null id and text, stands for no type. It is inserted after the
            // sorted read so it stays first.
            types.Insert(0, new BusinessPartnerType());
            return types;
        }

        public IList<IDmsBaseField> ReadBusinessPartner(string companyNumber, string businessPartnerType)
        {
            // A partner must match both the company and the type. A null company or type is bound
            // as DBNull, and an equality with NULL matches no row, which leaves only the empty
            // entry.
            IList<IDmsBaseField> partners = Read<IDmsBaseField>(@"SELECT [DEBKRED_ID], [DEBKRED_NR], [DEBKRED_BEZ], [DEBKRED_MANDANTNR], [DEBKRED_SATZART], [DEBKRED_ABW_NR]
                    FROM [dbo].[N_DEBKRED] WHERE [SYSINDEXSTATE] < @state AND [DEBKRED_MANDANTNR] = @company AND [DEBKRED_SATZART] = @type ORDER BY [DEBKRED_BEZ]",
                row => new BusinessPartner { ID = Text(row, 0), Number = Text(row, 1), Description = Text(row, 2), MandantNr = Text(row, 3), Satzart = Text(row, 4), VariantNumber = Text(row, 5) },
                "@company", companyNumber, "@type", businessPartnerType);
            // The leading empty entry carries the type and the company but no id, number or name,
            // so a choice of no partner still holds its context.
            partners.Insert(0, new BusinessPartner { Satzart = businessPartnerType, MandantNr = companyNumber });
            return partners;
        }

        public IList<IDmsBaseField> ReadKost(string companyNumber, string kostType)
        {
            // Only the exact text "Kost2" reads N_KOST2; any other value, null included, reads
            // N_KOST1. The table name goes into the SQL text because a table cannot be passed as a
            // parameter.
            string table = kostType == "Kost2" ? "N_KOST2" : "N_KOST1";
            return Read<IDmsBaseField>(@"SELECT [KOST_ID], [KOST_NR], [KOST_LANGBEZ], [KOST_MANDANTNR]
                    FROM [dbo].[" + table + "] WHERE [SYSINDEXSTATE] < @state AND [KOST_MANDANTNR] = @company ORDER BY [KOST_NR]",
                row => new DmsBaseField { ID = Text(row, 0), Number = Text(row, 1), Description = Text(row, 2), MandantNr = Text(row, 3) },
                "@company", companyNumber);
        }

        public IList<IVertragStatus> ReadVertragStatus()
        {
            // The status text serves as both id and description.
            return Read<IVertragStatus>(@"SELECT [VERTRAGS_STATUS] FROM [dbo].[N_VERTRAGS_STATUS] WHERE [SYSINDEXSTATE] < @state ORDER BY [VERTRAGS_STATUS]",
                row => new VertragStatus { ID = Text(row, 0), Description = Text(row, 0) });
        }

        public IList<IDmsBaseField> ReadImpersonalAccounts(string companyNumber)
        {
            // CompanyLookUpTableManager calls this for "AccountingView.ImpersonalAccount" and
            // caches the result by company, so later rows in N_KONTO_SKIL show only once that
            // company is removed from the cache.
            return Read<IDmsBaseField>(@"SELECT [KONTO_ID], [KONTO_NR], [KONTO_BEZ], [KONTO_MANDANT_NR]
                    FROM [dbo].[N_KONTO_SKIL] WHERE [SYSINDEXSTATE] < @state AND [KONTO_MANDANT_NR] = @company ORDER BY [KONTO_NR]",
                row => new DmsBaseField { ID = Text(row, 0), Number = Text(row, 1), Description = Text(row, 2), MandantNr = Text(row, 3) },
                "@company", companyNumber);
        }

        public IList<IDmsBaseField> ReadArtikel(string companyNumber)
        {
            return Read<IDmsBaseField>(@"SELECT [ARTIKEL_ID], [ARTIKEL_NR], [ARTIKEL_BEZ], [MANDANT_NR]
                    FROM [dbo].[N_ARTIKEL] WHERE [SYSINDEXSTATE] < @state AND [MANDANT_NR] = @company ORDER BY [ARTIKEL_NR]",
                row => new DmsBaseField { ID = Text(row, 0), Number = Text(row, 1), Description = Text(row, 2), MandantNr = Text(row, 3) },
                "@company", companyNumber);
        }

        public IList<IDmsBaseField> ReadProjekt(string companyNumber)
        {
            // ReadNumbered builds "SELECT [PROJEKT_NR], [PROJEKT_BEZ], [MANDANT_NR] FROM
            // [dbo].[N_PROJEKT] WHERE ...", and the project number serves as both id and number.
            return ReadNumbered("[PROJEKT_NR], [PROJEKT_BEZ], [MANDANT_NR] FROM [dbo].[N_PROJEKT]", "[MANDANT_NR]", companyNumber);
        }

        public IList<IDmsBaseField> ReadVorgang(string companyNumber)
        {
            return ReadNumbered("[VORGANG_NR], [VORGANG_BEZ], [MANDANT_NR] FROM [dbo].[N_VORGANG]", "[MANDANT_NR]", companyNumber);
        }

        public IList<IDmsBaseField> ReadAuftragsakte(string companyNumber)
        {
            return ReadNumbered("[AUFTRAG_NR], [AUFTRAG_BEZ], [MANDANT_NR] FROM [dbo].[N_AUFTRAGSAKTE]", "[MANDANT_NR]", companyNumber);
        }

        public IList<IWorker> ReadWorker(string companyId)
        {
            // Employees are filtered by MANDANT_ID, so this method takes the company's id, while
            // the other company lists take its number. ORDER BY 1 sorts by the personnel number,
            // which is also the id and the number.
            return Read<IWorker>("SELECT [PERSONAL_NR], [PERSONAL_NAME], [MANDANT_NR], [SYSROWID] FROM [dbo].[N_PERSONAL] WHERE [SYSINDEXSTATE] < @state AND [MANDANT_ID] = @company ORDER BY 1",
                row => new Worker { ID = Text(row, 0), Number = Text(row, 0), Description = Text(row, 1), MandantNr = Text(row, 2), SysRowId = Text(row, 3) },
                "@company", companyId);
        }

        public IClient GetDmsClientInformation(Guid clientId)
        {
            string guid = clientId.ToString();
            // The Guid is compared in its default string form, lowercase with hyphens. The first
            // live match is returned, or null if there is none.
            return dataModelAccess.AsDataModelAccess<IClient>().Read(client => client.Guid == guid && client.SysIndexState < FirstJobState).FirstOrDefault();
        }

        public IOrder GetDmsClientAndOrderInformation(Guid clientId, string yearNumber)
        {
            // The order is found by year number alone. The client id is used only to fill in the
            // client when the found order has none, and it is ignored when no order matches.
            IOrder order = dataModelAccess.AsDataModelAccess<IOrder>().Read(item => item.YearNumber == yearNumber && item.SysIndexState < FirstJobState).FirstOrDefault();
            if (order != null && order.Client == null)
                order.Client = GetDmsClientInformation(clientId);
            return order;
        }

        public ICaseFile GetDmsCasefileInformation(Guid caseFileId)
        {
            string guid = caseFileId.ToString();
            return dataModelAccess.AsDataModelAccess<ICaseFile>().Read(caseFile => caseFile.Guid == guid && caseFile.SysIndexState < FirstJobState).FirstOrDefault();
        }

        public IDmsBaseField ReadPhantasyMandant()
        {
            // The values come from the first row of ISysTorderel, read without a filter. If there
            // is no row, an entry with null id, number and text is still returned.
            ISysTorderel placeholder = dataModelAccess.AsDataModelAccess<ISysTorderel>().Read(item => true).FirstOrDefault();
            return new DmsBaseField { ID = placeholder?.PlaceholderClientIdentifier, Number = placeholder?.PlaceholderClientNumber, Description = placeholder?.PlaceholderClientName };
        }

        public IDmsBaseField ReadPhantasyAuftrag()
        {
            ISysTorderel placeholder = dataModelAccess.AsDataModelAccess<ISysTorderel>().Read(item => true).FirstOrDefault();
            // The placeholder order's year number serves as both id and number.
            return new DmsBaseField { ID = placeholder?.PlaceholderOrderYearNumber, Number = placeholder?.PlaceholderOrderYearNumber, Description = placeholder?.PlaceholderOrderName };
        }

        public void CheckUserId(string employeeNumber, out int state, out string name)
        {
            // State is the count of live users with that number: 0 for none, 1 with the name set,
            // and any higher count with a null name.
            var users = dataModelAccess.AsDataModelAccess<IUserSchema>().Read(user => user.EmployeeNumber == employeeNumber && user.SysIndexState < FirstJobState).ToList();
            state = users.Count;
            name = users.Count == 1 ? users[0].LongName : null;
        }

        public IList<IBetreffKnigge> ReadBetreffKnigge()
        {
            // Same query as ReadBetreff, mapped to topic rules: the topic name is both id and
            // text.
            return dataModelAccess.AsDataModelAccess<IExtendedTopic>().Read(topic => topic.SysIndexState < FirstJobState)
                                  .OrderBy(topic => topic.Name)
                                  .Select(topic => (IBetreffKnigge)new BetreffKnigge { ID = topic.Name, Description = topic.Name })
                                  .ToList();
        }

        public IList<IBelegStatus> ReadBelegStatus()
        {
            // Rows are sorted by the order column, then by id (column 1) where positions are
            // equal.
            return Read<IBelegStatus>("SELECT [BELEG_STATUS_ID], [BELEG_STATUS_BEZ] FROM [dbo].[N_BELEG_STATUS] WHERE [SYSINDEXSTATE] < @state ORDER BY [BELEG_STATUS_REIHENFOLGE], 1",
                row => new BelegStatus { ID = Text(row, 0), Description = Text(row, 1) });
        }

        /// <summary>Entries whose number is their id, of the company the column names.</summary>
        private IList<IDmsBaseField> ReadNumbered(string columnsAndTable, string companyColumn, string company)
        {
            // ORDER BY 1 sorts by the first selected column, which is the number. The company
            // column is put into the SQL text, while the company value stays a parameter.
            return Read<IDmsBaseField>("SELECT " + columnsAndTable + " WHERE [SYSINDEXSTATE] < @state AND " + companyColumn + " = @company ORDER BY 1",
                row => new DmsBaseField { ID = Text(row, 0), Number = Text(row, 0), Description = Text(row, 1), MandantNr = Text(row, 2) },
                "@company", company);
        }

        private IList<T> Read<T>(string sql, Func<SqlDataReader, T> map, params object[] parameters)
        {
            var result = new List<T>();
            using (IConnectionHandler handler = connectionManager.GetConnectionHandler())
            using (var command = new SqlCommand(sql, handler.SqlConnection, handler.SqlTransaction))
            {
                // @state is bound for every query; each SQL text passed here compares
                // SYSINDEXSTATE with it.
                command.Parameters.AddWithValue("@state", FirstJobState);
                // Extra parameters come as name/value pairs, and the loop stops before an unpaired
                // last element. A null value is bound as DBNull.Value, because a parameter whose
                // value is null counts as not supplied.
                for (int index = 0; index + 1 < parameters.Length; index += 2)
                    command.Parameters.AddWithValue((string)parameters[index], parameters[index + 1] ?? DBNull.Value);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Every row is mapped into the list before the reader, command and handler are
                    // disposed, so the returned list does not depend on the connection.
                    while (reader.Read())
                        result.Add(map(reader));
                }
            }
            return result;
        }

        /// <summary>The column's value as text; null for NULL.</summary>
        internal static string Text(SqlDataReader row, int column)
        {
            // Any column type becomes text with the invariant culture, so numbers and dates do not
            // depend on the thread's culture. DBNull becomes null, not an empty string.
            return row.IsDBNull(column) ? null : Convert.ToString(row.GetValue(column), CultureInfo.InvariantCulture);
        }

        private static string Text(int value)
        {
            // Formats data model ids, which are ints, in the invariant culture so that ReadOrdner
            // and ReadRegister can parse them back.
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
