/*
 * Stores named string settings and adds typed helpers on top: timestamps written in a fixed
 * millisecond format, and integers that fall back to a default and store it. All reads and writes
 * go through a lazily cached IProperty accessor taken from the work item's
 * IDmsDataModelAccessService. Each setter first reads the entry by name. It then either updates
 * that entry or creates a new DTO and inserts it. The integer getter can write to storage as a
 * side effect of reading, so calling it is not read-only.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Class represents a service for managing properties.
    /// </summary>
    [Service(typeof(IPropertyPersistenceService))]
    public sealed class PropertyPersistenceService : IPropertyPersistenceService
    {
        /// <summary>
        /// Work item supplying the data model access service; the two caches below are filled on
        /// first use.
        /// </summary>
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IProperty> _propertyDataModelAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyPersistenceService"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public PropertyPersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>
        /// Gets the dataModelAccessService
        /// </summary>
        /// <value>The dataModelAccessService</value>
        private IDmsDataModelAccessService DataModelAccessService
        {
            // Unlike the other persistence services, passes true to the service lookup; the result
            // is cached once it is non-null.
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>(true)); }
        }

        /// <summary>
        /// Gets the properties data model access service
        /// </summary>
        private IDmsDataModelAccess<IProperty> PropertyDataModelAccess
        {
            // Every public method reaches storage through this accessor, so the first call
            // resolves both services.
            get { return _propertyDataModelAccess ?? (_propertyDataModelAccess = DataModelAccessService.AsDataModelAccess<IProperty>()); }
        }

        /// <summary>
        /// returns all properties.
        /// </summary>
        /// <returns>
        /// list of properties or empty list
        /// </returns>
        public IEnumerable<IProperty> GetProperties()
        {
            try
            {
                // Returns Read's result directly, with no name or SysIndexState filter.
                return PropertyDataModelAccess.Read();
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all properties.", ex);
            }
        }

        /// <summary>
        /// returns property with name.
        /// </summary>
        /// <param name="name">the name of the property to read</param>
        /// <returns>a property</returns>
        public IProperty GetPropertyByName(string name)
        {
            try
            {
                // Filters only on Name, with no SysIndexState condition; a null name goes into the
                // filter as is, and the name is appended to either wrapped error message.
                return PropertyDataModelAccess.ReadSingle(c => c.Name == name);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading property by name : " + name, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading property by name : " + name, ex);
            }
        }

        /// <summary>
        /// set the value of property
        /// </summary>
        /// <param name="name">the name of the property to set</param>
        /// <param name="value">the value of the property to set</param>
        public void SetProperty(string name, string value)
        {
            try
            {
                // Read then write: an existing entry is updated in place, otherwise a new one is
                // inserted. GetPropertyByName, UpdateProperty and InsertProperty already wrap
                // their data access errors as DmsBusinessException, which the catch below does not
                // intercept.
                IProperty property = GetPropertyByName(name);
                if (property != null)
                {
                    property.Value = value;
                    UpdateProperty(property);
                }
                else
                {
                    // ReSharper disable PossibleNullReferenceException
                    property = DmsServiceProvider.GetDto<IProperty>();
                    // ReSharper restore PossibleNullReferenceException
                    property.Name = name;
                    property.Value = value;
                    // A fresh DTO from DmsServiceProvider.GetDto receives only name and value
                    // before it is inserted.
                    InsertProperty(property);
                }
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting or updating a property by name : " + name, ex);
            }
        }

        /// <summary>
        /// set with name the date time now as value with milliseconds
        /// </summary>
        /// <param name="name">the name of the date time property</param>
        public void SetPropertyDateTimeNow(string name)
        {
            // Uses local time from DateTime.Now, so the stored string carries no time zone; the
            // format is the one SetPropertyAsDateTime writes.
            SetPropertyAsDateTime(name, DateTime.Now);
        }

        /// <summary>
        /// sets the value of the specified DateTime property.
        /// </summary>
        /// <param name="name">the name of the date time property</param>
        /// <param name="value">the DateTime value of the property</param>
        public void SetPropertyAsDateTime(string name, DateTime value)
        {
            try
            {
                // The fixed pattern and invariant culture make the text independent of the thread
                // culture: 24-hour clock, zero-padded fields and three millisecond digits. So 9 ms
                // past a second is written as .009, and anything finer than a millisecond is
                // dropped.
                string requiredFormat = value.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                // Same update-or-insert flow as SetProperty, with the formatted string as the
                // value.
                IProperty property = GetPropertyByName(name);
                if (property != null)
                {
                    property.Value = requiredFormat;
                    UpdateProperty(property);
                }
                else
                {
                    // ReSharper disable PossibleNullReferenceException
                    property = DmsServiceProvider.GetDto<IProperty>();
                    // ReSharper restore PossibleNullReferenceException
                    property.Name = name;
                    property.Value = requiredFormat;
                    InsertProperty(property);
                }
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting or updating a property by name : " + name, ex);
            }
        }

        /// <summary>
        /// returns the value of the specified DateTime property.
        /// </summary>
        /// <param name="name">the name of the date time property</param>
        /// <returns>a DateTime value</returns>
        public DateTime? GetPropertyAsDateTime(string name)
        {
            try
            {
                // Starting from an empty string sends a missing entry down the same path as a null
                // or blank value, and both return null.
                string value = string.Empty;
                IProperty property = GetPropertyByName(name);
                if (property != null)
                    value = property.Value;
                if (string.IsNullOrWhiteSpace(value))
                    return null;

                DateTime dateTimeValue;
                // The culture-dependent TryParse is tried first and the exact parse with the write
                // format is the fallback; text that neither accepts yields null rather than an
                // exception.
                if (DateTime.TryParse(value, out dateTimeValue))
                    return dateTimeValue;
                if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTimeValue))
                    return dateTimeValue;

                return null;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting or updating a property by name : " + name, ex);
            }
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>int</returns>
        public int GetProperty(string name, int defaultValue)
        {
            try
            {
                // get property
                IProperty property = GetPropertyByName(name);

                // set up default property, if necessary
                if (property == null)
                {
                    // A missing entry is first created with the default as text and then read
                    // back, so the parse below works on a stored entry.
                    this.SetProperty(name, defaultValue.ToString());
                    property = GetPropertyByName(name);
                }

                // convert to Integer
                int outVar;
                // int.TryParse fails on null, empty, non-numeric or out-of-range text. Stored
                // "abc" with default 5 rewrites the entry to "5" and returns 5, while stored "42"
                // returns 42 without writing.
                if (!int.TryParse(property.Value, out outVar))
                {
                    this.SetProperty(name, defaultValue.ToString());
                    outVar = defaultValue;
                }

                return outVar;
            }
            catch (DmsDataAccessException ex)
            {
                // Only a DmsDataAccessException raised directly in this block arrives here; errors
                // from the helpers it calls are already DmsBusinessException and pass through.
                string errorText = string.Format("Property '{0}' could not be read from table 'u_dms_eigenschaften'!", name);
                throw new DmsBusinessException(errorText, ex);
            }
        }

        /// <summary>
        /// insert the specified property.
        /// </summary>
        /// <param name="property">the property to insert</param>
        /// <returns>the property</returns>
        public IProperty InsertProperty(IProperty property)
        {
            try
            {
                // Returns the caller's instance after Insert; exception types other than
                // DmsDataAccessException pass through unwrapped.
                PropertyDataModelAccess.Insert(property);
                return property;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a property.", ex);
            }
        }

        /// <summary>
        /// updates the specified property.
        /// </summary>
        /// <param name="property">the property to update</param>
        public void UpdateProperty(IProperty property)
        {
            try // to update
            {
                // Called by the setters for entries that already exist.
                PropertyDataModelAccess.Update(property);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating property.", ex);
            }
        }

        /// <summary>
        /// deletes the specified property.
        /// </summary>
        /// <param name="name">the name of the property</param>
        /// <returns>the number of deleted properties</returns>
        public int DeleteProperty(string name)
        {
            try
            {
                // Deletes by Name only, so every entry with that name is targeted; the count
                // Delete reports is returned.
                return PropertyDataModelAccess.Delete(c => c.Name == name);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while deleting properties with name: " + name, ex);
            }
        }
    }
}
