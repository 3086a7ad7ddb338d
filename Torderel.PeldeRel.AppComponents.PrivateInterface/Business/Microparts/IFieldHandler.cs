/*
 * IFieldHandler of the app components.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IFieldHandler
    {
        string Name { get; set; }
        string TypeKeyRef { get; set; }
        IReadOnlyCollection<IModel> ModelList { get; }
    }
}
