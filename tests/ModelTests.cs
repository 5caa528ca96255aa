/*
 * Exercises the data model against the test taxonomy and the projects built by the Project helper.
 * It covers taxonomy loading and lookups, the default contexts and facts of a new project,
 * automatic recalculation of totals with rounding, editability and exemptions, period dates
 * driving contexts, and events raised by special elements and role assignment. It also covers
 * tuple tables and a save-and-reload round trip. Each project test starts from its own new
 * manager, so no test sees another's entries. Project.Item picks a fact by element name, and with
 * a true flag picks its prior-year counterpart, as the context assertions in the first project
 * test show.
 */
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
        // The last progress message names the final load step, and the absence of the error prefix
        // shows that no step failed along the way.
        Assert.Equal("Load Removable summations", Project.Messages.Last());
        Assert.DoesNotContain(Project.Messages, m => m.StartsWith("Extra error message"));
        Assert.Contains("LiabilitiesAndEquity", t.AllowedExemptions);
        Assert.Contains("NetCashFlow", t.AllowedExemptions);
        Assert.True(t.IsExemptedChild("Receivables"));
        Assert.True(t.IsSummationItem(Project.Node("Assets")));
        Assert.True(t.IsElementMandatoryBasic("Revenue"));
        Assert.Contains("Japan", t.GetCountryNames());
        Assert.Equal("Euro", t.GetCurrencyCodesAndNames()["EUR"]);
        // The name is passed in lower case here and is still expected to be found.
        Assert.True(t.IsElementMultiCalculated("netcashflow"));
        Assert.Equal(2, t.TupleTemplates["RelatedPartyTuple"].Count);
    }
}

public class ProjectTests
{
    [Fact]
    public void NewProjectHasContextsUnitsFactsTemplatesListsAndLookups()
    {
        var dm = Project.New();
        Assert.Equal(5, dm.contexts.Count);
        // By default the prior-year instant context ends on 31 March 2010; the period-date test
        // below shows that entering dates moves it.
        Assert.Equal(new DateTime(2010, 3, 31), dm.contexts.Single(c => c.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).PeriodEndDate);
        Assert.Equal(CodeTables.UNIT_USD, dm.units.Single().ID);
        // Without the flag, Cash resolves to the current-year instant fact; with the flag, Revenue
        // resolves to the prior-year duration fact, and NetCashFlow has no prior-year fact, so
        // null comes back.
        Assert.Equal(CodeTables.CONTEXTID_THISYEAR_POINTINTIME, Project.Item(dm, "Cash").ContextId);
        Assert.Equal(CodeTables.CONTEXTID_LASTYEAR_DURATION, Project.Item(dm, "Revenue", true).ContextId);
        Assert.Null(Project.Item(dm, "NetCashFlow", true));
        Assert.IsType<TupleIndicatorDataItem>(Project.Item(dm, "RelatedPartyTuple"));
        Assert.Equal(3, dm.GetTupleTemplate("RelatedPartyTuple", false).AtomicDataItems.Count);
        Assert.Equal(new[] { "http://apex.example/role/BalanceSheet" }, dm.ELRsForBS);
        Assert.Equal(new[] { "http://apex.example/role/IncomeStatement" }, dm.ELRsForPNL);
        Assert.Equal(2, dm.ELRsUnclassified.Count);
        Assert.True(dm.IsElementCalculationTarget("Assets"));
        Assert.False(dm.IsElementCalculationTarget("GrossProfit"));
        // Automatic calculation is on by default, which is why the following tests see totals
        // change as soon as a component is entered.
        Assert.True(dm.autoCalculate);
        Assert.Equal(StringDecoder.ResolveString(-135880948), new ReportSettings(dm).ReportType());
    }

