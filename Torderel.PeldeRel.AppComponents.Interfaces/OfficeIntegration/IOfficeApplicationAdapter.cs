/*
 * The office integration's view of one Office application (Word, Excel, PowerPoint, Outlook): its
 * native application object and name, the events it passes to the use cases, the file types and
 * save formats it knows, opening a file, and the use cases its ribbon buttons start on the active
 * document.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeApplicationAdapter : IDisposable
    {
        object NativeApplication { get; set; }

        string ApplicationName { get; }

        OiApplication Application { get; }

        void SubscribeOfficeIntegrationEvents();

        void UnsubscribeOfficeIntegrationEvents();

        string GetDefaultSaveExtension();

        string GetMacroSaveExtension();

        void ToggleEvents(bool enableEvents);

        bool IsFileSupported(string fullFileName);

        void OpenDocument(string fullFileName);

        string GetInitialStartupString(string name);

        void QueryDocument();

        void ArchiveActiveDocument();

        void ArchiveNewDocument();

        void AddToDocument();

        void InsertLink();

        object GetSaveFormatFromExtension(string saveAsFullFileName);

        IDisposable GuardLongRunningActions();

        void SetCaption(string caption);
    }
}
