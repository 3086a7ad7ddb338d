/*
 * Stand-in for the master-data system's client editor (ISddEditManager): the editor is not
 * installed here, so opening it says so and no client is created or changed.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(ISddEditManager))]
    public class SddEditManager : ISddEditManager
    {
        public void ShowSddEditorCreateClient()
        {
            MessageBox.Show("Der Editor der Stammdaten ist nicht installiert.");
        }

        public void ShowSddEditorChangeClient(Guid clientId)
        {
            MessageBox.Show("Der Editor der Stammdaten ist nicht installiert.");
        }

        public void DetachEvents()
        {
        }
    }
}
