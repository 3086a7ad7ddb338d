/*
 * Casts any disposable object to the office-integration progress interface, so callers holding
 * only an IDisposable can reach progress members.
 */
using System;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="IDisposable"/>.
    /// </summary>
    public static class IDisposableExtensions
    {
        #region Progress

        /// <summary>
        /// Provides any <see cref="IDisposable"/> as <see cref="IOiProgress{TProgress}"/> or null.
        /// </summary>
        public static IOiProgress<TProgress> AsOiProgress<TProgress>(this IDisposable disposer)
        {
            // The as operator never throws. It returns null when disposer is null or doesn't
            // implement IOiProgress<TProgress> for the requested TProgress.
            return disposer as IOiProgress<TProgress>;
        }

        public static IOiProgress<string> AsOiProgress(this IDisposable disposer)
        {
            return disposer as IOiProgress<string>;
        }

        #endregion
    }
}
