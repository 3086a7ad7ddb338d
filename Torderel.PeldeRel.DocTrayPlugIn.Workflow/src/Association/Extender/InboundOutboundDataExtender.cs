/*
 * Holds a document's received and sent dates, a check flag for each date and a read-only flag, and
 * moves these values between the index mask, a string dictionary and archive fields. Each property
 * setter raises PropertyChanged only when the value really changes, so the view sees the updates
 * made by CreateNewIndexData or RestoreIndexData. StoreIndexData and RestoreIndexData round-trip
 * the values under fixed keys, and GetArchiveData maps them to archive field names. Validate
 * combines the base class's mandatory-field check with optional future-date and past-date
 * extenders taken from the mask presentation.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Collections.ObjectModel;

using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using System.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.Extender
{
	[IndexMaskExtender(typeof(InboundOutboundDataExtender), 1)]
	public sealed partial class InboundOutboundDataExtender : AssociationExtenderBase, IInboundOutboundDataExtender
	{
		#region fields

		/// <summary>
		/// Null means that no received date has been entered. StoreIndexData writes a null date as
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? dateOfInboundCommunication;

		private DateTime? dateOfOutboundCommunication;

		private bool dateOfInboundCommunicationCheck;

		private bool dateOfOutboundCommunicationCheck;
		
		private bool readOnlyCheck;

		#endregion

		#region Constructor

		public InboundOutboundDataExtender([ServiceDependency] WorkItem workItem, 
			[Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.AssociatioMaskPresentation")] AssociationMaskPresentation associationMaskPresentation)
			: base(workItem, associationMaskPresentation)
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, workItem))
			{
			}
		}

		#endregion

		#region Properties

		public DateTime? DateOfInboundCommunication
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, dateOfInboundCommunication);

					return dateOfInboundCommunication;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
				{
					// Because the nullable values are compared first, assigning the same date, or
					// null over null, raises no PropertyChanged.
					if (this.dateOfInboundCommunication != value)
					{
						dateOfInboundCommunication = value;

						FirePropertyChanged("DateOfInboundCommunication");
					}
				}
			}
		}

		public DateTime? DateOfOutboundCommunication
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, dateOfOutboundCommunication);

					return dateOfOutboundCommunication;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
				{
					if (this.dateOfOutboundCommunication != value)
					{
						dateOfOutboundCommunication = value;

						FirePropertyChanged("DateOfOutboundCommunication");
					}
				}
			}
		}

		public bool DateOfInboundCommunicationCheck
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, dateOfInboundCommunicationCheck);

					return dateOfInboundCommunicationCheck;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
				{
					if (dateOfInboundCommunicationCheck != value)
					{
						dateOfInboundCommunicationCheck = value;

						FirePropertyChanged("DateOfInboundCommunicationCheck");
					}
				}
			}
		}

		public bool DateOfOutboundCommunicationCheck
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, dateOfOutboundCommunicationCheck);

					return dateOfOutboundCommunicationCheck;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
				{
					if (dateOfOutboundCommunicationCheck != value)
					{
						dateOfOutboundCommunicationCheck = value;

						FirePropertyChanged("DateOfOutboundCommunicationCheck");
					}
				}
			}
		}

		public bool ReadOnlyCheck
		{
			get
			{
				using (IMethodTrace trace = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, readOnlyCheck);

					return readOnlyCheck;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, value))
				{
					if (readOnlyCheck != value)
					{
						readOnlyCheck = value;

						FirePropertyChanged("ReadOnlyCheck");
					}
				}
			}
		}

		#endregion

		#region IIndexMaskPresentationExtender
		
		/// <summary>
		/// The same string is passed as the mask part to the base Validate.
		/// </summary>
		public string Key
		{
			get
			{
				return "ProgramPart.AssociationInboundOutboundCommunicationData";
			}
		}
				
		public System.Type SmartPartType
		{
			get 
			{
				// The view type is looked up by its full name in the type catalog instead of being
				// referenced directly.
				return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.InboundOutboundView");
			}
		}
				
		public string MaskConfigurationKey
		{
			get
			{
				return "77A76C7B-1BDF-4C1C-AB0A-68E288BD3FB2";
			}
			// Assignments are ignored, so the key always stays the same.
			set
			{
			}
		}

		/// <summary>
		/// Resets every value to empty. Because the setters compare first, only the values that
		/// actually change raise PropertyChanged.
		/// </summary>
		public void CreateNewIndexData()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				this.DateOfInboundCommunication = null;
				
				this.DateOfInboundCommunicationCheck = false;
				
				this.DateOfOutboundCommunication = null;
				
				this.DateOfOutboundCommunicationCheck = false;
								
				this.ReadOnlyCheck = false;				
			}
		}

		public IDictionary<string, string> StoreIndexData()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				// A null date is stored as the text of DateTime.MinValue in the current UI
				// culture, and the booleans are stored as "True" or "False". RestoreIndexData
				// reads these strings back.
				return new Dictionary<string, string>
				{					
					{ "InboundOutboundCommunicationView.DateOfInboundCommunication",
						DateOfInboundCommunication.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) },
					
					{ "InboundOutboundCommunicationView.DateOfInboundCommunicationCheck",
						Convert.ToString(DateOfInboundCommunicationCheck) },
					
					{ "InboundOutboundCommunicationView.DateOfOutboundCommunication",
						DateOfOutboundCommunication.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) },
					
					{ "InboundOutboundCommunicationView.DateOfOutboundCommunicationCheck",
						Convert.ToString(DateOfOutboundCommunicationCheck) },
					
					{ "InboundOutboundCommunicationView.CheckReadOnly",
						Convert.ToString(ReadOnlyCheck) }
				};
			}
		}

		public void PrepareRestoreIndexData()
		{
			//nothing to do
		}

		public void RestoreIndexData(IDictionary<string, string> indexData)
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this, indexData))
			{
				bool parsedBool;

				DateTime parsedDate;

				// Each key is handled on its own. A missing key leaves its property untouched, an
				// unknown key is ignored, and a value that fails to parse is skipped.
				foreach (string key in indexData.Keys)
				{
					switch (key)
					{
					case "InboundOutboundCommunicationView.DateOfInboundCommunication":

						if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out parsedDate))
						{
							// A stored null comes back as DateTime.MinValue and is skipped here,
							// so the property keeps its previous value instead of being set to
							// null. For example, an empty inbound date saved by StoreIndexData
							// parses to 0001-01-01, fails this test, and
							// DateOfInboundCommunication is not assigned.
							if (parsedDate > DateTime.MinValue)
							{
								DateOfInboundCommunication = parsedDate;
							}
						}
						break;

					case "InboundOutboundCommunicationView.DateOfOutboundCommunication":

						if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out parsedDate))
						{
							if (parsedDate > DateTime.MinValue)
							{
								DateOfOutboundCommunication = parsedDate;
							}
						}

						break;

					case "InboundOutboundCommunicationView.DateOfInboundCommunicationCheck":

						if (bool.TryParse(indexData[key], out parsedBool))
						{
							DateOfInboundCommunicationCheck = parsedBool;
						}

						break;

					case "InboundOutboundCommunicationView.DateOfOutboundCommunicationCheck":

						if (bool.TryParse(indexData[key], out parsedBool))
						{
							DateOfOutboundCommunicationCheck = parsedBool;
						}

						break;

					case "InboundOutboundCommunicationView.CheckReadOnly":

						if (bool.TryParse(indexData[key], out parsedBool))
						{
							this.ReadOnlyCheck = parsedBool;
						}

						break;
					}
				}
			}
		}

		public void FinishRestoreIndexData()
		{
			//nothing to do
		}

		public IDictionary<string, string> GetArchiveData()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				var archiveData = new Dictionary<string, string>();

				// A date field is added only when its date is set, and it is formatted as a short
				// date in the current culture.
				if (DateOfInboundCommunication != null)
					archiveData.Add("PE_DATUM", Convert.ToDateTime(DateOfInboundCommunication).ToShortDateString());
				
				if (DateOfOutboundCommunication != null)
					archiveData.Add("PA_DATUM", Convert.ToDateTime(DateOfOutboundCommunication).ToShortDateString());
				
				// The three flags are always present as "1" or "0". For example, if only the
				// inbound check is set, the result is PE_CHECK 1, PA_CHECK 0 and READONLY_CHECK 0.
				archiveData.Add("PE_CHECK", DateOfInboundCommunicationCheck ? "1" : "0");
				archiveData.Add("PA_CHECK", DateOfOutboundCommunicationCheck ? "1" : "0");
				archiveData.Add("READONLY_CHECK", ReadOnlyCheck ? "1" : "0");
												
				return archiveData;
			}
		}

		public IValidationResultCollection Validate()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				// The full type name of this class is used as the ruleset name, and
				// ConfirmConfigurationValue is passed as the delegate for each configured
				// property.
				IValidationResultCollection result = base.Validate(
					"ProgramPart.AssociationInboundOutboundCommunicationData",
					MaskConfigurationKey,
					new ConfirmConfigurationValue(ConfirmConfigurationValue),
					typeof(InboundOutboundDataExtender).ToString());

				// Only the first active future-date extender is used. Its ObjectToValidate must be
				// set to the received date before the validation call, because the extender checks
				// whatever value it holds. If no such extender is active, this check is skipped.
				IFutureDateNotValidExtender futureDateNotValidExtender = this.AssociationMaskPresentation.GetActiveExtenders<IFutureDateNotValidExtender>().FirstOrDefault();

				if (futureDateNotValidExtender != null)
				{
                    futureDateNotValidExtender.ObjectToValidate = DateOfInboundCommunication;
                    
                    IValidationResultCollection inboundCommunicationResult = this.ValidationManager.Validate(this, new ValidationParameters("panelDateOfInboundCommunication", 
							new Collection<IExtender> { futureDateNotValidExtender }, new ExtenderContext()));
				
					result.AddRange(inboundCommunicationResult);
				}

				// The sent date follows the same pattern, checked by a past-date extender on its
				// own panel.
				IPastDateNotValidExtender pastDateNotValidExtender = this.AssociationMaskPresentation.GetActiveExtenders<IPastDateNotValidExtender>().FirstOrDefault();

				if (pastDateNotValidExtender != null)
				{
					pastDateNotValidExtender.ObjectToValidate = DateOfOutboundCommunication;
                    
                    IValidationResultCollection outboundCommunicationResult = this.ValidationManager.Validate(this, new ValidationParameters("panelDateOfOutboundCommunication",
							new Collection<IExtender> { pastDateNotValidExtender }, new ExtenderContext()));
				
					result.AddRange(outboundCommunicationResult);
				}

				return result;
			}
		}
		
		/// <summary>
		/// Reports success without writing anything. The values leave this extender only through
		/// StoreIndexData and GetArchiveData.
		/// </summary>
		public bool Save(Guid documentGuid)
		{
			return true;
		}

		/// <summary>
		/// Returns the preferred value unchanged, so every configured property keeps the value that
		/// the configuration prefers.
		/// </summary>
		public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
		{
			//this Extender trusts all Configurations
			return preferredValue;
		}

		public bool CanExtend(object extendee, IExtenderContext extenderContext)
		{
			return true;
		}
		
		/// <summary>
		/// Follows Visible, which returns true in the base class. Setting IsActive has no effect.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return Visible;
			}
			set
			{
				//nothing to do
			}
		}

		#endregion
	}
}
