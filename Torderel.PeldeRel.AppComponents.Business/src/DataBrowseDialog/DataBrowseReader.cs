/*
 * Base of the picker readers: the DMS records of one kind (through the data layer) whose texts
 * contain the search text (ignoring case; an empty text finds every record), narrowed to the
 * records of a client when the picker's filter record is a client. Records marked deleted
 * (SysIndexState 65000 and above) are not found, where the record has that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    public abstract class DataBrowseReader<TDto> where TDto : class, IDmsBaseDto
    {
        private readonly WorkItem workItem;

        protected DataBrowseReader(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>The texts of a record that the search text is looked for in.</summary>
        protected abstract IEnumerable<string> Texts(TDto record);

        /// <summary>The number of the client the record belongs to, or null when it belongs to none.</summary>
        protected virtual string ClientNumber(TDto record)
        {
            return null;
        }

        /// <summary>Whether the record is marked deleted.</summary>
        protected virtual bool IsDeleted(TDto record)
        {
            return false;
        }

        protected IList<TDto> Find(string filter, object filterDto)
        {
            string clientNumber = (filterDto as IClient)?.Number;
            return workItem.Services.Get<IDmsDataModelAccessService>(true).AsDataModelAccess<TDto>().Read()
                           .Where(record => !IsDeleted(record))
                           .Where(record => clientNumber == null || ClientNumber(record) == clientNumber)
                           .Where(record => string.IsNullOrEmpty(filter) ||
                                            Texts(record).Any(text => text != null && text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0))
                           .ToList();
        }
    }
}
