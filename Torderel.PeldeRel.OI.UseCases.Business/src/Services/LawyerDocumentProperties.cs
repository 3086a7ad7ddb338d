/*
 * Reads case-file metadata from an XML file with a "Dokumente" root holding one "Dokument"
 * element, and turns a LawyerDocument into a dictionary of office document properties keyed by DMS
 * field name. Each public property gets its field name from its XmlAttribute name or, failing
 * that, from LawyerDocumentFieldAttribute, so a property with neither attribute never reaches the
 * output. Values equal to their type's default (0, Guid.Empty, an empty string or the string "0")
 * are dropped unless the property carries NullValueAllowedAttribute. The result is null, not
 * empty, when no property qualifies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Infrastructure;
using static Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  #region %CLASSSUMMARY:LawyerDocumentFieldAttribute%

  /// <summary>
  /// additional attribute for to be handled DMS-fieldname
  /// <para>
  /// information:
  /// </para>
  /// <para>
  /// this attribute can be used to extend incoming document-properties with additional DMS-properties
  /// for TORDEREL-lawyers <see cref="LawyerDocument"/>
  /// </para>
  /// </summary>
  [AttributeUsage(validOn: AttributeTargets.Property)]
  public sealed class LawyerDocumentFieldAttribute : Attribute
  {
    /// <summary>
    /// default-constructor
    /// </summary>
    /// <param name="dmsFieldName">DMS-fieldname</param>
    public LawyerDocumentFieldAttribute(string dmsFieldName)
    {
      // An empty name is rejected here; in AsOfficeDocumentProperties it would make the property
      // be skipped anyway.
      if(string.IsNullOrEmpty(dmsFieldName))
        throw new ArgumentNullException(nameof(dmsFieldName), "NO DMS-fieldname given!");

      DmsFieldName = dmsFieldName;

    }   // end constructor

    /// <summary>
    /// DMS fieldname
    /// </summary>
    public string DmsFieldName { get; }
  }   // end class LawyerDocumentFieldAttribute

  #endregion

  #region %CLASSSUMMARY:LawyerDocumentProperties%

  /// <summary>
  /// root-container for lawyer-document-properties
  /// </summary>
  [XmlRoot(ElementName = "Dokumente")]
  public sealed class LawyerDocumentProperties
  {
    #region Static methods

    /// <summary>
    /// deserialize from given XML-file
    /// </summary>
    /// <param name="xmlFileName">XML-file name</param>
    /// <returns>
    /// deserialized object
    /// </returns>
    internal static LawyerDocumentProperties Deserialize(string xmlFileName)
    {
      if (string.IsNullOrEmpty(xmlFileName))
      {
        throw new ArgumentNullException(nameof(xmlFileName), "NO XML filename given!");
      }
      if (File.Exists(xmlFileName) == false)
      {
        throw new FileNotFoundException("XML file for doc-props!", xmlFileName);
      }

      LawyerDocumentProperties lawyerXml;

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness3Module.Deserialize, xmlFileName))
      {
        XmlSerializer xmlSer = new XmlSerializer(typeof(LawyerDocumentProperties));

        using (XmlTextReader xmlReader = new XmlTextReader(xmlFileName))
        {
          // With no resolver, external entities or DTDs referenced in the file are not fetched
          // while reading.
          xmlReader.XmlResolver = null;

          // Malformed XML or a different root element makes Deserialize throw
          // InvalidOperationException; it is not turned into a null result.
          lawyerXml = xmlSer.Deserialize(xmlReader) as LawyerDocumentProperties;
        }

        traceScope.SetScopeReturnValue("deserialized object = " + (lawyerXml != null ? "Ok" : "<null>"));
      }

      return lawyerXml;
    }   // end special method

    /// <summary>
    /// provides lawyer-document-properties as office-document-properties
    /// <para>
    /// remarks:
    /// </para>
    /// <para>
    /// - DMS-property-names are extracted from <see cref="XmlAttributeAttribute.AttributeName"/> or alternatively
    ///   from <see cref="LawyerDocumentFieldAttribute.DmsFieldName"/>
    /// </para>
    /// <para>
    /// - if no DMS-name can be extracted and no DOC-PROP-name is given, then the corresponding property-value
    ///   is NOT part of the returned collection
    /// </para>
    /// </summary>
    /// <param name="lawyerDocument">instance of lawyer-document</param>
    /// <returns>
    /// read-only dictionary of property-name/property-value as pair
    /// </returns>
    public static IReadOnlyDictionary<string, OiDocumentProperty> AsOfficeDocumentProperties(LawyerDocument lawyerDocument)
    {
      // The dictionary stays null until the first property qualifies, which is why the method can
      // return null.
      IDictionary<string, OiDocumentProperty> propertyDict = null;

      if(lawyerDocument == null)
        throw new ArgumentNullException(nameof(lawyerDocument), "NO lawyer-document given!");

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness3Module.AsOfficeDocumentProperties))
      {
        // Reflection runs on the runtime type, so properties added to LawyerDocument are picked up
        // without changing this method.
        PropertyInfo[] propertyInfos = lawyerDocument.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

        traceScope.RecordInformation($"all public props = {propertyInfos.Length}");

        foreach (PropertyInfo propInfo in propertyInfos)
        {
          // The XML attribute name is preferred. ClientId has no XmlAttribute, so it falls through
          // to LawyerDocumentFieldAttribute and is exported as MANDANT_ID.
          var attribute = propInfo.GetCustomAttributes(typeof(XmlAttributeAttribute)).FirstOrDefault() as XmlAttributeAttribute;
          string dmsPropName = attribute?.AttributeName;
          
          traceScope.RecordInformation("DMS-name from XML = " + dmsPropName);

          // NO DMS-name from XML-specification
          if (string.IsNullOrEmpty(dmsPropName))
          {
            // so get it from declared property-doc-prop in the given lawyer-document-class
            var fieldAttribute = propInfo.GetCustomAttributes(typeof(LawyerDocumentFieldAttribute)).FirstOrDefault() as LawyerDocumentFieldAttribute;
            dmsPropName = fieldAttribute?.DmsFieldName;

            traceScope.RecordInformation("DMS-name from CUSTOM = " + dmsPropName);
          }
          
          // check if prop accepts null-values
          var hasNullAttribute = propInfo.GetCustomAttributes(typeof(NullValueAllowedAttribute))
            .FirstOrDefault() as NullValueAllowedAttribute;

          // Example: ArpBereichId = 0 without NullValueAllowedAttribute becomes null through
          // GuardAgainstNullValue and is skipped, while ArpBereichId = 7 is added under
          // ARP_BEREICH_ID with the value "7".
          if (string.IsNullOrEmpty(dmsPropName) == false)
          {
            object propValue = propInfo.GetValue(lawyerDocument);


            // if null-values should not be transfered to OI-document-property-hive
            if (hasNullAttribute == null)
            {
              // only if NOT a null-value
              propValue = GuardAgainstNullValue(propValue);
            }

            // apply prop/value according to rules of null-guard-method!
            if (propValue != null || hasNullAttribute != null)
            {
              // With NullValueAllowedAttribute a null value is still added, and then PropertyValue
              // is null.
              var propElement = new OiDocumentProperty() { DmsPropertyName = dmsPropName, PropertyValue = propValue?.ToString() };
              if (propertyDict == null)
                propertyDict = new Dictionary<string, OiDocumentProperty>();

              // Add throws ArgumentException if two properties map to the same DMS name, so the
              // names must stay unique across the class.
              propertyDict.Add(dmsPropName, propElement);

              traceScope.RecordInformation($"Office-doc-prop {dmsPropName} ADDED!");
            }
          }
          else // record non-attributed lawyer-doc-prop
          {
            traceScope.RecordInformation($"could NOT get DMS-name for property {propInfo.Name}");
          }
        }
      }

      // Dictionary implements IReadOnlyDictionary, so the cast returns the same instance, or null
      // when nothing was added.
      return propertyDict as IReadOnlyDictionary<string, OiDocumentProperty>;
    }   // end method

    #endregion

    #region Properties

    /// <summary>
    /// document-property element
    /// </summary>
    [XmlElement(ElementName = "Dokument")]
    public LawyerDocument Document { get; set; }

    /// <summary>
    /// accessor for internal lazy-initialized null-values-container
    /// </summary>
    private static IReadOnlyDictionary<string, object> NullValues
    {
      get
      {
        // The table is built on first use and keyed by type full names such as System.Int32, each
        // paired with that type's boxed zero.
        if(_nullValues == null)
        {
          _nullValues = new Dictionary<string, object>()
          {
            { typeof(byte).FullName, (byte)0 },
            { typeof(sbyte).FullName, (sbyte)0 },
            { typeof(short).FullName, (short)0 },
            { typeof(ushort).FullName, (ushort)0 },
            { typeof(int).FullName, 0 },
            { typeof(uint).FullName, 0u },
            { typeof(long).FullName, 0L },
            { typeof(ulong).FullName, 0ul },
            { typeof(Guid).FullName, Guid.Empty },
            { typeof(IntPtr).FullName, IntPtr.Zero },
            { typeof(UIntPtr).FullName, UIntPtr.Zero },
            { typeof(float).FullName, 0f },
            { typeof(double).FullName, 0d },
          };
        }

        return _nullValues as IReadOnlyDictionary<string, object>;
      }
    }   // end internal property

    #endregion

    #region Support methods

    /// <summary>
    /// returns value where null-value-state is ignored, i.e. null
    /// <para>
    /// remark:
    /// </para>
    /// <para>
    /// this method is used to replace lawyer-null-defaults with a NULL object, so it can be distinguished from explicitly set values
    /// </para>
    /// </summary>
    /// <param name="propertyValue">value of a lawyer-document-property</param>
    /// <returns>
    /// same value but NULL-reference, if equal to null-value-state, i.e. 0 or Empty
    /// </returns>
    private static object GuardAgainstNullValue(object propertyValue)
    {
      // The result starts as null; a value type missing from NullValues (bool, decimal,
      // DateTime, enums) is dropped only when equal to its type's default, so a bool true is kept.
      object resultValue = null;

      if(propertyValue != null)
      {
        if(propertyValue is string stringValue)
        {
          // Example: "" and "0" both become null, while "00" and " 0" are kept unchanged.
          if(string.IsNullOrEmpty(stringValue) == false && string.Equals(stringValue, "0", StringComparison.OrdinalIgnoreCase) == false)
          {
            resultValue = stringValue;
          }
        }
        else if(propertyValue.GetType().IsValueType)
        {
          // The lookup key is the boxed value's own type name, so a boxed int 5 finds
          // "System.Int32".
          var typeFullName = propertyValue.GetType().FullName;
          if(NullValues.ContainsKey(typeFullName))
          {
            var nullValue = NullValues[typeFullName];
            
            // object.Equals on boxed values compares type and value, so (int)5 versus the stored
            // (int)0 is unequal and 5 is kept, while (int)0 matches and stays null.
            if(object.Equals(propertyValue, nullValue) == false)
            {
              // remember NO null value-state, so retain value
              resultValue = propertyValue;
            }
          }
          else if(object.Equals(propertyValue, Activator.CreateInstance(propertyValue.GetType())) == false)
          {
            // type without table entry: retain any non-default value
            resultValue = propertyValue;
          }
        }
      }

      return resultValue;
    }   // end support method

    #endregion

    #region Special constructors

    /// <summary>
    /// empty constructor for serializer
    /// </summary>
    public LawyerDocumentProperties() { }

    #endregion

    #region Data

    private static IDictionary<string, object> _nullValues;

    #endregion

  }   // end class LawyerDocumentProperties

  #endregion

}   // end namespace 
