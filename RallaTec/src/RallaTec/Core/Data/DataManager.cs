/*
 * Holds the editable facts of one reporting project and keeps them consistent with a taxonomy. It
 * builds one atomic data item per applicable presentation leaf and year, row templates for tuples,
 * five period contexts and a starting unit, and then lets the UI read and set values. When
 * auto-calculation is on, a numeric edit is pushed up the project's calculation trees and adjusts
 * each reachable total in the same context. Date and string edits on certain elements rewrite
 * contexts or units, or raise extended-link and rounding events. Contexts are created before the
 * data items that reference them, and the IsBuilding flag silences the outgoing events while
 * BuildForNewProject or SetData runs. Saving goes through DataContractSerializer, and stored
 * values are matched back onto freshly built items by element and context.
 */
using System;
using System.Collections.Generic;
using Jalvono.MAX.AXE.XBRLParser;
using System.Runtime.Serialization;
using System.Linq;
using System.Xml;
using System.Drawing;
using Jalvono.MAX.AXE.Common.XBRLParser;
using RallaTec.BusinessRules;
using RallaTec.Core.Document;
using System.IO;
using RallaTec.Core.Utility;

namespace RallaTec.Core.Data
{
    /// <summary>
    /// Serialized with DataContractSerializer, so only members marked DataMember are written. When
    /// an instance is read back, no constructor or field initializer runs, so its unmarked fields
    /// start out null or default, and SetData rebuilds them from this project's taxonomy.
    /// </summary>
    [DataContract(Namespace = "http://www.WelriRa.com")]
    public class DataManager
    {
        /// <summary>
        /// Copied across by SetData; nothing else in this class reads it.
        /// </summary>
        [DataMember]
        public bool importedProject = false;
        /// <summary>
        /// True while BuildForNewProject or SetData runs. Each On... event raiser returns early
        /// while it is set, so building neither raises save-state events nor rebuilds calculation
        /// lookups step by step.
        /// </summary>
        private bool IsBuilding = false;

        #region readonly items settings
        /// <summary>
        /// The six settings elements that SetFromSettings fills. They are compared
        /// case-insensitively and are never editable through SetDataValueToAtomicDataItem, whatever
        /// the auto-calculate state.
        /// </summary>
        HashSet<string> ReadOnlySettingsElements = new HashSet<string>
        (
            new string[] 
            { 
                "aicpa_cpaLicenseNo", 
                "aicpa_cpaLicenseState", 
                "aicpa_cpaSig", 
                "aicpa_practitionerFinancialReportApproval", 
                "aicpa_preparationCompletedBy", 
                "aicpa_practitionerFinancialReportApprovalBy" 
            }, 
            StringComparer.OrdinalIgnoreCase
        );
        #endregion

        #region Stuff that will be stored to the data file
        /// <summary>
        /// Unclassified extended links the user placed on the PnL list. They are persisted, and on
        /// load they are replayed through ELRAssignUnclassifiedELRToPnL, so each entry is checked
        /// again.
        /// </summary>
        [DataMember]
        private List<string> unclassifiedELRsAssignedToPnL;
        [DataMember]
        private List<string> unclassifiedELRsAssignedToBS;
        /// <summary>
        /// Filled only by the dataItemsWithValueOrFootnotes setter during deserialization, and read
        /// by SetData from the loaded instance.
        /// </summary>
        private List<DataItem> dataItemsLoadedFromFile = new List<DataItem>();
        #endregion

        #region Private properties/fields
        /// <summary>
        /// The taxonomy's full link order. The ELR list properties sort by index in this list, so a
        /// name missing from it gets -1 and sorts first.
        /// </summary>
        private List<string> allExtendedLinks;
        private List<string> defaultPnlLinks;
        private List<string> defaultBsLinks;
        private List<string> defaultUnclassifiedLinks;
        private ApexTaxonomy taxonomy = null;

        /// <summary>
        /// Replaced wholesale by BuildDataItems. It holds top-level facts only; tuple cells live in
        /// the rows of tupleDataTable.
        /// </summary>
        private HashSet<DataItem> dataItems = new HashSet<DataItem>(new DataItemComparer()); // this is created on build
        #endregion

        #region Public properties
        /// <summary>
        /// The period contexts that data items reference by ID. GetContextPropertyForNode and the
        /// date handlers look contexts up with First, so an ID missing from this set throws there.
        /// </summary>
        [DataMember]
        public HashSet<ApexContextProperty> contexts = new HashSet<ApexContextProperty>(new ApexContextPropertyComparer());

        [DataMember]
        public HashSet<ApexUnitProperty> units = new HashSet<ApexUnitProperty>(new UnitPropertyIdComparer());

        /// <summary>
        /// Element names whose exemption the user has taken, compared case-insensitively. An
        /// availed name stays editable, and calculation propagation stops at a parent that carries
        /// it.
        /// </summary>
        [DataMember]
        private HashSet<string> availedExemptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Row templates per tuple element name: one for this year and, where the taxonomy
        /// duplicates the node, one for last year. Not serialized; BuildDataItems recreates them.
        /// </summary>
        public Dictionary<string, List<TupleRow>> tupleTemplates = new Dictionary<string, List<TupleRow>>();

        [DataMember]
        public Dictionary<string, List<TupleRow>> tupleDataTable = new Dictionary<string, List<TupleRow>>();

        /// <summary>
        /// When false, every element outside the settings set is editable, and numeric edits are
        /// stored as typed without adjusting any totals.
        /// </summary>
        [DataMember]
        public bool autoCalculate = true;

        /// <summary>
        /// Stores all project specific calculation relationships in the instance
        /// document starting at key and following its children
        /// </summary>
        public Dictionary<string, List<Node>> ProjectSpecificElementNameToCalculationNodes = new Dictionary<string, List<Node>>();

        /// <summary>
        /// Stores all project specific calculation relationship target nodes
        /// </summary>
        public HashSet<string> ProjectSpecificCalculationTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        #endregion

        public DataManager()
        {
        }

        /// <summary>
        /// Only stores the taxonomy; no contexts or data items exist until BuildForNewProject or
        /// SetData runs.
        /// </summary>
        public DataManager(ApexTaxonomy taxonomy)
            : this()
        {
            this.Taxonomy = taxonomy;
        }

        /// <summary>
        /// Returns null for abstract or element-less nodes, for last-year requests the taxonomy
        /// doesn't duplicate, and for this-year nodes it deems inapplicable. Otherwise an item must
        /// exist, because First throws when nothing matches the element and the resolved context.
        /// </summary>
        public AtomicDataItem GetDataItemForPresentationNode(Node n, bool lastYear)
        {
            if (n.IsAbstract || n.ElementIsNull) return null;

            if (lastYear)
            {
                if (!Taxonomy.ShouldCreateDuplicate(n)) return null;
            }
            else
            {
                if (!Taxonomy.IsNodeApplicable(n, this)) return null;
            }

            // The context follows the node's period type and preferred label, so a periodStart row
            // resolves to the previous year's instant.
            var cp = GetContextPropertyForNode(n, lastYear);

            // The cast also accepts tuple indicators, which BuildDataItemForNodeForYear stores as
            // a subtype of AtomicDataItem.
            return (AtomicDataItem)dataItems.Where(di => di.ElementName == n.MyElement.Name && di.ContextId == cp.ContextID).First();
        }

        /// <summary>
        /// Retrieves all data items with the ElementName
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public IEnumerable<AtomicDataItem> GetDataItemsByElementName(string elementName)
        {
            // Yields the element's items in every context; items that aren't atomic are dropped by
            // OfType.
            return dataItems.Where(di => di.ElementName == elementName).OfType<AtomicDataItem>();
        }

        public bool IsElementSettingsItem(string elementName)
        {
            return ReadOnlySettingsElements.Contains(elementName);
        }

        /// <summary>
        /// Under auto-calculation only totals are locked. A calculation target is read-only unless
        /// it is availed as an exemption, calculated in more than one way, or an exempted child.
        /// </summary>
        public bool IsElementEditable(string elementName)
        {
            if (ReadOnlySettingsElements.Contains(elementName))
                return false;

            if (!autoCalculate) return true;

            if (AvailedExemptions.Contains(elementName)
                || Taxonomy.IsElementMultiCalculated(elementName)
                || Taxonomy.IsExemptedChild(elementName)
                || !IsElementCalculationTarget(elementName))
                return true;

            return false;
        }

        #region autocalc methods

