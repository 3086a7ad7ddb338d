/*
 * Stand-in for PowerPoint's open presentations: Open reads a file into a new presentation and
 * raises PresentationOpen.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Open ignores the Untitled and WithWindow arguments, which PowerPoint honors, and opens no
    /// window.
    /// </summary>
    public sealed class PresentationsClass : Presentations
    {
        private readonly ApplicationClass application;

        internal PresentationsClass(ApplicationClass application)
        {
            this.application = application;
        }

        internal List<Presentation> Items { get; } = new List<Presentation>();

        public int Count => Items.Count;

        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var fullName = Path.GetFullPath(FileName);
            var presentation = new PresentationClass(application, fullName, File.ReadAllBytes(fullName), ReadOnly);
            Items.Add(presentation);
            application.RaisePresentationOpen(presentation);
            return presentation;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }
    }
}
