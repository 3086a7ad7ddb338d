/*
 * A step of the invoice approval in the company mask: its key, caption and number, the user who
 * approves it (chosen from the users not yet given another step), whether it is checked and may
 * be checked, and the approval information filed with the document.
 */
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IInvoiceControlStep : INotifyPropertyChanged
    {
        string Key { get; set; }

        string Caption { get; set; }

        int Number { get; set; }

        bool SetResponsible { get; set; }

        string SelectedControlUser { get; set; }

        BindingList<IBenutzer> ControlUsers { get; }

        void ExcludeUser(IBenutzer employee);

        void ResetUsers();

        bool StepChecked { get; set; }

        bool StepCheckable { get; }

        IInvoiceProcess ActiveInvoiceProcess { get; set; }

        string ArchiveInfo { get; set; }
    }
}
