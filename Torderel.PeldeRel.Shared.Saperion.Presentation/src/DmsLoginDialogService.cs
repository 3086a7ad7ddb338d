/*
 * Shows the login dialog modally and keeps the entered user name and password as credentials on
 * this service instance, for later retrieval through GetCredentials.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IDmsLoginDialogService))]
    public sealed class DmsLoginDialogService : IDmsLoginDialogService
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception is extremely unlikely")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Zum Bereinigen von Objekten alle Verweise entfernen"), SuppressMessage("Microsoft.Security", "CA2114:MethodSecurityShouldBeAField"), SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
        public bool ShowLoginDialog()
        {
            Presentation.DmsLoginDialogForm dialog = null;
            try
            {
                dialog = new Presentation.DmsLoginDialogForm();

                DialogResult result = dialog.ShowDialog();
                // Only OK stores credentials. Cancel, Escape or closing the window clears them, so
                // a later cancelled attempt discards credentials from an earlier one.
                if (result == DialogResult.OK)
                {

                    // UserName and Password are read here, before the finally block disposes the
                    // dialog.
                    this.Credentials = new DmsCredentials() { UserName = dialog.UserName, Password = dialog.Password };
                    return true;
                }
                else
                {
                    this.Credentials = null;
                    return false;
                }
            }
            finally
            {
                dialog?.Dispose();
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2112:SecuritySensitiveTypesShouldNotBeBoundToReferenceTypedFields")]
        public DmsCredentials GetCredentials()
        {
            // Throws unless the most recent ShowLoginDialog call ended with OK.
            if (this.Credentials == null)
            {
                throw new DmsPresentationException("NO credentials present!");
            }

            return this.Credentials;
        }

        /// <summary>
        /// Replaced on every ShowLoginDialog call; stays null until a call ends with OK.
        /// </summary>
        private DmsCredentials Credentials { get; set; }
    }
}
