/*
 * Asks an office application to flush or delete a document's stored metadata by walking a chain of
 * late-bound objects: the application's COM add-ins, one connected add-in, its component provider,
 * an extension loader and finally an extension. The extension is then handed to a connector object
 * created in another app domain of the same process. Each public method keeps an AssemblyResolve
 * handler attached for its whole run so that extension assemblies can be loaded from a configured
 * folder, and detaches it in a finally block. The target domain is found by enumerating the
 * process's domains through the unmanaged runtime host. A missing link in the chain only logs a
 * warning and leads to false, not an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using mscoree;
using unoidl.TORDEREL.Goal;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal static class BsOfficeAdapter
    {
        /// <summary>
        /// Returns true once the Compatibility extension is loaded and its call with code 306 on
        /// the document's full file name has run. The integer that call returns is only recorded
        /// and has no effect on the result. Every other link in the chain that comes back null
        /// leaves the result false.
        /// </summary>
        internal static bool ProvideNativeDocumentMetadata(dynamic application, int applicationType, IOfficeDocumentAdapter documentAdapter)
        {
            var result = false;

            if (application is null) throw new ArgumentNullException(nameof(application), "NO application given!");
            // Only 0 and 1 are accepted; the value is passed unchanged to the extension loader's
            // LoadFile.
            if ((applicationType != 0) && (applicationType != 1))
                throw new ArgumentOutOfRangeException("applicationType", $"INVALID applicationId {applicationType}");
            if (documentAdapter is null) throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.ProvideNativeDocumentMetadata, application.Name))
            {
                // Attached before any dynamic call that could make the runtime load an extension
                // assembly. Because the handler is a static method, the -= in the finally block
                // removes exactly this subscription, even when a call inside the try throws.
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolveInCurrentDomain;

                dynamic comAddIn = null;
                dynamic componentProvider = null;
                dynamic extensionLoader = null;
                dynamic compatibilityExtension = null;

                try
                {
                    dynamic comAddIns = application.COMAddIns;
                    // Count arrives through dynamic binding, so it is checked for null before the
                    // int cast; a count of 0 skips the lookup and leaves comAddIn null.
                    if ((comAddIns != null) && (comAddIns.Count != null) && ((int)comAddIns.Count > 0))
                    {
                        comAddIn = comAddIns["HookCairo.Connect"];

                        scope.RecordInformation("Hook-Addin: " + ((comAddIn != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: NO COM add-ins in application");

                    // A present but disconnected add-in is not used, so its Object is never
                    // touched.
                    if ((comAddIn != null) && comAddIn.Connect)
                    {
                        componentProvider = comAddIn.Object.ComponentProvider;

                        scope.RecordInformation("component-provider = " + ((componentProvider != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: Hook-Addin <null> OR NOT connected!");

                    if (componentProvider != null)
                    {
                        extensionLoader = componentProvider.GetComponentFromName("IGoalExtensionLoader");

                        scope.RecordInformation("extension-loader = " + ((extensionLoader != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: NO component-provider (<null>)!");

                    if (extensionLoader != null)
                    {
                        compatibilityExtension = extensionLoader.LoadFile("TORDEREL.Framework.Interop.Office.Extensions.Compatibility", applicationType);

                        scope.RecordInformation("compat-extension = " + ((compatibilityExtension != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: extension-loader is <null>!");

                    if (compatibilityExtension != null)
                    {
                        var crossAppDomainCaller = GetCrossAppDomainCaller();
                        // The extension is cast to IExtensionStartup to match the connector's
                        // Execute signature, and the argument array holds the single full file
                        // name.
                        if (crossAppDomainCaller != null)
                        {
                            int executionResult = (int)crossAppDomainCaller.Execute((IExtensionStartup)compatibilityExtension, 306, new[] { documentAdapter.FullFileName });

                            scope.RecordInformation(string.Format("executed 'FlushMetadata' (306) with result '{0}'", executionResult));
                            result = true;
                        }
                        else scope.RecordInformation("WARNING: cross-domain caller is <null>!");
                    }
                    else scope.RecordInformation("WARNING: compatibility-extension is <null>!");
                }
                finally
                {
                    AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolveInCurrentDomain;
                }

                // Set while the scope is still open, so the logged outcome includes both the file
                // name and the boolean result.
                scope.SetScopeReturnValue(string.Format("metadata provided for '{0}' = {1}", documentAdapter.FullFileName, result));
            }

            return result;
        }

        /// <summary>
        /// Deletion takes two steps against the Tools extension. First, code 416 turns the full
        /// path into a document id string; then code 414 is run with that id. The method returns
        /// true only when the id is non-empty and the second call has run. An empty FullFileName
        /// skips both calls without a warning and returns false.
        /// </summary>
        internal static bool DeleteNativeDocumentMetadata(dynamic application, int applicationType, IOfficeDocumentAdapter documentAdapter)
        {
            var result = false;

            if (application is null) throw new ArgumentNullException(nameof(application), "NO application given!");
            if ((applicationType != 0) && (applicationType != 1))
                throw new ArgumentOutOfRangeException("applicationType", $"INVALID applicationId {applicationType}");
            if (documentAdapter is null) throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.ProvideNativeDocumentMetadata, application.Name))
            {
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolveInCurrentDomain;

                dynamic comAddIn = null;
                dynamic componentProvider = null;
                dynamic extensionLoader = null;
                dynamic compatibilityExtension = null;

                try
                {
                    dynamic comAddIns = application.COMAddIns;
                    if ((comAddIns != null) && (comAddIns.Count != null) && ((int)comAddIns.Count > 0))
                    {
                        comAddIn = comAddIns["HookCairo.Connect"];

                        scope.RecordInformation("Hook-Addin: " + ((comAddIn != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: NO COM add-ins in application");

                    if ((comAddIn != null) && comAddIn.Connect)
                    {
                        componentProvider = comAddIn.Object.ComponentProvider;

                        scope.RecordInformation("component-provider = " + ((componentProvider != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: Hook-Addin <null> OR NOT connected!");

                    if (componentProvider != null)
                    {
                        extensionLoader = componentProvider.GetComponentFromName("IGoalExtensionLoader");

                        scope.RecordInformation("extension-loader = " + ((extensionLoader != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: NO component-provider (<null>)!");

                    if (extensionLoader != null)
                    {
                        // The object loaded here is later cast both to IExtensionStartup2 and to
                        // IExtensionStartup, so it has to implement both interfaces.
                        compatibilityExtension = extensionLoader.LoadFile("TORDEREL.Framework.Interop.Office.Extensions.Tools", applicationType);

                        scope.RecordInformation("compat-extension = " + ((compatibilityExtension != null) ? "OK" : "<null>"));
                    }
                    else scope.RecordInformation("WARNING: extension-loader is <null>!");

                    if (compatibilityExtension != null)
                    {
                        if (!string.IsNullOrEmpty(documentAdapter.FullFileName))
                        {
                            string fullPath = documentAdapter.FullFileName;

                            // One connector instance serves both cross-domain calls below, so only
                            // one connector is created per deletion.
                            var crossAppDomainCaller = GetCrossAppDomainCaller();
                            string bsoDocumentId = crossAppDomainCaller?.Execute2((IExtensionStartup2)compatibilityExtension, 416, new[] { fullPath });

                            if (!string.IsNullOrEmpty(bsoDocumentId))
                            {
                                scope.RecordInformation("bsoDocId = " + bsoDocumentId);

                                int executionResult = (int)crossAppDomainCaller?.Execute((IExtensionStartup)compatibilityExtension, 414, new[] { bsoDocumentId });

                                scope.RecordInformation(string.Format("executed 'DeleteMetadata' (414) with result '{0}'", executionResult));
                                result = true;
                            }
                            else scope.RecordInformation("WARNING: RequestDocumentId (416) is <null>!");
                        }
                    }
                    else scope.RecordInformation("WARNING: compatibility-extension is <null>!");
                }
                finally
                {
                    AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolveInCurrentDomain;
                }

                scope.SetScopeReturnValue(string.Format("metadata deletet for '{0}' = {1}", documentAdapter.FullFileName, result));
            }

            return result;
        }

        /// <summary>
        /// Loads only assemblies whose display name starts with the extensions prefix, compared
        /// after upper-casing both strings with the current culture. For any other name it returns
        /// null, and the runtime goes on with its normal resolution failure.
        /// </summary>
        private static Assembly OnAssemblyResolveInCurrentDomain(object sender, ResolveEventArgs args)
        {
            Assembly resolvedAssembly = null;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.OnAssemblyResolveInCurrentDomain, args.Name))
            {
                if (!string.IsNullOrEmpty(args.Name))
                {
                    var assemblyName = args.Name.ToUpper(CultureInfo.CurrentCulture);

                    var comparisonValue = "TORDEREL.Framework.Interop.Office.Extensions".ToUpper(CultureInfo.CurrentCulture);
                    scope.RecordInformation(assemblyName + " > starts with?? > " + comparisonValue);
                    if (assemblyName.StartsWith(comparisonValue))
                    {
                        var parts = args.Name.Split(',').Select(np => np.Trim()).ToArray();
                        if (parts.Length > 0)
                        {
                            var friendlyName = parts[0] + ".dll";
                            // The folder comes from the component configuration under this key, so
                            // the assembly's version and culture from the display name play no
                            // part in finding the file.
                            var assemblyPath = DmsConfigDb.GetComponentProgPath("K0000133");

                            scope.RecordInformation("load " + friendlyName + " in " + assemblyPath);
                            resolvedAssembly = Assembly.LoadFrom(Path.Combine(assemblyPath, friendlyName) ?? "");
                        }
                        else scope.RecordInformation("WARNINMG: NO name-parts from Split!");
                    }
                }
                else scope.RecordInformation("WARNING: NO assembly-name given!");

                scope.SetScopeReturnValue(resolvedAssembly?.ToString() ?? "<null>");
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Returns the connector object, or null if the runtime host type, the host instance or the
        /// named domain cannot be obtained. The finally block always releases the host COM object,
        /// and it also closes the domain enumeration if one was opened.
        /// </summary>
        private static dynamic GetCrossAppDomainCaller()
        {
            dynamic result = null;

            ICorRuntimeHost host = null;
            IntPtr enumHandle = IntPtr.Zero;
            AppDomain goalDomain = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Communication, AdaptersModule.GetCrossAppDomainCaller))
            {
                try
                {
                    Type corHost = Type.GetTypeFromProgID("CLRMetaData.CorRuntimeHost");
                    scope.RecordInformation("CORRuntimeHost-Type = " + ((corHost != null) ? "OK" : "<null>"));
                    if (corHost != null)
                    {
                        host = Activator.CreateInstance(corHost) as ICorRuntimeHost;
                        scope.RecordInformation("host = " + ((host != null) ? "OK" : "<null>"));
                        // enumHandle is an out parameter, so EnumDomains writes straight into this
                        // local. The finally block can close it even if the search throws partway
                        // through.
                        if (host != null) goalDomain = SearchGoalAppDomain(host, out enumHandle, scope);
                        if (goalDomain != null) result = LoadInfrastructureAssembly(goalDomain, scope);
                    }
                }
                finally
                {
                    if (host != null)
                    {
                        if (enumHandle != IntPtr.Zero)
                            host.CloseEnum(enumHandle);
                        Marshal.ReleaseComObject(host);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the host's domain enumeration until NextDomain yields null or a domain named
        /// exactly "GoalAppDomain" is found; the comparison is ordinal and case-sensitive. An entry
        /// that is not an AppDomain becomes null through the as cast, fails the comparison and is
        /// skipped. Breaking out leaves the enumeration open for the caller to close.
        /// </summary>
        private static AppDomain SearchGoalAppDomain(ICorRuntimeHost host, out IntPtr enumHandle, IRecorderScope scope)
        {
            AppDomain result = null;

            host.EnumDomains(out enumHandle);

            host.NextDomain(enumHandle, out object objectDomain);
            while (objectDomain != null)
            {
                var currentDomain = objectDomain as AppDomain;

                scope.RecordInformation("current domain = " + (currentDomain?.FriendlyName ?? "<null>"));
                if (string.Equals(currentDomain?.FriendlyName, "GoalAppDomain"))
                {
                    result = currentDomain;

                    scope.RecordInformation("GOAL app-domain FOUND!");
                    break;
                }

                host.NextDomain(enumHandle, out objectDomain);
            }

            return result;
        }

        /// <summary>
        /// Loads the infrastructure assembly from the configured folder into the given domain, not
        /// the current one, and creates BsOfficeConnector there. The result is returned as dynamic,
        /// so Execute and Execute2 are bound only when the callers invoke them.
        /// </summary>
        private static dynamic LoadInfrastructureAssembly(AppDomain goalDomain, IRecorderScope scope)
        {
            var assemblyPath = DmsConfigDb.GetComponentProgPath("K0000180");

            string infrastructureNativeDll = Path.Combine(assemblyPath, @"Torderel.PeldeRel.OI.AddIn.Infrastructure.dll");
            scope.RecordInformation("infrastructure-DLL = " + infrastructureNativeDll);

            var instance = goalDomain.CreateInstanceFromAndUnwrap(infrastructureNativeDll, @"Torderel.PeldeRel.OI.AddIn.Infrastructure.BsOfficeConnector");
            scope.RecordInformation("crossDomainCaller CREATED!");

            return instance;
        }
    }
}
