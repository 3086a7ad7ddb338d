/*
 * Answers questions about the areas (Bereiche), folders (Ordner) and registers of the filing
 * structure: whether ids and names exist, which names and ids belong together, and which children
 * hang under a given parent. Each of the three lists is read from the data model service the first
 * time any query needs it, and is then kept for the life of the instance. The data model service
 * is also resolved from the work item only on first use. Registers point to their parent folder
 * through Folder, and folders point to their area through Area; the lookups follow these links and
 * check them against the cached lists. Every public query runs inside a recorder scope that
 * records its result. Misses give 0, an empty string, null, false or an empty list rather than an
 * exception, while read failures surface as DQPlugInException.
 */
using Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Data
{
    /// <summary>
    /// Holds the work item plus three lazily filled lists. Once a list has been read it is never
    /// re-read, so an instance keeps answering from the state it saw when a query first touched
    /// that list.
    /// </summary>
    public class ARPSharedLayerAccess
    {
        /// <summary>
        /// Cached service reference, filled by the DmsDataModelAccessService property on first use
        /// and reused afterwards.
        /// </summary>
        private IDmsDataModelAccessService _dmsDataModelAccessService;
        /// <summary>
        /// Access to the Shared Layer Services 
        /// </summary>
        private IDmsDataModelAccessService DmsDataModelAccessService => 
            _dmsDataModelAccessService ?? (_dmsDataModelAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>());

        /// <summary>
        /// Set only by the constructor. The service lookup reads WorkItem.Services, so a null work
        /// item makes the first query that needs data throw NullReferenceException.
        /// </summary>
        private WorkItem WorkItem { get; set; }

        /// <summary>
        /// Backing fields for the three cached lists. Null means the list has not been read yet.
        /// </summary>
        private IEnumerable<IArea> _bereiche;
        private IEnumerable<IFolder> _ordner;
        private IEnumerable<IRegister> _register;

        /// <summary>
        /// Areas, read through GetArpBereicheFromSharedLayer on the first access and shared by
        /// every later query on this instance.
        /// </summary>
        private IEnumerable<IArea> Bereiche
        {
            get
            {
                return _bereiche ?? (_bereiche = GetArpBereicheFromSharedLayer());
            }
        }

        /// <summary>
        /// Folders, read through GetArpOrdnerFromSharedLayer on the first access and cached the
        /// same way as the areas.
        /// </summary>
        private IEnumerable<IFolder> Ordner
        {
            get
            {
                return _ordner ?? (_ordner = GetArpOrdnerFromSharedLayer());
            }
        }

        /// <summary>
        /// Registers, read through GetArpRegisterFromSharedLayer on the first access and cached the
        /// same way.
        /// </summary>
        private IEnumerable<IRegister> Register
        {
            get
            {
                return _register ?? (_register = GetArpRegisterFromSharedLayer());
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workItem">The workItem of the current plugin call.</param>
        public ARPSharedLayerAccess(WorkItem workItem)
        {
            // Nothing is read here. Loading waits until a query first touches one of the lists, so
            // constructing the object costs no service call.
            WorkItem = workItem;
        }

        /// <summary>
        /// Returns true only when exactly one area carries the id. No match and a repeated id both
        /// give false. Example: areas with ids 1, 2 and 2 give true for 1, and false for 2 and for
        /// 3.
        /// </summary>
        public bool ExistBereichId(int id) 
        {
            // The scope is named after this query and carries the arguments as text. Its result is
            // recorded before returning, and the using block closes the scope on every exit path,
            // including exceptions from the first data read.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistBereichId, $"{id}"))
            {
                bool exist = false;
                IList<IArea> bereich = Bereiche.Where(bereich => bereich.Identifier == id)
                    .ToList();
                if (bereich.Count == 1)
                    exist = true;
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Gets if a Folder exists for a specific folder id
        /// </summary>
        /// <param name="id">Folder Id</param>
        public bool ExistOrdnerId(int id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistOrdnerId, $"{id}"))
            {
                bool exist = false;
                IList<IFolder> ordner = Ordner.Where(ordner => ordner.Identifier == id)
                    .ToList();
                // Same exactly-one rule as ExistBereichId, so a folder id that appears twice
                // counts as not existing.
                if (ordner.Count == 1)
                    exist = true;
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Gets if an Register exists for a specific register id
        /// </summary>
        /// <param name="id">Register Id</param>
        public bool ExistRegisterId(int id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistRegisterId, $"{id}"))
            {
                bool exist = false;
                IList<IRegister> register = Register.Where(register => register.Identifier == id)
                    .ToList();
                // Same exactly-one rule for registers: a repeated register id gives false.
                if (register.Count == 1)
                    exist = true;
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Checks that a register with this id exists and that its parent folder is also in the
        /// cached folder list. Unlike ExistRegisterId, a repeated register id is accepted as long
        /// as every matched register's folder is found. Example: register 7 lies in folder 3. The
        /// result is true if folder 3 is cached, and false if it is not or if no register 7 exists.
        /// </summary>
        public bool ExistsOrdnerByRegisterId(int id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistsOrdnerByRegisterId, $"{id}"))
            {
                // Starts as true so that one missing parent among several matches is enough to
                // turn the result to false. Having no match at all clears it as well.
                bool exist = true;
                IList<IFolder> ordnerOfRegister = Register.Where(reg => reg.Identifier==id)
                    .Select(reg => reg.Folder).ToList();
                if (ordnerOfRegister.Count == 0)
                    exist = false;

                foreach (IFolder folder in ordnerOfRegister)
                {
                    // Only the Identifier of the register's Folder link is used. The link counts
                    // only if a cached folder has the same id.
                    IList<IFolder> temp = Ordner.Where(ord => ord.Identifier == folder.Identifier)
                        .ToList();
                    if (temp.Count == 0)
                        exist = false;
                }
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Same check one level up: a folder with this id must exist, and every matching folder's
        /// area must be among the cached areas. Example: folder 3 in area 1 gives true when area 1
        /// is cached. An unknown folder id gives false.
        /// </summary>
        public bool ExistsBereichByOrdnerId(int id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistsBereichByOrdnerId, $"{id}"))
            {
                bool exist = true;
                IList<IArea> bereich = Ordner.Where(ord => ord.Identifier == id)
                    .Select(ord => ord.Area).ToList();
                if (bereich.Count == 0)
                    exist = false;

                foreach (IArea area in bereich)
                {
                    IList<IArea> temp = Bereiche.Where(ber => ber.Identifier == area.Identifier)
                        .ToList();
                    if (temp.Count == 0)
                        exist = false;
                }
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Name-based form of ExistsOrdnerByRegisterId. At least one register must have this Name,
        /// and every such register must point to a cached folder. The == comparison is ordinal and
        /// case-sensitive, so "Akten" does not match "akten". A null description matches only
        /// registers whose Name is null.
        /// </summary>
        public bool ExistsOrdnerByRegisterBez(string description) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistsOrdnerByRegisterBez, $"{description ?? ""}", description))
            {
                bool exist = true;
                IList<IFolder> ordnerOfRegister = Register.Where(reg => reg.Name == description)
                    .Select(reg => reg.Folder).ToList();
                if (ordnerOfRegister.Count == 0)
                    exist = false;

                foreach (IFolder folder in ordnerOfRegister)
                {
                    IList<IFolder> temp = Ordner.Where(ord => ord.Identifier == folder.Identifier)
                        .ToList();
                    if (temp.Count == 0)
                        exist = false;
                }
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Name-based form of ExistsBereichByOrdnerId. Folders are matched on Name, and each
        /// matching folder's area must be cached for the result to stay true.
        /// </summary>
        public bool ExistsBereichByOrdnerBez(string description) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistsBereichByOrdnerBez, $"{description ?? ""}"))
            {
                bool exist = true;
                IList<IArea> bereich = Ordner.Where(ord => ord.Name == description)
                    .Select(ord => ord.Area).ToList();
                if (bereich.Count == 0)
                    exist = false;

                foreach (IArea area in bereich)
                {
                    IList<IArea> temp = Bereiche.Where(ber => ber.Identifier == area.Identifier)
                        .ToList();
                    if (temp.Count == 0)
                        exist = false;
                }
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Areas are matched on Description here, not Name. Exactly one match is required, so two
        /// areas with the same description give false.
        /// </summary>
        public bool ExistsBereichBez(string description) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistsBereichBez, $"{description ?? ""}"))
            {
                bool exist = false;
                IList<IArea> bereich = Bereiche.Where(bereich => bereich.Description == description)
                    .ToList();
                if (bereich.Count == 1)
                    exist = true;
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Takes the id as text and compares it with each area id's ToString form, so the text must
        /// match exactly: "42" finds area 42, while "042" or " 42" find nothing. Returns the
        /// description of the first match, or an empty string when none matches.
        /// </summary>
        public string GetBereichBezById(string id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichBezById, $"{id ?? ""}"))
            {
                string returnString = string.Empty;
                // When the area read yields no list, the empty string set above is kept.
                if (Bereiche != null)
                {
                    IList<string> temp = Bereiche
                        .Where(bereich => bereich.Identifier.ToString() == id)
                        .Select(bereich => bereich.Description).ToList();
                    if (temp.Count > 0)
                        returnString = temp[0];
                }
                scope.SetScopeReturnValue(returnString);
                return returnString;
            }
        }

        /// <summary>
        /// Same text-id lookup as GetBereichBezById, applied to folders and returning the folder's
        /// Name. Gives an empty string when nothing matches.
        /// </summary>
        public string GetOrdnerBezById(string id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerBezById, $"{id ?? ""}"))
            {
                string returnString = string.Empty;
                if (Ordner != null)
                {
                    IList<string> temp = Ordner
                        .Where(ordner => ordner.Identifier.ToString() == id)
                        .Select(ordner => ordner.Name).ToList();
                    if (temp.Count > 0)
                        returnString = temp[0];
                }
                scope.SetScopeReturnValue(returnString);
                return returnString;
            }
        }

        /// <summary>
        /// Same text-id lookup applied to registers, returning the register's Name or an empty
        /// string.
        /// </summary>
        public string GetRegisterBezById(string id) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterBezById, $"{id ?? ""}"))
            {
                string returnString = string.Empty;
                if (Register != null)
                {
                    IList<string> temp = Register
                        .Where(register => register.Identifier.ToString() == id)
                        .Select(register => register.Name).ToList();
                    if (temp.Count > 0)
                        returnString = temp[0];
                }
                scope.SetScopeReturnValue(returnString);
                return returnString;
            }
        }

        /// <summary>
        /// Reverse lookup from area description to id. Returns 0 both when no area matches and when
        /// several do, so the two cases look the same to a caller. Example: descriptions A→1, B→2
        /// and B→5 give 1 for A and 0 for B.
        /// </summary>
        public int GetBereichIdByBez(string description) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichIdByBez, $"{description ?? ""}", description))
            {
                int returnId = 0;
                if (Bereiche != null)
                {
                    IList<int> temp = Bereiche.Where(ber => ber.Description == description)
                        .Select(ber => ber.Identifier).ToList();
                    if (temp.Count == 1)
                        returnId = temp[0];
                }
                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }

        /// <summary>
        /// Returns the id of the one folder whose Name equals the description, or 0 when no folder
        /// or more than one folder matches. The name search runs over the folders of the area
        /// bereichLink, or over those of all areas when bereichLink is 0.
        /// </summary>
        public int GetOrdnerIdByBez(string description, int bereichLink) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerIdByBez, $"{description ?? ""}"))
            {
                int returnId = 0;
                if (Ordner != null)
                {
                    IList<int> temp = Ordner.Where(ord => ord.Name == description && (bereichLink == 0 || ord.Area.Identifier == bereichLink))
                        .Select(ord => ord.Identifier).ToList();
                    if (temp.Count == 1)
                        returnId = temp[0];
                }
                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }

        /// <summary>
        /// Register names may repeat across folders, so the folder id narrows the match. The
        /// register must have this Name and also a parent folder with id ordnerLink. Returns its id
        /// when exactly one register fits, otherwise 0.
        /// </summary>
        public int GetRegisterIdByBezAndFolderLink(string description, int ordnerLink) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterIdByBez, $"{description ?? ""}"))
            {
                int returnId = 0;
                if (Register != null)
                {
                    IList<int> temp = Register
                        .Where(reg => reg.Name == description && reg.Folder.Identifier == ordnerLink)
                        .Select(reg => reg.Identifier).ToList();

                    if (temp.Count == 1)
                        returnId = temp[0];
                }
                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }

        /// <summary>
        /// Finds the id of the folder a register lies in, in one of two modes chosen by id. With a
        /// non-zero id, the register must match both the id and the name. With id 0, registers with
        /// the name are walked in order, and the first parent folder that is cached and named
        /// folderDescription wins. Returns 0 when nothing fits.
        /// </summary>
        public int GetOrdnerLinkByRegisterIdRegisterDescriptionAndFolderDescription(
            int id, 
            string registerDescription,
            string folderDescription) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerLinkByRegisterIdAndDescription, "{0}-{1}-{2}",
                id, registerDescription, folderDescription))
            {
                int returnId = 0;
                if (Register != null)
                {
                    // Zero stands for "no register id" and switches to the name-based search in
                    // the else branch.
                    if (id != 0)
                    {
                        IList<IFolder> temp = Register.Where(reg =>
                                reg.Name ==
                                registerDescription && reg.Identifier == id)
                            .Select(reg => reg.Folder).ToList();

                        // Exactly one register must match. The folder id is taken from that
                        // register's own Folder link and is not checked against the cached folder
                        // list.
                        if (temp.Count == 1)
                            returnId = temp[0].Identifier;
                    }
                    else
                    {
                        // Parent folders of every register with the given name, in register order.
                        // One name can occur in several folders.
                        IList<IFolder> ordnerOfRegister = Register.Where(reg =>
                                reg.Name ==
                                registerDescription)
                            .Select(reg => reg.Folder).ToList();
                        foreach (IFolder ordnerRegister in ordnerOfRegister)
                        {
                            // Each parent is looked up in the cached folder list so that the Name
                            // compared with folderDescription comes from that list.
                            foreach (IFolder ordner in Ordner)
                            {
                                if (ordnerRegister.Identifier == ordner.Identifier)
                                {
                                    if (folderDescription == ordner.Name)
                                    {
                                        returnId = ordner.Identifier;
                                        // Leaves the inner loop at the first cached folder that
                                        // matches both the id and the name.
                                        break;
                                    }
                                }
                            }

                            // A non-zero result ends the outer loop too. Example: registers named
                            // R lie in folders 3 and 4, folder 4 is named F, and folderDescription
                            // is F. Folder 3 fails the name test, folder 4 sets the result to 4,
                            // and both loops stop. A match on a folder whose id is 0 leaves the
                            // result at 0 and the search goes on.
                            if (returnId != 0)
                                break;
                        }
                    }
                }

                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }

        /// <summary>
        /// Returns the area id of the folder that has both this id and this name, or 0 unless
        /// exactly one folder fits. The area id comes from the folder's Area link.
        /// </summary>
        public int GetBereichLinkByOrdnerIdAndDescription(int id, string description) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichLinkByOrdnerIdAndDescription, $"{id}-{description}"))
            {
                int returnId = 0;
                if (Ordner != null)
                {
                    IList<IArea> temp = Ordner.Where(ord => ord.Name == description && ord.Identifier == id)
                        .Select(ord => ord.Area).ToList();
                    if (temp.Count == 1)
                        returnId = temp[0].Identifier;
                }
                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }
        /// <summary>
        /// Returns a map of the descriptions for this ARP bereiche with the lists identifier as key. 
        /// </summary>
        /// <returns>Dictionary of ARP Bereiche with identifier as key and description as value.</returns>
        public IDictionary<int, string> GetBereichDescriptions()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichDescriptions, ""))
            {
                // The areas are sorted by description before the dictionary is built. ToDictionary
                // throws ArgumentException if two areas share an identifier, so area ids must be
                // unique for this call to succeed.
                IDictionary<int, string> bereiche =
                    Bereiche.OrderBy(b => b.Description).ToDictionary(b => b.Identifier, b => b.Description);
                scope.SetScopeReturnValue(bereiche);
                return bereiche;
            }
        }

        /// <summary>
        /// Gets the descriptions of all ARP folders as a dictionary.
        /// </summary>
        /// <returns>Dictionary of ARP folders with identifier as key and description as value.</returns>
        public IDictionary<int, string> GetOrdnerDescriptions()
        {
            // Folder counterpart of GetBereichDescriptions. A repeated folder id likewise makes
            // ToDictionary throw.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                       ARPSharedLayerAccessModule.GetOrdnerDescriptions, ""))
            {
                // Sorted by name, then turned into a dictionary with the folder identifier as key
                // and the name as value.
                IDictionary<int, string> ordner = Ordner.OrderBy(o => o.Name)
                    .ToDictionary(o => o.Identifier, o => o.Name);
    
                // The whole dictionary is handed to the recorder as the return value.
                scope.SetScopeReturnValue(ordner);
                
                return ordner;
            }
        }

        public IDictionary<int, string> GetRegisterDescriptions() 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterDescriptions, ""))
            {
                // Registers keyed by id with Name as the value, built after sorting by name. A
                // repeated register id makes ToDictionary throw.
                IDictionary<int, string> registers =
                    Register.OrderBy(r => r.Name).ToDictionary(r => r.Identifier, r => r.Name);
                scope.SetScopeReturnValue(registers);
                return registers;
            }
        }

        /// <summary>
        /// Keeps the folders whose area id, as text, equals bereichId. For example, "5" selects the
        /// folders of area 5. A null value, or any text that is not the exact ToString form of an
        /// area id, gives an empty dictionary.
        /// </summary>
        public IDictionary<int, string> GetOrdnerDescriptionsRelatedByBereichId(string bereichId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerDescriptionsRelatedByBereichId, $"{bereichId ?? ""}"))
            {
                IDictionary<int, string> ordner =
                    Ordner.Where(o => o.Area.Identifier.ToString() == bereichId).OrderBy(o => o.Name)
                        .ToDictionary(o => o.Identifier, o => o.Name);
                scope.SetScopeReturnValue(ordner);
                return ordner;
            }
        }

        public IDictionary<int, string> GetRegisterDescriptionsRelatedByOrdnerId(string ordnerId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterDescriptionsRelatedByOrdnerId, $"{ordnerId ?? ""}"))
            {
                // Same text match one level down: keeps the registers whose parent folder id as
                // text equals ordnerId, keyed by register id with Name as the value.
                IDictionary<int, string> register = Register.Where(r => r.Folder.Identifier.ToString() == ordnerId)
                    .OrderBy(r => r.Name).ToDictionary(r => r.Identifier, r => r.Name);
                scope.SetScopeReturnValue(register);
                return register;
            }
        }

        public IDictionary<int, string> GetRegisterDescriptionsRelatedByBereichId(string bereichId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterDescriptionsRelatedByBereichId, $"{bereichId ?? ""}"))
            {
                // Two-step join: first the ids of the folders in the given area, then the
                // registers whose parent folder is among them. ordnerId is a deferred query, so
                // its filter runs again for every register that Contains tests.
                IEnumerable<int> ordnerId = Ordner.Where(o => bereichId == o.Area.Identifier.ToString())
                    .Select(o => o.Identifier);

                IDictionary<int, string> register = Register.Where(r => ordnerId.Contains(r.Folder.Identifier))
                    .OrderBy(r => r.Name).ToDictionary(r => r.Identifier, r => r.Name);
                scope.SetScopeReturnValue(register);
                return register;
            }
        }

        /// <summary>
        /// Gets the identifer of a Folder identitified by the bereich description and register description
        /// </summary>
        /// <param name="bereichBez">Bereich Description</param>
        /// <param name="registerBez">Register Description</param>
        /// <returns>Folder Id</returns>
        public int GetOrdnerIdByBereichBezAndRegisterBez(string bereichBez, string registerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerIdByBereichBezAndRegisterBez, bereichBez + "-" + registerBez))
            {
                int ordnerId = 0;
                // Collects every area with the description, every folder inside those areas, and
                // every folder that holds a register with the name. The folder wanted lies in both
                // of the last two sets.
                IList<int> bereichIds = Bereiche.Where(b => bereichBez == b.Description).Select(b => b.Identifier)
                    .ToList();
                IList<int> ordnerIds = Ordner.Where(o => bereichIds.Contains(o.Area.Identifier))
                    .Select(o => o.Identifier).ToList();
                IList<int> ordnerIdsOfRegister =
                    Register.Where(r => registerBez == r.Name).Select(r => r.Folder.Identifier).ToList();
                // Intersect also drops duplicate ids, so two registers with the same name in one
                // folder still count as one hit. Example: area A holds folders 3 and 4, and
                // register R lies in folders 4 and 9. The intersection is {4}, so 4 is returned.
                // Two or more common folders give 0.
                IList<int> temp = ordnerIds.Intersect(ordnerIdsOfRegister).ToList();
                if (temp.Count == 1)
                    ordnerId = temp[0];
                scope.SetScopeReturnValue(ordnerId);
                return ordnerId;
            }
        }

        public bool ExistBereichByOrdnerBezAndRegisterBez(string ordnerBez, string registerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.ExistBereichByOrdnerBezAndRegisterBez, ordnerBez + "-" + registerBez))
            {
                bool exist = false;
                // Looks for the single folder that is named ordnerBez and holds a register named
                // registerBez. Equals is called on each Name, so an entry with a null Name throws
                // NullReferenceException here, unlike the == comparisons used elsewhere.
                IList<int> ordnerIds = Ordner.Where(o => o.Name.Equals(ordnerBez))
                    .Select(o => o.Identifier).ToList();
                IList<int> ordnerIdsOfRegister =
                    Register.Where(r => r.Name.Equals(registerBez)).Select(r => r.Folder.Identifier).ToList();
                IList<int> temp = ordnerIds.Intersect(ordnerIdsOfRegister).ToList();
                if (temp.Count == 1)
                {
                    // With exactly one such folder, the answer is whether its area is cached. The
                    // nested call opens its own recorder scope inside this one.
                    exist = this.ExistsBereichByOrdnerId(temp[0]);
                }
                scope.SetScopeReturnValue(exist);
                return exist;
            }
        }

        /// <summary>
        /// Gets the identifer of an Area identitified by the ordner description and register description
        /// </summary>
        /// <param name="ordnerBez">Ordner Description</param>
        /// <param name="registerBez">Register Description</param>
        /// <returns>Area Id</returns>
        public int GetBereichIdByOrdnerBezAndRegisterBez(string ordnerBez, string registerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichIdByOrdnerBezAndRegisterBez, ordnerBez + "-" + registerBez))
            {
                // Uses the same two-name folder intersection as
                // ExistBereichByOrdnerBezAndRegisterBez.
                int bereichId = 0;
                IList<int> ordnerIds = Ordner.Where(o => o.Name.Equals(ordnerBez)).Select(o => o.Identifier)
                    .ToList();
                IList<int> ordnerIdsOfRegister =
                    Register.Where(r => r.Name.Equals(registerBez)).Select(r => r.Folder.Identifier).ToList();
                IList<int> temp = ordnerIds.Intersect(ordnerIdsOfRegister).ToList();
                if (temp.Count == 1)
                {
                    // Stays 0 when the names identify no folder or more than one. Otherwise the
                    // area id comes from GetBereichIdByOrdnerId, which may itself give 0.
                    bereichId = GetBereichIdByOrdnerId(temp[0]);
                }
                scope.SetScopeReturnValue(bereichId);
                return bereichId;
            }
        }

        /// <summary>
        /// Gets the identifer of an Area identitified by the ordner identifier
        /// </summary>
        /// <param name="ordnerId">Ordner Identifier</param>
        /// <returns>Area Id</returns>
        public int GetBereichIdByOrdnerId(int ordnerId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetBereichIdByOrdnerId, $"{ordnerId}"))
            {
                int returnId = 0;
                // The area id comes from the folder's Area link. The result is 0 when the folder
                // id is missing or appears more than once.
                IList<int> temp = Ordner.Where(o => o.Identifier == ordnerId).Select(o => o.Area.Identifier)
                    .ToList();
                if (temp.Count == 1)
                {
                    returnId = temp[0];
                }
                scope.SetScopeReturnValue(returnId);
                return returnId;
            }
        }

        /// <summary>
        /// Gets if Id and Description of an Ordner are valid
        /// </summary>
        /// <param name="id">Ordner Id</param>
        /// <param name="name">Ordner Name</param>
        /// <returns>Result</returns>
        public bool IsOrdnerValid(int id, string name) 
        {
            // Unlike the other queries, this scope records no argument text.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.IsOrdnerValid))
            {
                bool result = false;
                // The id and the name must belong to the same folder, and exactly one such folder
                // must exist.
                int ordnerCount = Ordner.Where(o => o.Identifier == id && o.Name == name).Count();
                if (ordnerCount == 1)
                    result = true;
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Gets if Ordner and Register are Valid, which are not mandatory properties
        /// </summary>
        /// <param name="ordnerId">Ordner Id</param>
        /// <param name="ordnerBez">Ordner Description</param>
        /// <param name="registerId">Register Id</param>
        /// <param name="registerBez">Register Description</param>
        /// <returns>Result</returns>
        public bool IsOrdnerRegisterValid(int ordnerId, string ordnerBez, int registerId, string registerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.IsOrdnerRegisterValid,
                "{0}-{1}-{2}-{3}", ordnerId, ordnerBez, registerId, registerBez))
            {
                bool result = false;
                // When the register id identifies exactly one register, the input is valid if that
                // register's parent folder has either the given folder name or the given folder
                // id. Either one of the two is enough.
                IList<IFolder> temp = Register.Where(r => r.Identifier == registerId)
                    .Select(r => r.Folder).ToList();
                if (temp.Count == 1)
                {
                    // The folder name comes from the cached folder list. An unknown folder gives
                    // an empty string, which equals ordnerBez only when ordnerBez is also empty.
                    string ordnerBezTemp = GetOrdnerBezById(temp[0].Identifier.ToString());
                    if (ordnerBezTemp.Equals(ordnerBez) || temp[0].Identifier == ordnerId)
                        result = true;
                }
                else
                {
                    // Without a unique register id, every register with the given name is tried,
                    // and one parent folder matching by name or id gives true. Example: registerId
                    // 0, registers named R in folders 3 and 4, and ordnerId 4: the second folder
                    // sets the result. With no register of that name, the result stays false.
                    temp = Register.Where(r => r.Name == registerBez)
                        .Select(r => r.Folder).ToList();
                    foreach (IFolder folder in temp)
                    {
                        string ordnerBezTemp = GetOrdnerBezById(folder.Identifier.ToString());
                        if (ordnerBezTemp.Equals(ordnerBez) || folder.Identifier == ordnerId)
                            result = true;
                    }
                }
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Gets if Bereich and Ordner are Valid, which are not mandatory properties
        /// </summary>
        /// <param name="bereichId">Bereich Id</param>
        /// <param name="bereichBez">Bereich Description</param>
        /// <param name="ordnerId">Ordner Id</param>
        /// <param name="ordnerBez">Ordner Description</param>
        /// <returns>Result</returns>
        public bool IsBereichOrdnerValid(int bereichId, string bereichBez, int ordnerId, string ordnerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.IsBereichOrdnerValid,
                "{0}-{1}-{2}-{3}", bereichId, bereichBez, ordnerId, ordnerBez))
            {
                bool result = false;
                // Same rule one level up: when the folder id identifies exactly one folder, its
                // area must match the given area description or the given area id.
                IList<IArea> temp = Ordner.Where(o => o.Identifier == ordnerId)
                    .Select(o => o.Area).ToList();
                if (temp.Count == 1)
                {
                    string bereichBezTemp = GetBereichBezById(temp[0].Identifier.ToString());
                    if (bereichBezTemp.Equals(bereichBez) || temp[0].Identifier == bereichId)
                        result = true;
                }
                else
                {
                    // Without a unique folder id, every folder with the given name is tried, and
                    // any one of their areas matching by description or id is enough.
                    temp = Ordner.Where(o => o.Name == ordnerBez)
                        .Select(o => o.Area).ToList();
                    foreach (IArea area in temp)
                    {
                        string bereichBezTemp = GetBereichBezById(area.Identifier.ToString());
                        if (bereichBezTemp.Equals(bereichBez) || area.Identifier == bereichId)
                            result = true;
                        
                    }
                }
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string GetBereichBezByOrdnerId(string ordnerId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other, 
                ARPSharedLayerAccessModule.GetBereichBezByOrdnerId, $"{ordnerId ?? ""}"))
            {
                string result = null;
                // Returns null when no folder has the id text. When the folder exists but its area
                // is not cached, the result is an empty string instead, because GetBereichBezById
                // falls back to empty.
                var ordner = Ordner.FirstOrDefault(o => o.Identifier.ToString() == ordnerId);
                if (ordner != null)
                    result = GetBereichBezById(ordner.Area.Identifier.ToString());
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string GetOrdnerBezByRegisterId(string registerId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerBezByRegisterBez, 
                $"{registerId ?? ""}"))
            {
                string result = null;
                // Same null-versus-empty behaviour as GetBereichBezByOrdnerId: null for an unknown
                // register, and an empty string when its folder is not cached.
                var register = Register.FirstOrDefault(r => r.Identifier.ToString() == registerId);
                if (register != null)
                    result = GetOrdnerBezById(register.Folder.Identifier.ToString());
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public int GetOrdnerIdByRegisterId(string registerId) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerIdByRegisterId, $"{registerId ?? ""}"))
            {
                int result = 0;
                // The folder id is read straight from the first matching register's Folder link,
                // without checking the cached folder list. The result is 0 when no register has
                // the id text.
                var register = Register.FirstOrDefault(r => r.Identifier.ToString() == registerId);
                if (register != null)
                    result = register.Folder.Identifier;
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Resolves the area by description, then lists the names of all registers in that area's
        /// folders. When several areas share the description, only the first one's id is used.
        /// </summary>
        public IList<string> GetRegisterDescriptionsRelatedByBereich(string bereichBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterDescriptionsRelatedByBereich, $"{bereichBez ?? ""}"))
            {
                IList<int> bereichId = Bereiche.Where(b => bereichBez == b.Description).Select(b => b.Identifier)
                    .ToList();
                // No matching area gives an empty list, and the recorder receives the text "new
                // List" instead of the list itself.
                if (bereichId.Count == 0)
                {
                    var result = new List<string>();
                    scope.SetScopeReturnValue("new List");
                    return result;
                }

                // Deferred query, evaluated again inside Contains for each register tested below.
                IEnumerable<int> ordnerId = Ordner.Where(o => bereichId[0] == o.Area.Identifier)
                    .Select(o => o.Identifier);

                var result2 =
                    Register.Where(r => ordnerId.Contains(r.Folder.Identifier)).Select(r => r.Name).ToList();
                scope.SetScopeReturnValue(result2);
                return result2;
            }
        }
        /// <summary>
        /// Returns the descriptions of the ARP ordner that belong to the given bereich.
        /// </summary>
        /// <returns>List of ARP ordner descriptions.</returns>
        public IList<string> GetOrdnerDescriptionsRelatedByBereich(string bereichBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetOrdnerDescriptionsRelatedByBereich, $"{bereichBez ?? ""}"))
            {
                // Only the first area with this description is used when several share it. When
                // none matches, the method returns early with an empty list.
                IList<int> bereichId = Bereiche.Where(b => bereichBez == b.Description).Select(b => b.Identifier)
                    .ToList();
                if (bereichId.Count == 0)
                {
                    var result = new List<string>();
                    scope.SetScopeReturnValue("new List");
                    return result;
                }

                // Names of the folders whose Area link points to that area, in cached order and
                // not sorted.
                var result2 = Ordner.Where(o => o.Area.Identifier == bereichId[0]).Select(o => o.Name).ToList();
                scope.SetScopeReturnValue(result2);
                return result2;
            }
        }

        /// <summary>
        /// Narrows step by step: first the area with the description, then the folder with the name
        /// inside that area, then the names of the registers in that folder. An empty list comes
        /// back as soon as either lookup finds nothing. Example: area A (id 1) holds folder F (id
        /// 3) with registers R1 and R2, so A and F give [R1, R2].
        /// </summary>
        public IList<string> GetRegisterDescriptionsRelatedByBereichAndOrdner(string bereichBez, string ordnerBez) 
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Other,
                ARPSharedLayerAccessModule.GetRegisterDescriptionsRelatedByBereichAndOrdner,
                bereichBez + "-" + ordnerBez))
            {
                IList<int> bereichId = Bereiche.Where(b => bereichBez == b.Description).Select(b => b.Identifier)
                    .ToList();
                if (bereichId.Count == 0)
                {
                    var result = new List<string>();
                    scope.SetScopeReturnValue("new List");
                    return result;
                }

                // The folder name only counts inside the chosen area, so folders with the same
                // name in other areas are ignored. Only the first matching folder is used.
                IList<int> ordnerId = Ordner.Where(o => ordnerBez == o.Name && bereichId[0] == o.Area.Identifier)
                    .Select(o => o.Identifier).ToList();
                if (ordnerId.Count == 0)
                {
                    var result = new List<string>();
                    scope.SetScopeReturnValue("new List");
                    return result;
                }

                var result2 = Register.Where(r => r.Folder.Identifier == ordnerId[0]).Select(r => r.Name).ToList();
                scope.SetScopeReturnValue(result2);
                return result2;
            }
        }

        /// <summary>
        /// Reads all areas through the data model service and is called from the Bereiche property.
        /// Any failure, including failure to resolve the service, is recorded with its message and
        /// rethrown as DQPlugInException with the original as the inner exception. The cache field
        /// stays null after a failure, so the next access tries the read again.
        /// </summary>
        private IEnumerable<IArea> GetArpBereicheFromSharedLayer()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Other, ARPSharedLayerAccessModule.GetArpBereicheFromSharedLayer, "Read Areas"))
            {
                try
                {
                    IDmsDataModelAccess<IArea> modelAccess = DmsDataModelAccessService.AsDataModelAccess<IArea>();
                    return modelAccess.Read();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(
                        ARPSharedLayerAccessModule.GetArpBereicheFromSharedLayer, e.Message);
                    throw new DQPlugInException(Resources.Exc00003, e);
                }
            }
        }

        private IEnumerable<IFolder> GetArpOrdnerFromSharedLayer()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Other, ARPSharedLayerAccessModule.GetArpOrdnerFromSharedLayer, "Read Folders"))
            {
                try
                {
                    // Folder read, following the same pattern as the area read: its failure is
                    // recorded and wrapped in DQPlugInException, and the next access of Ordner
                    // retries.
                    IDmsDataModelAccess<IFolder> modelAccess = DmsDataModelAccessService.AsDataModelAccess<IFolder>();
                    return modelAccess.Read();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(
                        ARPSharedLayerAccessModule.GetArpOrdnerFromSharedLayer, e.Message);
                    throw new DQPlugInException(Resources.Exc00004, e);
                }
            }
        }

        private IEnumerable<IRegister> GetArpRegisterFromSharedLayer()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Other, ARPSharedLayerAccessModule.GetArpRegisterFromSharedLayer, "Read Register"))
            {
                try
                {
                    // Register read, following the same pattern: a failure is recorded and wrapped
                    // in DQPlugInException, and the next access of Register retries.
                    IDmsDataModelAccess<IRegister> modelAccess = DmsDataModelAccessService.AsDataModelAccess<IRegister>();
                    return modelAccess.Read();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(
                        ARPSharedLayerAccessModule.GetArpRegisterFromSharedLayer, e.Message);
                    throw new DQPlugInException(Resources.Exc00005, e);
                }
            }
        }
    }
}
