/*
 * Stand-in implementation of the host framework's validation manager (see IValidationManager).
 * The rules are those the plug-ins ship (see ValidationInformation), read from the assemblies of
 * the type catalog on first use. Validating checks each rule of the named rule set of the object's
 * type; a rule set that the type does not have gives no result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;

namespace Torderel.Framework.Validation
{
    [Service(typeof(IValidationManager))]
    public sealed class ValidationManager : IValidationManager
    {
        private readonly ITypeCatalog typeCatalog;
        private IDictionary<string, IValidationInformation> information;

        [InjectionConstructor]
        public ValidationManager([ServiceDependency] ITypeCatalog typeCatalog)
        {
            this.typeCatalog = typeCatalog;
        }

        public IDictionary<string, IValidationInformation> ValidationInformation => information ?? (information = Load());

        public IValidationResultCollection CreateNewValidationResultCollection()
        {
            return new ValidationResultCollection();
        }

        public IValidationResultCollection Validate(object target, ValidationParameters parameters)
        {
            var results = new ValidationResultCollection();
            IValidationInformation typeInformation;
            ValidationRuleset ruleset;
            if (target != null && ValidationInformation.TryGetValue(target.GetType().FullName, out typeInformation) &&
                typeInformation.Rulesets.TryGetValue(parameters.RulesetName, out ruleset))
            {
                foreach (ValidationRule rule in ruleset.Rules)
                {
                    PropertyInfo property = target.GetType().GetProperty(rule.Property);
                    if (property == null)
                        throw new InvalidOperationException(target.GetType().FullName + " has no property " + rule.Property + ".");
                    if (!rule.Check(property.GetValue(target, null)))
                        results.Add(new ValidationResult(rule.MessageId, rule.MessageId + ": " + rule.Property, rule.Severity, parameters.RulesetName, target, rule.Property));
                }
            }
            return results;
        }

        private IDictionary<string, IValidationInformation> Load()
        {
            var serializer = new XmlSerializer(typeof(ValidationInformation));
            var loaded = new Dictionary<string, IValidationInformation>();
            foreach (Assembly assembly in typeCatalog.GetRegisteredTypes().Select(type => type.Assembly).Distinct())
            {
                foreach (string name in assembly.GetManifestResourceNames().Where(name => name.EndsWith(".Validation.xml", StringComparison.OrdinalIgnoreCase)))
                {
                    using (var stream = assembly.GetManifestResourceStream(name))
                    {
                        var rules = (ValidationInformation)serializer.Deserialize(stream);
                        loaded[rules.Type] = rules;
                    }
                }
            }
            return loaded;
        }
    }
}
