/*
 * The index mask of the companies as its view and its extenders' steps see it: the company,
 * business partner type and partner (and the browsing for one), the filing plan, subject, dates,
 * state, users and note, and the mask's extenders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.Extenders;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public interface ICompanyMaskPresentation : INotifyPropertyChanged
    {
        IList<IMandant> Companies { get; }

        string SelectedCompany { get; set; }

        BindingList<IBusinessPartnerType> BusinessPartnerTypes { get; }

        string SelectedBusinessPartnerType { get; set; }

        BindingList<IDmsBaseField> BusinessPartners { get; }

        string SelectedBusinessPartner { get; set; }

        /// <summary>Lets the user browse for a business partner of the selected company and selects it.</summary>
        void SelectBusinessPartnerByBrowsing();

        IList<IBereich> Bereich { get; }

        string SelectedBereich { get; set; }

        BindingList<IOrdner> Ordner { get; }

        string SelectedOrdner { get; set; }

        BindingList<IRegister> Register { get; }

        string SelectedRegister { get; set; }

        string Topic { get; set; }

        DateTime? DocumentInboundDate { get; set; }

        DateTime? DocumentOutboundDate { get; set; }

        IList<IDocumentStatus> DocumentStatus { get; }

        string SelectedDocumentStatus { get; set; }

        IList<IBenutzer> DmsUsers { get; }

        string SelectedDmsUser { get; set; }

        string SelectedNoticeUsersAsString { get; set; }

        DateTime? ReminderDate { get; set; }

        string Note { get; set; }

        bool NoteEnabled { get; }

        string IndexDataFormConfigurationKey { get; }

        ICollection<IExtender> Extenders { get; }

        /// <summary>The archive fields of the mask's values (for the document with this id).</summary>
        Dictionary<string, string> BuildCompanyArchiveData(Guid? documentGuid = null);
    }
}
