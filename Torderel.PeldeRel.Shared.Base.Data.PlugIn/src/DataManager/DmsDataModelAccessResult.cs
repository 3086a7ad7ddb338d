/*
 * Holds filter expressions for a data model manager and runs the query only when ResultSet is
 * read. Every read of ResultSet calls the manager's Read again, so results are not cached and
 * reflect the database at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// Represents a result set of a dto collection retrieved from database using a dto manager.
    /// </summary>
    internal class DmsDataModelAccessResult<TDto> : IDmsDataModelAccessResult<TDto>, IDmsDataModelAccessResultInternal<TDto> where TDto : class, IDmsBaseDto
    {
        private ICollection<Expression<Func<TDto, bool>>> _filterExpressions;

        private readonly BaseDataModelManager<TDto> _baseDataModelManager;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsDataModelAccessResult{TDto}"/> class.
        /// </summary>
        /// <param name="baseDataModelManager">The base data model manager.</param>
        public DmsDataModelAccessResult(BaseDataModelManager<TDto> baseDataModelManager)
        {
            _baseDataModelManager = baseDataModelManager;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the result set as IEnumerable.
        /// </summary>
        /// <value>The result set as IEnumerable.</value>
        public IEnumerable<TDto> ResultSet
        {
            get
            {
                // Every added expression is handed to Read, which joins them with AND. When none
                // was added, a single null filter is passed.
                return _baseDataModelManager.Read(FilterExpressions.DefaultIfEmpty().ToArray());
            }
        }

        public void AddFilterExpression(Expression<Func<TDto, bool>> expression)
        {
            if (expression != null)
            {
                // Null expressions are ignored, so they never become the filter.
                FilterExpressions.Add(expression);
            }
        }

        private ICollection<Expression<Func<TDto, bool>>> FilterExpressions
        {
            get
            {
                if (_filterExpressions == null)
                {
                    // EnsureInitialized creates the list only once, even when threads race. The
                    // null check above simply skips the call after that.
                    LazyInitializer.EnsureInitialized(ref _filterExpressions, () => new List<Expression<Func<TDto, bool>>>());
                }

                return _filterExpressions;
            }
        }
        #endregion
    }
}
