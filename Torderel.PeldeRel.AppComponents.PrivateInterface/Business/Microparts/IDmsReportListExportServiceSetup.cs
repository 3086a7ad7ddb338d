/*
 * IDmsReportListExportServiceSetup of the app components.
 */
using System.Xml.Serialization;
using System;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsReportListExportServiceSetup
    {
        IDmsReportListExportServiceSetupData Configuration { get; }
    }
}
