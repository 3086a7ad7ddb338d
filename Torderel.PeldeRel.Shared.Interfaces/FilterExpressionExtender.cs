/*
 * Writes filter expressions as one text for error messages and traces: each expression as the
 * runtime writes it, joined with " AND "; "<none>" for no expressions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class FilterExpressionExtender
    {
        public static string Flatten(this IEnumerable<Expression> expressions)
        {
            var texts = (expressions ?? Enumerable.Empty<Expression>()).Where(e => e != null).Select(e => e.ToString()).ToList();
            return texts.Count == 0 ? "<none>" : string.Join(" AND ", texts);
        }
    }
}