        public void SetDataValueToAtomicDataItem(AtomicDataItem di, Node pres, object value)
        {
            var prevValue = (McaValue)di.Value.Clone(); // gonna need this to check if value has really changed

            var mcavtc = di.itemType;
            // The CLR type mapped from the item type selects between the numeric path and the
            // other value kinds below.
            var ct = CodeTables.McaValueTypeMap[mcavtc];
            var mv = CodeTables.CreateMcaValueForMcaValueTypeCode(mcavtc);

            // The check runs after the previous value is captured but before anything is written,
            // so a refused edit leaves the item untouched.
            if (!IsElementEditable(di.ElementName))
                throw new InvalidOperationException("This element is not editable");

            // On the numeric path, value is expected to be a boxed decimal or null, and null
            // clears the item. Example: the current value is 120 and the input is 100.004 on a
            // monetary item; it rounds to 100.00, so diff is -20.
            if (ct == typeof(Nullable<decimal>))
            {
                decimal diff;

                decimal currentValue = di.Value.GetDecimalForCalculation();
                decimal? oldValue = (decimal?)value;

                decimal newVal;
                if (oldValue.HasValue)
                {
                    newVal = GetRoundedDecimalValueForDataType(di.itemType, (decimal)value);
                }
                else
                {
                    newVal = 0.0m;
                }

                // diff is what gets pushed to the totals. With propagation, the item's own stored
                // value comes from its change record as current plus diff, which equals newVal.
                diff = newVal - currentValue;

                // With auto-calculation off, the rounded value or null is stored as is, and the
                // totals are left alone.
                if (!autoCalculate)
                {
                    var m = CodeTables.CreateMcaValueForMcaValueTypeCode(di.itemType);

                    if (oldValue.HasValue)
                    {
                        m.SetValue(newVal);
                    }
                    else
                    {
                        m.SetNull();
                    }

                    di.Value = m;

                    return;
                }

                // Only elements present in the project's calculation lookups propagate; all others
                // are stored directly, even with auto-calculation on.
                if (ProjectSpecificElementNameToCalculationNodes.ContainsKey(di.ElementName))
                {
                    ProcessCalculations(di, diff, !oldValue.HasValue);
                }
                else
                {
                    var m = CodeTables.CreateMcaValueForMcaValueTypeCode(di.itemType);
                    if (oldValue.HasValue)
                    {
                        m.SetValue(newVal);
                    }
                    else
                    {
                        m.SetNull();
                    }

                    di.Value = m;
                }
            }
            else
            {
                // Non-numeric types. A value of any other runtime type leaves mv exactly as
                // CreateMcaValueForMcaValueTypeCode made it.
                if (value == null)
                {
                    mv.SetNull();
                }
                else if (value is Nullable<DateTime>)
                {
                    mv.SetValue((DateTime)value);
                }
                else if (value is Nullable<Boolean>)
                {
                    mv.SetValue((Boolean)value);
                }
                else if (value is string)
                {
                    mv.SetValue((string)value);
                }

                di.Value = mv;  // it will call its own event

                // iff a token item changes, load of extended link
                SpecialProcessingAfterValueChange(di, prevValue);
            }
        }

        /// <summary>
        /// Monetary values round to 2 places and percents to 4, with midpoints rounded away from
        /// zero; other types pass through. Example: monetary 12.345 gives 12.35 and -12.345 gives
        /// -12.35; percent 0.12345 gives 0.1235.
        /// </summary>
        private decimal GetRoundedDecimalValueForDataType(CodeTables.McaValueTypeCode itemType, decimal value)
        {
            decimal newVal;
            if (itemType == CodeTables.McaValueTypeCode.Monetary)
            {
                newVal = Math.Round(value, 2, MidpointRounding.AwayFromZero);
            }
            else if (itemType == CodeTables.McaValueTypeCode.Percent)
            {
                newVal = Math.Round(value, 4, MidpointRounding.AwayFromZero);
            }
            else
            {
                newVal = value;
            }
            return newVal;
        }

        /// <summary>
        /// THIS CHANGES ALL DATA ITEMS
        /// </summary>
        /// <param name="di"></param>
        /// <param name="change"></param>
        private void ProcessCalculations(AtomicDataItem di, decimal change, bool newValueIsNull)
        {
            // The edited item is the first change record, so the final loop writes its value as
            // its current value plus change, which is the rounded input.
            var adiChangeTuple = new ChangeRecord<AtomicDataItem, decimal>(di, change);
            var processedAdis = new List<ChangeRecord<AtomicDataItem, decimal>>(new ChangeRecord<AtomicDataItem, decimal>[] { adiChangeTuple });

            // start on each and follow all calc paths
            var queue = new Queue<CalculationStep<decimal>>();

            // Each calculation node of the element seeds the queue, one per place it appears in
            // the project's trees, and each carries the full change.
            ProjectSpecificElementNameToCalculationNodes[di.ElementName].ForEach(cn =>
                {
                    queue.Enqueue(new CalculationStep<decimal>(cn, change));
                });

            // A breadth-first walk from child to parent. Example: A goes from 100 to 150 and sits
            // under Total with weight -1. The step for A adds no record because A is already
            // recorded; Total's nodes are then queued with 50 * -1 = -50, and Total gets a record
            // of -50.
            while (queue.Count > 0)
            {
                var split = queue.Dequeue();

                // Only the first step that reaches an element records its change. Later steps for
                // the same element add no record but still go on to the parent check below.
                if (processedAdis.Where(p => p.ProcessedDataItem.ElementName == split.Node.MyElement.Name).FirstOrDefault() == null)
                {
                    // The lookup is by element name and the edited item's context, so only the
                    // total of the same year is adjusted.
                    var matchedADI = dataItems.Where(c => c.ElementName == split.Node.MyElement.Name && c.ContextId == di.ContextId).Cast<AtomicDataItem>().FirstOrDefault();

                    // A calculation element with no data item in this context ends this branch;
                    // continue skips its parents.
                    if (matchedADI == null)
                        continue;

                    processedAdis.Add(new ChangeRecord<AtomicDataItem, decimal>(matchedADI, split.Value));
                }

                // The parent is climbed only if it is in the lookups itself and is not availed,
                // multi-calculated or an exempted child. Any of those stops propagation there,
                // which matches the totals IsElementEditable leaves editable.
                if (String.IsNullOrEmpty(split.Node.Parent.Name) == false)
                {
                    if (ProjectSpecificElementNameToCalculationNodes.ContainsKey(split.Node.Parent.Name))
                    {
                        if (AvailedExemptions.Contains(split.Node.Parent.MyElement.Name) == false &&
                            Taxonomy.IsElementMultiCalculated(split.Node.Parent.MyElement.Name) == false &&
                            Taxonomy.IsExemptedChild(split.Node.Parent.MyElement.Name) == false)
                        {
                            ProjectSpecificElementNameToCalculationNodes[split.Node.Parent.Name].ForEach(cn =>
                                {
                                    // The parent moves by the step's own change times the
                                    // weight of the arc from the parent to this node.
                                    queue.Enqueue(new CalculationStep<decimal>(cn, split.Value * decimal.Parse(split.Node.CalculationWeight ?? "1", System.Globalization.CultureInfo.InvariantCulture)));
                                });
                        }
                    }
                }

            }

            // Changes are applied only after the walk, once per recorded element, by adding each
            // recorded change to the value the item holds now.
            foreach (var processedADI in processedAdis)
            {
                var item = processedADI.ProcessedDataItem;
                var itemChange = processedADI.Change;

                var newVal = item.Value.GetDecimalForCalculation() + itemChange;
                var m = CodeTables.CreateMcaValueForMcaValueTypeCode(item.itemType);
                m.SetValue(newVal);

                bool setNull = false;
                // A result of exactly zero after a cleared input becomes null when all immediate
                // children are null. A leaf input has no children in its calculation nodes, so the
                // empty check succeeds and the leaf itself is nulled.
                if (newVal == 0.0m)
                {
                    if (newValueIsNull)
                    {
                        setNull = AreAllImmediateChildrenNull(item);
                    }
                }

                if (setNull)
                {
                    m.SetNull();
                }

                item.Value = m;
            }
        }

        /// <summary>
        /// Gathers the children of every calculation node of the element, then looks up each
        /// child's data item by element name alone, taking the first match in any context. Children
        /// without a data item are ignored, and with none left the result is true.
        /// </summary>
        private bool AreAllImmediateChildrenNull(AtomicDataItem adi)
        {
            // this checks the immediate children
            var children = new List<Node>();
            ProjectSpecificElementNameToCalculationNodes[adi.ElementName].ForEach
                        (
                            cn => 
                                cn.Children.ForEach
                                (
                                    (child) => children.Add(((child as Node)))
                                )
                        );

            return children
                .Select(c => dataItems.Where(d => d.ElementName == c.MyElement.Name).FirstOrDefault())
                .Where(item => item != null)
                .All(item => (item as AtomicDataItem).Value.IsNull());
        }

        public string GetRecommendedDefaultValue(AtomicDataItem di)
        {
            return CodeTables.DefaultValueMap[di.itemType];
        }

        #endregion

        private void RecalculateValue(Node n)
        {
        }

