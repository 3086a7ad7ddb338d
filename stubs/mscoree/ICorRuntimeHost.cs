/*
 * Stand-in for the runtime host interface of the mscoree interop (mscoree.ICorRuntimeHost): walks
 * the application domains of the process. Nothing creates it here: without COM the ProgID
 * CLRMetaData.CorRuntimeHost names no type.
 */
using System;

namespace mscoree
{
    public interface ICorRuntimeHost
    {
        void EnumDomains(out IntPtr enumHandle);

        void NextDomain(IntPtr enumHandle, out object appDomain);

        void CloseEnum(IntPtr enumHandle);
    }
}
