/*
 * The kinds of business partner that the master-data system browses: debtors, creditors or both.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd
{
    [Flags]
    public enum BusinessPartnerTypes
    {
        None = 0,
        Debitor = 1,
        Kreditor = 2
    }
}