        /// <summary>
        /// The dirty flag is set before the allowed-exemption check, so toggling a node that isn't
        /// allowed still sets it. Checking adds the name once; unchecking removes it.
        /// </summary>
        internal void SetNewExemptionValue(Node n, TriStateTreeView.CheckedState newValue)
        {
            IsDirty = true;

            // these only need be handled in the event the taxonomy changes to allow for other exemptions
            if (!Taxonomy.AllowedExemptions.Contains(n.Name)) return;

            if (newValue == TriStateTreeView.CheckedState.Checked)
            {
                if (!AvailedExemptions.Contains(n.Name))
                {
                    AvailedExemptions.Add(n.Name);
                }
            }
            else
            {
                if (AvailedExemptions.Contains(n.Name))
                {
                    AvailedExemptions.Remove(n.Name);
                }

                RecalculateValue(n);
            }

        }

        /// <summary>
        /// gets data items which are on the requested statement
        /// </summary>
        /// <param name="eLinkName"></param>
        /// <returns></returns>
        public List<AtomicDataItem> ELRGetAllApplicableDataItemsForPresentation(string eLinkName)
        {
            // Returns an empty list for an empty name, or for a name that matches no presentation
            // tree label; the label comparison ignores case through ToUpper.
            var dataItemList = new List<AtomicDataItem>();

            if (string.IsNullOrEmpty(eLinkName)) return dataItemList;

            var elr = Taxonomy.PresentationRoot.IterateTrees()
                .Select(nt => nt.GroupPeekTypeSafe())
                .Where(b => b.Label.ToUpper() == eLinkName.ToUpper())
                .FirstOrDefault();

            if (elr == null) return dataItemList;

            // get all data items for elements which have no children OR are tuples
            var walker = new NodeWalker(elr);
            // Leaves and tuple nodes only, so non-tuple nodes with children are skipped. Each node
            // yields its this-year item and, if the node is duplicated, its last-year item.
            walker.WhereMatching(n => !n.HasChildren || n.IsTuple)
                .Where(n => !n.IsAbstract && !n.ElementIsNull)
                .PeekEach((Node b) =>
                {
                    var adi = GetDataItemForPresentationNode(b, false);
                    if (adi != null) dataItemList.Add(adi);

                    adi = GetDataItemForPresentationNode(b, true);
                    if (adi != null) dataItemList.Add(adi);
                }
            );

            return dataItemList;
        }

