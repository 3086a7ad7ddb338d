/*
 * Extracts whitelisted field definitions from a mask definition held as an XmlDocument and builds
 * an PeldeRelMaskModel from them. All queries run against the root element with XPath using the
 * prefix "x". Before each query that prefix is bound to the root's xmlns attribute, because
 * unprefixed XPath 1.0 names cannot match elements in a default namespace. ReadMaskInformation
 * calls ConvertFields, which lists every field name node and keeps the whitelisted ones. For each
 * kept field it reads the name, then looks that name up again to take the default preset from the
 * element that follows. Presets equal to one of a fixed set of standard expressions are blanked,
 * and errors are recorded and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    public class SaperionMaskDefinitionHandler
    {
               
        /// <summary>
        /// Compared with string.Equals in ConvertFields, so a node passes only when its text
        /// equals this constant exactly.
        /// </summary>
        private const string FieldWhiteList = "ERLEDIGUNG_BEZ";
        /// <summary>
        /// Only the prefix is fixed; its namespace URI is whatever the root element's xmlns
        /// attribute holds when a query is built.
        /// </summary>
        private const string SaperionNamespace = "x";       
        
        private XmlNamespaceManager _namespaceManager;
        private XmlNamespaceManager NamespaceManager
        {
            get
            {
                // Built from the document's NameTable so that prefixed lookups share atomized
                // names with the loaded document; created on first use and kept.
                return _namespaceManager ?? (_namespaceManager = new XmlNamespaceManager(this.XmlDocument.NameTable));
            }
        }

        private XmlDocument _xmlDocument;
        private XmlDocument XmlDocument
        {
            get
            {
                // Only reached when the constructor received null: the new empty document has no
                // DocumentElement, so ConvertFields returns an empty list.
                return _xmlDocument ?? (_xmlDocument = new XmlDocument());
            }
        }
        public SaperionMaskDefinitionHandler(XmlDocument saperionXmlDocument)
        {
            _xmlDocument = saperionXmlDocument;
        }

        /// <summary>
        /// Exceptions from ConvertFields propagate unchanged; AddField receives the fields in
        /// document order, already filtered for empty names and duplicates.
        /// </summary>
        public PeldeRelMaskModel ReadMaskInformation()
        {
            var result = new PeldeRelMaskModel();

            var fields = ConvertFields();
            foreach (var field in fields)
            {
                result.FieldCollection.AddField(field);
            }

            return result;
        }
        #region Field-Reading
        private IList<Field> ConvertFields()
        {
            var result = new List<Field>();

            using (var recScope = DmsRecorder.RecordScope(Reasons.Deserialization, OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, "Entering method"))
            {
                try
                {
                    var xmlPath = BuildPathForAllFields();
                    var rootElement = this.XmlDocument.DocumentElement;

                    if (!string.IsNullOrEmpty(xmlPath) && rootElement != null)
                    {
                        recScope.RecordInformation("XML-Path is {0} - XML-Element exists", xmlPath);
                        // A root without an xmlns attribute makes the indexer return null and this
                        // line throw; the catch records and rethrows it.
                        NamespaceManager.AddNamespace(SaperionNamespace, Convert.ToString(rootElement.Attributes["xmlns"].Value));

                        // Evaluated relative to the root: selects the FieldName children of every
                        // FieldRoot child of the root, one node per field definition.
                        var nodeList = rootElement.SelectNodes(xmlPath, NamespaceManager);
                        if (nodeList != null)
                        {
                            recScope.RecordInformation("Iterating over the nodelist - nodes found: {0}", nodeList.Count);
                            foreach (XmlNode node in nodeList)
                            {
                                // The parent passed on is the FieldRoot element holding the name
                                // node, from which ConvertField reads the name again.
                                if (string.Equals(FieldWhiteList, node.InnerText))
                                {
                                    var field = ConvertField(node.ParentNode);
                                
                                    // Fields with an empty name are dropped; duplicates are
                                    // skipped as far as Field's equality recognises them.
                                    if (field != null && !string.IsNullOrEmpty(field.FieldName) && !result.Contains(field))
                                    {
                                        result.Add(field);
                                    }
                                }
                            }
                        }
                        else
                        {
                            recScope.RecordInformation("XML Nodelist is <NULL>");
                        }
                    }
                }
                catch(Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.ConvertFields, ex);
                    // Rethrown after recording so that SerializeMaskInformation sees the failure
                    // and skips writing the cache.
                    throw;
                }

                recScope.SetScopeReturnValue(result);
            }
            return result;
        }

        private Field ConvertField(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            var result = new Field();
            result.FieldName = this.ReadNameFromField(node);
            // The name is read first because the preset is looked up by that name; an empty name
            // makes ReadDefaultPresetFromField return an empty preset at once.
            result.DefaultPreset = this.ReadDefaultPresetFromField(result.FieldName);
            
            return result;
        }

        /// <summary>
        /// Finds the name node again by exact text instead of using the node ConvertFields already
        /// holds, so when a name appears in several definitions the first one in document order
        /// supplies the preset.
        /// </summary>
        private string ReadDefaultPresetFromField(string field)
        {
            string defaultPreset = string.Empty;
            var rootElement = this.XmlDocument.DocumentElement;

            using (var recScope = DmsRecorder.RecordScope(Reasons.Deserialization, OpCodes.SaperionMaskSerialization.ReadDefaultPresetFromField, "Fieldname is '{0}'", field))
            {
                try
                {
                    if (rootElement == null || string.IsNullOrEmpty(field))
                    {
                        recScope.RecordInformation("XML element is {0} and field is {1} - exiting", (rootElement != null) ? "NOT <NULL>" : "<NULL>", (string.IsNullOrEmpty(field)) ? "<NULL>" : "NOT <NULL> or EMPTY");
                        return defaultPreset;
                    }

                    NamespaceManager.AddNamespace(SaperionNamespace, Convert.ToString(rootElement.Attributes["xmlns"].Value));

                    // Built per field because the field name is part of the predicate.
                    var xmlPath = this.BuildPathForSaperionField(field);        // Something like "x" + ":" + fixPresetNode + "/" + "x" + ":" +"FeldText[text()='ERLEDIGUNG_DAT']"
                    if (!string.IsNullOrEmpty(xmlPath))
                    {
                        recScope.RecordInformation("XML Path is {0}", xmlPath);
                        var fieldNameNode = rootElement.SelectSingleNode(xmlPath, NamespaceManager);

                        if (fieldNameNode != null)
                        {
                            // Successfully found XmlNode for the Field-Name so the logical next element contains the default-Preset something like {name}
                            if (fieldNameNode.ParentNode != null && fieldNameNode.ParentNode.NextSibling != null)
                            {

                                // ReadXml dropped whitespace and comments, so NextSibling is the
                                // next element of the same parent; if that element is not a
                                // DefaultPreset element, the preset stays empty.
                                if (fieldNameNode.ParentNode.NextSibling.Name == GlobalConstants.MaskConstants.SaperionXmlNodeNames.DefaultPreset)
                                {
                                    // Now check it and clean-up as much as possible - we just want to have relevent information from the preset to be displayed
                                    // to the user to explain, where the data comes from
                                    defaultPreset = fieldNameNode.ParentNode.NextSibling.InnerText.Replace("&quot;", "\"");
                                    if (!string.IsNullOrEmpty(defaultPreset))
                                    {
                                        bool isDmsStandardPreset;
                                        // A standard preset comes back empty; any other preset
                                        // comes back unchanged.
                                        defaultPreset = this.CheckForDmsStandardPreset(defaultPreset, out isDmsStandardPreset);
                                    }
                                }
                                else
                                {
                                    recScope.RecordInformation("NO sibling node found containing the preset!");
                                }
                            }
                            else
                            {
                                recScope.RecordInformation("One of the required nodes (current, parent, sibling) is <NULL> - EXITING");
                            }
                        }
                        else
                        {
                            recScope.RecordInformation("One of the required nodes (current, parent, sibling) is <NULL> - EXITING");
                        }
                    }
                }
                catch(Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, ex);
                    throw;
                }

                recScope.SetScopeReturnValue(defaultPreset);
            }
            return defaultPreset;
        }

        // Torderel might have a special default_preset, like ERLEDIGUNG_BEZ -> if this is the case, we just want to drop this and not have this preset in the documentinfo-
        // field, since it will add up too much  "complexity" to the user
        // Other cases -> just return the the string "as is", since it indicates, that this was a customized preset without the standard ERLEDIGUNG_BEZ included
        private string CheckForDmsStandardPreset(string defaultPreset, out bool isDmsStandardPreset)
        {
            // Example: "IFEXISTAUFTRAG_BEZ ? @AUFTRAG_BEZ@AUFTRAG_VERANTW :
            // @MANDANT_NR@MANDANT_VERANTW" loses its blanks, equals the sixth entry ignoring case,
            // and comes back as an empty string with isDmsStandardPreset set to true.
            string[] standardPresets = { "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
                                         "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
                                         "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
                                         "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
                                         "IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
                                         "IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
                                         "IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
                                         "IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW"};

            isDmsStandardPreset = false;
            string resultingPreset = defaultPreset;

            try
            {
                // Only ordinary spaces are removed, so tabs or line breaks inside a preset keep it
                // from matching; a preset that does not match is returned with its spaces intact.
                var presetWithoutBlanks = defaultPreset.Replace(" ", string.Empty); // the "client" did it again, there are blanks in the string -> so "prepare" it before comparing...

                foreach (var standardPreset in standardPresets)
                {
                    if (string.Equals(presetWithoutBlanks, standardPreset, StringComparison.OrdinalIgnoreCase))
                    {
                        isDmsStandardPreset = true;
                        resultingPreset = string.Empty;
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.CheckForDmsStandardPreset, ex);
                // Falls back to the unchanged input, so a failure here never blanks a preset.
                resultingPreset = defaultPreset;
            }

            return resultingPreset;
        }

        /// <summary>
        /// Returns the name text of the given FieldRoot element, or an empty string when the node
        /// or its name child is missing.
        /// </summary>
        private string ReadNameFromField(XmlNode node)
        {
            string result = string.Empty;

            using (var recScope = DmsRecorder.RecordScope(Reasons.Deserialization, OpCodes.SaperionMaskSerialization.ReadDefaultPresetFromField, "Entering Method"))
            {
                try
                {
                    if (node != null)
                    {
                        // well case in point - sometimes the name-node is combined in a uppercase word - see in Eingangsrechnungen
                        // Haben: Char_BEZ - so we just take the childnodename - kind of a shortcut - but means that all other childnodes are ignored
                        // - which is true for this moment anyway
                        var fieldNameChild = node[GlobalConstants.MaskConstants.SaperionXmlNodeNames.FieldName];

                        if (fieldNameChild != null)
                        {
                            result = fieldNameChild.InnerText;
                        }
                        else
                        {
                            // A missing child leaves the name empty, which makes ConvertFields
                            // drop the field.
                            recScope.RecordInformation("Required Childnode is <NULL> - EXITING");
                        }
                    }
                    else
                    {
                        recScope.RecordInformation("XML Node is <NULL> - EXITING");
                    }
                }
                catch(Exception ex)
                {
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.ReadNameFromField, ex);
                    throw;
                }

                recScope.SetScopeReturnValue(result);
            }
            return result;
        }
        #endregion

        #region XML-Helpers
        /// <summary>
        /// Example: for "ERLEDIGUNG_BEZ" the path ends in [text()='ERLEDIGUNG_BEZ'], which matches
        /// only name nodes whose text equals the field exactly, letter case included.
        /// </summary>
        private string BuildPathForSaperionField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            sb.Append(SaperionNamespace);
            sb.Append(":");
            sb.Append(GlobalConstants.MaskConstants.SaperionXmlNodeNames.FieldRoot);
            sb.Append("/");
            sb.Append(SaperionNamespace);
            sb.Append(":");
            sb.Append(GlobalConstants.MaskConstants.SaperionXmlNodeNames.FieldName);
            sb.Append(String.Format("[text()='{0}']", fieldName));

            // result should look like "x" + ":" + fixPresetNode + "/" + "x" + ":" +"FeldText[text()='CONTROL_NR']"
            return sb.ToString();
        }

        /// <summary>
        /// Same path as BuildPathForSaperionField without the text predicate, so it returns the
        /// name node of every field definition.
        /// </summary>
        private string BuildPathForAllFields()
        {
            var sb = new StringBuilder();
            sb.Append(SaperionNamespace);
            sb.Append(":");
            sb.Append(GlobalConstants.MaskConstants.SaperionXmlNodeNames.FieldRoot);
            sb.Append("/");
            sb.Append(SaperionNamespace);
            sb.Append(":");
            sb.Append(GlobalConstants.MaskConstants.SaperionXmlNodeNames.FieldName);

            // result should look like "x" + ":" + fixPresetNode + "/" + "x" + ":" +"FeldText"
            return sb.ToString();
        }
        #endregion

     
    }
}
