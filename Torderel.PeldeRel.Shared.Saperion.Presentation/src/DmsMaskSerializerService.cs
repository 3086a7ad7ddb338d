/*
 * Turns a mask into an PeldeRelMaskModel, preferring a cached XML copy of the model over re-reading
 * the mask definition file. SerializeMaskInformation derives two paths in one folder under the
 * roaming application-data folder from the mask name. It checks that the definition file exists,
 * then either deserializes the cache or makes sure the definition is XML, parses it with ReadXml,
 * hands the document to SaperionMaskDefinitionHandler and writes the result back as the new cache.
 * File checks go through the lazily resolved file services provider, except the XML sniffing in
 * IsSaperionMaskFileXml, which uses the file system directly. Every failure is recorded and ends
 * in the model built so far rather than in an exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof (IDmsMaskSerializerService))]
    public class DmsMaskSerializerService : IDmsMaskSerializerService
    {
        #region Consts

        /// <summary>
        /// These parts are combined by the two Build helpers; both files sit in the same folder, so
        /// the cache and the mask file differ only by prefix and extension.
        /// </summary>
        private const string PeldeRelFolder         = "PELDEREL";
        private const string SaperionCacheFolder    = "SysFileCache";
        private const string SaperionMaskfileEnding = ".QBE";
        private const string TorderelCacheFilePrefix   = "Torderel_Cached_";
        private const string TorderelCacheFileEnding   = ".xml";

        #endregion

        #region Properties

        private IFileServicesProvider _fileServicesProvider;
        private IFileServicesProvider FileServicesProvider
        {
            get
            {
                // Resolved from DmsServiceProvider on first access and kept in the field for the
                // lifetime of the instance.
                return _fileServicesProvider ?? (_fileServicesProvider = DmsServiceProvider.GetService<IFileServicesProvider>());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty model for a null mask, an empty mask name, a missing definition file or
        /// a failure before any model was read; the returned model is the cached or freshly read
        /// one otherwise, even when writing the cache fails afterwards.
        /// </summary>
        public PeldeRelMaskModel SerializeMaskInformation(IMask nativeMask)
        {
            var result = new PeldeRelMaskModel();

            if (nativeMask == null)
            {
                return result;
            }

            // Both paths are empty when the mask name is null or empty; the empty definition path
            // stops processing at the existence check below, so the empty cache path is never
            // opened.
            var saperionFileName = BuildSaperionFullFileName(nativeMask.Name);                  // %APPDATA%\PELDEREL\SysFileCache\{Maskname}.QBE
            var torderelCacheFileName = BuildTorderelFullFileName(nativeMask.Name);                  // %APPDATA%\PELDEREL\SysFileCache\Torderel_Cached_{Maskname}.xml

            using(var recScope = DmsRecorder.RecordScope(Reasons.Deserialization, OpCodes.SaperionMaskSerialization.SerializeMaskInformation, "Mask to serialize: {0}", nativeMask.Name))
            {
                try
                {
                    recScope.RecordInformation("Expected saperion filepath: '{0}'", saperionFileName);
                    recScope.RecordInformation("Expected cachefile path: '{0}'", torderelCacheFileName);
                  
                    if (!string.IsNullOrEmpty(saperionFileName) && FileServicesProvider.Exists(saperionFileName))
                    {
                        recScope.RecordInformation("File containing mask-information found");

                        // One serializer serves both the cache read and the cache write, so the
                        // cache file holds exactly the XmlSerializer shape of PeldeRelMaskModel.
                        var serializer = new XmlSerializer(typeof(PeldeRelMaskModel));
                        
                        // Is there already a cache-file, and if so is it up to date?
                        if (FileServicesProvider.Exists(torderelCacheFileName) && FileServicesProvider.IsFirstFileNewer(torderelCacheFileName, saperionFileName))
                        {
                            recScope.RecordInformation("Cache-File found and it's newer - proceed using cached information");

                            // Deserialize from cache
                            using(var deSerializeStream = new FileStream(torderelCacheFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                // A cache that cannot be deserialized throws here; the catch below
                                // records it, result stays the empty model from the start, and the
                                // cache file is left as it was.
                                result = serializer.Deserialize(deSerializeStream) as PeldeRelMaskModel;
                            }
                        }
                        else
                        {
                            recScope.RecordInformation("Cache file either does not exist or is outdated - proceed serializing mask and updating cache");

                            // Go and read the mask-file, but first check if it's in xml-format since we cannot read the binary one
                            if (!IsSaperionMaskFileXml(saperionFileName))
                            {
                                recScope.RecordInformation("Trying to write the mask as xml");
                                // ReadXml below can only parse XML, so a non-XML definition must
                                // be converted before reading; IsSaperionMaskFileXml also answers
                                // false when it cannot read the file, which leads here as well.
                                nativeMask.SaveAsXml();
                                recScope.RecordInformation("Mask saved as xml");
                            }

                            // Malformed content makes ReadXml or the handler throw, so control
                            // jumps to the catch with result still empty and no cache is written.
                            var xml = ReadXml(saperionFileName);                                                                                // Read saperion-file
                            var saperionMaskHandler = new SaperionMaskDefinitionHandler(xml);
                            result = saperionMaskHandler.ReadMaskInformation();

                            // Write the cache-file
                            using (var cacheWriteStream = new FileStream(torderelCacheFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                            {
                                // Reached only after the handler succeeded, so a failed parse
                                // never replaces an older cache; FileMode.Create truncates an
                                // existing outdated cache, and FileShare.Read lets others read
                                // while it is written.
                                recScope.RecordInformation("Writing cache file to: '{0}'", torderelCacheFileName);
                                serializer.Serialize(cacheWriteStream, result);
                            }
                        }
                    }
                    else
                    {
                        recScope.RecordInformation("Saperion filename for mask is empty or file does not exist - EXITING!");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions stop here after being recorded, so callers never see them; result
                    // keeps whatever was assigned before the failure.
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.SerializeMaskInformation, ex);
                }

                recScope.SetScopeReturnValue(result);
            }
            return result;
        }

        /// <summary>
        /// Loads with DTDs prohibited and no resolver, so a document carrying a DTD fails to load
        /// and no external resource is fetched; comments, whitespace and processing instructions
        /// are dropped, and character checking is off. The file is read as UTF-8 unless a byte
        /// order mark names another encoding.
        /// </summary>
        private XmlDocument ReadXml(string saperionFileName)
        {
            var xmlDoc = new XmlDocument();
            var xmlReaderSettings = new XmlReaderSettings
            {
                CheckCharacters                 = false,
                IgnoreComments                  = true,
                IgnoreWhitespace                = true,
                IgnoreProcessingInstructions    = true,
                ValidationType                  = ValidationType.None,
                XmlResolver                     = null,
                DtdProcessing                   = DtdProcessing.Prohibit
            };

            using (var streamReader = new StreamReader(saperionFileName, Encoding.UTF8))
            {
                using (var xmlReader = XmlReader.Create(streamReader, xmlReaderSettings))
                {
                    // Load the document
                    xmlDoc.Load(xmlReader);
                }
            }

            // return document
            return xmlDoc;
        }

        /// <summary>
        /// Counts the file as XML only when its first line starts with "&lt;?xml" in any letter
        /// case; a file whose declaration is missing or follows a blank line counts as non-XML, as
        /// does any read error, since the catch returns false.
        /// </summary>
        private bool IsSaperionMaskFileXml(string saperionFileName)
        {
            var result = false;

            try
            {
                if (!string.IsNullOrEmpty(saperionFileName) && File.Exists(saperionFileName))
                {
                    using (var reader = new StreamReader(saperionFileName))
                    {
                        var firstLine = reader.ReadLine();
                        if (!string.IsNullOrEmpty(firstLine) && firstLine.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                        {
                            result = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.IsSaperionMaskFileXml, ex);
                result = false;
            }
            
            return result;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Builds the filename to the fileName which SMOD creates (the XML format->'FirstRun')
        /// </summary>
        private string BuildSaperionFullFileName(string maskName)
        {
            // Example: mask name "Rechnung" gives "Rechnung.QBE" inside PELDEREL\SysFileCache under
            // the roaming application-data folder of the current user.
            if (string.IsNullOrEmpty(maskName))
            {
                return string.Empty;
            }

            var fileName = maskName + SaperionMaskfileEnding;                   // O32100Journale.QBE

            var dataPath    = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PeldeRelFolder);
            var cachePath   = Path.Combine(dataPath, SaperionCacheFolder);

            return Path.Combine(cachePath, fileName);
        }

        /// <summary>
        /// Builds the filename of the cache file holding the serialized mask information
        /// </summary>
        private string BuildTorderelFullFileName(string maskName)
        {
            // Same folder as BuildSaperionFullFileName, so "Rechnung" yields
            // "Torderel_Cached_Rechnung.xml" next to "Rechnung.QBE".
            if (string.IsNullOrEmpty(maskName))
            {
                return string.Empty;
            }

            var fileName = TorderelCacheFilePrefix + maskName + TorderelCacheFileEnding;      // Torderel_Cached_O32100Journale.xml

            var dataPath    = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PeldeRelFolder);
            var cachePath   = Path.Combine(dataPath, SaperionCacheFolder);

            return Path.Combine(cachePath, fileName);
        }

        #endregion
    }
}
