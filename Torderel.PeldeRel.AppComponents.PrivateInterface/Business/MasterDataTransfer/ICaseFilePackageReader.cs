/*
 * Reads the case files one provider query found in packages of the size asked for (GetFirstPackage,
 * then GetNextPackage until null), with the number of case files found and the number of those
 * left out (without a register number).
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface ICaseFilePackageReader : IDisposable
    {
        IList<ICaseFile> GetFirstPackage();

        IList<ICaseFile> GetNextPackage();

        int GetTotalCaseFileCount();

        int GetTotalCaseFileCountNo();
    }
}
