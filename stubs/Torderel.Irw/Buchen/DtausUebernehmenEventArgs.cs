/*
 * Stand-in for the accounting host's event data of a payment-file takeover (Torderel.Irw
 * .BusinessComponents.Common.External.Buchen.Interface.DtausUebernehmenEventArgs).
 */
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public class DtausUebernehmenEventArgs : EventArgs
    {
    }
}
