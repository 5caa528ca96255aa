/*
 * Turns the project's data into an XBRL instance document while running on a BackgroundWorker. The
 * constructor hooks DoWork, and Build writes the document in a fixed order: the schema reference,
 * the contexts, then the facts, then the footnotes. Units are written lazily while facts are being
 * written and are slotted in after the last context. Facts get sequential ids as they are written,
 * and the footnote link later uses those ids, so only facts that were actually written can carry
 * footnotes. Cancellation is checked between phases, and a cancelled run returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec;
using RallaTec.Core.Data;

/// <summary>
/// Writes the project's XBRL instance on the report form's worker: the schema reference, the
/// contexts, the units, every fact with a value, the tuples with their rows, and the footnotes.
/// The document is the worker's result.
/// </summary>
public class ReportBuilder
{
    private const string Xbrli = "http://www.xbrl.org/2003/instance";
    private const string Link = "http://www.xbrl.org/2003/linkbase";
    private const string XLink = "http://www.w3.org/1999/xlink";

    private readonly DataManager dm;
    private readonly ElrWorkspace workspace;
    private readonly HashSet<ApexContextProperty> contexts;
    private readonly BackgroundWorker worker;
    /// <summary>
    /// Maps a data item's UID to the id of the fact written for it, for example "f3" for the third
    /// fact; the footnote links read it.
    /// </summary>
    private readonly Dictionary<string, string> factIds = new Dictionary<string, string>();
    /// <summary>
    /// Unit ids already written, so that each unit element appears once however many facts use it.
    /// </summary>
    private readonly HashSet<string> unitIds = new HashSet<string>();
    private XmlDocument doc;
    private string elementNamespace;
    /// <summary>
    /// Both values are read from the taxonomy once per Build and then apply to every numeric fact.
    /// </summary>
    private int decimals;
    private int multiplier;

    public ReportBuilder(DataManager dataManager, ElrWorkspace workspace, HashSet<ApexContextProperty> contexts, BackgroundWorker worker)
    {
        this.dm = dataManager;
        this.workspace = workspace;
        this.contexts = contexts;
        this.worker = worker;
        worker.DoWork += DoWork;
    }

    private ApexTaxonomy Taxonomy
    {
        get { return workspace.GetReportService(); }
    }

    private void DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            e.Result = Build();
            // A null result means Build stopped on a cancellation request, so the run is flagged
            // as cancelled rather than finished.
            if (e.Result == null)
            {
                e.Cancel = true;
            }
        }
        catch (Exception exc)
        {
            // A failure is reported as a final progress message and leaves no document as the
            // result.
            worker.ReportProgress(100, Res.L + exc.Message);
            e.Result = null;
        }
    }

    /// <summary>The instance, or null when the run was cancelled.</summary>
    public XmlDocument Build()
    {
        // Clears the state of any earlier run, so one builder can build more than once.
        factIds.Clear();
        unitIds.Clear();
        doc = new XmlDocument();
        elementNamespace = Taxonomy.Taxonomy.TargetNamespace;
        XmlElement root = doc.CreateElement("xbrli", "xbrl", Xbrli);
        // Declares the prefixes on the root, so child elements created with these namespaces
        // serialize with the short prefixes.
        root.SetAttribute("xmlns:link", Link);
        root.SetAttribute("xmlns:xlink", XLink);
        root.SetAttribute("xmlns:apex", elementNamespace);
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
        doc.AppendChild(root);

        Report(5, "Writing the schema reference");
        XmlElement schemaRef = Add(root, Link, "link:schemaRef");
        schemaRef.SetAttribute("type", XLink, "simple");
        schemaRef.SetAttribute("href", XLink, "Apex.020.schema.xsd");

        decimals = Taxonomy.GetNumberOfDigitsOfPrecision(dm);
        multiplier = Taxonomy.GetMultiplierBasedOnRounding(dm);

        Report(10, "Writing the contexts");
        // Contexts are written in ContextID order, so the output does not depend on the order of
        // the set.
        foreach (ApexContextProperty context in contexts.OrderBy(c => c.ContextID))
        {
            WriteContext(root, context.GetAsContextProperty());
        }
        if (worker.CancellationPending)
        {
            return null;
        }

        Report(30, "Writing the facts");
        // Only atomic items with a non-null value are written; tuple indicator items expand into
        // their rows inside WriteFact.
        foreach (AtomicDataItem item in dm.dataItemsWithValueOrFootnotes.OfType<AtomicDataItem>().Where(i => !i.Value.IsNull()))
        {
            WriteFact(root, item, null, null);
        }
        // Cancellation is checked only between phases, so a request made during a phase takes
        // effect after that phase ends.
        if (worker.CancellationPending)
        {
            return null;
        }

        Report(80, "Writing the footnotes");
        WriteFootnotes(root);
        Report(100, "The instance is complete");
        return doc;
    }

    private void Report(int percent, string message)
    {
        if (worker.WorkerReportsProgress)
        {
            worker.ReportProgress(percent, message);
        }
    }

    private XmlElement Add(XmlElement parent, string ns, string qualifiedName)
    {
        // Splits "prefix:local" at the first colon, so the qualified name must contain a colon.
        XmlElement element = doc.CreateElement(qualifiedName.Substring(0, qualifiedName.IndexOf(':')), qualifiedName.Substring(qualifiedName.IndexOf(':') + 1), ns);
        parent.AppendChild(element);
        return element;
    }

    private static string Date(DateTime date)
    {
        // The invariant culture keeps the digits and separators independent of the user's locale.
        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    private void WriteContext(XmlElement root, ContextProperty context)
    {
        XmlElement element = Add(root, Xbrli, "xbrli:context");
        element.SetAttribute("id", context.ContextID);
        XmlElement identifier = Add(Add(element, Xbrli, "xbrli:entity"), Xbrli, "xbrli:identifier");
        identifier.SetAttribute("scheme", context.EntitySchema);
        identifier.InnerText = context.EntityValue;
        XmlElement period = Add(element, Xbrli, "xbrli:period");
        // An instant context carries only its end date; any other period is written as a start
        // date and an end date.
        if (context.PeriodType == Element.PeriodType.instant)
        {
            Add(period, Xbrli, "xbrli:instant").InnerText = Date(context.PeriodEndDate);
        }
        else
        {
            Add(period, Xbrli, "xbrli:startDate").InnerText = Date(context.PeriodStartDate);
            Add(period, Xbrli, "xbrli:endDate").InnerText = Date(context.PeriodEndDate);
        }
    }

    private string WriteUnit(UnitProperty unit)
    {
        // HashSet.Add returns false for an id already present, so the element is built only the
        // first time while the id is returned every time.
        if (unitIds.Add(unit.UnitID))
        {
            XmlElement element = doc.CreateElement("xbrli", "unit", Xbrli);
            // Units are found while facts are written but must precede them, so each is inserted
            // after the last context; at least one context must exist by then.
            doc.DocumentElement.InsertAfter(element, doc.DocumentElement.GetElementsByTagName("context", Xbrli).Cast<XmlNode>().Last());
            element.SetAttribute("id", unit.UnitID);
            if (unit.UnitType == UnitProperty.UnitTypeCode.Divide)
            {
                XmlElement divide = Add(element, Xbrli, "xbrli:divide");
                WriteMeasure(Add(divide, Xbrli, "xbrli:unitNumerator"), unit.NumeratorMeasure);
                WriteMeasure(Add(divide, Xbrli, "xbrli:unitDenominator"), unit.DenominatorMeasure);
            }
            else
            {
                WriteMeasure(element, unit.StandardMeasure);
            }
        }
        return unit.UnitID;
    }

    private void WriteMeasure(XmlElement parent, Measure measure)
    {
        XmlElement element = Add(parent, Xbrli, "xbrli:measure");
        // Declares the measure's prefix on the measure element itself, so that the "prefix:value"
        // text resolves.
        element.SetAttribute("xmlns:" + measure.MeasureSchema, measure.MeasureNamespace);
        element.InnerText = measure.MeasureSchema + ":" + measure.MeasureValue;
    }

    /// <summary>
    /// Writes one fact; a tuple is written with a child element for each of its rows. Inside a
    /// tuple the row and the row around it give the unit.
    /// </summary>
    private void WriteFact(XmlElement parent, AtomicDataItem item, TupleRow row, TupleRow outerRow)
    {
        // A tuple indicator's value is the key of its rows in tupleDataTable; each row becomes one
        // tuple element holding its members. A missing key writes nothing, and the tuple element
        // itself gets no id, context or unit.
        if (item is TupleIndicatorDataItem)
        {
            List<TupleRow> rows;
            if (dm.tupleDataTable.TryGetValue(item.Value.GetAsString(), out rows))
            {
                foreach (TupleRow tupleRow in rows)
                {
                    XmlElement tuple = doc.CreateElement("apex", item.ElementName, elementNamespace);
                    parent.AppendChild(tuple);
                    foreach (AtomicDataItem member in tupleRow.AtomicDataItems.Where(m => !(m is TupleSubsetIndicatorDataItem) && !m.Value.IsNull()))
                    {
                        // The current row becomes the outer row for the members. For a top-level
                        // tuple the outer row is null, and the unit lookup falls back to the row
                        // itself.
                        WriteFact(tuple, member, tupleRow, row);
                    }
                }
            }
            return;
        }
        XmlElement element = doc.CreateElement("apex", item.ElementName, elementNamespace);
        parent.AppendChild(element);
        // The id is built from the count before this entry is added, so the first fact becomes
        // "f1" and the next "f2".
        element.SetAttribute("id", factIds[item.UID] = "f" + (factIds.Count + 1).ToString(CultureInfo.InvariantCulture));
        element.SetAttribute("contextRef", item.ContextId);
        UnitProperty unit = row == null ? Taxonomy.GetUnitPropertyForNormalElement(item, dm) : Taxonomy.BuildTupleUnitProperty(item, row, outerRow ?? row, dm);
        // No unit means a non-numeric fact, which is written as plain text without unitRef or
        // decimals.
        if (unit == null)
        {
            element.InnerText = item.Value.GetAsString();
            return;
        }
        element.SetAttribute("unitRef", WriteUnit(unit));
        bool monetary = item.itemType == CodeTables.McaValueTypeCode.Monetary;
        // Monetary and per-share facts take the taxonomy's precision; any other numeric fact is
        // declared exact with "INF".
        element.SetAttribute("decimals", monetary || item.itemType == CodeTables.McaValueTypeCode.PerShare ? decimals.ToString(CultureInfo.InvariantCulture) : "INF");
        // Only monetary values are scaled. With a multiplier of 1000, 1234.5 is written as
        // "1234500". The format drops trailing zeros and group separators, so 2.50 becomes "2.5",
        // and it keeps at most twelve decimal places.
        element.InnerText = (item.Value.GetAsDecimal() * (monetary ? multiplier : 1)).ToString("0.############", CultureInfo.InvariantCulture);
    }

    private void WriteFootnotes(XmlElement root)
    {
        // Only footnotes with at least one linked fact that was written are kept; if none are
        // left, no footnote link element is written.
        List<ApexFootnote> footnotes = dm.Footnotes.Where(f => f.LinkedFacts.Any(d => factIds.ContainsKey(d.UID))).ToList();
        if (footnotes.Count == 0)
        {
            return;
        }
        XmlElement footnoteLink = Add(root, Link, "link:footnoteLink");
        footnoteLink.SetAttribute("type", XLink, "extended");
        footnoteLink.SetAttribute("role", XLink, "http://www.xbrl.org/2003/role/link");
        for (int i = 0; i < footnotes.Count; i++)
        {
            // Labels follow the position in the filtered list, so they run footnote1, footnote2
            // and so on without gaps.
            string label = "footnote" + (i + 1).ToString(CultureInfo.InvariantCulture);
            foreach (DataItem fact in footnotes[i].LinkedFacts.Where(d => factIds.ContainsKey(d.UID)))
            {
                // Each written linked fact gets a locator labelled with its fact id and an arc
                // from that label to the footnote's label.
                XmlElement loc = Add(footnoteLink, Link, "link:loc");
                loc.SetAttribute("type", XLink, "locator");
                loc.SetAttribute("href", XLink, "#" + factIds[fact.UID]);
                loc.SetAttribute("label", XLink, factIds[fact.UID]);
                XmlElement arc = Add(footnoteLink, Link, "link:footnoteArc");
                arc.SetAttribute("type", XLink, "arc");
                arc.SetAttribute("arcrole", XLink, "http://www.xbrl.org/2003/arcrole/fact-footnote");
                arc.SetAttribute("from", XLink, factIds[fact.UID]);
                arc.SetAttribute("to", XLink, label);
            }
            XmlElement footnote = Add(footnoteLink, Link, "link:footnote");
            footnote.SetAttribute("type", XLink, "resource");
            footnote.SetAttribute("label", XLink, label);
            footnote.SetAttribute("role", XLink, "http://www.xbrl.org/2003/role/footnote");
            // The attribute is created in the XML namespace, so it serializes as xml:lang.
            XmlAttribute lang = doc.CreateAttribute("xml", "lang", "http://www.w3.org/XML/1998/namespace");
            lang.Value = "en";
            footnote.Attributes.Append(lang);
            footnote.InnerText = footnotes[i].PlainTextTrimmedContent;
        }
    }
}
