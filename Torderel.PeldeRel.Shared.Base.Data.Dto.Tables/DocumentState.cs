/*
 * The stored form of a document state (Dokumentstatus): each mapped property is stored in the
 * column of N_DOKU_STATUS its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IDocumentState))]
    public sealed class DocumentState : DmsBaseDto, IDocumentState
    {
        /// <summary>
        /// The base constructor only names the table; no value is stored, so each property reads
        /// the default of its type until assigned.
        /// </summary>
        public DocumentState() : base("N_DOKU_STATUS")
        {
        }

        /// <summary>
        /// Every property goes through the base Get and Set, keyed by its own name; Set stores the
        /// value and marks the state modified only when the new value differs from the stored one.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("DOKU_STATUS_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DOKU_STATUS_KONTEXT")]
        public string Context { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Colour is kept as an int; a new state reads 0, so setting 0 first does not mark it
        /// modified.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_KOLI")]
        public int Colour { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// Both flags read false until set; assigning false to a new state leaves it unmodified,
        /// while assigning true marks it.
        /// </summary>
        [DmsDataModelMapping("DOKU_STATUS_STANDARD")]
        public bool IsDefault { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("DOKU_STATUS_REIHENFOLGE")]
        public int Order { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("DOKU_STATUS_NICHTEDITIERBAR")]
        public bool IsNotEditable { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }
    }
}