        /// <summary>
        /// For each extended link the taxonomy shows for this project, finds the calculation tree
        /// with the same label, using an exact, case-sensitive match. Every non-abstract node in it
        /// is indexed by element name.
        /// </summary>
        private void BuildProjectSpecificCalulationTreeLookups()
        {
            // Built anew each time, so statements that no longer apply leave no targets behind.
            ProjectSpecificElementNameToCalculationNodes.Clear();
            ProjectSpecificCalculationTargets.Clear();
            var allELRnames = Taxonomy.GetAllELRsToShowInPresentation(this);

            foreach (string nm in allELRnames)
            {
                var calcELR = Taxonomy.CalculationRoot.IterateTrees().Where(nt => nt.GroupPeekTypeSafe().Label == nm).FirstOrDefault();

                if( calcELR != null)
                {
                    // An element can appear in several trees or places, so each name maps to a
                    // list of distinct nodes. Any node with children marks its name as a
                    // calculation target, which IsElementEditable then locks.
                    calcELR.AsReverseSequence().Where(n => !n.IsAbstract && !n.ElementIsNull).PeekEach(n =>
                        {
                            if (ProjectSpecificElementNameToCalculationNodes.ContainsKey(n.MyElement.Name))
                            {
                                if (!ProjectSpecificElementNameToCalculationNodes[n.MyElement.Name].Contains(n))
                                    ProjectSpecificElementNameToCalculationNodes[n.MyElement.Name].Add(n);
                            }
                            else
                            {
                                ProjectSpecificElementNameToCalculationNodes.Add(n.MyElement.Name, new Node[] { n }.ToList());
                            }

                            if (n.HasChildren)
                            {
                                ProjectSpecificCalculationTargets.Add(n.Name);
                            }
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Create the data items
        /// </summary>
        private void BuildDataItems()
        {
            // A fresh set, so items from an earlier build, along with their ValueChanged
            // subscriptions, are left behind. ConnectAllDataItemValueChangedEventHandlers has to
            // run afterwards.
            dataItems = new HashSet<DataItem>(new DataItemComparer());

            // contexts must already be filled here, because each new item resolves its context ID
            // through GetContextPropertyForNode.
            Taxonomy.PresentationTree.WhileMatching(n => !n.HasChildren || n.IsTuple).PeekEach(n =>
            {
                if (n.IsTuple)
                {
                    ProcessTuple(n);
                }
                else
                {
                    BuildDataItemForNode(n);
                }
            }
            );
        }

        /// <summary>
        /// The tuple node itself becomes a top-level TupleIndicatorDataItem for this year and, if
        /// duplicated, for last year. Its cells become row templates, not top-level items.
        /// </summary>
        private void ProcessTuple(Node n)
        {
            var walker = new NodeWalker(n);
            bool tupleHasLastYearColumn = Taxonomy.ShouldCreateDuplicate(n);
            var dataItem = BuildDataItemForNodeForYear(n, false);
            dataItems.Add(dataItem);
            if (tupleHasLastYearColumn)
            {
                dataItem = BuildDataItemForNodeForYear(n, true);
                dataItems.Add(dataItem);
            }

            // go through all the tuples and build up tuple rows
            walker.AsReverseSequence().Where(tn => tn.IsTuple).PeekEach(tn => StoreTemplateForTuple(tn));
        }

        /// <summary>
        /// Collects the leaves and nested tuples under n, not n itself, into a this-year row
        /// template and a last-year one; abstract nodes enter as TupleSubsetIndicatorDataItem
        /// wrappers. Templates are appended per element name, and GetTupleTemplate returns the
        /// first one stored for the requested year.
        /// </summary>
        private void StoreTemplateForTuple(Node n)
        {
            var walker = new NodeWalker(n);
            var tupleRowTemplateThisYear = new TupleRow(n.MyElement.Name, false);
            var tupleRowTemplateLastYear = new TupleRow(n.MyElement.Name, true);
            bool eachRowHasLastYearColumn = Taxonomy.ShouldCreateDuplicate(n);

            walker
                .WhereMatching(tn => !tn.HasChildren || (tn.IsTuple && tn != n))
                .Where(tn => tn != n)
                .PeekEach(tn =>
                {
                    if (tn.IsAbstract)
                    {
                        var dataItem = BuildDataItemForNodeForYear(tn, false);
                        var tsidi = new TupleSubsetIndicatorDataItem(dataItem);
                        tupleRowTemplateThisYear.AtomicDataItems.Add(tsidi);

                        if (eachRowHasLastYearColumn)
                        {
                            dataItem = BuildDataItemForNodeForYear(tn, true);
                            tsidi = new TupleSubsetIndicatorDataItem(dataItem);
                            tupleRowTemplateThisYear.AtomicDataItems.Add(tsidi);
                        }
                    }
                    else
                    {
                        var dataItem = BuildDataItemForNodeForYear(tn, false);
                        tupleRowTemplateThisYear.AtomicDataItems.Add(dataItem);

                        if (eachRowHasLastYearColumn)
                        {
                            dataItem = BuildDataItemForNodeForYear(tn, true);
                            tupleRowTemplateLastYear.AtomicDataItems.Add(dataItem);
                        }
                    }
                }
            );

            if (tupleTemplates.ContainsKey(n.MyElement.Name) == false)
            {
                tupleTemplates.Add(n.MyElement.Name, new List<TupleRow>());
            }

            tupleTemplates[n.MyElement.Name].Add(tupleRowTemplateThisYear);

            if (eachRowHasLastYearColumn)
            {
                tupleTemplates[n.MyElement.Name].Add(tupleRowTemplateLastYear);
            }
        }

        /// <summary>
        /// Abstract nodes get no fact. Any other node gets a this-year item and, where the taxonomy
        /// duplicates it, a last-year item; both share the element name and differ by context ID.
        /// </summary>
        private void BuildDataItemForNode(Node n)
        {
            if (n.IsAbstract) return;

            bool nodeHasLastYearColumn = Taxonomy.ShouldCreateDuplicate(n);
            dataItems.Add(BuildDataItemForNodeForYear(n, false));

            if (nodeHasLastYearColumn)
            {
                dataItems.Add(BuildDataItemForNodeForYear(n, true));
            }
        }

        /// <summary>
        /// The value type comes from the element. A Tuple-typed element is wrapped as a
        /// TupleIndicatorDataItem, whose value later holds the key of its rows in tupleDataTable.
        /// </summary>
        private AtomicDataItem BuildDataItemForNodeForYear(Node n, bool isPreviousYear)
        {
            var mcavtc = CodeTables.GetMcaValueTypeCode(n.MyElement);

            var cp = GetContextPropertyForNode(n, isPreviousYear);

            AtomicDataItem di;

            if (mcavtc == CodeTables.McaValueTypeCode.Token)
            {
                di = new AtomicDataItem(n.MyElement.Name, cp.ContextID, mcavtc, CodeTables.CreateMcaValueForMcaValueTypeCode(mcavtc));
            }
            else if (mcavtc == CodeTables.McaValueTypeCode.Tuple)
            {
                di = new AtomicDataItem(n.MyElement.Name, cp.ContextID, mcavtc, CodeTables.CreateMcaValueForMcaValueTypeCode(mcavtc));

                var tidi = new TupleIndicatorDataItem(di);
                di = tidi;
            }
            else
            {
                di = new AtomicDataItem(n.MyElement.Name, cp.ContextID, mcavtc, CodeTables.CreateMcaValueForMcaValueTypeCode(mcavtc));
            }

            return di;
        }

        /// <summary>
        /// Duration nodes, and nodes with period type none, map to the duration contexts. Instant
        /// nodes map to point-in-time contexts. A periodStart label gives the instant one year
        /// earlier, so this year's opening balance uses last year's instant. Any other label, or
        /// any other period type, throws.
        /// </summary>
        private ApexContextProperty GetContextPropertyForNode(Node n, bool lastYear)
        {
            if (n.PeriodType == Element.PeriodType.duration.ToString() || n.PeriodType == Element.PeriodType.none.ToString())
            {
                if (!lastYear) return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_THISYEAR_DURATION).First();
                else return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_LASTYEAR_DURATION).First();
            }
            else if (n.PeriodType == Element.PeriodType.instant.ToString())
            {
                if (!lastYear)
                {
                    if (!string.IsNullOrEmpty(n.PreferredLabel))
                    {
                        if (n.PreferredLabel.Contains("periodStart"))
                        {
                            return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                        }
                        else if (n.PreferredLabel.Contains("periodEnd"))
                        {
                            return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_THISYEAR_POINTINTIME).First();
                        }
                        else
                            throw new Exception("Unknown type");
                    }
                    else
                        return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_THISYEAR_POINTINTIME).First();
                }
                else
                {
                    // For last year the labels shift back a year as well: periodStart resolves to
                    // the two-years instant, while periodEnd or an empty label resolves to last
                    // year's instant.
                    if (!string.IsNullOrEmpty(n.PreferredLabel))
                    {
                        if (n.PreferredLabel.Contains("periodStart"))
                        {
                            return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_TWOYEARS_POINTINTIME).First();
                        }
                        else if (n.PreferredLabel.Contains("periodEnd"))
                        {
                            return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                        }
                        else
                            throw new Exception("Unknown type");
                    }
                    else
                        return contexts.Where(cp => cp.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                }

            }

            throw new Exception("Unknown type");
        }

        /// <summary>
        /// Starts the unit set with CodeTables.UNIT_USD; further units are added when
        /// aicpa_practitionerFinancialReportApprovalBy takes a new value.
        /// </summary>
        private void BuildUnits()
        {
            var unit1 = new ApexUnitProperty(CodeTables.UNIT_USD);
            units.Add(unit1);
        }

        /// <summary>
        /// Creates five contexts with fixed default periods: a two-years instant, last year's
        /// duration and closing instant, and this year's duration and closing instant. Each instant
        /// falls on the day a duration ends, which is the day before the next duration starts.
        /// UpdateAllContexts and the date handlers move these dates later.
        /// </summary>
        private void BuildContexts()
        {
            var tc = new ApexContextProperty(CodeTables.CONTEXTID_TWOYEARS_POINTINTIME);
            tc.PeriodType = Jalvono.MAX.AXE.XBRLParser.Element.PeriodType.instant;
            tc.PeriodDisplayName = "Instant: 31-Mar-2009";
            tc.PeriodStartDate = new DateTime(2009, 3, 31);
            tc.PeriodEndDate = new DateTime(2009, 3, 31);

            var td = new ApexContextProperty(CodeTables.CONTEXTID_LASTYEAR_DURATION);
            td.PeriodType = Jalvono.MAX.AXE.XBRLParser.Element.PeriodType.duration;
            td.PeriodDisplayName = "Duration: 1-Apr-2009 - 31-Mar-2010";
            td.PeriodStartDate = new DateTime(2009, 4, 1);
            td.PeriodEndDate = new DateTime(2010, 3, 31);

            var tp = new ApexContextProperty(CodeTables.CONTEXTID_LASTYEAR_POINTINTIME);
            tp.PeriodType = Jalvono.MAX.AXE.XBRLParser.Element.PeriodType.instant;
            tp.PeriodDisplayName = "Instant: 31-Mar-2010";
            tp.PeriodStartDate = new DateTime(2010, 3, 31);
            tp.PeriodEndDate = new DateTime(2010, 3, 31);

            var lp = new ApexContextProperty(CodeTables.CONTEXTID_THISYEAR_DURATION);
            lp.PeriodType = Jalvono.MAX.AXE.XBRLParser.Element.PeriodType.duration;
            lp.PeriodDisplayName = "Duration: 1-Apr-2010 - 31-Mar-2011";
            lp.PeriodStartDate = new DateTime(2010, 4, 1);
            lp.PeriodEndDate = new DateTime(2011, 3, 31);

            var lo = new ApexContextProperty(CodeTables.CONTEXTID_THISYEAR_POINTINTIME);
            lo.PeriodType = Jalvono.MAX.AXE.XBRLParser.Element.PeriodType.instant;
            lo.PeriodDisplayName = "Instant: 31-Mar-2011";
            lo.PeriodStartDate = new DateTime(2011, 3, 31);
            lo.PeriodEndDate = new DateTime(2011, 3, 31);

            // Replaces the field, so any contexts held before are discarded.
            contexts = new HashSet<ApexContextProperty>(new ApexContextProperty[] { lp, lo, td, tc, tp });

            // Every context gets the same entity value and scheme; the reporting-currency handler
            // later overwrites EntityValue on all of them.
            contexts.PeekEach(cp => cp.EntityValue = "FooBar");

            contexts.PeekEach(cp => cp.EntitySchema = "http://www.sec.gov/CIK");
        }

        /// <summary>
        /// Reads the period start and end items for both years and copies each non-null date into
        /// the matching context, re-deriving the instants from them. Each lookup uses First, so the
        /// method throws when one of the four items wasn't built.
        /// </summary>
        internal void UpdateAllContexts()
        {
            var sd_prev_year = dataItems.Where(di => di.ElementName == "edgar_ActivityPeriodStartDate" && di.ContextId == CodeTables.CONTEXTID_LASTYEAR_DURATION).First() as AtomicDataItem;
            var ed_prev_year = dataItems.Where(di => di.ElementName == "dei_DocumentPeriodEndDate" && di.ContextId == CodeTables.CONTEXTID_LASTYEAR_DURATION).First() as AtomicDataItem;
            var sd_this_year = dataItems.Where(di => di.ElementName == "edgar_ActivityPeriodStartDate" && di.ContextId == CodeTables.CONTEXTID_THISYEAR_DURATION).First() as AtomicDataItem;
            var ed_this_year = dataItems.Where(di => di.ElementName == "dei_DocumentPeriodEndDate" && di.ContextId == CodeTables.CONTEXTID_THISYEAR_DURATION).First() as AtomicDataItem;

            if (sd_prev_year != null && !sd_prev_year.Value.IsNull())
            {
                // update context for the period start date
                var cp = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_LASTYEAR_DURATION).First();
                SetDateToContext(true, cp, sd_prev_year.Value.GetAsDateTime());

                // update instant context of the day before
                var cp_twoyears = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_TWOYEARS_POINTINTIME).First();
                // The two-years instant is the day before last year's start, read back from the
                // context just updated. For example, a start on the 1st of a month puts it on the
                // last day of the month before.
                SetDateToContext(true, cp_twoyears, cp.PeriodStartDate.AddDays(-1));
                SetDateToContext(false, cp_twoyears, cp_twoyears.PeriodStartDate);
            }

            if (ed_prev_year != null && !ed_prev_year.Value.IsNull())
            {
                var cp = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_LASTYEAR_DURATION).First();
                SetDateToContext(false, cp, ed_prev_year.Value.GetAsDateTime());
            }

