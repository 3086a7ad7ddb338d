/*
 * An audit record of a change to an archive document (such as moving it to the recycle bin, purging
 * or restoring it): the kind of change (ChangeKey), its state and message, who made it when, in
 * which archive (DdcName), the plug-in and archive record id, and the old and new values of the
 * document's fields.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDataQualityInfo : IDmsBaseDto
    {
        string ChangeKey { get; set; }

        int State { get; set; }

        string Message { get; set; }

        int ModifyUserId { get; set; }

        DateTime ModifyDate { get; set; }

        string DdcName { get; set; }

        int PlugInId { get; set; }

        int XxSysId { get; set; }

        IDictionary<string, string> OldValuesDictionary { get; }

        IDictionary<string, string> NewValuesDictionary { get; }
    }
}
