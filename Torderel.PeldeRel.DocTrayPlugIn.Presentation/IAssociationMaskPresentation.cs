/*
 * The index mask of the chambers and associations as its view shows it: the lists it offers and
 * the values chosen from them, the subject, dates and note, and the mask's extenders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.Extenders;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    /// <summary>
    /// Each list (IList or BindingList) is paired with a string Selected… property, so the choice
    /// is held as a string rather than as the item itself.
    /// </summary>
    public interface IAssociationMaskPresentation : INotifyPropertyChanged
    {
        IList<IMandant> Clients { get; }

        string SelectedClientNumber { get; set; }

        IList<IBereich> Bereich { get; }

        string SelectedBereich { get; set; }

        /// <summary>
        /// Ordner and Register are BindingLists, unlike the other lists, so a bound choice sees
        /// items being added or removed through ListChanged.
        /// </summary>
        BindingList<IOrdner> Ordner { get; }

        string SelectedOrdner { get; set; }

        BindingList<IRegister> Register { get; }

        string SelectedRegister { get; set; }

        string Topic { get; set; }

        DateTime? DocumentDate { get; set; }

        IList<IDocumentStatus> DocumentStatus { get; }

        string SelectedDocumentStatus { get; set; }

        IList<IBenutzer> DmsUsers { get; }

        string SelectedDmsUser { get; set; }

        IList<IBenutzer> DmsAuthors { get; }

        string SelectedDmsAuthor { get; set; }

        /// <summary>
        /// All the users to be notified are held as a single string, not as a list of selections.
        /// </summary>
        string SelectedNoticeUsersAsString { get; set; }

        IList<IAktenzeichen> ReferenceNumbers { get; }

        string SelectedReferenceNumber { get; set; }

        IList<IEreignis> Occasions { get; }

        string SelectedOccasion { get; set; }

        IList<ILehrgang> CoursesOfLecture { get; }

        string SelectedCourseOfLecture { get; set; }

        IList<IPerson> Persons { get; }

        string SelectedPerson { get; set; }

        IList<IPrioritaet> Priorities { get; }

        string SelectedPriority { get; set; }

        IList<IFundstelle> PlacesOfFinding { get; }

        string SelectedPlaceOfFinding { get; set; }

        DateTime? ReminderDate { get; set; }

        string Note { get; set; }

        /// <summary>
        /// Get-only, so a view can read whether the note may be edited but cannot change that; Note
        /// itself is writable.
        /// </summary>
        bool NoteEnabled { get; }

        /// <summary>
        /// The key under which the mask configuration for the index-data form is looked up.
        /// </summary>
        string IndexDataFormConfigurationKey { get; }

        ICollection<IExtender> Extenders { get; }
    }
}