            if (sd_this_year != null && !sd_this_year.Value.IsNull())
            {
                var cp = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_THISYEAR_DURATION).First();
                SetDateToContext(true, cp, sd_this_year.Value.GetAsDateTime());
            }

            if (ed_this_year != null && !ed_this_year.Value.IsNull())
            {
                // update context for the period end date 
                var cp = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_THISYEAR_DURATION).First();
                SetDateToContext(false, cp, ed_this_year.Value.GetAsDateTime());

                // update instant context at the period end
                var cp_thisYear = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_THISYEAR_POINTINTIME).First();
                // This year's closing instant is set to this year's duration end.
                SetDateToContext(true, cp_thisYear, cp.PeriodEndDate);
                SetDateToContext(false, cp_thisYear, cp_thisYear.PeriodStartDate);
            }

            if (sd_this_year != null && !sd_this_year.Value.IsNull())
            {
                // update instant context of the day before the period start
                var cp_lastYear = contexts.Where(acp => acp.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                // Last year's closing instant is the day before this year's start, whatever end
                // date last year's duration holds.
                SetDateToContext(true, cp_lastYear, sd_this_year.Value.GetAsDateTime().AddDays(-1));
                SetDateToContext(false, cp_lastYear, cp_lastYear.PeriodStartDate);
            }
        }

        /// <summary>
        /// A null context is ignored, and the dirty flag is raised only when a date actually
        /// changes, so rerunning UpdateAllContexts with unchanged dates leaves the project clean.
        /// </summary>
        private void SetDateToContext(bool isPeriodStartDate, ApexContextProperty acp, DateTime dt)
        {
            if (acp != null)
            {
                if (isPeriodStartDate)
                {
                    if (acp.PeriodStartDate != dt)
                    {
                        acp.PeriodStartDate = dt;
                        IsDirty = true;
                    }
                }
                else
                {
                    if (acp.PeriodEndDate != dt)
                    {
                        acp.PeriodEndDate = dt;
                        IsDirty = true;
                    }
                }             
            }
        }

        /// <summary>
        /// True only for names recorded by BuildProjectSpecificCalulationTreeLookups as having a
        /// calculation node with children in a shown statement.
        /// </summary>
        public bool IsElementCalculationTarget(string elementName)
        {
            return ProjectSpecificCalculationTargets.Contains(elementName);
        }

        #region Footnotes
        [DataMember]
        public List<ApexFootnote> Footnotes { get; set; }

        private void InitializeFootnotes()
        {
            Footnotes = new List<ApexFootnote>();
        }

        /// <summary>
        /// Matches footnote links by UID rather than by reference.
        /// </summary>
        public List<ApexFootnote> GetAllFootnotesForADI(AtomicDataItem adi)
        {
            return Footnotes.Where(b => b.LinkedFacts.Any(fact => fact.UID == adi.UID)).ToList();
        }
        #endregion

        #region Extended Links

        #region Link Lists
        /// <summary>
        /// The taxonomy's applicable PnL links for the current data, filtered again and sorted into
        /// the taxonomy's link order. Recomputed on every read.
        /// </summary>
        public List<string> ELRsForPNL
        {
            get
            {
                return Taxonomy.RemoveUnapplicableExtendedLinks(Taxonomy.GetApplicablePnLExtendedLinks(this), this).OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
            }
        }

        public List<string> ELRsForBS
        {
            get
            {
                return Taxonomy.RemoveUnapplicableExtendedLinks(Taxonomy.GetApplicableBalanceSheetExtendedLinks(this), this).OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
            }
        }

        public List<string> ELRsUnclassified
        {
            get
            {
                return Taxonomy.RemoveUnapplicableExtendedLinks(defaultUnclassifiedLinks, this).OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
            }
        }

        /// <summary>
        /// Returns the live list, unfiltered and unsorted, unlike ELRsUnclassifiedAssignedToBS.
        /// </summary>
        public List<string> AllUnclassifiedELRsAssignedToBS
        {
            get
            {
                return unclassifiedELRsAssignedToBS;
            }
        }

        public List<string> ELRsUnclassifiedAssignedToPnL
        {
            get
            {
                return Taxonomy.RemoveUnapplicableExtendedLinks(unclassifiedELRsAssignedToPnL, this).OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
            }
        }

        public List<string> ELRsUnclassifiedAssignedToBS
        {
            get
            {
                return Taxonomy.RemoveUnapplicableExtendedLinks(unclassifiedELRsAssignedToBS, this).OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
            }
        }

        /// <summary>
        /// Resets both assignment lists to empty; SetData replays the loaded assignments after
        /// this.
        /// </summary>
        private void InitializeExtendedLinks()
        {
            FetchDefaultsFromApexTaxonomy();

            unclassifiedELRsAssignedToPnL = new List<string>();
            unclassifiedELRsAssignedToBS = new List<string>();
        }

        private void FetchDefaultsFromApexTaxonomy()
        {
            allExtendedLinks = Taxonomy.GetAllExtendedLinks();
            defaultPnlLinks = Taxonomy.GetDefaultPnlExtendedLinks();
            defaultBsLinks = Taxonomy.GetDefaultBalanceSheetExtendedLinks();
            defaultUnclassifiedLinks = Taxonomy.GetDefaultUnclassifiedExtendedLinks();
        }
        #endregion

        public string ELRGetGeneralInformationExtendedLink()
        {
            return Taxonomy.GetGeneralInfoExtendedLink();
        }

        /// <summary>
        /// Adds only a link that the taxonomy lists as unclassified, that applies now, and that
        /// isn't yet assigned. An actual addition rebuilds the calculation lookups through the
        /// update event unless building. The dirty flag is set either way.
        /// </summary>
        public void ELRAssignUnclassifiedELRToPnL(string eLinkName)
        {
            IsDirty = true;

            if (Taxonomy.GetDefaultUnclassifiedExtendedLinks().Contains(eLinkName) &&
                ELRsUnclassified.Contains(eLinkName) &&
                !unclassifiedELRsAssignedToPnL.Contains(eLinkName))
            {
                unclassifiedELRsAssignedToPnL.Add(eLinkName);
                RaiseExtendedLinkListUpdated();
            }
        }

        public void ELRAssignUnclassifiedELRToBS(string eLinkName)
        {
            IsDirty = true;

            if (Taxonomy.GetDefaultUnclassifiedExtendedLinks().Contains(eLinkName) &&
                ELRsUnclassified.Contains(eLinkName) &&
                !unclassifiedELRsAssignedToBS.Contains(eLinkName))
            {
                unclassifiedELRsAssignedToBS.Add(eLinkName);
                RaiseExtendedLinkListUpdated();
            }
        }

        /// <summary>
        /// Removal needs only that the link is a default unclassified link and is currently
        /// assigned; applicability isn't checked.
        /// </summary>
        public void ELRRemoveUnclassifiedELRFromPnL(string eLinkName)
        {
            IsDirty = true;

            if (Taxonomy.GetDefaultUnclassifiedExtendedLinks().Contains(eLinkName) &&
                unclassifiedELRsAssignedToPnL.Contains(eLinkName))
            {
                unclassifiedELRsAssignedToPnL.Remove(eLinkName);
                RaiseExtendedLinkListUpdated();
            }
        }

        public void ELRRemoveUnclassifiedELRFromBS(string eLinkName)
        {
            IsDirty = true;

            if (Taxonomy.GetDefaultUnclassifiedExtendedLinks().Contains(eLinkName) &&
                unclassifiedELRsAssignedToBS.Contains(eLinkName))
            {
                unclassifiedELRsAssignedToBS.Remove(eLinkName);
                RaiseExtendedLinkListUpdated();
            }
        }

        /// <summary>
        /// A recalculate request carries an empty list; OnUpdateExtendedLinks rebuilds the
        /// calculation lookups before passing the event on.
        /// </summary>
        private void RaiseExtendedLinkListUpdated()
        {
            var e = new ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType.RecalculateExtendedLinks, new List<string>()); 

            OnUpdateExtendedLinks(e);
        }

        /// <summary>
        /// Applicable unclassified links not yet on either list. Except also drops duplicates, and
        /// the result keeps the taxonomy's order.
        /// </summary>
        public List<string> ELRGetRemainingUnclassifiedELRs()
        {
            return ELRsUnclassified
                .Except(unclassifiedELRsAssignedToBS)
                .Except(unclassifiedELRsAssignedToPnL)
                .OrderBy(s => allExtendedLinks.IndexOf(s)).ToList();
        }
        #endregion

        #region Public methods
        public ApexTaxonomy Taxonomy
        { 
            get { return taxonomy; } 
            set { taxonomy = value; }
        }

        public event EventHandler<EventArgs> DataSaveStateChanged;
        /// <summary>
        /// Returns early while IsBuilding is set, so changes made during a build raise nothing.
        /// </summary>
        protected virtual void OnDataSaveStateChanged(EventArgs e)
        {
            if (IsBuilding) return;

            EventHandler<EventArgs> handler = DataSaveStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private bool isDirty = false;
        /// <summary>
        /// The setter raises the save-state event on every assignment, even when the value doesn't
        /// change.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
                OnDataSaveStateChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Serialized in place of dataItems. The getter keeps only atomic items that hold a value
        /// or are linked from a footnote, so empty facts aren't saved. The setter ignores null and
        /// only stashes what was read, for SetData to merge.
        /// </summary>
        [DataMember]
        public List<DataItem> dataItemsWithValueOrFootnotes
        {
            get
            {
                var tempList
                 = Footnotes.SelectMany(f => f.LinkedFacts).Distinct().ToList();

                return dataItems.OfType<AtomicDataItem>().Where(b => !b.Value.IsNull() || tempList.Contains(b)).ToList().Cast<DataItem>().ToList();
            }
            set
            {
                if (value == null) return;

                dataItemsLoadedFromFile = value;
            }
        }

        public HashSet<DataItem> DataItems 
        {
            get
            {
                return dataItems;
            }
        }

        public HashSet<string> AvailedExemptions
        {
            // The project's own availed exemptions; the taxonomy's AllowedExemptions bounds them.
            get { return availedExemptions;  }
        }

        /// <summary>
        /// Sets up a new project. Defaults are built with events suppressed, and change handlers
        /// are attached only afterwards, so building leaves the dirty flag as it was.
        /// </summary>
        public void BuildForNewProject()
        {
            IsBuilding = true;

            LoadDefaultData();

            ConnectAllDataItemValueChangedEventHandlers();

            IsBuilding = false;
        }

        /// <summary>
        /// Order matters: contexts come first because the data items look them up. Extended links
        /// read from the taxonomy, and footnotes start empty.
        /// </summary>
        private void LoadDefaultData()
        {
            BuildContexts();

            BuildUnits();

            BuildDataItems();

            InitializeExtendedLinks();

            InitializeFootnotes();
        }

        /// <summary>
        /// Subscribes every top-level item once per call; running it again on the same items adds a
        /// second subscription, unlike the remove-then-add in GetTupleRows.
        /// </summary>
        public void ConnectAllDataItemValueChangedEventHandlers()
        {
            foreach (var di in dataItems)
            {
                di.ValueChanged += new EventHandler<EventArgs>(di_ValueChanged);
            }
        }

        private void di_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// The dirty flag is cleared after writing, so a write that fails leaves the project shown
        /// as unsaved.
        /// </summary>
        public void SaveData(string fName)
        {

            // Everything reachable through DataMember members is written, including tuple rows and
            // footnotes.
            try
            {
                // settings
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;

                // xml file
                using (XmlWriter xmlWriter = XmlWriter.Create(fName, xmlSettings))
                {
                    // how to serialize the DataManager class
                    DataContractSerializer serializer = new DataContractSerializer(typeof(DataManager));

                    // serialize
                    serializer.WriteObject(xmlWriter, this);
                    xmlWriter.Close();
                }
                IsDirty = false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads a file written by SaveData and lays it over this project, then rebuilds the
        /// calculation lookups for the project's statements.
        /// </summary>
        public void LoadData(string fName)
        {
            // Deserializes into a separate instance whose Taxonomy is null and whose items are not
            // yet matched to this project's; SetData copies its contents onto this project.
            DataManager loaded;
            using (XmlReader xmlReader = XmlReader.Create(fName))
            {
                loaded = (DataManager)new DataContractSerializer(typeof(DataManager)).ReadObject(xmlReader);
            }

            SetData(loaded);

            // SetData ran with events suppressed, so the calculation lookups are built here for
            // the restored project.
            BuildProjectSpecificCalulationTreeLookups();
        }

        /// <summary>
        /// Rebuilds all defaults from this project's taxonomy, then lays the other instance's
        /// flags, lists, contexts, units, footnotes and stored values over them. Assignments are
        /// replayed through the ELRAssign methods, so unclassified links that no longer qualify are
        /// dropped. The replay runs before the stored values are applied, so applicability is
        /// judged on the freshly built data.
        /// </summary>
        public void SetData(DataManager other)
        {
            IsBuilding = true;

            LoadDefaultData();

            autoCalculate = other.autoCalculate;
            importedProject = other.importedProject;

            // tupleDataTable, units, contexts and Footnotes are taken over by reference rather
            // than copied.
            if ( other.tupleDataTable != null )
                tupleDataTable = other.tupleDataTable;

            if ( other.unclassifiedELRsAssignedToPnL != null )
                other.unclassifiedELRsAssignedToPnL.ForEach(s => ELRAssignUnclassifiedELRToPnL(s) );

            if ( other.unclassifiedELRsAssignedToBS != null )
                other.unclassifiedELRsAssignedToBS.ForEach(s => ELRAssignUnclassifiedELRToBS(s));

            if (other.units != null)
                units = other.units;

            if (other.contexts != null)
                contexts = other.contexts;

            if (other.Footnotes != null)
                Footnotes = other.Footnotes;

            // Copied into a new set that uses the case-insensitive comparer, as the field
            // initializer does.
            if (other.availedExemptions != null)
                availedExemptions = new HashSet<string>(other.availedExemptions, StringComparer.OrdinalIgnoreCase);

            // Each stored value goes onto the built item with the same context and element. First
            // throws if the current taxonomy built no such item.
            if (other.dataItemsLoadedFromFile != null)
                other.dataItemsLoadedFromFile.Cast<AtomicDataItem>().PeekEach( loaded => 
                    {
                        var di = dataItems.Where(b => b.ContextId == loaded.ContextId && b.ElementName == loaded.ElementName).Cast<AtomicDataItem>().First();

                        di.UID = loaded.UID; // do this first, is jacked if doubles are involved

                        di.Value = loaded.Value;
                    }
                );

            // now fix the links between footnotes and connected facts, the findbyuid call below should always find something

            foreach (var footnote in Footnotes)
            {
                // Deserialized facts are separate objects, so each link is swapped for the built
                // item or tuple cell with the same UID; a UID that matches nothing is dropped.
                var linkedFactsFromLoad = footnote.LinkedFacts.ToList();

                footnote.LinkedFacts.Clear();

                foreach (var loadedFact in linkedFactsFromLoad)
                {
                    var precreatedDataItem = FindDataItemByUID(loadedFact.UID, true);

                    if (precreatedDataItem != null)
                        footnote.LinkedFacts.Add(precreatedDataItem);
                }
            }

            // Handlers are attached after the flag drops. IsDirty is cleared last, which raises
            // one save-state event showing the project as saved.
            IsBuilding = false;

            ConnectAllDataItemValueChangedEventHandlers();

            IsDirty = false;
        }

        /// <summary>
        /// Applies a validated settings file; auto-calculate is on only for the exact string true.
        /// The six settings elements are written into their existing value objects instead of being
        /// assigned new ones, so SetDataValueToAtomicDataItem, its editability check and its
        /// special processing are bypassed. First throws if an element has no item.
        /// </summary>
        public void SetFromSettings(ReportSettings s)
        {
            if (s.Validate())
            {
                autoCalculate = (s.AutoCalculate() == "true" ? 1 : 0) == 1;

                var di = GetDataItemsByElementName("aicpa_cpaLicenseNo").First();
                di.Value.SetValue(s.ReportType());

                di = GetDataItemsByElementName("aicpa_cpaLicenseState").First();
                di.Value.SetValue(s.ReportSubtype());

                di = GetDataItemsByElementName("aicpa_practitionerFinancialReportApproval").First();
                di.Value.SetValue(s.ReportScope());

                di = GetDataItemsByElementName("aicpa_cpaSig").First();
                di.Value.SetValue(s.ReportPeriod());

                di = GetDataItemsByElementName("aicpa_preparationCompletedBy").First();
                di.Value.SetValue(s.Currency());

                di = GetDataItemsByElementName("aicpa_practitionerFinancialReportApprovalBy").First();
                di.Value.SetValue(s.ReportCategory());
                
                // The shown statements are taken from the taxonomy with this project passed in, so
                // the lookups are rebuilt after the settings values are written.
                BuildProjectSpecificCalulationTreeLookups();

            }
            else throw new Exception("Data is not from a test project settings file. Data file name is " + s.ValidationMessage());
        }
        #endregion

        #region tuple support

        /// <summary>
        /// Creates an empty row table under a new GUID and stores that GUID in the indicator's
        /// value, which is what links the indicator to its rows.
        /// </summary>
        internal string BuildNewTupleData(TupleIndicatorDataItem tidi, Node node, bool isLastYear)
        {
            var guid = Guid.NewGuid().ToString();

            tupleDataTable.Add(guid, new List<TupleRow>());

            // need to tag the data item as needed as well
            var m = new McaTupleValue();
            m.SetValue(guid);
            tidi.Value = m;

            return guid;
        }

        /// <summary>
        /// Throws if the element has no templates; returns null if none matches the year.
        /// </summary>
        public TupleRow GetTupleTemplate(Node node, bool isLastYear)
        {
            return tupleTemplates[node.MyElement.Name].Where ( b=> b.LastYear == isLastYear).FirstOrDefault();
        }

        public TupleRow GetTupleTemplate(string elementName, bool isLastYear)
        {
            return tupleTemplates[elementName].Where(b => b.LastYear == isLastYear).FirstOrDefault();
        }

        /// <summary>
        /// Each row is a clone of a template. Its cells get the dirty handler, the row goes into
        /// the table named by the GUID, and the owning indicator is touched so the change shows on
        /// it.
        /// </summary>
        public TupleRow AddNewTupleRow( TupleRow template, string dataTableUid)
        {
            var tr = (TupleRow)template.Clone();

            tr.AtomicDataItems.ForEach
            (
                a => a.ValueChanged += new EventHandler<EventArgs>(TupleRow_AtomicDataItem_ValueChanged)
            );

            tupleDataTable[dataTableUid].Add(tr);

            IsDirty = true;

            TouchTupleIndicator(dataTableUid);

            return tr;
        }

        internal List<TupleRow> GetTupleRows(string DataTableUID)
        {
            var rows = tupleDataTable[DataTableUID];

            // Each cell gets the handler once, however often this is called. ClosingTupleControl
            // removes it again when the editor closes.
            rows.SelectMany(tr => tr.AtomicDataItems).PeekEach(a =>
                {
                    a.ValueChanged -= new EventHandler<EventArgs>(TupleRow_AtomicDataItem_ValueChanged);
                    a.ValueChanged += new EventHandler<EventArgs>(TupleRow_AtomicDataItem_ValueChanged);
                });

            return rows;
        }

        /// <summary>
        /// Removes event handlers from all AtomicDataItems in the table
        /// </summary>
        /// <param name="dataTableUid"></param>
        internal void ClosingTupleControl(string dataTableUid)
        {
            // Throws for an unknown table key. Unsubscribing a cell that was never subscribed has
            // no effect.
            tupleDataTable[dataTableUid].SelectMany(tr => tr.AtomicDataItems).ToList().ForEach(a => a.ValueChanged -= new EventHandler<EventArgs>(TupleRow_AtomicDataItem_ValueChanged));
        }

        /// <summary>
        /// Also removes TupleRows from child tuples (maybe other levels, if tuples support >2 levels)
        /// </summary>
        /// <param name="tr"></param>
        public void RemoveTupleIncludingChildTuples(TupleRow tr, string dataTableUid)
        {
            IsDirty = true;

            var tupleRemoveList = new List<KeyValuePair<string, TupleRow>>();

            // Rows are collected first, nested ones before their parent, and removed only
            // afterwards, so no table list changes while the recursion is still iterating over it.
            MarkTupleRowForRemoval(tr, dataTableUid, tupleRemoveList);

            foreach (var removeableRowKvp in tupleRemoveList)
            {
                tupleDataTable[removeableRowKvp.Key].Remove(removeableRowKvp.Value);

                // Each removal touches the indicator that owns that table, so a table that loses
                // several rows is touched several times.
                TouchTupleIndicator(removeableRowKvp.Key);
            }
        }

        private void MarkTupleRowForRemoval(TupleRow tr, string dataTableUid, List<KeyValuePair<string, TupleRow>> tupleRemoveList)
        {
            tr.AtomicDataItems.ForEach(a => a.ValueChanged -= new EventHandler<EventArgs>(TupleRow_AtomicDataItem_ValueChanged)); // value change handlers are added on subset editor close, so remove them here

            foreach (var adi in tr.AtomicDataItems)
            {
                // A cell that is a tuple indicator whose value is a key in the table marks a
                // nested table. All its rows are marked recursively, but the emptied key itself
                // stays in tupleDataTable.
                if (adi is TupleIndicatorDataItem && tupleDataTable.ContainsKey(adi.Value.GetAsString()))
                {
                    foreach (var r in tupleDataTable[adi.Value.GetAsString()])
                    {
                        MarkTupleRowForRemoval(r, adi.Value.GetAsString(), tupleRemoveList);
                    }
                }
            }

            tupleRemoveList.Add(new KeyValuePair<string, TupleRow>(dataTableUid, tr));
        }

        /// <summary>
        /// Example: rows a, b, c with c moving up. Its index is 2; removal leaves a, b, and
        /// insertion at index 1 gives a, c, b. The first row stays where it is.
        /// </summary>
        public void MoveUpTupleRow(TupleRow tr, string dataTableUid)
        {
            int indexOf = tupleDataTable[dataTableUid].IndexOf(tr);

            if (indexOf == 0) return;

            tupleDataTable[dataTableUid].Remove(tr);

            tupleDataTable[dataTableUid].Insert(indexOf - 1, tr);

            IsDirty = true;
        }

        /// <summary>
        /// The last row stays where it is; any other row trades places with the one below it.
        /// </summary>
        public void MoveDownTupleRow(TupleRow tr, string dataTableUid)
        {
            int indexOf = tupleDataTable[dataTableUid].IndexOf(tr);

            if (indexOf == tupleDataTable[dataTableUid].Count - 1) return;

            tupleDataTable[dataTableUid].Remove(tr);

            tupleDataTable[dataTableUid].Insert(indexOf + 1, tr);

            IsDirty = true;
        }

        /// <summary>
        /// Responds to all changes to the data item value in the tuple data table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TupleRow_AtomicDataItem_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Same conversion and rounding as SetDataValueToAtomicDataItem, but with no editability
        /// check, no auto-calculation and no special processing, so tuple cells never change any
        /// totals.
        /// </summary>
        internal void SetDataValueToTupleElement(AtomicDataItem adi, Node n, object value)
        {
            var mcavtc = adi.itemType;
            var ct = CodeTables.McaValueTypeMap[mcavtc];
            var mv = CodeTables.CreateMcaValueForMcaValueTypeCode(mcavtc);

            if (ct == typeof(Nullable<decimal>))
            {
                decimal newValue;
                decimal? decVal = (decimal?)value;
                if (decVal.HasValue)
                {
                    newValue = GetRoundedDecimalValueForDataType(adi.itemType, decVal.Value);
                    mv.SetValue(newValue);
                }
                else
                {
                    newValue = 0.0m;
                    mv.SetNull();
                }

                adi.Value = mv;
            }
            else
            {
                if (value == null)
                {
                    mv.SetNull();
                }
                else if (value is Nullable<DateTime>)
                {
                    mv.SetValue((DateTime)value);
                }
                else if (value is Nullable<Boolean>)
                {
                    mv.SetValue((Boolean)value);
                }
                else if (value is string)
                {
                    mv.SetValue((string)value);
                }

                adi.Value = mv;  // it will call its own event
            }
        }

        /// <summary>
        /// An unknown ID counts as zero rows instead of throwing.
        /// </summary>
        internal int GetNumTupleRows(string tupleDataTableId)
        {
            if (tupleDataTable.ContainsKey(tupleDataTableId))
            {
                return tupleDataTable[tupleDataTableId].Count;
            }

            return 0;
        }

        /// <summary>
        /// Finds the indicator holding this table's key, first among top-level items, then among
        /// the cells of tuple rows for nested tables. Assigning it a clone of its own value leaves
        /// the content the same but sends the indicator through its Value setter, as any edit does.
        /// </summary>
        private void TouchTupleIndicator(string dataTableUid)
        {
            var containingIndicatorDataItem 
                = dataItems.OfType<TupleIndicatorDataItem>()
                .Where(di => !di.Value.IsNull()).Where(di => di.Value.GetAsString() == dataTableUid).FirstOrDefault();

            if (containingIndicatorDataItem == null)
            {
                containingIndicatorDataItem 
                    = tupleDataTable.Values.SelectMany(list => list)
                    .SelectMany(tr => tr.AtomicDataItems)
                    .OfType<TupleIndicatorDataItem>()
                    .Where(di => !di.Value.IsNull())
                    .Where(di => di.Value.GetAsString() == dataTableUid)
                    .FirstOrDefault();
            }

            if (containingIndicatorDataItem == null)
                return;

            var m = (McaTupleValue)(containingIndicatorDataItem.Value).Clone();
            containingIndicatorDataItem.Value = m;
        }

        #endregion

        #region Level of Rounding Event
        public event EventHandler<EventArgs> LevelOfRoundingChanged;
        /// <summary>
        /// Returns early while building; raised when aicpa_preparationCompletedBy changes.
        /// </summary>
        protected virtual void OnLevelOfRoundingChanged(EventArgs e)
        {
            if (IsBuilding) return;

            EventHandler<EventArgs> handler = LevelOfRoundingChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region ExtendedLink event
        public event EventHandler<ExtendedLinkUpdateEventArgs> UpdateExtendedLinks;
        /// <summary>
        /// Returning early while building also skips the lookup rebuild; LoadData rebuilds the
        /// lookups itself after SetData.
        /// </summary>
        protected virtual void OnUpdateExtendedLinks(ExtendedLinkUpdateEventArgs e)
        {
            if (IsBuilding) return;

            // The applicable statements may have changed, so their calculations are looked up again.
            if (e.UpdateType == ExtendedLinkUpdateType.RecalculateExtendedLinks) BuildProjectSpecificCalulationTreeLookups();

            EventHandler<ExtendedLinkUpdateEventArgs> handler = UpdateExtendedLinks;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        #endregion

        /// <summary>
        /// Only string, token and date edits reach here; numeric edits never call it from
        /// SetDataValueToAtomicDataItem.
        /// </summary>
        private void SpecialProcessingAfterValueChange(AtomicDataItem di, McaValue prevValue)
        {
            if (di.itemType == CodeTables.McaValueTypeCode.Token || di.itemType == CodeTables.McaValueTypeCode.String)
            {
                SpecialProcessingForStringItems(di, prevValue);
            }

            if (di.itemType == CodeTables.McaValueTypeCode.Date)
            {
                SpecialProcessingForDates(di, prevValue);
            }
        }

        /// <summary>
        /// Moves the edited item's own context to the new date and re-derives the neighbouring
        /// instant, as UpdateAllContexts does. DateTime.MinValue is kept as is, because subtracting
        /// a day from it would throw.
        /// </summary>
        private void SpecialProcessingForDates(AtomicDataItem di, McaValue prevValue)
        {
            ApexContextProperty thisDuration, lastDuration;

            switch (di.ElementName)
            {
                case "edgar_ActivityPeriodStartDate":

                    // Uses the item's own context, so this-year and last-year items update
                    // different contexts; First throws if that ID isn't in contexts.
                    thisDuration = contexts.Where(c => c.ContextID == di.ContextId).First();
                    thisDuration.PeriodStartDate = di.Value.GetAsDateTime();

                    if (thisDuration.ContextID == CodeTables.CONTEXTID_THISYEAR_DURATION) // update appropriate instances
                    {
                        lastDuration = contexts.Where(c => c.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                        // Last year's instant is the day before this year's start, as in
                        // UpdateAllContexts.
                        lastDuration.PeriodStartDate = thisDuration.PeriodStartDate == DateTime.MinValue ? DateTime.MinValue : thisDuration.PeriodStartDate.AddDays(-1);
                        lastDuration.PeriodEndDate = lastDuration.PeriodStartDate;
                    }
                    else if ( thisDuration.ContextID == CodeTables.CONTEXTID_LASTYEAR_DURATION ) // update appropriate instances
                    {
                        lastDuration = contexts.Where(c => c.ContextID == CodeTables.CONTEXTID_TWOYEARS_POINTINTIME).First();
                        if (thisDuration.PeriodStartDate == DateTime.MinValue)
                        {
                            lastDuration.PeriodStartDate = thisDuration.PeriodStartDate;
                            lastDuration.PeriodEndDate = thisDuration.PeriodStartDate;
                        }
                        else
                        {
                            lastDuration.PeriodStartDate = thisDuration.PeriodStartDate.AddDays(-1);
                            lastDuration.PeriodEndDate = lastDuration.PeriodStartDate;
                        }
                    }

                    break;

                // A period end sets the duration's end date and makes the same year's closing
                // instant equal to it.
                case "dei_DocumentPeriodEndDate":
                    thisDuration = contexts.Where(c => c.ContextID == di.ContextId).First();
                    thisDuration.PeriodEndDate = di.Value.GetAsDateTime();

                    
                    if (thisDuration.ContextID == CodeTables.CONTEXTID_THISYEAR_DURATION) // update appropriate instances
                    {
                        lastDuration = contexts.Where(c => c.ContextID == CodeTables.CONTEXTID_THISYEAR_POINTINTIME).First();
                        lastDuration.PeriodStartDate = thisDuration.PeriodEndDate;
                        lastDuration.PeriodEndDate = thisDuration.PeriodEndDate;
                    }
                    else if (thisDuration.ContextID == CodeTables.CONTEXTID_LASTYEAR_DURATION) // update appropriate instances
                    {
                        lastDuration = contexts.Where(c => c.ContextID == CodeTables.CONTEXTID_LASTYEAR_POINTINTIME).First();
                        lastDuration.PeriodStartDate = thisDuration.PeriodEndDate;
                        lastDuration.PeriodEndDate = thisDuration.PeriodEndDate;
                    }
                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the new string is empty or equal to the previous one, so clearing a
        /// field raises no events.
        /// </summary>
        private void SpecialProcessingForStringItems(AtomicDataItem di, McaValue prevValue)
        {
            var prevString = prevValue.GetAsString();

            var newString = di.Value.GetAsString();

            if (string.IsNullOrEmpty(newString)) return;

            if (prevString == newString) return; // ignore case of null

            ExtendedLinkUpdateEventArgs e;

            switch (di.ElementName)
            {
                // A document type change first marks the general information link as the settings
                // node, then asks for every link to be recomputed, which also rebuilds the
                // calculation lookups.
                case CodeTables.DEIElementName_DocType:
                    // update all applicable extended links
                    e = new ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType.SetAsSettingsNode, Taxonomy.GetGeneralInfoExtendedLink());
                    OnUpdateExtendedLinks(e);

                    e = new ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType.RecalculateExtendedLinks, new List<string>());
                    OnUpdateExtendedLinks(e);

                    break;
                case "aicpa_cpaLicenseState":
                case "aicpa_cpaSig":
                case "aicpa_practitionerFinancialReportApproval":
                    // update all applicable extended links
                    e = new ExtendedLinkUpdateEventArgs(ExtendedLinkUpdateType.RecalculateExtendedLinks, new List<string>());
                    OnUpdateExtendedLinks(e);
                    break;

                case "aicpa_preparationCompletedBy":
                    OnLevelOfRoundingChanged(new EventArgs());
                    break;

                // The new code becomes the entity value of every context.
                case CodeTables.DEIEntityReportingCurrencyISOCode:
                    contexts.PeekEach(cp => cp.EntityValue = newString);
                    break;

                // Adds a unit whose ID is the new string unless such a unit already exists;
                // existing units are never removed here.
                case "aicpa_practitionerFinancialReportApprovalBy":
                    if (!units.Any(b => b.ID == newString))
                    {
                        units.Add(new ApexUnitProperty(newString));
                    }
                    break;

                default:
                    break;
            }
        }

        internal CellValueInfo GetFactInfoForExtendedLinkFact(string extendedLinkName, string uid)
        {
            var factInfo = new CellValueInfo();

            // Looks the fact up among top-level items by UID; First throws when it is absent.
            var di = (AtomicDataItem)dataItems.Where(b => b.UID == uid).First();

            factInfo.SetCaption(di.ElementName);

            factInfo.SetDescription(CodeTables.GetElementLabel(factInfo.GetCaption()));

            factInfo.SetValueTypeCode(di.itemType);

            factInfo.SetImage((Image)CodeTables.mcaValueTypeIconMap[factInfo.GetValueTypeCode()]);

            return factInfo;
        }

        internal CellValueInfo GetFactInfoForTupleFact(string tupleDataTableId, string uid, bool lastYear)
        {
            var factInfo = new CellValueInfo();

            // Searches only the table's rows for the requested year. DefaultIfEmpty supplies one
            // empty row when none match, and a UID that isn't found gives null. An unknown table
            // ID throws.
            var di = tupleDataTable[tupleDataTableId].Where(c => c.LastYear == lastYear).DefaultIfEmpty(new TupleRow()).SelectMany(r => r.AtomicDataItems).Where(c => c.UID == uid).FirstOrDefault();

            if (di == null) return null;

            factInfo.SetCaption(di.ElementName);

            factInfo.SetDescription(CodeTables.GetElementLabel(factInfo.GetCaption()));

            factInfo.SetValueTypeCode(di.itemType);

            factInfo.SetImage((Image)CodeTables.mcaValueTypeIconMap[factInfo.GetValueTypeCode()]);

            return factInfo;
        }

        internal string GetDocumentationLabelForElement(string elementName)
        {
            // use the first that is found as they should all be the same for the label
            Jalvono.MAX.AXE.XBRLParser.Element e = Taxonomy.AllElements.Where(b => b.Name == elementName).First();

            string s = string.Empty;

            // Reads the documentation text under the standard label role of the first element with
            // that name. First throws for an unknown element name.
            e.LabelInfo.TryGetInfo("http://www.xbrl.org/2003/role/label",
                       "http://www.xbrl.org/2003/role/documentation",
                        out s);

            return s;
        }

        /// <summary>
        /// searches both facts and tuple data
        /// </summary>
        /// <param name="uid"></param>
        /// <returns>Null if it wasnt found</returns>
        public DataItem FindDataItemByUID(string uid, bool searchTupleData)
        {
            // Top-level items are searched first, tuple cells only when asked; the first UID match
            // wins.
            var di = dataItems.Where(b => b.UID == uid).FirstOrDefault();

            if ( di == null && searchTupleData == false ) return null;

            if (di == null) // guess its in the tuples
            {
                di = tupleDataTable.Values
                    .SelectMany(ltr => ltr)
                    .SelectMany(tr => tr.AtomicDataItems)
                    .Where(b => b.UID == uid).FirstOrDefault();
            }

            return di;
        }

        /// <summary>
        /// retrieves data item by element (not by UID which is always unique)
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="contextID"></param>
        /// <returns></returns>
        public DataItem FindDataItemByElementNameAndContextID(string elementName, string contextID)
        {
            // Null when no top-level item matches; tuple cells are not searched.
            var di = dataItems.Where(b => b.ElementName == elementName).Where(b => b.ContextId == contextID).FirstOrDefault();

            return di;
        }

        /// <summary>
        /// One queued unit of ProcessCalculations: a calculation node and the change its element
        /// should receive.
        /// </summary>
        private sealed class CalculationStep<T>
        {
            public Node Node;
            public T Value;

            public CalculationStep(Node node, T value)
            {
                Node = node;
                Value = value;
            }
        }
    }
}
