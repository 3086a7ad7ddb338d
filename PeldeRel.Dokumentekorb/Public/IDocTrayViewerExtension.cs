/*
 * A document tray plug-in's targets of the viewer's live text recognition: the tray offers them
 * (id and caption) and hands the text recognised for a target back to the plug-in.
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayViewerExtension
    {
        IDictionary<string, string> GetLiveOcrTargets();

        void ProcessLiveOcrResult(string targetId, string content);
    }
}