    [Fact]
    public void EnteringValuesMovesTotalsAndKeepsTheRules()
    {
        var dm = Project.New();
        var cash = Project.Item(dm, "Cash");
        // 100.456 is stored as 100.46, so monetary entries are rounded to two decimal places;
        // Assets then sums Cash and Receivables: 100.46 + 50 = 150.46.
        dm.SetDataValueToAtomicDataItem(cash, Project.Node("Cash"), (decimal?)100.456m);
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "Receivables"), Project.Node("Receivables"), (decimal?)50m);
        Assert.Equal(100.46m, cash.Value.GetAsDecimal());
        // The clone keeps the monetary subtype and compares equal with an equal hash code, so
        // value equality does not rest on reference identity.
        var copy = (RallaTec.BusinessRules.McaValue)cash.Value.Clone();
        Assert.IsType<RallaTec.BusinessRules.McaMonetaryValue>(copy);
        Assert.Equal(cash.Value, copy);
        Assert.Equal(cash.Value.GetHashCode(), copy.GetHashCode());
        Assert.Equal(150.46m, Project.Item(dm, "Assets").Value.GetAsDecimal());
        // Only current-year components were entered, so the prior-year Assets total stays null
        // rather than becoming zero.
        Assert.True(Project.Item(dm, "Assets", true).Value.IsNull());
        Assert.True(dm.IsDirty);

        Assert.False(dm.IsElementEditable("Assets"));
        // A calculated total rejects direct entry with an exception and keeps its computed value.
        Assert.Throws<InvalidOperationException>(() => dm.SetDataValueToAtomicDataItem(Project.Item(dm, "Assets"), Project.Node("Assets"), (decimal?)1m));
        Assert.Equal(150.46m, Project.Item(dm, "Assets").Value.GetAsDecimal());
        Assert.True(dm.IsElementEditable("LiabilitiesAndEquity") == false);
        // Checking the exemption makes the total editable and unchecking it restores the lock; the
        // taxonomy's list of allowed exemptions stays unchanged either way.
        dm.SetNewExemptionValue(Project.Node("LiabilitiesAndEquity"), RallaTec.Core.Utility.TriStateTreeView.CheckedState.Checked);
        Assert.True(dm.IsElementEditable("LiabilitiesAndEquity"));
        dm.SetNewExemptionValue(Project.Node("LiabilitiesAndEquity"), RallaTec.Core.Utility.TriStateTreeView.CheckedState.Unchecked);
        Assert.False(dm.IsElementEditable("LiabilitiesAndEquity"));
        Assert.Contains("LiabilitiesAndEquity", Project.Taxonomy.AllowedExemptions);

        // Passing null clears the fact, and the total is recomputed from what remains: only
        // Receivables, so 50.
        dm.SetDataValueToAtomicDataItem(cash, Project.Node("Cash"), null);
        Assert.True(cash.Value.IsNull());
        Assert.Equal(50m, Project.Item(dm, "Assets").Value.GetAsDecimal());

        var tax = Project.Item(dm, "SharesOutstanding");
        // Unlike cash, this value is not rounded to two places: all five decimals of 1.23456
        // survive.
        dm.SetDataValueToAtomicDataItem(tax, Project.Node("SharesOutstanding"), (decimal?)1.23456m);
        Assert.Equal(1.23456m, tax.Value.GetAsDecimal());
        var amended = Project.Item(dm, "AmendmentFlag");
        dm.SetDataValueToAtomicDataItem(amended, Project.Node("AmendmentFlag"), (bool?)true);
        Assert.True(amended.Value.GetAsBool());
        // A string entry for this element is expected to be refused with an exception.
        Assert.Throws<InvalidOperationException>(() => dm.SetDataValueToAtomicDataItem(Project.Item(dm, "aicpa_cpaSig"), Project.Node("aicpa_cpaSig"), "x"));
    }

    [Fact]
    public void WeightsAndYearsDecideWhichTotalMoves()
    {
        // Prior-year Revenue of 500 and CostOfSales of 200, with calculation weights 1 and -1,
        // give a prior-year GrossProfit of 500 - 200 = 300, while the current-year GrossProfit
        // stays null.
        var dm = Project.New("s135880832");
        var revenue = Project.Item(dm, "Revenue", true);
        dm.SetDataValueToAtomicDataItem(revenue, Project.Node("Revenue"), (decimal?)500m);
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "CostOfSales", true), Project.Node("CostOfSales"), (decimal?)200m);
        Assert.True(Project.Item(dm, "GrossProfit").Value.IsNull());
        Assert.Equal(300m, Project.Item(dm, "GrossProfit", true).Value.GetAsDecimal());
        Assert.False(dm.IsElementEditable("GrossProfit"));
        Assert.True(dm.IsElementEditable("NetCashFlow"));

        var rate = Project.Item(dm, "TaxRate");
        // 0.12345 lies exactly halfway between 0.1234 and 0.1235 at four places, so the expected
        // 0.1235 means halves round upward here rather than to the even digit.
        dm.SetDataValueToAtomicDataItem(rate, Project.Node("TaxRate"), (decimal?)0.12345m);
        Assert.Equal(0.1235m, rate.Value.GetAsDecimal());
    }

    [Fact]
    public void PeriodDatesMoveTheContexts()
    {
        var dm = Project.New();
        var start = Project.Item(dm, "edgar_ActivityPeriodStartDate");
        var end = Project.Item(dm, "dei_DocumentPeriodEndDate");
        // A start of 1 January 2020 and an end of 31 December 2020 make the current duration start
        // on the start date. The prior-year instant then ends the day before, on 31 December 2019,
        // and the current instant sits on the end date.
        dm.SetDataValueToAtomicDataItem(start, Project.Node("edgar_ActivityPeriodStartDate"), (DateTime?)new DateTime(2020, 1, 1));
        dm.SetDataValueToAtomicDataItem(end, Project.Node("dei_DocumentPeriodEndDate"), (DateTime?)new DateTime(2020, 12, 31));
        Func<string, ApexContextProperty> context = id => dm.contexts.Single(c => c.ContextID == id);
        Assert.Equal(new DateTime(2020, 1, 1), context(CodeTables.CONTEXTID_THISYEAR_DURATION).PeriodStartDate);
        Assert.Equal(new DateTime(2019, 12, 31), context(CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).PeriodEndDate);
        Assert.Equal(new DateTime(2020, 12, 31), context(CodeTables.CONTEXTID_THISYEAR_POINTINTIME).PeriodStartDate);

        // A prior-year start of 1 January 2019 shows up after UpdateAllContexts, with the
        // two-years-back instant on the day before, 31 December 2018.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "edgar_ActivityPeriodStartDate", true), Project.Node("edgar_ActivityPeriodStartDate"), (DateTime?)new DateTime(2019, 1, 1));
        dm.UpdateAllContexts();
        Assert.Equal(new DateTime(2018, 12, 31), context(CodeTables.CONTEXTID_TWOYEARS_POINTINTIME).PeriodStartDate);

        int saveEvents = 0;
        // Saving first clears the dirty flag, and the handler is attached only afterwards, so the
        // counter and IsDirty reflect just the context change below.
        dm.SaveData(Path.GetTempFileName());
        dm.DataSaveStateChanged += (s, e) => saveEvents++;
        context(CodeTables.CONTEXTID_THISYEAR_DURATION).PeriodStartDate = DateTime.MinValue;
        dm.UpdateAllContexts();
        Assert.True(dm.IsDirty);
        Assert.True(saveEvents > 0);
    }

    [Fact]
    public void TokenAndSettingsChangesRaiseUpdateExtendedLinks()
    {
        var dm = Project.New();
        int updates = 0;
        dm.UpdateExtendedLinks += (s, e) => updates++;
        // Entering the document type raises UpdateExtendedLinks twice; the currency entry that
        // follows copies its code into every context's entity value but raises no further update.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, CodeTables.DEIElementName_DocType), Project.Node(CodeTables.DEIElementName_DocType), "10-K");
        Assert.Equal(2, updates);
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, CodeTables.DEIEntityReportingCurrencyISOCode), Project.Node(CodeTables.DEIEntityReportingCurrencyISOCode), "EUR");
        Assert.True(dm.contexts.All(c => c.EntityValue == "EUR"));
        Assert.Equal(2, updates);
    }

    [Fact]
    public void UnclassifiedStatementsAreAssignedAndRemoved()
    {
        var dm = Project.New();
        string notes = "http://apex.example/role/Notes";
        int updates = 0;
        dm.UpdateExtendedLinks += (s, e) => updates++;
        // Notes is unclassified and gets assigned, while BalanceSheet is already a balance-sheet
        // role, so assigning it leaves the list unchanged; these three calls together raise two
        // events.
        dm.ELRAssignUnclassifiedELRToBS(notes);
        dm.ELRAssignUnclassifiedELRToBS("http://apex.example/role/BalanceSheet");
        Assert.Equal(new[] { notes }, dm.ELRsUnclassifiedAssignedToBS);
        // Once Notes is assigned, CashFlow is the only role still unclassified.
        Assert.Equal(new[] { "http://apex.example/role/CashFlow" }, dm.ELRGetRemainingUnclassifiedELRs());
        // An assigned role is included among the roles shown in the presentation.
        Assert.Contains(notes, Project.Taxonomy.GetAllELRsToShowInPresentation(dm));
        dm.ELRRemoveUnclassifiedELRFromBS(notes);
        Assert.Empty(dm.ELRsUnclassifiedAssignedToBS);
        Assert.Equal(2, updates);

        // Setting the element named by the first resolved string to the second resolved value
        // removes Notes from the unclassified roles and leaves only CashFlow.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, StringDecoder.ResolveString(-135884864)), Project.Node(StringDecoder.ResolveString(-135884864)), StringDecoder.ResolveString(-135881218));
        Assert.Equal(new[] { "http://apex.example/role/CashFlow" }, dm.ELRsUnclassified);
    }

    [Fact]
    public void TupleTablesAddMoveAndRemoveRowsWithNestedRows()
    {
        var dm = Project.New();
        var indicator = (TupleIndicatorDataItem)Project.Item(dm, "RelatedPartyTuple");
        // BuildNewTupleData returns the key of a new table, which the row methods below take as
        // their table argument.
        string table = dm.BuildNewTupleData(indicator, Project.Node("RelatedPartyTuple"), false);
        var template = dm.GetTupleTemplate("RelatedPartyTuple", false);
        var first = dm.AddNewTupleRow(template, table);
        var second = dm.AddNewTupleRow(template, table);
        // Rows receive copies of the template's items rather than the template objects themselves,
        // so editing a row leaves the template untouched.
        Assert.NotSame(template.AtomicDataItems[0], first.AtomicDataItems[0]);
        // Moving the second row up puts it first, and moving it down returns it to index 1.
        dm.MoveUpTupleRow(second, table);
        Assert.Same(second, dm.GetTupleRows(table)[0]);
        dm.MoveDownTupleRow(second, table);
        Assert.Same(second, dm.GetTupleRows(table)[1]);

        // Each RelatedPartyTuple row carries exactly one nested tuple indicator, which gets its
        // own table.
        var nested = (TupleIndicatorDataItem)second.AtomicDataItems.OfType<TupleIndicatorDataItem>().Single();
        string nestedTable = dm.BuildNewTupleData(nested, Project.Node("RelatedPartyTransactionTuple"), false);
        dm.AddNewTupleRow(dm.GetTupleTemplate("RelatedPartyTransactionTuple", false), nestedTable);
        Assert.Equal(1, dm.GetNumTupleRows(nestedTable));
        // Removing the parent row also empties the nested table it owns, leaving one row in the
        // outer table and none in the nested one.
        dm.RemoveTupleIncludingChildTuples(second, table);
        Assert.Equal(1, dm.GetNumTupleRows(table));
        Assert.Equal(0, dm.GetNumTupleRows(nestedTable));
    }

    [Fact]
    public void SavedProjectLoadsIntoAFreshManager()
    {
        var dm = Project.New();
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "Cash"), Project.Node("Cash"), (decimal?)10m);
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, "RecordEvent"), Project.Node("RecordEvent"), "Opinion");
        var indicator = (TupleIndicatorDataItem)Project.Item(dm, "RelatedPartyTuple");
        string table = dm.BuildNewTupleData(indicator, Project.Node("RelatedPartyTuple"), false);
        foreach (var name in new[] { "Alpha", "Beta" })
        {
            var row = dm.AddNewTupleRow(dm.GetTupleTemplate("RelatedPartyTuple", false), table);
            dm.SetDataValueToTupleElement(row.AtomicDataItems[0], null, name);
        }
        // The footnote content is HTML; after reload its plain-text form drops the paragraph tags.
        var footnote = new ApexFootnote { Content = "<p>See note</p>" };
        footnote.LinkedFacts.Add(Project.Item(dm, "Cash"));
        dm.Footnotes.Add(footnote);
        dm.ELRAssignUnclassifiedELRToPnL("http://apex.example/role/CashFlow");
        string file = Path.GetTempFileName();
        dm.SaveData(file);
        // Saving clears the dirty flag, and the freshly loaded manager starts clean too.
        Assert.False(dm.IsDirty);

        var loaded = new DataManager(Project.Taxonomy);
        loaded.LoadData(file);
        Assert.False(loaded.IsDirty);
        Assert.Equal(10m, Project.Item(loaded, "Cash").Value.GetAsDecimal());
        Assert.Equal("Opinion", Project.Item(loaded, "RecordEvent").Value.GetAsString());
        // The tuple indicator's value holds the key of its table, which is how the rows are found
        // after loading.
        var rows = loaded.GetTupleRows(Project.Item(loaded, "RelatedPartyTuple").Value.GetAsString());
        Assert.Equal(new[] { "Alpha", "Beta" }, rows.Select(r => r.AtomicDataItems[0].Value.GetAsString()));
        Assert.Equal("See note", loaded.Footnotes.Single().PlainTextTrimmedContent);
        // The linked fact is rebound to the loaded manager's own Cash item, not kept as a separate
        // object.
        Assert.Same(Project.Item(loaded, "Cash"), loaded.Footnotes.Single().LinkedFacts.Single());
        // Adding a new DataItem with Cash's name and current-year instant context returns false,
        // so the linked-fact set treats a matching name and context as already present.
        Assert.False(loaded.Footnotes.Single().LinkedFacts.Add(new DataItem("Cash", CodeTables.CONTEXTID_THISYEAR_POINTINTIME)));
        Assert.Equal(new[] { "http://apex.example/role/CashFlow" }, loaded.ELRsUnclassifiedAssignedToPnL);
        // Calculation targets are available again after loading, not only after Project.New.
        Assert.True(loaded.IsElementCalculationTarget("Assets"));
    }

    [Fact]
    public void InstanceNeedsTheGeneralInformation()
    {
        var dm = Project.New();
        string reason;
        Assert.True(Project.Taxonomy.CanCreateInstance(dm, out reason));
        string restricted = StringDecoder.ResolveString(-135884864);
        // After this element gets the second resolved value, instance creation is refused, and the
        // reason names the relation that is not available.
        dm.SetDataValueToAtomicDataItem(Project.Item(dm, restricted), Project.Node(restricted), StringDecoder.ResolveString(-135881218));
        Assert.False(Project.Taxonomy.CanCreateInstance(dm, out reason));
        Assert.Equal("Opinion relation Not Available", reason);
    }
}
