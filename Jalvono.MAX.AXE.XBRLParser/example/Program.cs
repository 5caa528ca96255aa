/*
 * Loads the taxonomy named by the first argument, parses it, prints its element count, link count
 * and statement labels, then writes a context schema built from all its elements to the second
 * path. Exit codes are 2 for a wrong argument count, 1 when loading fails, and 0 otherwise.
 */
using System;
using Jalvono.MAX.AXE.XBRLParser;

/// <summary>
/// Loads a taxonomy, prints what it holds, and writes a context schema of all its elements.
/// Usage: Example.exe ENTRY-SCHEMA.xsd OUTPUT.xsd
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: Example.exe ENTRY-SCHEMA.xsd OUTPUT.xsd");
            return 2;
        }
        var taxonomy = new Taxonomy();
        if (!taxonomy.Load(args[0], false))
        {
            Console.Error.WriteLine("no taxonomy at " + args[0]);
            return 1;
        }
        int links;
        // Parsing runs only after Load has succeeded, and fills the count printed below.
        taxonomy.Parse(out links);
        Console.WriteLine("elements: " + taxonomy.AllElements.Count);
        Console.WriteLine("links loaded: " + links);
        foreach (Node statement in taxonomy.GetNodesByPresentation())
        {
            Console.WriteLine("statement: " + statement.Label);
        }

        var contextSchema = new ContextSchema();
        // The schema is built from every element in AllElements, not only those shown in a
        // statement.
        contextSchema.CreateContextSchema("ctx", taxonomy.TargetNamespace, taxonomy.AllElements, "Example");
        contextSchema.Save(args[1]);
        Console.WriteLine("context schema: " + args[1]);
        return 0;
    }
}
