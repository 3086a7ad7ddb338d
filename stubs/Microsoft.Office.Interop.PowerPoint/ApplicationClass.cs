/*
 * Stand-in for PowerPoint itself (the coclass Microsoft.Office.Interop.PowerPoint.ApplicationClass),
 * a plain host program without a window (its handle is 0): it keeps its open presentations (the
 * last opened one is active) and raises PowerPoint's events when a presentation is opened, saved
 * or closed. Quitting closes every presentation.
 */
using System;
using System.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Presentations = new PresentationsClass(this);
        }

        public event EApplication_PresentationOpenEventHandler PresentationOpen;

        public event EApplication_PresentationCloseEventHandler PresentationClose;

        public event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;

        public string Name => "Microsoft PowerPoint";

        public string Path => AppDomain.CurrentDomain.BaseDirectory;

        public string Version => "16.0";

        public int HWND => 0;

        public Presentations Presentations { get; }

        public Presentation ActivePresentation => ((PresentationsClass)Presentations).Items.LastOrDefault();

        public void Quit()
        {
            foreach (var presentation in ((PresentationsClass)Presentations).Items.ToList())
                presentation.Close();
        }

        internal void RaisePresentationOpen(Presentation presentation)
        {
            PresentationOpen?.Invoke(presentation);
        }

        internal void RaisePresentationClose(Presentation presentation)
        {
            PresentationClose?.Invoke(presentation);
        }

        internal bool RaisePresentationBeforeSave(Presentation presentation)
        {
            var cancel = false;
            PresentationBeforeSave?.Invoke(presentation, ref cancel);
            return cancel;
        }
    }
}
