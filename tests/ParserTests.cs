/*
 * Checks the XBRL taxonomy parser against the schema shipped under Resources and against a lone
 * copy of it, and checks the writer for context schemas. Load comes before Parse, which reports a
 * link count through its out argument. That count and the presentation and calculation trees
 * depend on the linkbases being found, which AdditionalDirectoriesForLoad allows when they do not
 * sit beside the schema.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using Jalvono.MAX.AXE.XBRLParser;
using Xunit;

public class ParserTests
{
    /// <summary>
    /// Points the loader at Resources so that files referenced by the entry schema resolve,
    /// requires Load to succeed, then parses.
    /// </summary>
    private static Taxonomy LoadShipped(out int links)
    {
        var taxonomy = new Taxonomy();
        taxonomy.AdditionalDirectoriesForLoad = new[] { "Resources" };
        Assert.True(taxonomy.Load(@"Resources\Apex.020.schema.xsd", false));
        taxonomy.Parse(out links);
        return taxonomy;
    }

    [Fact]
    public void LoadsElementsAndTreesOfTheShippedTaxonomy()
    {
        int links;
        var taxonomy = LoadShipped(out links);
        Assert.Equal(3, links);

        var elements = taxonomy.AllElements.Values.OfType<Element>().ToDictionary(e => e.Name);
        Assert.Equal(Element.PeriodType.instant, elements["Cash"].PerType);
        Assert.Equal(Element.BalanceType.credit, elements["Equity"].BalType);
        Assert.True(elements["RelatedPartyTuple"].IsTuple);
        Assert.True(elements["BalanceSheetAbstract"].IsAbstract);
        Assert.Equal("CountryName", elements["EntityCountry"].OrigElementType);
        Assert.Contains("http://unitedstates/Rounding/1000", elements["Rounding"].EnumData);
        string doc;
        elements["Cash"].LabelInfo.TryGetInfo("http://www.xbrl.org/2003/role/label", "http://www.xbrl.org/2003/role/documentation", out doc);
        Assert.Equal("Cash of the reporting entity.", doc);

        var groups = taxonomy.GetNodesByPresentation().OfType<Node>().ToList();
        Assert.Equal("http://apex.example/role/GeneralInformation", groups[0].Label);
        // Top-level presentation entries are role groups with no element, all placed under a root
        // labelled NullObject.
        Assert.True(groups.All(g => g.ElementIsNull && g.Parent.Label == "NullObject"));
        var balanceSheet = groups.Single(g => g.Label == "http://apex.example/role/BalanceSheet").Children.Single();
        Assert.Equal(new[] { "Cash", "Receivables", "Assets" }, balanceSheet.Children.Take(3).Select(n => n.Name));
        Assert.Equal("Total assets", balanceSheet.Children[2].Label);
        // The Order value 3.0 matches the position of Assets as the third child, after Cash and
        // Receivables.
        Assert.Equal(3.0, balanceSheet.Children[2].Order);

        var grossProfit = taxonomy.GetNodesByCalculation().OfType<Node>().Single(g => g.Label == "http://apex.example/role/IncomeStatement").Children.Single();
        Assert.Equal("GrossProfit", grossProfit.Name);
        // Weights are kept as strings: the first child is added and the second subtracted.
        Assert.Equal(new[] { "1", "-1" }, grossProfit.Children.Select(n => n.CalculationWeight));
    }

    [Fact]
    public void LinkbaseIsFoundInAnAdditionalDirectory()
    {
        string dir = Path.Combine(Path.GetTempPath(), "taxonomy-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        // The schema is copied alone under another name, so any linkbase must be found through the
        // additional directories.
        File.Copy(Path.Combine("Resources", "Apex.020.schema.xsd"), Path.Combine(dir, "entry.xsd"));
        var taxonomy = new Taxonomy();
        taxonomy.AdditionalDirectoriesForLoad = new[] { "Resources" };
        taxonomy.Load(Path.Combine(dir, "entry.xsd"), false);
        int links;
        taxonomy.Parse(out links);
        Assert.Equal(3, links);

        var alone = new Taxonomy();
        alone.Load(Path.Combine(dir, "entry.xsd"), false);
        alone.Parse(out links);
        // Without Resources in the search list nothing links, and the presentation tree comes back
        // empty.
        Assert.Equal(0, links);
        Assert.Empty(alone.GetNodesByPresentation());
    }

    [Fact]
    public void ContextSchemaWritesOneStringElementPerItemAndOverwrites()
    {
        // The test never creates this folder, so Save is expected to create it.
        string path = Path.Combine(Path.GetTempPath(), "ctx-" + Path.GetRandomFileName(), "contexts.xsd");
        var items = new Hashtable();
        items["a"] = new Element { Id = "apex_a", Name = "a" };
        items["b"] = new Element { Id = "apex_b", Name = "b" };
        var schema = new ContextSchema();
        schema.CreateContextSchema("ctx", "http://ctx.example", items, "RallaTec");
        schema.Save(path);
        // Saving twice to one path must replace the file rather than add declarations.
        schema.Save(path);

        var doc = new XmlDocument();
        doc.Load(path);
        var declarations = doc.DocumentElement.ChildNodes.OfType<XmlElement>().ToList();
        // Hashtable order is not fixed, so the names are sorted before comparing.
        Assert.Equal(new[] { "a", "b" }, declarations.Select(e => e.GetAttribute("name")).OrderBy(n => n));
        Assert.True(declarations.All(e => e.GetAttribute("type") == "string"));
        // The generator name passed to CreateContextSchema appears in the document's first
        // comment.
        Assert.Contains("RallaTec", doc.ChildNodes.OfType<XmlComment>().First().Value);
    }
}
