/*
 * Shared base for index mask extenders. It keeps the work item and the mask presentation passed to
 * the constructor, resolves the type catalog, validation manager and mask configuration manager
 * from the work item's services on first use, and raises PropertyChanged for properties of derived
 * classes. Its Validate looks up the mask configuration for a mask part and key, asks the
 * configuration manager which controls are mandatory, and collects validation results for those
 * that have a ruleset under the given name. Derived classes call Validate and FirePropertyChanged,
 * and the service properties can be read in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender
{
	public class AssociationExtenderBase
	{
		protected readonly WorkItem	workItem;

		private ITypeCatalog				typeCatalog;
		private IValidationManager			validationManager;
		private IMaskConfigurationManager	maskConfigurationManager;

		protected ITypeCatalog TypeCatalog
		{
			get
			{
				// The catalog is resolved on the first read and cached in the field. If the
				// service lookup returns null, the next read tries again because ?? is evaluated
				// anew each time.
				return typeCatalog = typeCatalog ?? workItem.Services.Get<ITypeCatalog>(true);
			}
		}

		protected IValidationManager ValidationManager
		{
			get 
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					// Uses the same lazy caching as TypeCatalog, inside a trace that records the
					// returned manager.
					IValidationManager validationManagerX = validationManager = validationManager ?? workItem.Services.Get<IValidationManager>();

					trace.SetMethodReturnValue(validationManagerX);

					return validationManagerX;
				}
			}
		}

		internal IMaskConfigurationManager MaskConfigurationManager
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					IMaskConfigurationManager maskConfigurationManagerX = maskConfigurationManager = maskConfigurationManager ?? workItem.Services.Get<IMaskConfigurationManager>();

					trace.SetMethodReturnValue(maskConfigurationManagerX);

					return maskConfigurationManagerX;
				}
			}
		}

		protected AssociationMaskPresentation AssociationMaskPresentation
		{
			get;
			set;
		}

		public AssociationExtenderBase(WorkItem workItem, AssociationMaskPresentation associationMaskPresentation)
		{
			this.workItem = workItem;
			this.AssociationMaskPresentation = associationMaskPresentation;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void FirePropertyChanged(string propertyName)
		{
			// Copying the handler first means that an unsubscribe between the null check and the
			// call cannot cause a NullReferenceException.
			PropertyChangedEventHandler propertyChanged = PropertyChanged;

			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public virtual bool Visible
		{
			get
			{
				return true;
			}
		}

		protected IValidationResultCollection Validate(string maskPart, string configurationKey, ConfirmConfigurationValue confirmConfigurationValue, string validationRuleset)
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				IValidationResultCollection result = ValidationManager.CreateNewValidationResultCollection();

				IAvailableMaskConfiguration config = MaskConfigurationManager.GetConfiguration(maskPart, configurationKey);

				// If there is no configuration for this mask part and key, nothing is validated
				// and the returned collection stays empty.
				if (config != null)
				{
					IList<String> mandatoryItems = MaskConfigurationManager.GetMandatoryControls(config, confirmConfigurationValue);

					foreach (string mandatoryItem in mandatoryItems)
					{
						ValidationManager.Validate(this, new ValidationParameters(mandatoryItem));
					}

					// Only mandatory controls that have an entry in the named ruleset's Rulesets
					// add results. Other mandatory controls are dropped from the result.
					result.AddRange(
						(from mandatoryCell in mandatoryItems.Where(mandatoryItem => ValidationManager.ValidationInformation[validationRuleset].Rulesets.ContainsKey(mandatoryItem))
						select ValidationManager.Validate(this, new ValidationParameters(mandatoryCell)) into mandatoryValidationResultCollection
						from validationResult in mandatoryValidationResultCollection
						select validationResult).ToList());
				}

				return result;
			}
		}

		public void DetermineConfigurationAndVisibility()
		{
			throw new System.NotSupportedException();
		}

		public bool ConfirmMessageDisplay(Torderel.Framework.Messages.IMessageObject messageObject)
		{
			throw new System.NotSupportedException();
		}
	}
}
