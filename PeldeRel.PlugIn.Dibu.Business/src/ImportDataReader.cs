/*
 * Reads an XML index file lazily and yields one DibuImportData per "dokument" element, with every
 * file path made absolute against the index file's folder. ReadImportData checks that the file
 * exists and then chains three lazy stages. StreamDocumentElements pulls elements one at a time
 * from an XmlReader, ImportDataBuilder.BuildImportData turns each element into data, and
 * MakeFullQualifiedFileNames rewrites the paths as each item passes through. Nothing is read until
 * the caller enumerates the result, and each new enumeration opens and reads the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Torderel.Framework.PlugInModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Implements a service for reading DiBu.
    /// </summary>
    [ServiceAttribute(typeof(IImportDataReader))]
    public class ImportDataReader : IImportDataReader
    {
        /// <summary>
        /// Reads the import data from the specified path.
        /// </summary>
        /// <param name="path">The path to the input xml file, eg. DMSImport.xml.</param>
        /// <returns>An enumerable list of <see cref="DibuImportData"/>.</returns>
        public IEnumerable<DibuImportData> ReadImportData(string path)
        {
            // ReadImportData is not an iterator, so this check runs at call time, while the
            // XmlReader opens only once the result is enumerated.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Index file not found: " + path);
            }

            string currentDirectory = Path.GetDirectoryName(path);

            IEnumerable<XElement> documentElements = StreamDocumentElements(path);
            IEnumerable<DibuImportData> rawImportData = documentElements.Select(ImportDataBuilder.BuildImportData);
            return MakeFullQualifiedFileNames(rawImportData, currentDirectory);
        }

        /// <summary>
        /// Makes all file names from the passed <paramref name="rawImportData"/> from
        /// relative to full qualified file names.
        /// </summary>
        /// <param name="rawImportData">A collection of raw <see cref="DibuImportData"/> instance.</param>
        /// <param name="directoryName">The current directory name.</param>
        /// <returns>Collection of full qualified <see cref="DibuImportData"/> instance.</returns>
        private static IEnumerable<DibuImportData> MakeFullQualifiedFileNames(IEnumerable<DibuImportData> rawImportData, string directoryName)
        {
            foreach (DibuImportData data in rawImportData)
            {
                foreach (DibuFileInfo file in data.Files)
                {
                    // Path.Combine returns file.Path unchanged when it is already rooted, so
                    // absolute entries pass through as they are. The DibuFileInfo objects are
                    // changed in place.
                    file.Path = Path.Combine(directoryName, file.Path);
                }

                yield return data;
            }
        }

        /// <summary>
        /// Streams all document <see cref="XElement"/> of the input file.
        /// </summary>
        /// <param name="path">The path to the input xml file, eg. DMSImport.xml.</param>
        /// <returns>Streamed document elements from the specified input file.</returns>
        private static IEnumerable<XElement> StreamDocumentElements(string path)
        {
            const string DocumentElementName = "dokument";

            using (XmlReader reader = XmlReader.Create(path))
            {
                // XNode.ReadFrom leaves the reader on the node after the element, and that node
                // may already be the next "dokument". Checking reader.Name first keeps
                // ReadToFollowing from skipping past it.
                while (reader.Name == DocumentElementName || reader.ReadToFollowing(DocumentElementName))
                {
                    yield return (XElement)XNode.ReadFrom(reader);
                }
            }
        }
    }
}
