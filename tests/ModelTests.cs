using System;
using System.IO;
using System.Linq;
using RallaTec.Core.Data;
using Xunit;

public class ModelTests
{
    [Fact]
    public void TaxonomyLoadsEveryStepWithoutError()
    {
        var t = Project.Taxonomy;
        Assert.Equal("Load Removable summations", Project.Messages.Last());
        Assert.DoesNotContain(Project.Messages, m => m.StartsWith("Extra error message"));
        Assert.Contains("LiabilitiesAndEquity", t.AllowedExemptions);
        Assert.Contains("NetCashFlow", t.AllowedExemptions);
        Assert.True(t.IsExemptedChild("Receivables"));
        Assert.True(t.IsSummationItem(Project.Node("Assets")));
        Assert.True(t.IsElementMandatoryBasic("Revenue"));
        Assert.Contains("Japan", t.GetCountryNames());
        Assert.Equal("Euro", t.GetCurrencyCodesAndNames()["EUR"]);
        Assert.True(t.IsElementMultiCalculated("grossprofit"));
        Assert.Equal(2, t.TupleTemplates["RelatedPartyTuple"].Count);
    }
}
