/*
 * Loads the shipped taxonomy once, when the class is first used, by starting the taxonomy's
 * BackgroundWorker and blocking until it finishes, and keeps the progress messages it reported in
 * Messages. New then builds a DataManager over that shared taxonomy, sets one of its data items to
 * the form type and applies report settings chosen by that type. Item and Node find presentation
 * nodes by name in the same taxonomy.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using RallaTec;
using RallaTec.Core.Data;

/// <summary>
/// The shipped taxonomy, loaded once on its worker as the program loads it, and new projects on it.
/// </summary>
static class Project
{
    /// <summary>
    /// Declared before Taxonomy because static initializers run in text order, and Load appends to
    /// this list while Taxonomy is being initialized.
    /// </summary>
    public static readonly List<string> Messages = new List<string>();
    public static readonly ApexTaxonomy Taxonomy = Load();

    private static ApexTaxonomy Load()
    {
        var worker = new BackgroundWorker { WorkerReportsProgress = true };
        var taxonomy = new ApexTaxonomy(worker);
        var messages = new ConcurrentQueue<string>();
        var done = new ManualResetEventSlim();
        // Without a synchronization context the worker's events can arrive on thread pool threads,
        // so the messages gather in a concurrent queue.
        worker.ProgressChanged += (s, e) => messages.Enqueue((string)e.UserState);
        worker.RunWorkerCompleted += (s, e) => done.Set();
        worker.RunWorkerAsync();
        done.Wait(60000);
        // Progress events are posted asynchronously and can still be pending when completion
        // fires; the pause lets them reach the queue before it is copied.
        Thread.Sleep(200);
        Messages.AddRange(messages);
        return taxonomy;
    }

    public static ReportSettings Settings(bool typeOne)
    {
        var settings = new ReportSettings();
        settings.Currency("USD");
        settings.AutoCalculate("true");
        if (typeOne)
        {
            settings.ReportType(StringDecoder.ResolveString(-135880948));
            settings.ReportSubtype(StringDecoder.ResolveString(-135881357));
            settings.ReportScope(StringDecoder.ResolveString(-135881540));
        }
        else
        {
            settings.ReportType(StringDecoder.ResolveString(-135880832));
            settings.ReportPeriod(StringDecoder.ResolveString(-135881247));
        }
        return settings;
    }

    /// <summary>A new project, its form type set to the balance sheet statements.</summary>
    public static DataManager New(string formType = "Standard")
    {
        var dm = new DataManager(Taxonomy);
        dm.BuildForNewProject();
        dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135886646)).First().Value.SetValue(formType);
        // Only the form type "Standard" gets the settings with subtype and scope; any other form
        // type gets the settings with a period instead.
        dm.SetFromSettings(Settings(formType == "Standard"));
        return dm;
    }

    public static AtomicDataItem Item(DataManager dm, string elementName, bool lastYear = false)
    {
        return dm.GetDataItemForPresentationNode(Node(elementName), lastYear);
    }

    public static Jalvono.MAX.AXE.XBRLParser.Node Node(string elementName)
    {
        // First throws InvalidOperationException when no node in the tree has that name.
        return Taxonomy.PresentationTree.AsSequence().First(n => n.Name == elementName);
    }
}
