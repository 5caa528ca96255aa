/*
 * Builds an XML Schema document in memory and writes it to disk. CreateContextSchema first calls
 * CreateSkeleton, which replaces any earlier document with a new one. That document holds a
 * declaration, three generated comments and a schema root bound to the given namespace prefix.
 * CreateContextSchema then appends one string-typed element declaration for each hashtable value.
 * Save adds the form-default attributes to the root and writes the document as indented UTF-8, so
 * it is meant to follow CreateContextSchema.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Jalvono.MAX.AXE.Common.Utilities;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// A class to create context schema files
    /// </summary>
    public class ContextSchema
    {
        #region DEFINITIONS

        private const string ELEM_FORM_DEF = "elementFormDefault";
        private const string ELEM_FORM_DEF_VAL = "qualified";
        private const string ATTR_FORM_DEF = "attributeFormDefault";
        private const string ATTR_FORM_DEF_VAL = "unqualified";
        private const string SCHEMA_EXTENSION = ".xsd";
        private const string SCHEMA = "schema";
        private const string SCHEMA_KEY = "//link2:schema";
        private const string NAME = "name";
        private const string TYPE = "type";


        #endregion

        #region MEMBER VARIABLES

        private XmlNamespaceManager namespaceManager;
        internal XmlDocument contextSchemaDoc;
        private XmlElement root;
        #endregion

        /// <summary>
        /// Sole constructor for an Context Schema
        /// </summary>
        public ContextSchema()
        {
        }

        /// <summary>
        /// Creates the schema skeleton and adds one string element declaration
        /// for each element in the supplied hashtable
        /// </summary>
        public void CreateContextSchema(string nameSpace, string webLocation, Hashtable elements, string productName)
        {
            CreateSkeleton(nameSpace, webLocation, productName);
            XmlElement myElement;
            // Hashtable enumeration order is not insertion order, so the order of declarations can
            // vary between runs. Every value must be an Element, or the cast in the loop throws.
            foreach (Element element in elements.Values)
            {
                myElement = this.contextSchemaDoc.CreateElement("element");
                myElement.SetAttribute("id", element.Id);
                myElement.SetAttribute(NAME, element.Name);
                // Each declaration gets the type string, whatever the source element holds.
                myElement.SetAttribute(TYPE, "string");
                root.AppendChild(myElement);
            }
        }

        /// <summary>
        /// Create the base file for all contexts
        /// </summary>
        private void CreateSkeleton(string nameSpace, string webLocation, string productName)
        {
            contextSchemaDoc = new XmlDocument();
            XmlDeclaration myDec = contextSchemaDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            contextSchemaDoc.AppendChild(myDec);
            contextSchemaDoc.AppendChild(contextSchemaDoc.CreateComment(TraceUtility.FormatStringResource("XBRLParser.Info.ExtendedTaxonomyDocComment", productName, ParserMessage.ExecutingAssemblyVersion)));
            contextSchemaDoc.AppendChild(contextSchemaDoc.CreateComment(TraceUtility.FormatStringResource("XBRLParser.Info.InstanceDocComment2")));
            // DateTime.Now is local time, formatted with the current culture.
            contextSchemaDoc.AppendChild(contextSchemaDoc.CreateComment(TraceUtility.FormatStringResource("XBRLParser.Info.InstanceDocCreatedOn", DateTime.Now.ToString())));
            root = this.contextSchemaDoc.CreateElement(SCHEMA);
            contextSchemaDoc.AppendChild(root);
            // Making XML Schema the default namespace lets the unprefixed schema and element names
            // read as XSD vocabulary in the saved text.
            root.SetAttribute("xmlns", "http://www.w3.org/2001/XMLSchema");
            // For example, a nameSpace of "abc" yields an xmlns:abc attribute bound to
            // webLocation, the same URI used as targetNamespace.
            root.SetAttribute(string.Format("{0}:{1}", "xmlns", nameSpace), webLocation);
            root.SetAttribute("targetNamespace", webLocation);

            // The manager is tied to this document's name table, so it is rebuilt with every
            // skeleton. It maps link2 to the XSD namespace for XPath queries written with that
            // prefix.
            namespaceManager = new XmlNamespaceManager(this.contextSchemaDoc.NameTable);
            namespaceManager.AddNamespace("link2", "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Saves the context file to the supplied location
        /// </summary>
        /// <param name="location"></param>
        public void Save(string location)
        {
            // The root is null until a skeleton has been created, and then the form-default
            // attributes are skipped.
            if (root != null)
            {
                root.SetAttribute(ELEM_FORM_DEF, ELEM_FORM_DEF_VAL);
                root.SetAttribute(ATTR_FORM_DEF, ATTR_FORM_DEF_VAL);
            }
            FileInfo fileInfo = new FileInfo(location);
            if (fileInfo != null)
            {
                // Creates any missing folders on the path and does nothing if they already exist.
                fileInfo.Directory.Create();
                // Opening the writer on a path creates the file or overwrites an existing one.
                XmlTextWriter writer = new XmlTextWriter(location, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                contextSchemaDoc.Save(writer);
                writer.Flush();
                writer.Close();
            }
        }
    }
}
