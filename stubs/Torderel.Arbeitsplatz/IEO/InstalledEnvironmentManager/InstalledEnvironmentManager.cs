/*
 * Stand-in implementation of the workplace host's installed-environment manager (see
 * IInstalledEnvironmentManager). It reads the environment from a settings file of the stand-in on
 * every call: the file named by the variable TORDEREL_INSTALLED_ENVIRONMENT, else
 * InstalledEnvironment.ini beside this assembly. Each line is "Name=Value"; lines starting with #
 * are comments. MasterActiveDMS is taken as it is; IsKammernUndVerbaende, IsTaxConsultingBusiness,
 * IsCompanyBusiness, IsPhantasyPro, IsCompanyStructures, IsEOComfort, IsEOComfortPro, IsMP0, IsMPI
 * and IsMPII are true for "true".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.Framework.PlugInModel;

namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager
{
    [Service(typeof(IInstalledEnvironmentManager))]
    public sealed class InstalledEnvironmentManager : IInstalledEnvironmentManager
    {
        public static string SettingsFile =>
            Environment.GetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT") is string file && file.Length > 0
                ? file
                : Path.Combine(Path.GetDirectoryName(typeof(InstalledEnvironmentManager).Assembly.Location) ?? string.Empty, "InstalledEnvironment.ini");

        public IInstalledEnvironment GetInstalledEnvironment()
        {
            var values = File.ReadAllLines(SettingsFile)
                             .Select(line => line.Trim())
                             .Where(line => line.Length > 0 && !line.StartsWith("#") && line.Contains("="))
                             .Select(line => line.Split(new[] { '=' }, 2))
                             .GroupBy(pair => pair[0].Trim())
                             .ToDictionary(group => group.Key, group => group.Last()[1].Trim());
            return new InstalledEnvironment(Value(values, "MasterActiveDMS"))
            {
                IsKammernUndVerbaende = Flag(values, "IsKammernUndVerbaende"),
                IsTaxConsultingBusiness = Flag(values, "IsTaxConsultingBusiness"),
                IsCompanyBusiness = Flag(values, "IsCompanyBusiness"),
                IsPhantasyPro = Flag(values, "IsPhantasyPro"),
                IsCompanyStructures = Flag(values, "IsCompanyStructures"),
                IsEOComfort = Flag(values, "IsEOComfort"),
                IsEOComfortPro = Flag(values, "IsEOComfortPro"),
                IsMP0 = Flag(values, "IsMP0"),
                IsMPI = Flag(values, "IsMPI"),
                IsMPII = Flag(values, "IsMPII")
            };
        }

        private static bool Flag(IDictionary<string, string> values, string name)
        {
            return string.Equals(Value(values, name), "true", StringComparison.OrdinalIgnoreCase);
        }

        private static string Value(IDictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        private sealed class InstalledEnvironment : IInstalledEnvironment
        {
            public InstalledEnvironment(string masterActiveDms)
            {
                MasterActiveDMS = masterActiveDms;
            }

            public string MasterActiveDMS { get; }

            public bool IsKammernUndVerbaende { get; set; }

            public bool IsTaxConsultingBusiness { get; set; }

            public bool IsCompanyBusiness { get; set; }

            public bool IsPhantasyPro { get; set; }

            public bool IsCompanyStructures { get; set; }

            public bool IsEOComfort { get; set; }

            public bool IsEOComfortPro { get; set; }

            public bool IsMP0 { get; set; }

            public bool IsMPI { get; set; }

            public bool IsMPII { get; set; }
        }
    }
}
