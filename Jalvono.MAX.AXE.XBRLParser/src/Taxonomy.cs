/*
 * Loads an XBRL taxonomy in two steps. Load reads the entry schema's top-level element
 * declarations into AllElements. Parse then opens each linkbaseRef file, reads every label
 * linkbase into the elements' LabelInfo, and builds presentation and calculation trees under two
 * hidden root nodes. Locators reach an element through the fragment of their href, which must
 * equal the element's id, or its name when it has no id. Each tree's first level holds one group
 * node per extended link role, and elements nest below it by their arcs. Parse needs a successful
 * Load first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// Reads a taxonomy: the entry schema's element declarations, and the presentation,
    /// calculation and label linkbases that its linkbaseRefs name.
    /// </summary>
    public class Taxonomy
    {
        private static readonly XNamespace xs = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace xbrli = "http://www.xbrl.org/2003/instance";
        private static readonly XNamespace link = "http://www.xbrl.org/2003/linkbase";
        private static readonly XNamespace xlink = "http://www.w3.org/1999/xlink";
        private const string RootLabel = "NullObject";

        private string schemaPath;
        private XDocument schema;
        /// <summary>
        /// These hidden roots live as long as the taxonomy and are never cleared, so each Parse
        /// adds to the same trees instead of replacing them.
        /// </summary>
        private readonly Node presentationRoot = new Node(null, RootLabel);
        private readonly Node calculationRoot = new Node(null, RootLabel);

        public Taxonomy()
        {
            AllElements = new Hashtable();
            AdditionalDirectoriesForLoad = new string[0];
        }

        /// <summary>Directories searched for a linkbase not found beside the schema.</summary>
        public string[] AdditionalDirectoriesForLoad { get; set; }

        /// <summary>The namespace of the schema's elements.</summary>
        public string TargetNamespace { get; private set; }

        /// <summary>The schema's elements, keyed by id.</summary>
        public Hashtable AllElements { get; private set; }

        /// <summary>
        /// Reads the entry schema and its element declarations. Returns false when the file is
        /// missing.
        /// </summary>
        public bool Load(string schemaPath, bool loadRemote)
        {
            // Backslashes become the platform separator before the existence check, so a
            // Windows-style path also resolves on other systems.
            this.schemaPath = Normalize(schemaPath);
            if (!File.Exists(this.schemaPath))
            {
                return false;
            }
            schema = XDocument.Load(this.schemaPath);
            TargetNamespace = (string)schema.Root.Attribute("targetNamespace");
            // Clearing first makes a second Load replace the elements instead of merging them.
            // Only direct children of the schema root are read, so nested declarations are not
            // included.
            AllElements.Clear();
            foreach (XElement decl in schema.Root.Elements(xs + "element"))
            {
                Element element = ReadElement(decl);
                // The id is the key so that locator fragments can find the element; an element
                // without an id is stored under its name. A later declaration with the same key
                // overwrites the earlier one.
                AllElements[element.Id ?? element.Name] = element;
            }
            return true;
        }

        private Element ReadElement(XElement decl)
        {
            Element element = new Element();
            element.Name = (string)decl.Attribute("name");
            element.Id = (string)decl.Attribute("id");
            element.IsAbstract = (string)decl.Attribute("abstract") == "true";
            // Only the local part is compared, so "xbrli:tuple" and "tuple" both count; a missing
            // attribute gives null and the element is not a tuple.
            element.IsTuple = LocalName((string)decl.Attribute("substitutionGroup")) == "tuple";
            element.OrigElementType = LocalName((string)decl.Attribute("type"));
            Element.PeriodType periodType;
            // A missing or unknown value makes TryParse fail and leaves the enum's zero value. The
            // match is case-sensitive, so the text must equal a member name exactly.
            Enum.TryParse((string)decl.Attribute(xbrli + "periodType"), out periodType);
            element.PerType = periodType;
            Element.BalanceType balanceType;
            Enum.TryParse((string)decl.Attribute(xbrli + "balance"), out balanceType);
            element.BalType = balanceType;
            // Enumerations come from an inline restriction inside the declaration when there is
            // one. Otherwise they come from a top-level schema child named like the type's local
            // name, so type "abc:colorType" looks for name "colorType". A type declared in another
            // schema is not found and gives no values.
            XElement type = decl.Descendants(xs + "restriction").Any() ? decl :
                schema.Root.Elements().Where(t => (string)t.Attribute("name") == element.OrigElementType).FirstOrDefault();
            if (type != null)
            {
                element.EnumData.AddRange(type.Descendants(xs + "enumeration").Select(e => (string)e.Attribute("value")));
            }
            return element;
        }

        /// <summary>
        /// Reads every linkbase the schema refers to and builds one group node per extended link
        /// role. linksLoaded counts the linkbases read.
        /// </summary>
        public bool Parse(out int linksLoaded)
        {
            // linksLoaded stays zero when Load has not succeeded, because schema is then null.
            linksLoaded = 0;
            if (schema == null)
            {
                return false;
            }
            // Each linkbaseRef href is resolved on disk. Refs with no href or no matching file are
            // dropped, so linksLoaded counts only the files actually loaded, in document order.
            List<XDocument> linkbases = schema.Descendants(link + "linkbaseRef")
                .Select(r => FindLinkbase((string)r.Attribute(xlink + "href")))
                .Where(p => p != null).Select(p => XDocument.Load(p)).ToList();
            linksLoaded = linkbases.Count;
            // Labels come first, so that every tree node finds its label.
            linkbases.ForEach(ReadLabels);
            // Both tree kinds are looked for in every file, so one linkbase can add to either tree
            // or to both.
            foreach (XDocument linkbase in linkbases)
            {
                ReadTrees(linkbase, "presentationLink", "presentationArc", presentationRoot);
                ReadTrees(linkbase, "calculationLink", "calculationArc", calculationRoot);
            }
            return true;
        }

        public ArrayList GetNodesByPresentation()
        {
            // Returns a new list of the role group nodes. The nodes themselves are shared with the
            // taxonomy, so changing them changes its tree.
            return new ArrayList(presentationRoot.Children);
        }

        public ArrayList GetNodesByCalculation()
        {
            return new ArrayList(calculationRoot.Children);
        }

        private string FindLinkbase(string href)
        {
            if (string.IsNullOrEmpty(href))
            {
                return null;
            }
            string relative = Normalize(href);
            // The schema's own directory is searched before AdditionalDirectoriesForLoad, which
            // are searched in their given order, and the first existing file wins; no match gives
            // null.
            IEnumerable<string> directories = new[] { Path.GetDirectoryName(schemaPath) }.Concat(AdditionalDirectoriesForLoad.Select(Normalize));
            return directories.Select(d => Path.Combine(d, relative)).FirstOrDefault(File.Exists);
        }

        private Element ElementOfLocator(XElement loc)
        {
            string href = (string)loc.Attribute(xlink + "href") ?? string.Empty;
            // For "a.xsd#abc_Name" the id is "abc_Name". With no '#', IndexOf returns -1 and the
            // whole href is used. An unknown id gives null, which Locators skips.
            string id = href.Substring(href.IndexOf('#') + 1);
            return AllElements[id] as Element;
        }

        private void ReadLabels(XDocument linkbase)
        {
            foreach (XElement labelLink in linkbase.Root.Elements(link + "labelLink"))
            {
                Dictionary<string, Element> locators = Locators(labelLink);
                // Label resources are grouped by xlink:label, so one arc can reach several labels.
                // An arc pointing at an unknown label finds an empty group and adds nothing.
                ILookup<string, XElement> resources = labelLink.Elements(link + "label").ToLookup(l => (string)l.Attribute(xlink + "label"));
                foreach (XElement arc in labelLink.Elements(link + "labelArc"))
                {
                    Element element;
                    if (locators.TryGetValue((string)arc.Attribute(xlink + "from"), out element))
                    {
                        foreach (XElement label in resources[(string)arc.Attribute(xlink + "to")])
                        {
                            element.LabelInfo.Add((string)label.Attribute(xlink + "role"), label.Value);
                        }
                    }
                }
            }
        }

        private Dictionary<string, Element> Locators(XElement extendedLink)
        {
            // Maps each locator's xlink:label to its element. Locators whose href names no known
            // element are left out, so any arc touching them is ignored later.
            Dictionary<string, Element> locators = new Dictionary<string, Element>();
            foreach (XElement loc in extendedLink.Elements(link + "loc"))
            {
                Element element = ElementOfLocator(loc);
                if (element != null)
                {
                    locators[(string)loc.Attribute(xlink + "label")] = element;
                }
            }
            return locators;
        }

        private void ReadTrees(XDocument linkbase, string linkName, string arcName, Node root)
        {
            foreach (XElement extendedLink in linkbase.Root.Elements(link + linkName))
            {
                string role = (string)extendedLink.Attribute(xlink + "role");
                // Groups are matched by role, so one role spread over several links or linkbases
                // fills a single group. A new group's Order is its position under the root.
                Node group = root.Children.FirstOrDefault(g => g.Label == role);
                if (group == null)
                {
                    group = new Node(null, role);
                    group.Order = root.Children.Count;
                    root.AddChild(group);
                }
                Dictionary<string, Element> locators = Locators(extendedLink);
                List<XElement> arcs = extendedLink.Elements(link + arcName).ToList();
                ILookup<string, XElement> arcsFrom = arcs.ToLookup(a => (string)a.Attribute(xlink + "from"));
                // A top node is a locator that has outgoing arcs and that no arc points to. With
                // arcs A→B and B→C, only A starts a tree.
                HashSet<string> targets = new HashSet<string>(arcs.Select(a => (string)a.Attribute(xlink + "to")));
                // Tops are numbered on from the group's existing children, so tops added by a
                // later link sort after the earlier ones.
                double order = group.Children.Count;
                foreach (string top in locators.Keys.Where(l => !targets.Contains(l) && arcsFrom.Contains(l)))
                {
                    // Each top gets a fresh path set, so the cycle check applies within one tree
                    // only.
                    group.AddChild(BuildNode(locators, arcsFrom, top, null, order++, new HashSet<string>()));
                }
            }
        }

        /// <summary>
        /// Builds the node for one locator and then, depth-first, all of its descendants. The arc
        /// is null for a top node, so a top node has no preferred label or weight.
        /// </summary>
        private Node BuildNode(Dictionary<string, Element> locators, ILookup<string, XElement> arcsFrom, string locLabel, XElement arc, double order, HashSet<string> path)
        {
            Element element = locators[locLabel];
            Node node = new Node(element, null);
            node.Order = order;
            if (arc != null)
            {
                node.PreferredLabel = (string)arc.Attribute("preferredLabel");
                node.CalculationWeight = (string)arc.Attribute("weight");
            }
            string text;
            // The label is the text LabelInfo gives for the standard role and the arc's preferred
            // label, or the element name when it gives none.
            node.Label = element.LabelInfo.TryGetInfo(LabelInfo.StandardLabelRole, node.PreferredLabel, out text) ? text : element.Name;
            // The locator stays on the path only while its subtree is built and is removed
            // afterwards. An element reached by two branches therefore appears under both, and
            // only a repeat of an ancestor is cut.
            path.Add(locLabel);
            // Children are sorted by the arc's order attribute. OrderBy is stable, so arcs with
            // equal order keep their document order.
            foreach (XElement child in arcsFrom[locLabel].OrderBy(a => ArcOrder(a)))
            {
                string to = (string)child.Attribute(xlink + "to");
                // A cycle in the arcs would never end, so a locator already on the path is left out.
                if (locators.ContainsKey(to) && !path.Contains(to))
                {
                    node.AddChild(BuildNode(locators, arcsFrom, to, child, ArcOrder(child), path));
                }
            }
            path.Remove(locLabel);
            return node;
        }

        private static double ArcOrder(XElement arc)
        {
            double order;
            // The invariant culture makes "1.5" read the same under any locale. A missing or
            // unreadable order counts as 1.0, so arcs with orders 2, none and 0.5 sort as 0.5,
            // none, 2.
            return double.TryParse((string)arc.Attribute("order"), NumberStyles.Float, CultureInfo.InvariantCulture, out order) ? order : 1.0;
        }

        private static string LocalName(string qualifiedName)
        {
            // "xbrli:monetaryItemType" gives "monetaryItemType"; text without ':' is returned
            // unchanged, because IndexOf gives -1.
            return qualifiedName == null ? null : qualifiedName.Substring(qualifiedName.IndexOf(':') + 1);
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
