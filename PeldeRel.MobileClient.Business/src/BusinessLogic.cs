/*
 * Sits between the forms and DataAccess. It owns one DataAccess instance and turns its tables into
 * sorted lists of choice objects, each list starting with an empty placeholder. It joins the
 * SearchString of the chosen objects into one AND or OR filter string for GetFilteredTable. It
 * also builds a TreeNode hierarchy from an export folder and reads revision metadata files.
 * GetIndexData attaches to DataAccess progress and re-raises it through
 * RaiseUpdateBusinessProgress, and every call shares the single _dataAccess, which Dispose
 * releases once.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Business.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PeldeRel.MobileClient.Business.BusinesObjects.Allgemein;
using PeldeRel.MobileClient.Business.BusinesObjects.Alle_Archive;
using PeldeRel.MobileClient.Interface;
using PeldeRel.MobileClient.Interface.Objects;

namespace PeldeRel.MobileClient.Business
{
    public class BusinessLogic: IDisposable
    {
        /// <summary>
        /// Created in the constructor and shared by every query in this class; only the
        /// Dispose(true) path releases it.
        /// </summary>
        private readonly DataAccess _dataAccess;
        /// <summary>
        /// Set after the first Dispose call, so later calls skip releasing _dataAccess again.
        /// </summary>
        private bool _disposed;

        public event UpdateBusinessProgress RaiseUpdateBusinessProgress;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposing is true when called from Dispose() and false when called from the finalizer;
        /// only the true path touches _dataAccess, because during finalization that managed object
        /// may already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Managed objects
                    try
                    {
                        _dataAccess.Dispose();
                    }
                    finally
                    {
                        GC.Collect();
                    }
                }
            }
            this._disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose() was never called, since Dispose() suppresses finalization; it
        /// passes false so no managed object is touched.
        /// </summary>
        ~BusinessLogic()
        {
            this.Dispose(false);
        }

        public BusinessLogic()
        {
            _dataAccess = new DataAccess();
        }

        
        /// <summary>
        /// Handler attached to DataAccess.RaiseUpdateDataProgress in GetIndexData; it re-raises
        /// each progress step to this class's own subscribers and does nothing when there are none.
        /// </summary>
        public void Update(string message, int progress)
        {
            RaiseUpdateBusinessProgress?.Invoke(message, progress);
        }

        /// <summary>
        /// Loads the index data below exportPath into ResultSetUnfiltered and leaves
        /// ResultSetFiltered unset; the progress handler is attached before reading so every step
        /// reported during ReadIndexData reaches RaiseUpdateBusinessProgress.
        /// </summary>
        public ResultsetObject GetIndexData(string exportPath)
        {
            var resultSet = new ResultsetObject();
            _dataAccess.RaiseUpdateDataProgress -= Update;
            _dataAccess.RaiseUpdateDataProgress += Update;
            resultSet.ResultSetUnfiltered = _dataAccess.ReadIndexData(exportPath);
            return resultSet;
        }

        /// <summary>
        /// Builds the client choice list: the placeholder first, then one MandantObject per row
        /// whose MANDANT_ID, MANDANT_NR and MANDANT_BEZ are all non-null and whose name is
        /// non-empty. A non-numeric MANDANT_NR makes Convert.ToInt32 throw, which aborts the whole
        /// call.
        /// </summary>
        public List<IMandantObject> GetMandantData()
        {
            var mandantList = new List<IMandantObject>();
            IMandantObject emptyObject = new EmptyMandantObject();
            mandantList.Add(emptyObject);
            
            // UniqueId counter that advances only when a row is kept, so kept rows get 1, 2, 3 in
            // read order with no gaps for skipped rows; the placeholder has 0.
            var j = 1;
            var dbRes = _dataAccess.GetMandantData();
            // A null table yields a list holding just the placeholder.
            if (dbRes != null)
            {
                foreach (DataRow dr in dbRes.Rows)
                {
                    var m = new MandantObject();
                    if (dr["MANDANT_ID"] != DBNull.Value && dr["MANDANT_NR"] != DBNull.Value && dr["MANDANT_BEZ"] != DBNull.Value)
                    {
                        m.UniqueId = j;
                        m.MandantId = Convert.ToString(dr["MANDANT_ID"]);
                        m.MandantNummer = Convert.ToInt32(dr["MANDANT_NR"]);
                        m.MandantBezeichnung = Convert.ToString(dr["MANDANT_BEZ"]);
                        if (!string.IsNullOrEmpty(m.MandantBezeichnung))
                        {
                            mandantList.Add(m);
                            j++;
                        }
                    }
                }
                // Releases the table once every row has been converted; the objects keep only the
                // converted values, not the rows.
                dbRes.Dispose();
            }
                
            // Sorts numerically by client number, so the placeholder's number 0 puts it ahead of
            // positive numbers, e.g. 0, 7, 42, 1001; UniqueId values keep their read order and no
            // longer follow list position.
            mandantList.Sort((mo1, mo2) => 
                mo1.MandantNummer.CompareTo(mo2.MandantNummer));

            return mandantList;
        }
        

        /// <summary>
        /// Builds the case file choice list the same way, keeping rows whose RA_RUBRUM, RA_AKTEN_NR
        /// and RA_REFERAT are non-null and whose short title is non-empty.
        /// </summary>
        public List<IAkteObject> GetAkteData()
        {
            var akteList = new List<IAkteObject>();
            var emptyObject = new EmptyAkteObject();
            akteList.Add(emptyObject);
            
            var j = 1;
            var dbRes = _dataAccess.GetAkteData();
            if(dbRes!=null)
            {
                foreach (DataRow dr in dbRes.Rows)
                    {
                        var a = new AkteObject();
                        if (dr["RA_RUBRUM"] != DBNull.Value && dr["RA_AKTEN_NR"] != DBNull.Value && dr["RA_REFERAT"] != DBNull.Value)
                        {
                            a.UniqueId = j;
                            a.AkteKurzRubrum = Convert.ToString(dr["RA_RUBRUM"]);
                            a.AkteNummer = Convert.ToString(dr["RA_AKTEN_NR"]);
                            a.AkteReferat = Convert.ToString(dr["RA_REFERAT"]);
                            if (!string.IsNullOrEmpty(a.AkteKurzRubrum))
                            {
                                akteList.Add(a);
                                j++;
                            }
                        }
                    }
                    dbRes.Dispose();
            }
                
            // Compares case numbers as strings, not numbers, so "10" sorts before "9"; the
            // placeholder's number is "0".
            akteList.Sort((ao1, ao2)=>
            {
                return ao1.AkteNummer.CompareTo(ao2.AkteNummer);
            });

            return akteList;
        }
        

        /// <summary>
        /// Builds the order choice list without a DBNull check: Convert.ToString turns a null
        /// column into an empty string, so a row with a null AUFTRAG_BEZ is dropped by the
        /// emptiness test while a null AUFTRAG_AJ_NR is kept as an empty number.
        /// </summary>
        public List<IAuftragObject> GetAuftragData()
        {
            var auftragList = new List<IAuftragObject>();
            var emptyObject = new EmptyAuftragObject();
            auftragList.Add(emptyObject);
        
            var j = 1;
            var dbRes = _dataAccess.GetAuftragData();
            if (dbRes != null)
            {
                foreach (DataRow dr in dbRes.Rows)
                {
                    var a = new AuftragObject();
                    a.UniqueId = j;
                    a.AuftragNummer = Convert.ToString(dr["AUFTRAG_AJ_NR"]);
                    a.AuftragBezeichnung = Convert.ToString(dr["AUFTRAG_BEZ"]);
                    if (!string.IsNullOrEmpty(a.AuftragBezeichnung))
                    {
                        auftragList.Add(a);
                        j++;
                    }
                }
                dbRes.Dispose();
            }

            auftragList.Sort((ao1, ao2)=>
            {
                return ao1.DisplayValue.CompareTo(ao2.DisplayValue);
            });

            return auftragList;
        }
        
        /// <summary>
        /// Builds the archive area list from ARP_BEREICH_ID and ARP_BEREICH_BEZ, dropping rows
        /// whose name is null or empty and sorting by DisplayValue, as GetAuftragData does.
        /// </summary>
        public List<IBereichObject> GetBereichData()
        {
            var bereichList = new List<IBereichObject>();
            var emptyObject = new EmptyBereichObject();
            bereichList.Add(emptyObject);
                
            var j = 1;
            var dbRes = _dataAccess.GetBereichData();
            if (dbRes != null)
            {
                foreach (DataRow dr in dbRes.Rows)
                {
                    var a = new BereichObject();
                    a.UniqueId = j;
                    a.BereichId = Convert.ToString(dr["ARP_BEREICH_ID"]);
                    a.BereichBezeichnung = Convert.ToString(dr["ARP_BEREICH_BEZ"]);
                    if (!string.IsNullOrEmpty(a.BereichBezeichnung))
                    {
                        bereichList.Add(a);
                        j++;
                    }
                }
                dbRes.Dispose();
            }
                
            bereichList.Sort((bo1, bo2 )=>
            {
                return bo1.DisplayValue.CompareTo(bo2.DisplayValue);
            });

            return bereichList;
        }

        /// <summary>
        /// Same pattern for archive folders from ARP_ORDNER_ID and ARP_ORDNER_BEZ; OrdnerObject
        /// builds its condition from the name only, so the id is carried but does not filter.
        /// </summary>
        public List<IOrdnerObject> GetOrdnerData()
        {
            var ordnerList = new List<IOrdnerObject>();
            var emptyObject = new EmptyOrdnerObject();
            ordnerList.Add(emptyObject);
            var j = 1;
            var dbRes = _dataAccess.GetOrdnerData();
            if (dbRes != null)
            {
                foreach (DataRow dr in dbRes.Rows)
                {
                    var a = new OrdnerObject();
                    a.UniqueId = j;
                    a.OrdnerId = Convert.ToString(dr["ARP_ORDNER_ID"]);
                    a.OrdnerBezeichnung = Convert.ToString(dr["ARP_ORDNER_BEZ"]);
                    if (!string.IsNullOrEmpty(a.OrdnerBezeichnung))
                    {
                        ordnerList.Add(a);
                        j++;
                    }
                }
                dbRes.Dispose();
            }
                
            ordnerList.Sort((oo1, oo2) =>
            {
                return oo1.DisplayValue.CompareTo(oo2.DisplayValue);
            });

            return ordnerList;
        }
        
        /// <summary>
        /// Same pattern for registers from ARP_REGISTER_ID and ARP_REGISTER_BEZ; as with folders,
        /// only the name enters the filter condition.
        /// </summary>
        public List<IRegisterObject> GetRegisterData()
        {
            var registerList = new List<IRegisterObject>();
            var emptyObject = new EmptyRegisterObject();
            registerList.Add(emptyObject);

            var j = 1;
            var dbRes = _dataAccess.GetRegisterData();
            if (dbRes != null)
            {
                foreach (DataRow dr in dbRes.Rows)
                {
                    var a = new RegisterObject();
                    a.UniqueId = j;
                    a.RegisterId = Convert.ToString(dr["ARP_REGISTER_ID"]);
                    a.RegisterBezeichnung = Convert.ToString(dr["ARP_REGISTER_BEZ"]);
                    if (!string.IsNullOrEmpty(a.RegisterBezeichnung))
                    {
                        registerList.Add(a);
                        j++;
                    }
                }
                dbRes.Dispose();
            }
                
            registerList.Sort((ro1, ro2) =>
            {
                return ro1.DisplayValue.CompareTo(ro2.DisplayValue);
            });

            return registerList;
        }

        /// <summary>
        /// Picks the text-field object by the columns DataAccess reports. BETREFF is checked first,
        /// so it wins when both columns exist, and BUCHUNGSTEXT alone gives a BuchungstextObject.
        /// With neither column a BemerkungObject is the fallback, and each result starts with
        /// UniqueId 0 and empty text.
        /// </summary>
        public ITextBoxObject GetText()
        {
            if (_dataAccess.ContainsColumn("BETREFF"))
            {
                return new BemerkungObject()
                {
                    UniqueId = 0, Text = ""
                };
            }
            if (_dataAccess.ContainsColumn("BUCHUNGSTEXT"))
            {
                return new BuchungstextObject()
                {
                    UniqueId = 0, Text = ""
                };
            }
            return new BemerkungObject()
            {
                UniqueId = 0, Text = ""
            };
        }

        /// <summary>
        /// Returns a fresh full-text object with UniqueId 0 and empty text, independent of the
        /// loaded data.
        /// </summary>
        public IVolltextObject GetVolltext()
        {
            return new VolltextObject()
            {
                UniqueId = 0, Volltext = ""
            };
        }

        /// <summary>
        /// Returns a date object preset to the current time but with IsActive false, so it starts
        /// inactive.
        /// </summary>
        public IDateObject GetDate()
        {
            return new DateObject()
            {
                UniqueId = 0, DokumentDatum = DateTime.Now, IsActive = false
            };
        }

        /// <summary>
        /// Builds the display tree for one document folder; a null or empty path gives an empty,
        /// untagged TreeNode. Otherwise the root shows the folder name unchanged, keeps its numeric
        /// prefix only in the tag's Order, and is filled recursively. The folder must exist,
        /// because listing the entries of a missing directory throws.
        /// </summary>
        public TreeNode SelectedDocumentStructure(string documentPath)
        {
            if (string.IsNullOrEmpty(documentPath))
            {
                return new TreeNode();
            }

            var dirInfo = new DirectoryInfo(documentPath);
            var order = GetOrderNumberAndRemainingFilename(dirInfo.Name);

            var treeview = new TreeNode(dirInfo.Name)
            {
                Tag = new RootDocumentTreeEntry
                {
                    DirectoryInfo = dirInfo,
                    Order = order.Key
                }
            };

            DetermineAndAddSubStructure(treeview);

            return treeview;
        }

        /// <summary>
        /// Recursively adds children below parent, whose Tag must be an IDirectoryDocumentTreeEntry
        /// or the cast throws. Folders other than a root with revisions get their subfolders first,
        /// each expanded depth-first, then their files. Both keep the order the file system returns
        /// them in, with the parsed prefix stored in Order.
        /// </summary>
        private void DetermineAndAddSubStructure(TreeNode parent)
        {
            var parentObject = (IDirectoryDocumentTreeEntry) parent.Tag;

            // Determine the revisions
            if (parent.Tag is RootDocumentTreeEntry)
            {
                // Only a root tag is asked for revision directories; revision and subfolder nodes
                // skip this block and go straight to the folder listing below.
                var revDirectories = _dataAccess.GetRevisionDirectories(parentObject.DirectoryInfo.FullName);

                if (revDirectories.Count > 0)
                {
                    foreach (var revDirectory in revDirectories)
                    {
                        var tag = new RevisionDocumentTreeEntry
                        {
                            DirectoryInfo = new DirectoryInfo(revDirectory.Value),
                            Revision = revDirectory.Key
                        };
                        // Revision nodes show the folder name with underscores turned into spaces,
                        // e.g. "Rev_2" becomes "Rev 2"; no prefix is parsed here, because the
                        // revision comes from the dictionary key.
                        var node = new TreeNode
                        {
                            Text = tag.DirectoryInfo.Name.Replace("_", " "),
                            Tag = tag
                        };

                        parent.Nodes.Add(node);

                        DetermineAndAddSubStructure(node);
                    }
                    // Stops here so a root with revisions lists only its revisions, not its own
                    // files and subfolders.
                    return;
                }
            }

            // No revisions determined, we have no rev dir, so we read all directories/files
            foreach (var subDirectory in parentObject.DirectoryInfo.GetDirectories())
            {
                var order = GetOrderNumberAndRemainingFilename(subDirectory.Name);
                var currentNode = new TreeNode()
                {
                    Text = order.Value,
                    Tag = new DirectoryDocumentTreeEntry
                    {
                        DirectoryInfo = subDirectory,
                        Order = order.Key
                    }
                };

                parent.Nodes.Add(currentNode);
                DetermineAndAddSubStructure(currentNode);
            }
                
            foreach (var file in parentObject.DirectoryInfo.GetFiles())
            {
                // Skips files named in the ExcludeList setting, by default the export's index,
                // custom property, new-fields and log files; the match is on the exact file name
                // and, as StringCollection.Contains compares with Equals, is case-sensitive.
                if (Settings.Default.ExcludeList.Contains(file.Name))
                {
                    continue;
                }

                var order = GetOrderNumberAndRemainingFilename(file.Name);
                var node = new TreeNode()
                {
                    Text = order.Value,
                    Tag = new FileDocumentTreeEntry
                    {
                        FileInfo = file,
                        Order = order.Key
                    }
                };

                parent.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Splits a leading number and underscore off a name: "03_Invoice.pdf" gives (3,
        /// "Invoice.pdf"), while "Invoice.pdf" or "_3.pdf" come back unchanged with a null order.
        /// Only the first underscore counts, so "1_2_x" gives (1, "2_x"), and a digit run beyond
        /// Int32 range makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        private KeyValuePair<int?, string> GetOrderNumberAndRemainingFilename(string fileName)
        {
            var match = Regex.Match(fileName, "^(?<order>\\d+)_(?<rest>.*)$", RegexOptions.Singleline);
            if (!match.Success)
            {
                return new KeyValuePair<int?, string>(null, fileName);
            }
            var number = Convert.ToInt32(match.Groups["order"].Value);
            var remainder = match.Groups["rest"].Value;
            
            return new KeyValuePair<int?, string>(number, remainder);
        }
        /// <summary>
        /// Joins the SearchString of every usable object with AND, hands the string to
        /// GetFilteredTable and sets only ResultSetFiltered. Null entries and empty SearchStrings
        /// are skipped, and any other entry must implement IBusinessObjectBase or the cast throws
        /// InvalidCastException.
        /// </summary>
        public ResultsetObject GetFilteredDataAnd(List<object> searchObjects)
        {
            var dataSet = new ResultsetObject();
            //Hands over the Searchconditions to the table
            var filterBuilder = new StringBuilder();
                    
            // Counts kept conditions rather than loop steps, so the first kept condition gets no
            // AND even after skipped entries. With "A" and "B" the filter becomes " ( A )  AND ( B
            // ) ", and the parentheses keep an OR inside one condition from binding across the
            // AND.
            var count = 0;
            foreach (var obj in searchObjects)
            {
                var criteria = ((IBusinessObjectBase)obj)?.SearchString;
                if (obj == null || string.IsNullOrEmpty(criteria))
                {
                    continue;
                }
                        
                if (count == 0)
                {
                    filterBuilder.Append(" ( " + criteria + " ) ");
                }
                else
                {
                    filterBuilder.Append(" AND ( " + criteria + " ) ");
                }

                count++;
            }
            dataSet.ResultSetFiltered = _dataAccess.GetFilteredTable(filterBuilder.ToString());
            return dataSet;
        }
        /// <summary>
        /// Same as GetFilteredDataAnd but joins with OR, e.g. " ( A )  OR ( B ) "; if nothing
        /// contributes, the filter string stays empty.
        /// </summary>
        public ResultsetObject GetFilteredDataOr(List<object> searchObjects)
        {

            var dataSet = new ResultsetObject();
            //Hands over the Searchconditions to the table
            var filterBuilder = new StringBuilder();
                    
            var count = 0;
            foreach (var obj in searchObjects)
            {
                var criteria = ((IBusinessObjectBase)obj)?.SearchString;
                if (obj == null || string.IsNullOrEmpty(criteria))
                {
                    continue;
                }

                if (count == 0)
                {
                    filterBuilder.Append(" ( " + criteria + " ) ");
                }
                else
                {
                    filterBuilder.Append(" OR ( " + criteria + " ) ");
                }
                count++;
            }

            dataSet.ResultSetFiltered = _dataAccess.GetFilteredTable(filterBuilder.ToString());
            return dataSet;
        }

        /// <summary>
        /// Reads one revision folder's metadata; a null or missing path returns an empty
        /// RevisionObject instead of throwing, and each of the two files is read only if it exists.
        /// </summary>
        public IRevisionObject GetRevisionDetails(string revisionDirectoryPath)
        {
            var revisionObject = new RevisionObject();

            if (revisionDirectoryPath == null || !Directory.Exists(revisionDirectoryPath))
            {
                return revisionObject;
            }
            
            var indexFile = Path.Combine(revisionDirectoryPath, "index.txt");
            if (File.Exists(indexFile))
            {
                revisionObject.IndexData = IndexFile.ReadFromFile(indexFile);
            }

            var customPropertyFile = Path.Combine(revisionDirectoryPath, "customProperties.txt");
            if (File.Exists(customPropertyFile))
            {
                var customProperties = IndexFile.ReadFromFile(customPropertyFile);

                if (customProperties.ContainsKey("svRevComment"))
                {
                    // The comment is trimmed; a key present with a null value leaves
                    // RevisionComment null.
                    revisionObject.RevisionComment = customProperties["svRevComment"]?.Trim();
                }
                if (customProperties.ContainsKey("svRevVersion"))
                {
                    var revisionNrString = customProperties["svRevVersion"]?.Trim();
                    // RevisionNr is set only when the trimmed text parses as an integer: " 4 "
                    // gives 4, while "4a" leaves the default.
                    if (int.TryParse(revisionNrString, out var revisionNr))
                    {
                        revisionObject.RevisionNr = revisionNr;
                    }
                }
            }

            return revisionObject;
        }
    }
}
