/*
 * Holds four static string-to-integer index maps, each null until something assigns it.
 */
using System.Collections.Generic;

internal sealed class KeyIndexTables
{
  internal static Dictionary<string, int> ColumnIndexes;
  internal static Dictionary<string, int> RowIndexes;
  internal static Dictionary<string, int> NameIndexes;
  internal static Dictionary<string, int> CodeIndexes;
}
