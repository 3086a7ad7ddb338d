/*
 * Hands out the extended side of the archive's document handler (see IDocumentHandlerExtended);
 * a handler without it is an error.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    public static class DocumentHandlerExtensions
    {
        public static IDocumentHandlerExtended AsExtended(this IDocumentHandler documentHandler)
        {
            if (documentHandler == null)
                throw new ArgumentNullException(nameof(documentHandler));
            return documentHandler as IDocumentHandlerExtended ??
                   throw new NotSupportedException("The document handler " + documentHandler.GetType().FullName + " has no recycle bin.");
        }
    }
}
