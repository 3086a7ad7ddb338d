/*
 * Marks a class of the app components' microparts as an item that their work items create by the
 * interface it is registered as (such as the report list model behind IDmsReportListModel): the
 * host enters it into its type catalog under the interface's full name.
 */
using System;
using Torderel.Framework.Collections;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Microparts
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MicropartItemAttribute : CatalogItemAttribute
    {
        public MicropartItemAttribute(Type registerAs)
            : base(registerAs)
        {
        }
    }
}
