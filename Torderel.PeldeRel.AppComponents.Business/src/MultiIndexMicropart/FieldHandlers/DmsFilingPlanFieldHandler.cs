/*
 * Builds a three-level tree of filing-plan items from the data store and hands it to the indexing
 * dialog. When the user picks an item, it fills the related name fields and their hidden ID fields
 * for that selection. GetInitialEditingInfo builds the tree once per handler instance through
 * CreateFilingPlan, AddFoldersForArea and AddRegistersForFolder, then keeps it in FilingPlanCache
 * for later calls. RequestHierarchicalDataView shows the tree, and
 * RequestFieldForHierarchicalDataItem maps the chosen item's level to one of the three name
 * fields. GetValueFieldGroup then builds a strategy key from that field's physical name and
 * whether the item is empty, and runs the matching strategy. The strategy fills the selected
 * level, fills the levels above it from the item's Parent chain, and clears the levels below it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

using Torderel.Framework.Collections;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Constants;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.QryApi;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;


namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
	/// <summary>
	/// Field handler for the filing-plan.
	/// </summary>
	public sealed class DmsFilingPlanFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexHierarchicalDataViewProvider
	{
		#region constants

		/// <summary>
		/// Name of the field-group.
		/// </summary>
		private const string GroupName = "Ablagerahmenplan";

		/// <summary>
		/// Token to indentify an empty data-item.
		/// </summary>
		private const string EmptyToken = "$EMPTY$";

		/// <summary>
		/// Name of the ID-field.
		/// </summary>
		private const string NameOfIdField = "Id";

		#endregion

		#region private properties

		/// <summary>
		/// Cache for the filing-plan.
		/// </summary>
		/// <value>
		/// A <see cref="HierarchicalCollection"/> instance.
		/// </value>
		private HierarchicalCollection FilingPlanCache
		{
			// Starts out null and is set only after CreateFilingPlan has filled a fresh collection
			// without throwing. A failed load therefore leaves the cache null, and the next
			// GetInitialEditingInfo call loads the plan again. Once set, the same tree instance is
			// handed to every later dialog request made through this handler instance.
			get;
			set;
		}

		/// <summary>
		/// Dictionary with all defined strategies of the instance to build the field-list.
		/// </summary>
		/// <value>
		/// A <see cref="IDictionary"/> instance that contains all defined strategies.
		/// </value>
		/// <remarks>
		/// The dictionay's key is a string that specifies the matching strategy. The value part of the dictionary is
		/// a delegate to a method that implements the strategy.
		/// </remarks>
		private IDictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem, IReadOnlyDictionary<string, MultiIndexValueField>>> FilingPlanStrategies
		{
			get
			{
				// The table is built on first access, and its delegates stay bound to this
				// instance. Because it is never rebuilt, later changes to the entries below take
				// effect only for handler instances created after the change.
				if (this._filingPlanStrategies == null)
				{
					// Keys are a physical field name, optionally followed by "_" and EmptyToken,
					// which matches the format MakeStrategyKey produces. For example, an empty
					// item picked for ARP_ORDNER_BEZ gives "ARP_ORDNER_BEZ_$EMPTY$" and runs
					// AddDependentFieldsWhenFolderIsEmpty. The default string comparer is
					// case-sensitive, so a physical name that differs only in case finds no
					// strategy.
					this._filingPlanStrategies = new Dictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem, IReadOnlyDictionary<string, MultiIndexValueField>>>
					{
						// Add entries for the cases that only one value field is given!
						{ "ARP_BEREICH_BEZ", this.AddDependentFieldsWhenAreaIsGiven },
						{ "ARP_BEREICH_BEZ_" + DmsFilingPlanFieldHandler.EmptyToken, this.AddDependentFieldsWhenAreaIsEmpty },
						{ "ARP_ORDNER_BEZ", this.AddDependentFieldsWhenFolderIsGiven },
						{ "ARP_ORDNER_BEZ_" + DmsFilingPlanFieldHandler.EmptyToken, this.AddDependentFieldsWhenFolderIsEmpty },
						{ "ARP_REGISTER_BEZ", this.AddDependentFieldsWhenRegisterIsGiven },
						{ "ARP_REGISTER_BEZ_" + DmsFilingPlanFieldHandler.EmptyToken, this.AddDependentFieldsWhenRegisterIsEmpty }
					};
				}
				return this._filingPlanStrategies;
			}
		}

		#endregion

		#region private members

		/// <summary>
		/// Dictionary with all defined strategies for the instance to build the field-list!
		/// </summary>
		/// <remarks>
		/// Lazy initializing is used to create the dictionary.
		/// </remarks>
		private IDictionary<string, Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem, IReadOnlyDictionary<string, MultiIndexValueField>>> _filingPlanStrategies;

		#endregion

		#region private methods

		/// <summary>
		/// Creates a new instance of the <see cref="HierarchicalCollection"/> class.
		/// </summary>
		/// <returns>
		/// A <see cref="HierarchicalCollection"/> that represents the filing-plan.
		/// </returns>
		private HierarchicalCollection CreateHierarchicalCollection()
		{
			// Creates the collection that CreateFilingPlan fills and that GetInitialEditingInfo
			// later stores in FilingPlanCache.
			return new HierarchicalCollection();
		}

		/// <summary>
		/// Defines some grouping-information to the dialog to display group-heads for the tree-item-levels of the filing-plan.
		/// </summary>
		/// <param name="groupingInfos">All grouping-infos for the two tree-item-levels.</param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="groupingInfos"/> is <c>null</c>.
		/// </exception>
		private void CreateGroupingInfoForFilingPlan(IDictionary<int, string[]> groupingInfos)
		{
			if (groupingInfos == null)
			{
				throw new ArgumentNullException("groupingInfos", "NO grouping-infos given!");
			}

			// Adds "Name" as the group-head column for tree levels 0 and 1. The entries use Add,
			// so the dictionary passed in must not already hold these keys.
			groupingInfos.Add(0, new string[] { "Name" });
			groupingInfos.Add(1, new string[] { "Name" });
		}

		/// <summary>
		/// Creates a <see cref="MultiIndexHierarchicalDataItem"/> instance and fills it with data from the domain objects.
		/// </summary>
		/// <param name="area">
		/// The <see cref="IArea"/> object representing the area.
		/// </param>
		/// <param name="folder">
		/// The <see cref="IFolder"/> object representing the folder.
		/// </param>
		/// <param name="register">
		/// The <see cref="IRegister"/> object representing the register.
		/// </param>
		/// <param name="elementType">
		/// The kind of filing-plan object.
		/// </param>
		/// <returns>
		/// A <see cref="MultiIndexHierarchicalDataItem"/> instance.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="area"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsBusinessException">
		/// - if <paramref name="folder"/> is <c>null</c> when <paramref name="elementType"/> is <see cref="DmsFilingPlanObjectType.Folder"/>,<br/>
		/// - if <paramref name="register"/> is <c>null</c> when <paramref name="elementType"/> is <see cref="DmsFilingPlanObjectType.Register"/>,<br/>
		/// - if <paramref name="elementType"/> specifies an invalid element.
		/// </exception>
		private MultiIndexHierarchicalDataItem CreateHierarchicalDataItem(IArea area, IFolder folder, IRegister register, DmsFilingPlanObjectType elementType)
		{
			if (area == null)
			{
				throw new ArgumentNullException("area", "NO area given!");
			}

			// ElementType stores the enum name as text. GetElementTypeFromHierarchicalDataItem
			// later parses that same text back, so the two conversions must stay matched.
			var result = new MultiIndexHierarchicalDataItem()
			{
				ElementType = elementType.ToString()
			};

			switch (elementType)
			{
				case DmsFilingPlanObjectType.Area:
					// The Identifier is turned into a culture-formatted string. GetHiddenIdField
					// later copies this Id, unchanged, into the hidden ARP_*_ID fields.
					result.Id = area.Identifier.ToString(CultureInfo.CurrentCulture);
					result.Name = area.Name;
					result.Acl = area.AccessControlList;
					break;
				case DmsFilingPlanObjectType.Folder:
					// A folder item cannot be built without its folder object. The error is
					// recorded before the exception is thrown, and each caller's catch block
					// records it again.
					if (folder == null)
					{
						DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem, TraceCategory.Microparts, "NO folder given for type!");
						throw new DmsAppComponentsBusinessException("NO folder given for type!");
					}

					result.Id = folder.Identifier.ToString(CultureInfo.CurrentCulture);
					result.Name = folder.Name;
					result.Acl = folder.AccessControlList;
					break;
				case DmsFilingPlanObjectType.Register:
					if (register == null)
					{
						DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem, TraceCategory.Microparts, "NO register given for type!");
						throw new DmsAppComponentsBusinessException("NO register given for type!");
					}

					// Folder and area objects are ignored here; only the register's own
					// Identifier, Name and access list are copied.
					result.Id = register.Identifier.ToString(CultureInfo.CurrentCulture);
					result.Name = register.Name;
					result.Acl = register.AccessControlList;
					break;
				// Any enum value other than Area, Folder or Register, including None, is recorded
				// and rejected with a business exception.
				default:
					var message = string.Format(CultureInfo.CurrentCulture, "INVALID filing-plan-type {0}", elementType);
					DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateHierarchicalDataItem, TraceCategory.Microparts, message);
					throw new DmsAppComponentsBusinessException(message);
			}

			return result;
		}

		/// <summary>
		/// Creates the raw structure of the filing-plan including the full hierarchy.
		/// </summary>
		/// <param name="filingPlan">
		/// The filing-plan.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="filingPlan"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsException">
		/// Any unhandled structure specific or unkown exception will be mapped the a specific exception.
		/// </exception>
		private void CreateFilingPlan(HierarchicalCollection filingPlan)
		{
			if (filingPlan == null)
			{
				throw new ArgumentNullException("filingPlan", "NO filing-plan given!");
			}

			// The scope brackets the whole tree load for tracing. The catch block below sits
			// inside it, so failures are also recorded within the scope.
			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateFilingPlan, null, TraceCategory.Microparts, this))
			{
				try
				{
					// Get the data-access for the areas.
					var areaDataAccess = this.DataAccessService.AsDataModelAccess<IArea>();
					// Without area data access no tree can be built, so this stops the load. The
					// resulting exception goes through the same mapping in the catch block as any
					// other failure.
					if (areaDataAccess == null)
					{
						throw new ArgumentException("area-data-access is <null>!");
					}

					// First read the data for the areas.
					var areaData = areaDataAccess.Read();
					// A null result from Read leaves the tree empty but still valid. The caller
					// still caches it and hands it to the dialog.
					if (areaData != null)
					{
						foreach (var area in areaData)
						{
							var itemForArea = this.MapDomainObjectToCollectionItem(filingPlan, area, null, null, DmsFilingPlanObjectType.Area);
							// Each area is added to the top level before its children are loaded.
							// A failure in a lower level therefore leaves the partly filled tree
							// unused, because the caller never caches it. The load costs one read
							// per level: with 3 areas of 4 folders each, it makes 1 + 3 + 12 = 16
							// data-store reads.
							filingPlan.Add(itemForArea);

							// Fill the subordinated levels for the area!
							this.AddFoldersForArea(itemForArea.Children, area);
						}
					}
					else
					{
						scope.RecordInformation("NO areas in datastore!");
					}
				}
				catch (Exception ex)
				{
					// Exceptions flagged as system exceptions pass through unchanged and
					// unrecorded. Every other exception is recorded before it is rethrown or
					// wrapped.
					if (ex.IsSystemException())
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanCreateFilingPlan, TraceCategory.Microparts, ex);
					// Business exceptions keep their original type and message. A register-level
					// failure is therefore recorded once at each level it passes: register, folder
					// and area.
					if (ex.IsOfType<DmsAppComponentsBusinessException>())
					{
						throw;
					}

					// Any other exception is wrapped, so callers see only
					// DmsAppComponentsBusinessException or a system exception.
					throw new DmsAppComponentsBusinessException("Error first level: area", ex);
				}
			}
		}

		/// <summary>
		/// Creates an instance of the <see cref="HierarchicalCollectionItem"/> class that represents
		/// a filing-plan object.
		/// </summary>
		/// <param name="parentCollection">
		/// The collection for the level-subordinated objects.
		/// </param>
		/// <param name="area">
		/// The <see cref="IArea"/> object representing the area.
		/// </param>
		/// <param name="folder">
		/// The <see cref="IFolder"/> object representing the folder.
		/// </param>
		/// <param name="register">
		/// The <see cref="IRegister"/> object representing the register.
		/// </param>
		/// <param name="elementType">
		/// The kind of filing-plan object (can be <see cref="DmsFilingPlanObjectType.Area"/> ... 
		/// <see cref="DmsFilingPlanObjectType.Register"/>)
		/// </param>
		/// <returns>
		/// A <see cref="HierarchicalCollectionItem"/> instance representing the object.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="area"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsBusinessException">
		/// - if <paramref name="folder"/> is <c>null</c> when <paramref name="elementType"/> is <see cref="DmsFilingPlanObjectType.Folder"/>,<br/>
		/// - if <paramref name="register"/> is <c>null</c> when <paramref name="elementType"/> is <see cref="DmsFilingPlanObjectType.Register"/>,<br/>
		/// - if <paramref name="elementType"/> specifies an invalid element.
		/// </exception>
		private HierarchicalCollectionItem MapDomainObjectToCollectionItem(HierarchicalCollection parentCollection, IArea area, IFolder folder, IRegister register, DmsFilingPlanObjectType elementType)
		{
			// The new item is linked to the collection it will be added to. The caller still has
			// to call Add itself; creating the item does not insert it.
			var result = new HierarchicalCollectionItem(parentCollection)
			{
				Data = this.CreateHierarchicalDataItem(area, folder, register, elementType)
			};

			return result;
		}

		/// <summary>
		/// Adds the folders for the given area to the parent-collection.
		/// </summary>
		/// <param name="parentCollection">
		/// The collection to add folders to.
		/// </param>
		/// <param name="area">
		/// The <see cref="IArea"/> object representing the area of the folders.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="parentCollection"/> is <c>null</c>.<br/>
		/// - if <paramref name="area"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsException">
		/// Any unhandled structure specific or unkown exception will be mapped the a specific exception.
		/// </exception>
		private void AddFoldersForArea(HierarchicalCollection parentCollection, IArea area)
		{
			if (parentCollection == null)
			{
				throw new ArgumentNullException("parentCollection", "NO parent-collection given!");
			}

			if (area == null)
			{
				throw new ArgumentNullException("area", "NO area given!");
			}

			// The folder's area name is recorded as scope context, so trace entries show which
			// area was being expanded.
			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddFoldersForArea, area.Name, TraceCategory.Microparts, this))
			{
				try
				{
					var folderDataAccess = this.DataAccessService.AsDataModelAccess<IFolder>();
					if (folderDataAccess == null)
					{
						throw new ArgumentException("NO data-access for folders!");
					}

					// The filter selects only folders whose Area Identifier equals this area's. It
					// reads folder.Area, so every folder returned by the data access is expected
					// to carry its Area.
					var folderData = folderDataAccess.Read(new System.Linq.Expressions.Expression<Func<IFolder, bool>>[] { folder => folder.Area.Identifier == area.Identifier });
					if (folderData != null)
					{
						foreach (var folder in folderData)
						{
							var itemForFolder = this.MapDomainObjectToCollectionItem(parentCollection, area, folder, null, DmsFilingPlanObjectType.Folder);
							// Registers go into this folder's own Children collection, which
							// builds the third level of the tree under the folder item.
							parentCollection.Add(itemForFolder);

							// Fill the subordinated levels for the folder!
							this.AddRegistersForFolder(itemForFolder.Children, area, folder);
						}
					}
					else
					{
						scope.RecordInformation("NO folders for area {0}", area.Identifier);
					}
				}
				catch (Exception ex)
				{
					// The catch block follows the same rules as CreateFilingPlan. Non-business
					// failures are wrapped with the folder-specific message "Error folder-access".
					if (ex.IsSystemException())
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddFoldersForArea, TraceCategory.Microparts, ex);
					if (ex.IsOfType<DmsAppComponentsBusinessException>())
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error folder-access", ex);
				}
			}
		}

		/// <summary>
		/// Adds the registers for the given folder to the parent-collection.
		/// </summary>
		/// <param name="parentCollection">
		/// The collection to add folders to.
		/// </param>
		/// <param name="area">
		/// The <see cref="IArea"/> object representing the area of the registers.
		/// </param>
		/// <param name="folder">
		/// The <see cref="IFolder"/> object representing the folder of the registers.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="parentCollection"/> is <c>null</c>.<br/>
		/// - if <paramref name="area"/> is <c>null</c>.<br/>
		/// - if <paramref name="folder"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsException">
		/// Any unhandled structure specific or unkown exception will be mapped the a specific exception.
		/// </exception>
		private void AddRegistersForFolder(HierarchicalCollection parentCollection, IArea area, IFolder folder)
		{
			if (parentCollection == null)
			{
				throw new ArgumentNullException("parentCollection", "NO parent-collection given!");
			}

			if (area == null)
			{
				throw new ArgumentNullException("area", "NO area given!");
			}

			if (folder == null)
			{
				throw new ArgumentNullException("folder", "NO folder given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddRegistersForFolder, folder.Name, TraceCategory.Microparts, this))
			{
				try
				{
					var registerDataAccess = this.DataAccessService.AsDataModelAccess<IRegister>();
					if (registerDataAccess == null)
					{
						throw new ArgumentException("NO data-access for registers!");
					}

					// Registers are matched on register.Folder.Identifier only. Area is passed
					// down here just to satisfy CreateHierarchicalDataItem's non-null area check.
					var registerData = registerDataAccess.Read(new System.Linq.Expressions.Expression<Func<IRegister, bool>>[] { register => register.Folder.Identifier == folder.Identifier });
					if (registerData != null)
					{
						foreach (var register in registerData)
						{
							// Registers are leaf items. Nothing is loaded beneath them, and their
							// Children collection stays as the item created it.
							var itemForRegister = this.MapDomainObjectToCollectionItem(parentCollection, area, folder, register, DmsFilingPlanObjectType.Register);
							parentCollection.Add(itemForRegister);
						}
					}
					else
					{
						scope.RecordInformation("NO registers for folder {0}", folder.Identifier);
					}
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
					{
						throw;
					}

					// Errors at this level are recorded here first. The folder-level and
					// area-level catch blocks then record them again while passing the business
					// exception up.
					DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddRegistersForFolder, TraceCategory.Microparts, ex);
					if (ex.IsOfType<DmsAppComponentsBusinessException>())
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error register-access", ex);
				}
			}
		}

		/// <summary>
		/// Creates a <see cref="MultiIndexHierarchicalDataPresentationInfo"/> instance.
		/// </summary>
		/// <param name="field">
		/// The <see cref="MultiIndexField"/> to create the instance for.
		/// </param>
		/// <returns>
		/// A <see cref="MultiIndexHierarchicalDataPresentationInfo"/> instance.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="field"/> is <c>null</c>.
		/// </exception>
		private MultiIndexHierarchicalDataPresentationInfo CreatePresentationInfoForField(MultiIndexField field)
		{
			// Only the null check on field is done here, through the base-class guard. A physical
			// name that matches none of the three names below still gets a presentation info.
			this.GuardCurrentField(field);

			var result = new MultiIndexHierarchicalDataPresentationInfo()
			{
				Caption = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_MultiIndex_FilingPlan_Caption", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text")
			};

			// Line breaks in the resource text are written as the two characters backslash and n.
			// They are turned into real newlines so the caption can span several lines.
			if (!string.IsNullOrEmpty(result.Caption))
			{
				result.Caption = result.Caption.Replace("\\n", "\n");
			}

			// The hint icon comes from the image resources and is set whether or not a hint text
			// exists.
			result.HintSeverity = ResourceDataManager.Get<Bitmap>("SI_Information_32x32", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Image");

			result.HintText = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_MultiIndex_FilingPlan_Hint", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
			// The hint is treated as a format string with four placeholders: display name,
			// physical name, and the two filing-plan levels other than the current one.
			if (!string.IsNullOrEmpty(result.HintText))
			{
				string level1 = null;
				string level2 = null;

				// For example, an ARP_BEREICH_BEZ field gives the arguments DisplayName,
				// "ARP_BEREICH_BEZ", "Ordner" and "Register". Any other physical name leaves both
				// level arguments null, and string.Format writes them as empty text.
				if (string.Equals(field.PhysicalName, "ARP_BEREICH_BEZ", StringComparison.Ordinal))
				{
					level1 = "Ordner";
					level2 = "Register";
				}
				else if (string.Equals(field.PhysicalName, "ARP_ORDNER_BEZ", StringComparison.Ordinal))
				{
					level1 = "Bereich";
					level2 = "Register";
				}
				else if (string.Equals(field.PhysicalName, "ARP_REGISTER_BEZ", StringComparison.Ordinal))
				{
					level1 = "Bereich";
					level2 = "Ordner";
				}

				result.HintText = string.Format(CultureInfo.CurrentCulture, result.HintText, field.DisplayName, field.PhysicalName, level1, level2);
			}

			return result;
		}

		/// <summary>
		/// Determines the type of the filing-plan-element by taking a look into the given <paramref name="dataItem"/>.
		/// </summary>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> to determine the type of.
		/// </param>
		/// <returns>
		/// A <see cref="DmsFilingPlanObjectType"/> specifying the type of the element,<br/>
		/// <see cref="DmsFilingPlanObjectType.None"/> if the type could not be determined.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		private DmsFilingPlanObjectType GetElementTypeFromHierarchicalDataItem(MultiIndexHierarchicalDataItem dataItem)
		{
			// None stays the result when ElementType is null, empty, or not an exact enum name.
			DmsFilingPlanObjectType result = DmsFilingPlanObjectType.None;

			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO data-item given!");
			}

			if (!string.IsNullOrEmpty(dataItem.ElementType))
			{
				// Enum.IsDefined with a string argument checks names only, and is case-sensitive.
				// "Folder" parses, while "folder" or a numeric string such as "2" returns None
				// instead of throwing inside Enum.Parse.
				if (Enum.IsDefined(typeof(DmsFilingPlanObjectType), dataItem.ElementType))
				{
					result = (DmsFilingPlanObjectType)Enum.Parse(typeof(DmsFilingPlanObjectType), dataItem.ElementType);
				}
			}

			return result;
		}

		/// <summary>
		/// Ensures that the <paramref name="currentField"/> has the necessary <see cref="MultiIndexHierarchicalDataItem"/>.
		/// </summary>
		/// <param name="currentField">
		/// The <see cref="MultiIndexValueField"/> to be processed.
		/// </param>
		/// <returns>
		/// The <see cref="MultiIndexHierarchicalDataItem"/> of the <paramref name="currentField"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="currentField"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// - if there is no hierarchical-data-item for the <paramref name="currentField"/>,<br/>
		/// - if the hierarchical-data-item has no display-name.
		/// </exception>
		private MultiIndexHierarchicalDataItem GuardHierarchicalDataItem(MultiIndexValueField currentField)
		{
			// This runs before MakeStrategyKey. An item that counts as empty must therefore still
			// carry a non-empty Name to reach any of the $EMPTY$ strategies; otherwise it is
			// rejected here.
			this.GuardCurrentField(currentField);

			var result = currentField.HierarchicalDataObject;
			if (result == null)
			{
				throw new ArgumentException("NO hierarchical data-item given (<null>");
			}

			// Strategies copy dataItem.Name into the field's Value. A nameless item is refused
			// here so that no name field is filled with nothing while an ID is set.
			if (string.IsNullOrEmpty(result.Name))
			{
				throw new ArgumentException("NO <name> given for hierarchical-data-item!");
			}

			return result;
		}

		/// <summary>
		/// Creates an instance of the <see cref="MultiIndexValueFieldGroup"/> class and initializes it.
		/// </summary>
		/// <returns>
		/// A <see cref="MultiIndexValueFieldGroup"/> instance configured with the filing-plan specific data.
		/// </returns>
		private MultiIndexValueFieldGroup CreateBasicFilingPlanFieldsGroup()
		{
			// ValueFields is created as a List, which is what lets the strategies' cast to
			// ICollection succeed. ReplaceExistingGroup asks the dialog to replace any group with
			// the same GroupName rather than keep it alongside.
			return new MultiIndexValueFieldGroup()
			{
				GroupName = DmsFilingPlanFieldHandler.GroupName,
				ValueFields = new List<MultiIndexValueField>(),
				ReplaceExistingGroup = true
			};
		}

		/// <summary>
		/// Creates a key to identify the strategy.
		/// </summary>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field.
		/// </param>
		/// <returns>
		/// The key to identify the strategy.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// If the given <paramref name="dataItem"/> is an <i>none data object</i>, the returned key
		/// will have the empty-token appended, otherwise the key is the <see cref="MultiIndexField"/>'s physical-name.
		/// </remarks>
		private string MakeStrategyKey(MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem)
		{
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}

			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO data-item given!");
			}

			string result;
			// The empty check decides which of the two strategies for a field is used. For
			// ARP_REGISTER_BEZ, a real item gives the key "ARP_REGISTER_BEZ", while an empty item
			// gives "ARP_REGISTER_BEZ_$EMPTY$".
			if (MultiIndexHierarchicalDataItem.IsEmptyDataItem(dataItem))
			{
				// When PhysicalName is null, the key becomes "_$EMPTY$". That is non-empty, so
				// GetValueFieldGroup's empty-key check passes, but no strategy matches it.
				result = string.Format(CultureInfo.CurrentCulture, "{0}_{1}", field.PhysicalName, DmsFilingPlanFieldHandler.EmptyToken);
			}
			else
			{
				result = field.PhysicalName;
			}

			return result;
		}

		/// <summary>
		/// Determines a specific matching strategy by key.
		/// </summary>
		/// <param name="strategyKey">
		/// The dictionary key to identify the strategy.
		/// </param>
		/// <returns>
		/// The delegate of the matching strategy, <c>null</c> if no apropriate strategy could be found for the specified key.
		/// </returns>
		private Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem, IReadOnlyDictionary<string, MultiIndexValueField>> GetStrategyForKey(string strategyKey)
		{
			Action<MultiIndexValueFieldGroup, MultiIndexValueField, MultiIndexHierarchicalDataItem, IReadOnlyDictionary<string, MultiIndexValueField>> result = null;
			// Returns null rather than throwing for an unknown key. GetValueFieldGroup then
			// records the miss and returns the group without adding any fields.
			if (this.FilingPlanStrategies.ContainsKey(strategyKey))
			{
				result = this.FilingPlanStrategies[strategyKey];
			}

			return result;
		}

		/// <summary>
		/// Takes the name of the parent-item of the current item (if possible) and fills the value field.
		/// </summary>
		/// <param name="currentDataItem">
		/// The current data-item.
		/// </param>
		/// <param name="currentValueField">
		/// The value field to set value to.
		/// </param>
		/// <returns>
		/// The parent data-item, <c>null</c> if it could not be found.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="currentDataItem"/> is <c>null</c>.<br/>
		/// - if <paramref name="currentValueField"/> is <c>null</c>.
		/// </exception>
		private MultiIndexHierarchicalDataItem SetParentDataItemValue(MultiIndexHierarchicalDataItem currentDataItem, MultiIndexValueField currentValueField)
		{
			if (currentDataItem == null)
			{
				throw new ArgumentNullException("currentDataItem", "NO currentDataItem given!");
			}

			if (currentValueField == null)
			{
				throw new ArgumentNullException("currentValueField", "NO currentValueField given!");
			}

			// Parent is read from the data item itself, not from the tree collection. Only when it
			// exists are the field's Value, ValueObject and HierarchicalDataObject all set from
			// the parent.
			var parentItem = currentDataItem.Parent;
			if (parentItem != null)
			{
				// Value and ValueObject both get the parent's Name, because the name fields carry
				// text. The parent's Id goes into a separate hidden field through
				// GetHiddenIdField.
				currentValueField.Value = parentItem.Name;
				currentValueField.ValueObject = parentItem.Name;
				currentValueField.HierarchicalDataObject = parentItem;
			}

			// Returns the parent, which may be null, so callers can climb one more level. The
			// register strategy uses this to go from register to folder to area.
			return parentItem;
		}

		/// <summary>
		/// Adds the given <paramref name="field"/> to the <paramref name="fieldsCollection"/>.
		/// </summary>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> to add.
		/// </param>
		/// <param name="fieldsCollection">
		/// The collection to add the <paramref name="field"/> to.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="fieldsCollection"/> is <c>null</c>.
		/// </exception>
		private void AddValueFieldWhenValid(MultiIndexValueField field, ICollection<MultiIndexValueField> fieldsCollection)
		{
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given");
			}

			if (fieldsCollection == null)
			{
				throw new ArgumentNullException("fieldsCollection", "NO fields-collection given!");
			}

			// The collection is the group's ValueFields list, so the order of calls decides the
			// order of the fields in the returned group.
			fieldsCollection.Add(field);
		}

		/// <summary>
		/// Clears the passed <paramref name="theField"/>.
		/// </summary>
		/// <param name="theField">
		/// The <see cref="MultiIndexValueField"/> to be cleared.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="theField"/> is <c>null</c>.
		/// </exception>
		private void ClearValueField(MultiIndexValueField theField)
		{
			if (theField == null)
			{
				throw new ArgumentNullException("theField", "NO theField given!");
			}

			// All four value slots are reset. The field object is not replaced, so the instance
			// taken from the metaprop's field list keeps its name and settings and is then added
			// to the group in its cleared state.
			theField.Value = null;
			theField.ValueObject = null;
			theField.DataObject = null;
			theField.HierarchicalDataObject = null;
		}

		/// <summary>
		/// Returns a <see cref="MultiIndexValueField"/> that represents an hidden field initialized with the
		/// <paramref name="physicalName"/> and the Id taken from the <paramref name="dataItem"/>.
		/// </summary>
		/// <param name="physicalName">
		/// The physical name of the field.
		/// </param>
		/// <param name="dataItem">
		/// The hierarchical-data object containing the value for the spefied <paramref name="physicalName"/>. If
		/// <paramref name="dataItem"/> is <c>null</c>, the field gets no value.
		/// </param>
		/// <returns>
		/// A <see cref="MultiIndexValueField"/> that contains the data taken from the arguments.
		/// </returns>
		private MultiIndexValueField GetHiddenIdField(string physicalName, MultiIndexHierarchicalDataItem dataItem)
		{
			// An empty name is rejected the same way as null, with an ArgumentNullException.
			if (string.IsNullOrEmpty(physicalName))
			{
				throw new ArgumentNullException("physicalName", "NO physical-name given!");
			}

			// With no data item, a fresh default item supplies the Id. The field then carries that
			// default Id, while HierarchicalDataObject stays null, because it is set from dataItem
			// and not from current.
			var current = dataItem ?? new MultiIndexHierarchicalDataItem();

			// DisplayName is always "Id" and Hidden is always true. The physical name alone tells
			// ARP_BEREICH_ID, ARP_ORDNER_ID and ARP_REGISTER_ID apart.
			var result = new MultiIndexValueField()
			{
				PhysicalName = physicalName,
				DisplayName = NameOfIdField,
				Value = current.Id,
				ValueObject = current.Id,
				HierarchicalDataObject = dataItem,
				Hidden = true
			};

			return result;
		}

		#endregion

		#region public implementation of IMultiIndexFieldHandler

		/// <summary>
		/// Assigns initial information to the dialog for displaying the filing-plan.
		/// </summary>
		/// <param name="editingInfo">
		/// Assigns an instance of a <see cref="MultiIndexFieldEditingInfo"/> class to the dialog for displaying the filing-plan, which enables user input in multi index dialog.
		/// </param>
		/// <param name="valueFields">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="editingInfo"/> is <c>null</c>.<br/>
		/// - if <paramref name="editingInfo"/> has no valid <see cref="MultiIndexField"/> assigned (<c>ArgumentNullException</c>).
		/// </exception>
		/// <exception cref="DmsAppComponentsException">
		/// Any unhandled structure specific or unkown exception will be mapped the a specific exception.
		/// </exception>
		public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
		{
			// The base-class guard checks editingInfo and its Field before the scope reads
			// editingInfo.Field.PhysicalName.
			this.GuardEditingInfo(editingInfo);

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetInitialEditingInfo, editingInfo.Field.PhysicalName, TraceCategory.Microparts, this))
			{
				// The first call loads the full tree from the data store. Later calls on the same
				// handler reuse it, so changes in the data store are not seen until a new handler
				// instance is created.
				var result = this.FilingPlanCache;
				if (result == null)
				{
					// The collection is filled before it is stored in FilingPlanCache. An
					// exception thrown by CreateFilingPlan leaves the cache unset and leaves
					// editingInfo without a hierarchy.
					result = this.CreateHierarchicalCollection();
					this.CreateFilingPlan(result);
					this.FilingPlanCache = result;
				}
				else
				{
					scope.RecordInformation("filing-plan taken fromc cache!");
				}

				// Define the grouping-info for the tree-item-levels.
				this.CreateGroupingInfoForFilingPlan(editingInfo.GroupingInfos);

				// HierarchySet is set together with HierarchyOfValues. It marks the hierarchy as
				// supplied even when the tree has no areas at all.
				editingInfo.HierarchyOfValues = result;
				editingInfo.HierarchySet = true;
				scope.SetScopeReturnValue((result != null) ? "FilingPlan OK" : "<null>");
			}
		}

		/// <summary>
		/// Determines the value-fields that belongs to the field-group representing the filing-plan.
		/// </summary>
		/// <param name="currentField">
		/// The <see cref="MultiIndexValueField"/> representing the field-value in the dialog.
		/// </param>
		/// <param name="valueFields">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop.
		/// </param>
		/// <returns>
		/// A <see cref="MultiIndexValueFieldGroup"/> instance (may be <c>null</c>).
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="currentField"/> is <c>null</c>.
		/// </exception>
		/// <exception cref="DmsAppComponentsException">
		/// Any unhandled structure specific or unkown exception will be mapped the a specific exception.
		/// </exception>
		/// <remarks>
		/// This method returns a reference to a <see cref="MultiIndexValueFieldGroup"/>.
		/// In the <c>ValueFields</c> property of this group it assigns a <c>List&lt;MultiIndexValueField&gt;</c>.
		/// </remarks>
		public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
		{
			// The field is checked before the scope opens, because the scope reads
			// currentField.PhysicalName.
			this.GuardCurrentField(currentField);

			MultiIndexValueFieldGroup result = null;

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetValueFieldGroup, currentField.PhysicalName, TraceCategory.Microparts, this))
			{
				try
				{
					// The field must already carry the item the user picked in
					// HierarchicalDataObject. Without it, the ArgumentException from the guard
					// goes through the exception mapping below.
					var dataItem = this.GuardHierarchicalDataItem(currentField);
					scope.RecordInformation("dataItem is OK");

					// Create a basic group with the filing-plan specific data.
					result = this.CreateBasicFilingPlanFieldsGroup();

					// Add the dependent fields based on the data-items.
					var strategyKey = this.MakeStrategyKey(currentField, dataItem);
					// A field with a null or empty PhysicalName gives no key only on the non-empty
					// path. The group is then returned with no fields.
					if (!string.IsNullOrEmpty(strategyKey))
					{
						var strategy = this.GetStrategyForKey(strategyKey);
						// The strategy receives the group created above and fills its ValueFields
						// in place. The method returns that same group object.
						if (strategy != null)
						{
							strategy(result, currentField, dataItem, valueFields);
						}
						else
						{
							// An unmatched key is only recorded. The caller still gets a non-null
							// group with an empty field list and ReplaceExistingGroup set to true.
							scope.RecordInformation("ERROR: NO strategy for key: {0}", strategyKey);
						}
					}
					else
					{
						scope.RecordInformation("ERROR: NO strategy-key: {0}", currentField.PhysicalName);
					}
				}
				catch (Exception ex)
				{
					// Exceptions are mapped the same way as during the tree load. Only non-system,
					// non-business exceptions get the GetValueFieldGroup-specific wrapper.
					if (ex.IsSystemException())
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.InvalidOperation, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanGetValueFieldGroup, TraceCategory.Microparts, ex);
					if (ex.IsOfType<DmsAppComponentsBusinessException>())
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (Filing-Plan)", ex);
				}
				// This is reached only when no exception escaped. A caught exception always leaves
				// the method through throw, so result is never returned half-built after a
				// failure.
				scope.SetScopeReturnValue((result != null) ? "result-group OK" : "result-group <null>");
			}
			return result;
		}

		#endregion

		#region public implementation of IMultiIndexHierarchicalDataViewProvider

		/// <summary>
		/// Implements the hierarchical data selection dialog which is used when a field of the multiindex-metaprop has <see cref="MultiIndexField.CompleteValueSet">CompleteValueSet</see> set to true.
		/// </summary>
		/// <param name="field">The current field (e.g. from <see cref="IMultiIndexRequestHandler.SwitchToWorkItem">IMultiIndexRequestHandler.SwitchToWorkItem</see>)</param>
		/// <param name="hierarchicalData"><see cref="IBindingList">IBindingList</see> which is supplied from the IMultiIndexRequestHandler</param>
		/// <param name="presentationInfo">Information about how the hierarchical data selection dialog should be presented to the user.</param>
		/// <returns>The selected item from the hierarchicalData collection.</returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="field"/> is <c>null</c>.
		/// </exception>
		public MultiIndexHierarchicalDataItem RequestHierarchicalDataView(MultiIndexField field, IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo)
		{
			// The field is checked first, because the scope needs field.PhysicalName.
			this.GuardCurrentField(field);

			MultiIndexHierarchicalDataItem result;
			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanRequestHierarchicalDataView, field.PhysicalName, TraceCategory.Microparts, this))
			{
				// The dialog work item is found through the handler's own WorkItem. Without it,
				// the selection view cannot be shown, and a business exception is thrown.
				var workItem = WorkItemManager.GetWorkItem<IDmsMultiIndexHierarchicalDataWorkItem>(this.WorkItem);
				if (workItem != null)
				{
					// The work item is run before the view is shown and terminated after it
					// returns, so each request opens and closes its own dialog work item.
					workItem.AsWorkItem().Run();

					// A presentation info supplied by the caller is used as given. Only a null one
					// is replaced by the caption, icon and hint built for this field.
					if (presentationInfo == null)
					{
						presentationInfo = this.CreatePresentationInfoForField(field);
					}

					// The selected item is returned as given. This method does not check whether
					// it is empty; that is left to MakeStrategyKey when the field group is built.
					result = workItem.ShowHierarchicalData(field, hierarchicalData, presentationInfo);

					workItem.AsWorkItem().Terminate();
				}
				else
				{
					scope.RecordInformation("ERROR: hierarchical-data-workitem is <null>!");
					throw new DmsAppComponentsBusinessException("ERROR: hierarchical-data-workitem is <null>!");
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the <see cref="MultiIndexField"/> for the <see cref="MultiIndexHierarchicalDataItem"/> passed.
		/// </summary>
		/// <param name="currentField">Current selected field (from which this request is called).</param>
		/// <param name="dataItem">Hierarchical data item that have been selected.</param>
		/// <returns>A <see cref="MultiIndexField"/> instance.</returns>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="currentField"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>!
		/// </exception>
		/// <exception cref="DmsAppComponentsBusinessException">
		/// - if <c>GetElementTypeFromHierarchicalDataItem()</c> returns invalid (or no) data,<br/>
		/// </exception>
		public MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem)
		{
			// Maps each tree level to the name field that should receive a selection of that
			// level. The three field descriptions are created anew on every call.
			IDictionary<DmsFilingPlanObjectType, MultiIndexField> mapFieldToType = new Dictionary<DmsFilingPlanObjectType, MultiIndexField>()
			{
				{ DmsFilingPlanObjectType.Area, new MultiIndexField()
					{ 
						PhysicalName = "ARP_BEREICH_BEZ", 
						DisplayName="Bereich"
					}
				},
				{ DmsFilingPlanObjectType.Folder, new MultiIndexField()
					{ 
						PhysicalName = "ARP_ORDNER_BEZ", 
						DisplayName="Ordner"
					}
				},
				{ DmsFilingPlanObjectType.Register, new MultiIndexField()
					{ 
						PhysicalName = "ARP_REGISTER_BEZ", 
						DisplayName="Register"
					}
				}
			};

			// The argument checks come after the map is built but before the scope reads
			// currentField.PhysicalName and dataItem.Name.
			this.GuardCurrentField(currentField);
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO data-item given!");
			}

			MultiIndexField result;

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanRequestFieldForHierarchicalDataItem, "field: {0} | item: {1}", TraceCategory.Microparts, this, currentField.PhysicalName, dataItem.Name))
			{
				// Determine the type of the selected element of the filing-plan tree.
				var type = this.GetElementTypeFromHierarchicalDataItem(dataItem);
				// An item whose ElementType does not parse to a level cannot be mapped to a field.
				// It is rejected with the unparsed text in the message.
				if (type == DmsFilingPlanObjectType.None)
				{
					var message = string.Format(CultureInfo.CurrentCulture, "ERROR: NO element-type in item ({0})", dataItem.ElementType);
					scope.RecordInformation(message);
					throw new DmsAppComponentsBusinessException(message);
				}

				// Get the field description for the type of the selected element.
				var specificField = mapFieldToType[type];

				// Check if the type of the selected element is the same as the type of the current field. If this is the case,
				// the current field is returned as unchanged, otherwise a field specifying the apropriate type of the seceted element is returned.
				if (!string.Equals(specificField.PhysicalName, currentField.PhysicalName, StringComparison.Ordinal))
				{
					// For example, picking a Folder item while ARP_BEREICH_BEZ is the current
					// field returns the new ARP_ORDNER_BEZ description ("Ordner"). The dialog then
					// treats the selection as a folder choice, and GetValueFieldGroup later runs
					// the folder strategy.
					result = specificField;
				}
				else
				{
					// When the levels match, the caller's own field instance comes back, keeping
					// any settings it carries beyond the physical and display names.
					result = currentField;
				}
			}

			return result;
		}

		#endregion

		#region private "field handler group creation strategies"

		/// <summary>
		/// Implementation of the matching strategy for the case that an area was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// It is assumed that the content of the <paramref name="fieldGroup"/> is filled with the <c>List&lt;MultiIndexValueField&gt;</c> element - for this
		/// the method has limited implementation, so be aware!!!! Better: API must be extended for safe add/remove of value fields.
		/// </remarks>
		private void AddDependentFieldsWhenAreaIsGiven(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			// Like every strategy, this checks its three arguments itself, because it is called
			// only through the delegate table and not through a guarded path.
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}

			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}

			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenAreaIsGiven, null, TraceCategory.Microparts, this))
			{
				// Check if the fieldGroup groups a list of fields otherwise dump the action and let the field group as is.
				var valueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
				// A group whose ValueFields is not a collection is left untouched. Groups from
				// CreateBasicFilingPlanFieldsGroup always hold a List, so the fields are added.
				if (valueFields != null)
				{
					// The selected area's name goes into the current field. The area's Id goes
					// into a hidden field, because the dialog's name fields carry only text.
					field.Value = dataItem.Name;
					valueFields.Add(field);

					// The fields are added top-down: area, area ID, folder, folder ID, register,
					// register ID. The folder and register strategies keep this same order.
					var idAreaField = this.GetHiddenIdField("ARP_BEREICH_ID", dataItem);
					this.AddValueFieldWhenValid(idAreaField, valueFields);

					// Clear/remove all dependent fields.
					var folderField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);
					// A new area invalidates any folder or register chosen before, so both lower
					// name fields are cleared and their ID fields are given no item.
					this.ClearValueField(folderField);
					this.AddValueFieldWhenValid(folderField, valueFields);

					// Passing null gives a hidden folder ID field with a default Id and no data
					// item, so the old folder ID is overwritten rather than kept.
					var idFolderField = this.GetHiddenIdField("ARP_ORDNER_ID", null);
					this.AddValueFieldWhenValid(idFolderField, valueFields);

					var registerField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);
					this.ClearValueField(registerField);
					this.AddValueFieldWhenValid(registerField, valueFields);

					var regidField = this.GetHiddenIdField("ARP_REGISTER_ID", null);
					this.AddValueFieldWhenValid(regidField, valueFields);

					scope.RecordInformation("fields added!");
				}
			}
		}

		/// <summary>
		/// Implementation of the matching strategy for the case that an empty area was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// An archive assignment is only possible when an area is selected, so the user is informed and no fields are added.
		/// </remarks>
		private void AddDependentFieldsWhenAreaIsEmpty(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenAreaIsEmpty, null, TraceCategory.Microparts, this))
			{
				// No field is added and the group stays empty. The user is shown the message with
				// this key, while the group returned from GetValueFieldGroup still has
				// ReplaceExistingGroup set.
				MessageManager.Show("DMS89510");
			}
		}

		/// <summary>
		/// Implementation of the matching strategy for the case that a folder was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// It is assumed that the content of the <paramref name="fieldGroup"/> is filled with the <c>List&lt;MultiIndexValueField&gt;</c> element - for this
		/// the method has limited implementation, so be aware!!!! Better: API must be extended for safe add/remove of value fields.
		/// </remarks>
		private void AddDependentFieldsWhenFolderIsGiven(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsGiven, null, TraceCategory.Microparts, this))
			{
				// Check if the fieldGroup groups a list of fields otherwise dump the action and let the field group as is.
				var valueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
				if (valueFields != null)
				{
					// The area field is taken from the metaprop's field list and filled from the
					// folder item's Parent. If the folder has no parent, the area field is added
					// as it stands, and its hidden ID field gets no item.
					var areaField = this.GetDependentField("ARP_BEREICH_BEZ", valueFieldsList);
					// The returned parent feeds the hidden area ID, so the area name and area ID
					// come from the same tree item.
					var parentDataItem = this.SetParentDataItemValue(dataItem, areaField);
					this.AddValueFieldWhenValid(areaField, valueFields);

					var idAreaField = this.GetHiddenIdField("ARP_BEREICH_ID", parentDataItem);
					this.AddValueFieldWhenValid(idAreaField, valueFields);

					// The folder-value field.
					field.Value = dataItem.Name;
					// Only Value is set on the current field. Its HierarchicalDataObject still
					// holds the selected folder item that GuardHierarchicalDataItem checked.
					this.AddValueFieldWhenValid(field, valueFields);

					var idFolderField = this.GetHiddenIdField("ARP_ORDNER_ID", dataItem);
					this.AddValueFieldWhenValid(idFolderField, valueFields);

					// Clear/remove the register-value field.
					var registerField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);
					// The register is cleared because it belonged to the previously chosen folder.
					// Area and folder stay filled from the new selection.
					this.ClearValueField(registerField);
					this.AddValueFieldWhenValid(registerField, valueFields);

					// Fill the ID-field for register (cleared here since register is handled to be 'undefined').
					var regidField = this.GetHiddenIdField("ARP_REGISTER_ID", null);
					this.AddValueFieldWhenValid(regidField, valueFields);

					scope.RecordInformation("fields added!");
				}
			}
		}

		/// <summary>
		/// Implementation of the matching strategy for the case that an empty folder was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// It is assumed that the content of the <paramref name="fieldGroup"/> is filled with the <c>List&lt;MultiIndexValueField&gt;</c> element - for this
		/// the method has limited implementation, so be aware!!!! Better: API must be extended for safe add/remove of value fields.
		/// </remarks>
		private void AddDependentFieldsWhenFolderIsEmpty(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsEmpty, null, TraceCategory.Microparts, this))
			{
				// Check if the fieldGroup groups a list of fields otherwise dump the action and let the field group as is.
				var valueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
				if (valueFields != null)
				{
					// Clear/remove value folder given.
					var folderField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);
					// An empty folder choice clears the folder and register levels only. No area
					// field is added, so the area value already in the dialog is left alone.
					this.ClearValueField(folderField);
					this.AddValueFieldWhenValid(folderField, valueFields);

					// The hidden ID is replaced with a default one, so a stale folder ID cannot
					// remain next to a cleared folder name.
					var idFolderField = this.GetHiddenIdField("ARP_ORDNER_ID", null);
					this.AddValueFieldWhenValid(idFolderField, valueFields);

					// Clear/remove value register given. 
					var registerField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);
					this.ClearValueField(registerField);
					this.AddValueFieldWhenValid(registerField, valueFields);

					var regidField = this.GetHiddenIdField("ARP_REGISTER_ID", null);
					this.AddValueFieldWhenValid(regidField, valueFields);

					scope.RecordInformation("fields added!");
				}
			}
		}

		/// <summary>
		/// Implementation of the matching strategy for the case that a register was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// It is assumed that the content of the <paramref name="fieldGroup"/> is filled with the <c>List&lt;MultiIndexValueField&gt;</c> element - for this
		/// the method has limited implementation, so be aware!!!! Better: API must be extended for safe add/remove of value fields.
		/// </remarks>
		private void AddDependentFieldsWhenRegisterIsGiven(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenRegisterIsGiven, null, TraceCategory.Microparts, this))
			{
				// Check if the fieldGroup groups a list of fields otherwise dump the action and let the field group as is.
				var valueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
				if (valueFields != null)
				{
					// The register item's Parent is taken as the folder. Its returned item is then
					// used to reach the area, climbing two levels from the selection.
					var folderField = this.GetDependentField("ARP_ORDNER_BEZ", valueFieldsList);
					var folderdataItem = this.SetParentDataItemValue(dataItem, folderField);
					var idFolderField = this.GetHiddenIdField("ARP_ORDNER_ID", folderdataItem);

					var areaField = this.GetDependentField("ARP_BEREICH_BEZ", valueFieldsList);
					// If the register item has no parent, folderdataItem is null and this call
					// throws ArgumentNullException before any field has been added to the group.
					var areadataItem = this.SetParentDataItemValue(folderdataItem, areaField);
					var idAreaField = this.GetHiddenIdField("ARP_BEREICH_ID", areadataItem);

					var idRegisterField = this.GetHiddenIdField("ARP_REGISTER_ID", dataItem);

					// All fields are prepared before any is added, so the group receives them in
					// the same top-down order used by the area and folder strategies.
					this.AddValueFieldWhenValid(areaField, valueFields);
					this.AddValueFieldWhenValid(idAreaField, valueFields);
					this.AddValueFieldWhenValid(folderField, valueFields);
					this.AddValueFieldWhenValid(idFolderField, valueFields);
					// Only Value is set from the register name. The register's Id reaches the
					// dialog through the hidden ARP_REGISTER_ID field built above.
					field.Value = dataItem.Name;
					this.AddValueFieldWhenValid(field, valueFields);
					this.AddValueFieldWhenValid(idRegisterField, valueFields);

					scope.RecordInformation("fields added!");
				}
			}
		}

		/// <summary>
		/// Implementation of the matching strategy for the case that an empty register was given.
		/// </summary>
		/// <param name="fieldGroup">
		/// The <see cref="MultiIndexValueFieldGroup"/> to be filled with fields in this method.
		/// </param>
		/// <param name="field">
		/// The <see cref="MultiIndexValueField"/> that is to be processed.
		/// </param>
		/// <param name="dataItem">
		/// The <see cref="MultiIndexHierarchicalDataItem"/> representing the value of the field. Normally this is the item
		/// that has been selected by the user in the hierarchical-data-dialog.
		/// </param>
		/// <param name="valueFieldsList">
		/// The complete list of the <see cref="MultiIndexValueField"/> currently defined for the metaprop. This argument is
		/// used to obtain properties of other fields.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// - if <paramref name="fieldGroup"/> is <c>null</c>.<br/>
		/// - if <paramref name="field"/> is <c>null</c>.<br/>
		/// - if <paramref name="dataItem"/> is <c>null</c>.
		/// </exception>
		/// <remarks>
		/// It is assumed that the content of the <paramref name="fieldGroup"/> is filled with the <c>List&lt;MultiIndexValueField&gt;</c> element - for this
		/// the method has limited implementation, so be aware!!!! Better: API must be extended for safe add/remove of value fields.
		/// </remarks>
		private void AddDependentFieldsWhenRegisterIsEmpty(MultiIndexValueFieldGroup fieldGroup, MultiIndexValueField field, MultiIndexHierarchicalDataItem dataItem, IReadOnlyDictionary<string, MultiIndexValueField> valueFieldsList)
		{
			if (fieldGroup == null)
			{
				throw new ArgumentNullException("fieldGroup", "NO fieldGroup given!");
			}
			if (field == null)
			{
				throw new ArgumentNullException("field", "NO field given!");
			}
			if (dataItem == null)
			{
				throw new ArgumentNullException("dataItem", "NO dataItem given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.FullDebugInfo | Reasons.Common, OpCodes.MultiIndexDialog.FieldHandlersModule.FilingPlanAddDependentFieldsWhenFolderIsEmpty, null, TraceCategory.Microparts, this))
			{
				// Check if the fieldGroup groups a list of fields otherwise dump the action and let the field group as is.
				var valueFields = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
				if (valueFields != null)
				{
					// Clear/remove value register given.
					var registerField = this.GetDependentField("ARP_REGISTER_BEZ", valueFieldsList);
					// An empty register choice touches only the register level. Area and folder
					// fields are not added, so their current dialog values stay in place.
					this.ClearValueField(registerField);
					this.AddValueFieldWhenValid(registerField, valueFields);

					var regidField = this.GetHiddenIdField("ARP_REGISTER_ID", null);
					this.AddValueFieldWhenValid(regidField, valueFields);

					scope.RecordInformation("fields added!");
				}
			}
		}

		#endregion
	}
}
