/*
 * Resolves the display name of a use-case value by reflection and caches it in a shared
 * dictionary. It finds the public static field declared on the value's type whose value equals it,
 * then takes the UseCaseName of that field's first UseCaseAttribute. Non-empty results are stored
 * for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.MetaData;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="OiUseCase"/>.
    /// </summary>
    public static class OiUseCaseExtensions
    {
        #region Fields

        /// <summary>
        /// Guards every read and write of DisplayNames in GetUseCaseName, so one thread's
        /// check-then-add cannot interleave with another's.
        /// </summary>
        private static readonly object LockObject = new object();

        private static IDictionary<OiUseCase, string> _displayNames;

        #endregion

        #region UseCaseName extensions

        /// <summary>
        /// Gets the name of the office-integration use-case.
        /// </summary>
        public static string GetUseCaseName(this OiUseCase useCase)
        {
            string name = null;

            try
            {
                lock (LockObject)
                {
                    if (DisplayNames.ContainsKey(useCase))
                    {
                        name = DisplayNames[useCase];
                    }
                    else
                    {
                        // SingleOrDefault gives null when no field matches, so the ?. operator
                        // leaves useCaseAttributes null. More than one matching field throws
                        // InvalidOperationException, which the catch below handles.
                        object[] useCaseAttributes = (from field in useCase.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                                                      where object.Equals(field.GetValue(null), useCase)
                                                      select field
                                                      )
                                                     .SingleOrDefault()
                                                     ?.GetCustomAttributes(typeof(UseCaseAttribute), false);

                        if (useCaseAttributes != null && useCaseAttributes.Length > 0)
                        {
                            name = ((UseCaseAttribute) useCaseAttributes[0]).UseCaseName;
                        }

                        // Null or empty names are not cached, so such use-cases repeat the
                        // reflection on every call.
                        if (!string.IsNullOrEmpty(name))
                        {
                            DisplayNames.Add(useCase, name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that DmsExceptionHelper.IsSystemException accepts are rethrown.
                // Any other is swallowed and the method returns null.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }
            }

            return name;
        }

        /// <summary>
        /// Holds the displayNames for the use-cases
        /// </summary>
        private static IDictionary<OiUseCase, string> DisplayNames
        {
            get
            {
                if (_displayNames == null)
                {
                    // LazyInitializer sets the field only if it is still null, so one dictionary
                    // is kept even when threads race here. The outer check skips the call once the
                    // dictionary exists.
                    LazyInitializer.EnsureInitialized(ref _displayNames,
                                                      () => new Dictionary<OiUseCase, string>());
                }
                return _displayNames;
            }
        }

        #endregion
    }
}
