/*
 * The status of a check plug-in that the data-quality tool reads: the plug-in's id, whether it runs
 * package by package (PackageSize document numbers after CurrentDocumentPosition at a time), the
 * archives it checks with their finished flags, and its errors and completion. The tool advances
 * the position and finishes the archives; the plug-in only reads them.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolPlugInStatus
    {
        public int PlugInId { get; set; }

        public bool ExecuteByPackage { get; set; }

        public int PackageSize { get; set; }

        public int CurrentDocumentPosition { get; set; }

        public IList<DQToolArchivSetup> ArchiveSetup { get; } = new List<DQToolArchivSetup>();

        public IList<Exception> PlugInExceptions { get; } = new List<Exception>();

        public bool HasErrors { get; set; }

        public bool IsCompleted { get; set; }
    }
}
