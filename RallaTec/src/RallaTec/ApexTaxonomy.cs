/*
 * Loads an XBRL taxonomy and a set of resource files on a BackgroundWorker, then answers questions
 * about them for a DataManager. The constructor only hooks the worker's DoWork handler. That
 * handler fills every shared field in a fixed order: the taxonomy trees first, then settings,
 * rules, lists and mappings, and finally template contexts, units and data items built from the
 * presentation tree. The public and internal queries read those fields to decide which extended
 * links and nodes apply to a submission, which elements get a second update-context item, which
 * rows are summations or exemptions, and which XBRL unit a value carries. The queries need the
 * worker to have finished, because until then most fields are null or empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Jalvono.MAX.AXE.XBRLParser;
using RallaTec.Core.Data;

namespace RallaTec
{
	/// <summary>
	/// All collection fields are written by the DoWork handler on the worker thread and read later
	/// without any locking, so queries should start only after the worker has completed.
	/// </summary>
	public class ApexTaxonomy
	{
		#region Private Members

		/// <summary>
		/// Worker that runs the whole load. Every step reports progress through it, so its
		/// WorkerReportsProgress must be true or ReportProgress throws InvalidOperationException.
		/// </summary>
		private BackgroundWorker bgw;

		/// <summary>
		/// Label of the general-information extended link, read from the settings file.
		/// IsNodeApplicable, ShouldCreateDuplicate and GetAllELRsToShowInPresentation compare
		/// section labels against it.
		/// </summary>
		private string generalInformationExtendedLink;
		/// <summary>
		/// Element names in the general-information link that stay applicable when
		/// IsRestrictedSubmission holds; IsNodeApplicable excludes every other element of that link
		/// in that case.
		/// </summary>
		private HashSet<string> conditionalGeneralInfoElementNames;
		/// <summary>
		/// Element names in the general-information link that also get an update-context data item;
		/// other elements of that link get only the plain item.
		/// </summary>
		private HashSet<string> duplicatedGeneralInfoElementNames;
		/// <summary>
		/// Links dropped by RemoveUnapplicableExtendedLinks and given instance kind 0 when the
		/// submission is restricted.
		/// </summary>
		private HashSet<string> conditionalExtendedLinks;
		/// <summary>
		/// Links whose nodes never get a second, update-context data item and whose instance kind
		/// is 1.
		/// </summary>
		private HashSet<string> singleInstanceExtendedLinks;
		private List<string> allExtendedLinks;
		/// <summary>
		/// Summation CSV rows keyed case-insensitively by section label. An unknown label yields an
		/// empty sequence rather than an exception, and the summation lookups below rely on that.
		/// </summary>
		private ILookup<string, SummationEntry> summationItems;
		/// <summary>
		/// Element name to business-rule text. It is built with ToDictionary, so a repeated element
		/// name in the rules file throws during loading.
		/// </summary>
		private Dictionary<string, string> allElementsAndBusinessRules;
		private Dictionary<string, List<string>> elementGroups;
		private HashSet<string> countryNames;
		private Dictionary<string, string> currencyCodesAndNames;
		/// <summary>
		/// Element names exempt from checks. The set is built from the exemption CSV, every named
		/// node of the exempted calculation links, and each exemption rule's parent element.
		/// </summary>
		public HashSet<string> AllowedExemptions;
		private List<ExemptionRule> exemptionRules;
		/// <summary>
		/// Child element names taken from the summation exemption rules, compared
		/// case-insensitively by IsExemptedChild.
		/// </summary>
		public HashSet<string> ExemptedChildren;

		/// <summary>
		/// Calculation nodes grouped by element name. One element can appear in several calculation
		/// links, so each key holds every distinct node found for it.
		/// </summary>
		public Dictionary<string, List<Node>> ElementNameToCalculationNodes = new Dictionary<string, List<Node>>();
		/// <summary>
		/// Names of calculation nodes that have children, that is, totals computed from other
		/// elements; matched case-insensitively.
		/// </summary>
		public HashSet<string> CalculationTargets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The three default link lists are filled by AssignDefaultExtendedLinks according to each
		/// link's TypeAttribute, and the GetApplicable methods filter them per submission.
		/// </summary>
		private List<string> defaultBalanceSheetExtendedLinks = new List<string>();
		private List<string> defaultPnlExtendedLinks = new List<string>();
		private List<string> defaultUnclassifiedExtendedLinks = new List<string>();
		private string extendedLinkSettingsFilename = StringDecoder.ResolveString(-135883820);
		private string summationItemsFilename = @"Resources\ApexSummationItems.csv";

		/// <summary>
		/// Template items built from the presentation tree. The comparer decides which items count
		/// as equal, and HashSet.Add silently skips an item equal to one already present.
		/// </summary>
		private HashSet<DataItem> dataItems = new HashSet<DataItem>(new DataItemComparer());
		/// <summary>
		/// Replaced wholesale by GenerateContextPropertyHashSet. FindContextForNode and
		/// CanCreateInstance search it by ContextID.
		/// </summary>
		private HashSet<ApexContextProperty> contexts = new HashSet<ApexContextProperty>();
		private HashSet<ApexUnitProperty> unitProperties = new HashSet<ApexUnitProperty>(new UnitPropertyIdComparer());
		/// <summary>
		/// Tuple element name to template rows. Each processed tuple node appends one plain row
		/// and, when ShouldCreateDuplicate holds, one update row.
		/// </summary>
		private Dictionary<string, List<TupleRow>> tupleTemplates = new Dictionary<string, List<TupleRow>>();
		/// <summary>
		/// Element name to the pair (parentName, parentType) from the mapping file;
		/// GetUnitElementName uses it to find which element carries a value's unit.
		/// </summary>
		private Dictionary<string, KeyValuePair<string, string>> unitElementMappings = new Dictionary<string, KeyValuePair<string, string>>();

		/// <summary>
		/// While this is true, GetUnitElementName returns null for mappings of one particular type,
		/// so those elements resolve no unit value.
		/// </summary>
		private bool useStandardAuditCommitteeRole = true;
		/// <summary>
		/// Names of elements taking part in more than one calculation. IsElementMultiCalculated
		/// treats this set and the conditional one below the same way.
		/// </summary>
		private HashSet<string> multiCalculatedElementNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private HashSet<string> conditionallyMultiCalculatedElementNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		private string exemptionLabelNamespace = StringDecoder.ResolveString(-135884029);
		private string exemptionLabelsFilename = StringDecoder.ResolveString(-135883939);
		private string exemptedExtendedLinksFilename = StringDecoder.ResolveString(-135884139);
		private string exemptionsCsvFilename = @"Resources\ApexAllowedExemptions.csv";
		private string summationExemptionCsvFilename = @"Resources\ApexExemptedChildren.csv";
		#endregion

		/// <summary>
		/// Only subscribes the loader. Nothing is read until the caller starts the worker with
		/// RunWorkerAsync.
		/// </summary>
		public ApexTaxonomy(BackgroundWorker bgw)
		{
			this.bgw = bgw;
			bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
		}

		/// <summary>
		/// Walks every node of the calculation forest and indexes each non-abstract node that has
		/// an element. It must run after LoadTaxonomy has built CalculationTree.
		/// </summary>
		private void LoadCalculationNodes()
		{
			EnumerableExtensions.PeekEach(EnumerableExtensions.AsSequence(CalculationTree).Where(n => !n.IsAbstract && !n.ElementIsNull), AddCalculationNode);
		}

		/// <summary>
		/// Adds the node under its element name, skipping a node already listed there, and records
		/// it as a calculation target when it has children.
		/// </summary>
		private void AddCalculationNode(Node n)
		{
			if (ElementNameToCalculationNodes.ContainsKey(n.MyElement.Name))
			{
				if (!ElementNameToCalculationNodes[n.MyElement.Name].Contains(n))
				{
					ElementNameToCalculationNodes[n.MyElement.Name].Add(n);
				}
			}
			else
			{
				ElementNameToCalculationNodes.Add(n.MyElement.Name, new List<Node>(new Node[] { n }));
			}

			if (n.HasChildren)
			{
				// The target set is keyed by the node's Name, while the index above uses
				// MyElement.Name.
				CalculationTargets.Add(n.Name);
			}
		}

		public bool IsElementCalculationTarget(string elementName)
		{
			return CalculationTargets.Contains(elementName);
		}

		public bool IsItemTypeMonetary(CodeTables.McaValueTypeCode typeCode)
		{
			if (typeCode == CodeTables.McaValueTypeCode.Monetary)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Monetary returns false here; IsItemTypeMonetary covers that case separately, and any
		/// other code also returns false.
		/// </summary>
		public bool IsItemTypeNumeric(CodeTables.McaValueTypeCode typeCode)
		{
			switch (typeCode)
			{
				case CodeTables.McaValueTypeCode.Decimal:
				case CodeTables.McaValueTypeCode.Percent:
				case CodeTables.McaValueTypeCode.PerShare:
				case CodeTables.McaValueTypeCode.Pure:
				case CodeTables.McaValueTypeCode.Shares:
					return true;

				case CodeTables.McaValueTypeCode.Monetary:
				case CodeTables.McaValueTypeCode.String:
				case CodeTables.McaValueTypeCode.TextBlock:
				case CodeTables.McaValueTypeCode.Tuple:
				case CodeTables.McaValueTypeCode.Boolean:
				case CodeTables.McaValueTypeCode.Token:
				case CodeTables.McaValueTypeCode.Date:
				default:
					return false;
			}
		}

		#region Properties

		private Taxonomy taxonomy;
		/// <summary>
		/// Set by LoadTaxonomy; the other tree and element properties are derived from it in that
		/// same method.
		/// </summary>
		public Taxonomy Taxonomy 
		{ 
			get { return taxonomy; }
			set { taxonomy = value; }
		}
		
		private List<Node> presentationExtendedLinks;
		/// <summary>
		/// One group node per presentation tree, sorted by Order; these are the extended links
		/// shown to the user.
		/// </summary>
		public List<Node> PresentationExtendedLinks
		{ 
			get { return presentationExtendedLinks; }
			set { presentationExtendedLinks = value; }
		}
		
		private List<Node> calculationExtendedLinks;
		public List<Node> CalculationExtendedLinks 
		{ 
			get { return calculationExtendedLinks; }
			set { calculationExtendedLinks = value; }
		}
		private List<Element> allElements;
		public List<Element> AllElements 
		{ 
			get { return allElements; }
			set { allElements = value; }
		}
		private Tree<Node> presentationTree;
		public Tree<Node> PresentationTree 
		{ 
			get { return presentationTree; }
			set { presentationTree = value; }
		}
		private Tree<Node> calculationTree;
		public Tree<Node> CalculationTree 
		{ 
			get { return calculationTree; }
			set { calculationTree = value; }
		}
		
		/// <summary>
		/// Returns the same forest as PresentationTree; CalculationRoot below does the same for
		/// CalculationTree.
		/// </summary>
		public Tree<Node> PresentationRoot {
			get { return PresentationTree; }
		}
		public Tree<Node> CalculationRoot {
			get { return CalculationTree; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Runs the load steps in a fixed order. The taxonomy comes first because
		/// LoadAllowedExemptions and LoadCalculationNodes walk its calculation trees. The
		/// extended-link settings come before LoadContentsFromFiles because ShouldCreateDuplicate
		/// reads them while data items are built. Each report passes 10 rather than a running
		/// total, so the percentage does not advance.
		/// </summary>
		void bgw_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				bgw.ReportProgress(10, "Loading Taxonomy");
				LoadTaxonomy();

				bgw.ReportProgress(10, "Getting Pres Trees");
				bgw.ReportProgress(10, "Loading Hashes");
				LoadAllowedExemptions();

				bgw.ReportProgress(10, "Loading associated Calcs");
				bgw.ReportProgress(10, "Load Calc Trees");
				LoadSummationItems();

				bgw.ReportProgress(10, "Loading DCI Elements");
				bgw.ReportProgress(10, "Load element names for ELRs");
				LoadExtendedLinkSettings();

				bgw.ReportProgress(10, "Loading DCI Elements");
				bgw.ReportProgress(10, "getting elements by presentation");
				LoadBusinessRules();

				bgw.ReportProgress(10, "Loading DCI Elements");
				bgw.ReportProgress(10, "Load trees and info");
				LoadElementGroups();

				bgw.ReportProgress(10, "Loading allowed alterations");
				bgw.ReportProgress(10, "Load extra naming lists");
				LoadCountryAndCurrencyLists();

				bgw.ReportProgress(10, "Loading allowed alterations");
				bgw.ReportProgress(10, "Load extra content lists");
				LoadUnitElementMappings();

				bgw.ReportProgress(10, "Loading DCI Elements");
				bgw.ReportProgress(10, "get content lists");
				LoadMultiCalculatedElements();

				bgw.ReportProgress(10, "Loading allowed alterations");
				bgw.ReportProgress(10, "Load Summed elements");
				LoadCalculationNodes();

				bgw.ReportProgress(10, "Load CalcsWithParents");
				bgw.ReportProgress(10, "Load extra transformation info");
				LoadContentsFromFiles();

				bgw.ReportProgress(10, "Load Removable summations");
			}
			catch (Exception exc)
			{
				// Any exception skips the remaining steps and is not rethrown. RunWorkerCompleted
				// therefore sees no Error, this 0% message is the only trace, and later fields
				// stay null or empty.
				bgw.ReportProgress(0, "Extra error message: " + exc.Message);
			}
		}

		private void LoadTaxonomy()
		{
			int iLinksLoaded;
			// Extra directories the parser may load referenced schema and linkbase files from.
			string[] directories = new string[] { @"Resources\XbrlSchemas\2012-06-26", "Resources", @"Resources\Source", @"Resources\Mappings", @"Resources\Lookup" };
			Taxonomy = new Taxonomy();
			Taxonomy.AdditionalDirectoriesForLoad = directories;
			Taxonomy.Load(@"Resources\Apex.020.schema.xsd", false);
			Taxonomy.Parse(out iLinksLoaded);
			AllElements = Taxonomy.AllElements.Values.OfType<Element>().ToList();
			// Nodes are sorted by Order before NodeWalker builds each forest, so trees are
			// assembled from nodes in that sequence.
			List<Node> pNodes = Taxonomy.GetNodesByPresentation().OfType<Node>().OrderBy(l => l.Order).ToList();
			List<Node> cNodes = Taxonomy.GetNodesByCalculation().OfType<Node>().OrderBy(l => l.Order).ToList();
			PresentationTree = new NodeWalker(pNodes);
			// Each tree's group node stands for its extended link; the name lookups below compare
			// its Label.
			PresentationExtendedLinks = PresentationTree.IterateTrees().Select(l => l.GroupPeekTypeSafe()).OrderBy(l => l.Order).ToList();
			CalculationTree = new NodeWalker(cNodes);
			CalculationExtendedLinks = CalculationTree.IterateTrees().Select(l => l.GroupPeekTypeSafe()).OrderBy(l => l.Order).ToList();
		}

		/// <summary>
		/// Matches the group node's Label exactly and case-sensitively, and returns null when no
		/// tree matches.
		/// </summary>
		public Tree<Node> GetPresentationExtendedLinkTreeByName(string eLinkName)
		{
			return PresentationTree.IterateTrees().Where(e => e.GroupPeekTypeSafe().Label == eLinkName).FirstOrDefault();
		}

		public Tree<Node> GetCalculationExtendedLinkTreeByName(string eLinkName)
		{
			return CalculationTree.IterateTrees().Where(e => e.GroupPeekTypeSafe().Label == eLinkName).FirstOrDefault();
		}

		/// <summary>
		/// Finds every calculation node for the element and, for each one, climbs past ancestors
		/// whose Name is empty to the nearest named one, then records that ancestor's Name. One
		/// entry is added per occurrence, so the same name can appear more than once.
		/// </summary>
		public List<string> GetCalculationExtendedLinkLabelsContainingElementName(string elementName)
		{
			List<string> labels = new List<string>();
			EnumerableExtensions.AsSequence(CalculationTree).Where(l => l.ElementIsNull == false).Where(l => l.Name == elementName).ToList().ForEach(l =>
			{
				Node par = l.Parent;
				while (par != null && (par.Name == ""))
				{
					par = par.Parent;
				}
				labels.Add(par.Name);
			});
			return labels;
		}

		/// <summary>
		/// Maps the Rounding data item to an XBRL decimals value. For example, "None" gives 2, so
		/// values keep cents. "1000" gives -3 and "1000000" gives -6. Unknown strings throw.
		/// </summary>
		public int GetNumberOfDigitsOfPrecision(DataManager dm)
		{
			List<DataItem> dataItems = dm.dataItemsWithValueOrFootnotes;
			DataItem DataItem = dataItems.Where(l => l.ElementName == "Rounding").First();
			if (DataItem == null)
			{
				throw new InvalidOperationException("The dei:AmendmentFlag data item could not be found.");
			}

			AtomicDataItem adi = DataItem as AtomicDataItem;
			if (adi == null || adi.Value.IsNull())
			{
				throw new InvalidOperationException("The dei:AmendmentFlag data item could not be found.");
			}

			string valString;

			if ((valString = adi.Value.GetAsString()) != null)
			{
				// Matching is exact and case-sensitive, so any other string, even one with
				// trailing spaces, falls through to the throw below.
				switch (valString)
				{
					case "http://unitedstates/Rounding/None":
						return 2;
					case "http://unitedstates/Rounding/1000":
						return -3;
					case "http://unitedstates/Rounding/100000":
						return -5;
					case "http://unitedstates/Rounding/1000000":
						return -6;
					case "http://unitedstates/Rounding/10000000":
						return -7;
					case "http://unitedstates/Rounding/1000000000":
						return -9;
				}
			}

			throw new InvalidOperationException("The value '" + adi.Value.GetAsString() + "' found is not a valid rounding indicator.");
		}

		/// <summary>
		/// Same Rounding lookup as GetNumberOfDigitsOfPrecision, but it returns a scale factor
		/// through GetMultiplierFromRoundingString.
		/// </summary>
		public int GetMultiplierBasedOnRounding(DataManager dm)
		{
			List<DataItem> valueDataItems = dm.dataItemsWithValueOrFootnotes;
			DataItem DataItem = valueDataItems.Where(l => l.ElementName == "Rounding").First();
			if (DataItem == null)
			{
				throw new InvalidOperationException("The dei:AmendmentFlag data item could not be found.");
			}

			AtomicDataItem adi = DataItem as AtomicDataItem;
			if (adi == null || adi.Value.IsNull())
			{
				throw new InvalidOperationException("The dei:AmendmentFlag data item could not be found.");
			}

			return GetMultiplierFromRoundingString(adi.Value.GetAsString());
		}

		/// <summary>
		/// Gives 10 raised to minus the decimals value of GetNumberOfDigitsOfPrecision, except that
		/// no rounding gives 1. For example, the thousands indicator gives decimals -3 and
		/// multiplier 1000, so an entered 25 times the multiplier is 25000. A null or unknown
		/// string throws.
		/// </summary>
		public int GetMultiplierFromRoundingString(string rounding)
		{
			string valString;

			if ((valString = rounding) != null)
			{
				switch (valString)
				{
					case "http://unitedstates/Rounding/None":
						return 1;
					case "http://unitedstates/Rounding/1000":
						return 1000;
					case "http://unitedstates/Rounding/100000":
						return 100000;
					case "http://unitedstates/Rounding/1000000":
						return 1000000;
					case "http://unitedstates/Rounding/10000000":
						return 10000000;
					case "http://unitedstates/Rounding/1000000000":
						return 1000000000;
				}
			}

			throw new InvalidOperationException("The value '" + rounding + "' found is not a valid rounding indicator.");
		}

		/// <summary>
		/// Runs presence checks in a fixed order and stops at the first failure, setting its
		/// reason; if every check passes it returns true with an empty reason. Data items come from
		/// dm's general-information link, and contexts come from this class's set.
		/// </summary>
		public bool CanCreateInstance(DataManager dm, out string reasonIfCannotCreateInstance)
		{
			reasonIfCannotCreateInstance = string.Empty;

			List<AtomicDataItem> dataItems = dm.ELRGetAllApplicableDataItemsForPresentation(GetGeneralInfoExtendedLink());

			Func<string, int> dataItemCountFinder = s => dataItems.Where(l => l.ElementName == s).Count();
			// Counts contexts whose ContextID equals either argument; a context that matches both
			// arguments is counted once.
			Func<string, string, int> contextCountFinder = (b, c) => contexts.Where(l => l.ContextID == b || l.ContextID == c).Count();

			int numFormType;
			string formType;
			numFormType = dataItemCountFinder("RecordEvent");
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = "Opinion relation Not Available";
				return false;
			}
			numFormType = dataItemCountFinder("Apex_AuditedPeriod");
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = "Audit period Not Available";
				return false;
			}
			// DA_DUR_FY is passed to both calls. If it is present once and neither of the other
			// two ids is present, the sum is 1 + 1 = 2 and the check passes. One more matching
			// context makes the sum 3 and fails.
			numFormType = contextCountFinder(StringDecoder.ResolveString(-135884916), "DA_DUR_FY");
			numFormType += contextCountFinder(StringDecoder.ResolveString(-135884881), "DA_DUR_FY");
			if (numFormType != 2)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135881835);
				return false;
			}
			numFormType = contextCountFinder(StringDecoder.ResolveString(-135884916), "DU_DUR_FY");
			numFormType += contextCountFinder(StringDecoder.ResolveString(-135884881), "DU_DUR_FY");
			if (numFormType != 2)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135881862);
				return false;
			}
			numFormType = dataItemCountFinder(StringDecoder.ResolveString(-135884864));
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135882267);
				return false;
			}
			numFormType = dataItemCountFinder("DC_CA_Currency");
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135882383);
				return false;
			}
			numFormType = dataItemCountFinder("Rounding");
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135882551);
				return false;
			}
			numFormType = dataItemCountFinder(StringDecoder.ResolveString(-135886646));
			if (numFormType == 0)
			{
				reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135882661);
				return false;
			}

			// The first form-type item decides which extra items are required; a value matching
			// neither branch needs nothing more.
			formType = dataItems.Where(l => l.ElementName == StringDecoder.ResolveString(-135886646)).First().Value.GetAsString();
			if (formType == StringDecoder.ResolveString(-135880832))
			{
				numFormType = dataItemCountFinder(StringDecoder.ResolveString(-135886823));
				if (numFormType == 0)
				{
					reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135880800);
					return false;
				}
			}
			else if (formType == "Standard")
			{
				numFormType = dataItemCountFinder(StringDecoder.ResolveString(-135886608));
				if (numFormType == 0)
				{
					reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135880912);
					return false;
				}
				numFormType = dataItemCountFinder(StringDecoder.ResolveString(-135886843));
				if (numFormType == 0)
				{
					reasonIfCannotCreateInstance = StringDecoder.ResolveString(-135881063);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the settings XML. Names go into case-insensitive sets, except allExtendedLinks,
		/// which keeps file order and duplicates.
		/// </summary>
		private void LoadExtendedLinkSettings()
		{
			XElement elems = XElement.Load(extendedLinkSettingsFilename);
			generalInformationExtendedLink = elems.Element(StringDecoder.ResolveString(-135880968)).Value;
			conditionalExtendedLinks = new HashSet<string>(elems.Elements(StringDecoder.ResolveString(-135880986)).
				Elements("Name").Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
			singleInstanceExtendedLinks = new HashSet<string>(elems.Elements(StringDecoder.ResolveString(-135881172)).
				Elements("Name").Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
			duplicatedGeneralInfoElementNames = new HashSet<string>(elems.Elements(StringDecoder.ResolveString(-135881137)).
				Elements(StringDecoder.ResolveString(-135881115)).Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
			conditionalGeneralInfoElementNames = new HashSet<string>(elems.Elements(StringDecoder.ResolveString(-135881331)).
				Elements(StringDecoder.ResolveString(-135881115)).Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
			allExtendedLinks = elems.Elements(StringDecoder.ResolveString(-135881253)).
				Elements(StringDecoder.ResolveString(-135881278)).Select(l => l.Value).ToList();
			// The trailing ToList forces the query, so AssignDefaultExtendedLinks runs on every
			// TypeAttribute group; a link without that attribute joins no default list. A second
			// call would append the same links again, because the default lists are never cleared.
			elems.Elements(StringDecoder.ResolveString(-135881253)).Elements(StringDecoder.ResolveString(-135881278)).
				Where(l => l.Attribute("TypeAttribute") != null).
				GroupBy(l => l.Attribute("TypeAttribute").Value, l => l.Value).
				Select(l => AssignDefaultExtendedLinks(l)).ToList();
		}

		/// <summary>
		/// Appends the group's link names to the default list chosen by its key; a key matching
		/// none of the three is ignored. Returning the group unchanged lets the method serve as a
		/// Select projection.
		/// </summary>
		private IGrouping<string, string> AssignDefaultExtendedLinks(IGrouping<string, string> group)
		{
			if (group.Key == StringDecoder.ResolveString(-135880649))
			{
				defaultPnlExtendedLinks.AddRange(group.ToList());
			}
			else if (group.Key == StringDecoder.ResolveString(-135880672))
			{
				defaultBalanceSheetExtendedLinks.AddRange(group.ToList());
			}
			if (group.Key == StringDecoder.ResolveString(-135880615))
			{
				defaultUnclassifiedExtendedLinks.AddRange(group.ToList());
			}
			return group;
		}

		public string GetGeneralInfoExtendedLink()
		{
			return generalInformationExtendedLink;
		}

		/// <summary>
		/// These getters return the stored lists themselves, so a caller that modifies a result
		/// changes what later calls see.
		/// </summary>
		public List<string> GetDefaultPnlExtendedLinks()
		{
			return defaultPnlExtendedLinks;
		}

		public List<string> GetDefaultBalanceSheetExtendedLinks()
		{
			return defaultBalanceSheetExtendedLinks;
		}

		public List<string> GetDefaultUnclassifiedExtendedLinks()
		{
			return defaultUnclassifiedExtendedLinks;
		}

		public List<string> GetAllExtendedLinks()
		{
			return allExtendedLinks;
		}

		/// <summary>
		/// Starts with the general-information link, then adds dm's balance-sheet links or
		/// profit-and-loss links, each followed by the unclassified links assigned to that side,
		/// depending on the complexity value. Any other value leaves only the general-information
		/// link.
		/// </summary>
		internal List<string> GetAllELRsToShowInPresentation(DataManager dm)
		{
			List<string> ELRsToShow = new List<string>();
			// First throws when dm has no item for this element.
			string complexity = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135886646)).First().Value.GetAsString();

			ELRsToShow.Add(GetGeneralInfoExtendedLink());

			if (complexity == "Standard")
			{
				ELRsToShow.AddRange(dm.ELRsForBS);
				ELRsToShow.AddRange(dm.ELRsUnclassifiedAssignedToBS);
			}
			else if (complexity == StringDecoder.ResolveString(-135880832))
			{
				ELRsToShow.AddRange(dm.ELRsForPNL);
				ELRsToShow.AddRange(dm.ELRsUnclassifiedAssignedToPnL);
			}

			return ELRsToShow;
		}

		/// <summary>
		/// Returns, in presentation order, the labels of shown links whose tree holds a node with
		/// the target label; a link with no matching tree is skipped.
		/// </summary>
		internal List<string> GetExtendedLinksContainingLabel(DataManager dm, string targetLabel)
		{
			List<string> presRoles = GetAllELRsToShowInPresentation(dm);
			List<string> matchingRoles = new List<string>();
			foreach (string fe in presRoles)
			{
				string currentLabel = fe;
				Tree<Node> singletree = PresentationRoot.IterateTrees().Where(l => l.GroupPeekTypeSafe().Label == currentLabel).FirstOrDefault();
				if (singletree != null)
				{
					// Only nodes with a non-empty Name are compared, and the Label comparison is
					// exact.
					bool found = EnumerableExtensions.AsReverseSequence(singletree).Where(l => !string.IsNullOrEmpty(l.Name)).Any(l => l.Label == targetLabel);
					if (found)
					{
						matchingRoles.Add(currentLabel);
					}
				}
			}
			return matchingRoles;
		}

		internal HashSet<string> GetAllPresentationNames(DataManager dm)
		{
			List<string> presRoles = GetAllELRsToShowInPresentation(dm);
			HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (string fe in presRoles)
			{
				string currentLabel = fe;
				Tree<Node> singletree = PresentationRoot.IterateTrees().Where(l => l.GroupPeekTypeSafe().Label == currentLabel).FirstOrDefault();
				if (singletree != null)
				{
					// Element nodes add their Name and other nodes add their Label, so one set
					// mixes both; repeats are ignored case-insensitively.
					EnumerableExtensions.PeekEach(EnumerableExtensions.AsReverseSequence(singletree).Select(l => !l.ElementIsNull ? l.Name : l.Label), name => names.Add(name));
				}
			}
			return names;
		}

		private void LoadSummationItems()
		{
			// Each content line that ToCharacters yields for the file becomes one SummationEntry,
			// grouped by label.
			summationItems = EnumerableExtensions.ToCharacters(summationItemsFilename).
				Where(l => IsContentLine(l)).
				Select(l => ParseSummationEntry(l)).
				ToLookup(l => l.label, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Splits a row into label, parent element name and element name. Extra fields are ignored,
		/// and fewer than three fields throw IndexOutOfRangeException.
		/// </summary>
		private static SummationEntry ParseSummationEntry(string line)
		{
			string[] parts;
			if (line[0] == '"')
			{
				// A quoted label may contain commas. For the row "Balance, Sheet",P, C the quote
				// split gives the label Balance, Sheet and the text ,P, C; trimming that text and
				// splitting it on commas and spaces gives P and C.
				string[] quotedParts = line.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
				string[] labelPart = new string[] { quotedParts[0] };
				string[] nameParts = quotedParts[1].Trim().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				parts = labelPart.Concat(nameParts).ToArray();
			}
			else
			{
				// For the row Label,P, C the split gives three fields. Only the two names are
				// trimmed, so spaces around the label are kept.
				string[] fields = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				fields[1] = fields[1].Trim();
				fields[2] = fields[2].Trim();
				parts = fields;
			}
			SummationEntry entry = new SummationEntry();
			entry.label = parts[0];
			entry.parentElementName = parts[1];
			entry.elementName = parts[2];
			return entry;
		}

		private static bool IsContentLine(string line)
		{
			// Skips empty or whitespace-only lines and lines whose very first character is '#'; a
			// '#' after leading spaces still counts as content.
			return !string.IsNullOrEmpty(line) && line.Trim().Length > 0 && !(line[0] == '#');
		}

		/// <summary>
		/// True when the row for the node's section holds an entry with the parent's name and the
		/// node's name. The node must have a Parent.
		/// </summary>
		public bool IsSummationItem(Node presentationNode)
		{
			return summationItems[NodeExtensions.GetSectionNode(presentationNode).Label].
				Any(b => b.parentElementName == presentationNode.Parent.Name && b.elementName == presentationNode.Name);
		}

		public bool IsSummationItem(string extendedLinkName, string parentElementName, string elementName)
		{
			return summationItems[extendedLinkName].Any(b => b.parentElementName == parentElementName && b.elementName == elementName);
		}

		/// <summary>
		/// Looks up by the node as parent and returns the child element named in the first matching
		/// row, or an empty string.
		/// </summary>
		public string GetSummationItem(Node presentationNode)
		{
			string labelKey = NodeExtensions.GetSectionNode(presentationNode).Label;
			string nodeName = presentationNode.Name;
			// The lookup key matches case-insensitively, but the extra label comparison is exact,
			// so rows whose label differs only in case are skipped.
			SummationEntry obj = summationItems[NodeExtensions.GetSectionNode(presentationNode).Label].
				Where(b => b.label == labelKey && b.parentElementName == nodeName).FirstOrDefault();
			if (obj == null)
			{
				return string.Empty;
			}
			return obj.elementName;
		}

		/// <summary>
		/// The reverse of GetSummationItem: the node is treated as the child, and the method
		/// returns its parent element name, or an empty string.
		/// </summary>
		public string GetAbstractElementNameForSummationItem(Node presentationNode)
		{
			string label = NodeExtensions.GetSectionNode(presentationNode).Label;
			string elementName = presentationNode.Name;
			SummationEntry obj = summationItems[NodeExtensions.GetSectionNode(presentationNode).Label].
				Where(b => b.label == label && b.elementName == elementName).FirstOrDefault();
			if (obj == null)
			{
				return string.Empty;
			}
			return obj.parentElementName;
		}

		public HashSet<DataItem> DataItems
		{
			get { return dataItems; }
		}

		public HashSet<ApexContextProperty> Contexts
		{
			get { return contexts; }
		}

		public HashSet<ApexUnitProperty> Units
		{
			get { return unitProperties; }
		}

		public Dictionary<string, List<TupleRow>> TupleTemplates 
		{ 
			get { return tupleTemplates; } 
		}

		/// <summary>
		/// Contexts must exist before data items are built, because FindContextForNode takes
		/// contexts with First and throws if the id is missing.
		/// </summary>
		private void LoadContentsFromFiles()
		{
			GenerateContextPropertyHashSet();
			GenerateUnitPropertyHashSet();
			GenerateDataItemsHashSetFromFile();
		}
		
		private void GenerateDataItemsHashSetFromFile()
		{
			// Starts from an empty set, then hands every node that WhileMatching yields for the
			// leaf-or-tuple test to AddDataItemsForNode.
			dataItems = new HashSet<DataItem>(new DataItemComparer());
			EnumerableExtensions.PeekEach(EnumerableExtensions.WhileMatching(PresentationTree, l => !l.HasChildren || l.IsTuple), AddDataItemsForNode);
		}

		private void AddDataItemsForNode(Node node)
		{
			// Tuples take the template path; every other node gets plain items.
			if (node.IsTuple)
			{
				CheckWhatKindOfNodeThisIsAtTopLevelData(node);
				return;
			}
			GenerateDataItemsHashSetFromFile(node);
		}
		
		/// <summary>
		/// Adds the tuple's own indicator item, and its update twin when duplicates apply, then
		/// builds a template for each tuple node in the subtree walker.
		/// </summary>
		private void CheckWhatKindOfNodeThisIsAtTopLevelData(Node node)
		{
			NodeWalker childTrees = new NodeWalker(node);
			bool generateTupleIndicatorItem = ShouldCreateDuplicate(node);
			AtomicDataItem item = ElementNameToElementValueAlgorithm(node, false);
			dataItems.Add(item);
			if (generateTupleIndicatorItem)
			{
				item = ElementNameToElementValueAlgorithm(node, true);
				dataItems.Add(item);
			}

			EnumerableExtensions.PeekEach(EnumerableExtensions.AsReverseSequence(childTrees).Where(l => l.IsTuple), l => ProcessTupleNodes(l));
		}
	
		/// <summary>
		/// Builds one template row for this tuple from its leaf and nested-tuple descendants. The
		/// update row is built in parallel and stored only when ShouldCreateDuplicate holds.
		/// </summary>
		private void ProcessTupleNodes(Node node)
		{
			NodeWalker children = new NodeWalker(node);
			TupleRow tupleRow = new TupleRow(node.MyElement.Name, false);
			TupleRow tupleRowUpdate = new TupleRow(node.MyElement.Name, true);
			bool generateTupleIndicatorItem = ShouldCreateDuplicate(node);
			AtomicDataItem childitem = null;

			// The filter keeps leaves and nested tuples, and the second Where excludes the tuple
			// itself.
			EnumerableExtensions.PeekEach(EnumerableExtensions.WhereMatching(children, l => !l.HasChildren || l.IsTuple && l != node).Where(l => l != node), l =>
				{
					// Abstract children go in as subset indicators. As with the other children, the
					// plain variant goes into tupleRow and the update variant into tupleRowUpdate.
					if (l.IsAbstract)
					{
						childitem = ElementNameToElementValueAlgorithm(l, false);
						TupleSubsetIndicatorDataItem subsetItem = new TupleSubsetIndicatorDataItem(childitem);
						tupleRow.AtomicDataItems.Add(subsetItem);
						if (generateTupleIndicatorItem)
						{
							childitem = ElementNameToElementValueAlgorithm(l, true);
							subsetItem = new TupleSubsetIndicatorDataItem(childitem);
							tupleRowUpdate.AtomicDataItems.Add(subsetItem);
						}
					}
					else
					{
						childitem = ElementNameToElementValueAlgorithm(l, false);
						tupleRow.AtomicDataItems.Add(childitem);
						if (generateTupleIndicatorItem)
						{
							childitem = ElementNameToElementValueAlgorithm(l, true);
							tupleRowUpdate.AtomicDataItems.Add(childitem);
						}
					}
				});
			// Rows accumulate per element name, so a tuple element met under several parents gains
			// one or two rows for each occurrence.
			if (!tupleTemplates.ContainsKey(node.MyElement.Name))
			{
				tupleTemplates.Add(node.MyElement.Name, new List<TupleRow>());
			}

			tupleTemplates[node.MyElement.Name].Add(tupleRow);
			if (generateTupleIndicatorItem)
			{
				tupleTemplates[node.MyElement.Name].Add(tupleRowUpdate);
			}
		}

		/// <summary>
		/// Abstract nodes carry no value and are skipped. Other nodes get a plain item and, when
		/// duplicates apply, a second item in the update context.
		/// </summary>
		private void GenerateDataItemsHashSetFromFile(Node node)
		{
			if (node.IsAbstract)
			{
				return;
			}
			bool generateTupleIndicatorItem = ShouldCreateDuplicate(node);
			dataItems.Add(ElementNameToElementValueAlgorithm(node, false));
			if (generateTupleIndicatorItem)
			{
				dataItems.Add(ElementNameToElementValueAlgorithm(node, true));
			}
		}

		/// <summary>
		/// Creates an empty item of the element's value type in the context chosen by
		/// FindContextForNode. The three branches build the same item; only a Tuple type is wrapped
		/// in a TupleIndicatorDataItem.
		/// </summary>
		private AtomicDataItem ElementNameToElementValueAlgorithm(Node node, bool updateContextFlag)
		{
			CodeTables.McaValueTypeCode typeCode = CodeTables.GetMcaValueTypeCode(node.MyElement);
			ApexContextProperty acp = FindContextForNode(node, updateContextFlag);
			
			AtomicDataItem returnItem;
			if (typeCode == CodeTables.McaValueTypeCode.Token)
			{
				returnItem = new AtomicDataItem(node.MyElement.Name, acp.ContextID, typeCode, CodeTables.CreateMcaValueForMcaValueTypeCode(typeCode));
			}
			else if (typeCode == CodeTables.McaValueTypeCode.Tuple)
			{
				returnItem = new AtomicDataItem(node.MyElement.Name, acp.ContextID, typeCode, CodeTables.CreateMcaValueForMcaValueTypeCode(typeCode));
				TupleIndicatorDataItem tupleItem = new TupleIndicatorDataItem(returnItem);
				returnItem = tupleItem;
			}
			else
			{
				returnItem = new AtomicDataItem(node.MyElement.Name, acp.ContextID, typeCode, CodeTables.CreateMcaValueForMcaValueTypeCode(typeCode));
			}
			return returnItem;
		}

		/// <summary>
		/// Chooses the context from the period type and the update flag. Duration maps to
		/// DA_DUR_FY, or DU_DUR_FY when updating. An instant node is placed by its PreferredLabel,
		/// and any other period type throws.
		/// </summary>
		private ApexContextProperty FindContextForNode(Node node, bool updateContextFlag)
		{
			if (node.PeriodType == "duration" || node.PeriodType == StringDecoder.ResolveString(-135886226))
			{
				if (updateContextFlag == false)
				{
					return contexts.Where(l => l.ContextID == "DA_DUR_FY").First();
				}
				else
				{
					return contexts.Where(l => l.ContextID == "DU_DUR_FY").First();
				}
			}
			else if (node.PeriodType == "instant")
			{
				if (updateContextFlag == false)
				{
					if (string.IsNullOrEmpty(node.PreferredLabel))
					{
						return contexts.Where(l => l.ContextID == "DA_INS_FY").First();
					}
					else
					{
						// Contains is a case-sensitive substring test. Balance Sheet Date is
						// checked first, so a label holding both phrases takes that branch.
						if (node.PreferredLabel.Contains("Balance Sheet Date"))
						{
							return contexts.Where(l => l.ContextID == StringDecoder.ResolveString(-135886557)).First();
						}
						else if (node.PreferredLabel.Contains("Document Date"))
						{
							return contexts.Where(l => l.ContextID == "DA_INS_FY").First();
						}
						else
						{
							throw new Exception("Instant node found with a PreferredLabel that could not be handled!"); 
						}
					}
				}
				else
				{
					if (string.IsNullOrEmpty(node.PreferredLabel))
					{
						return contexts.Where(l => l.ContextID == StringDecoder.ResolveString(-135886557)).First();
					}
					else
					{
						if (node.PreferredLabel.Contains("Balance Sheet Date"))
						{
							return contexts.Where(l => l.ContextID == "DU_INS_BS").First();
						}
						else if (node.PreferredLabel.Contains("Document Date"))
						{
							return contexts.Where(l => l.ContextID == StringDecoder.ResolveString(-135886557)).First();
						}
						else
						{
							throw new Exception("Instant node found with a PreferredLabel that could not be handled!"); 
						}
					}
				}
			}
			else
			{
				throw new Exception("Instant node found with a PreferredLabel that could not be handled!");
			}
		}

		private void GenerateUnitPropertyHashSet()
		{
			// Only one unit is registered. The set compares units by id, so a repeated call adds
			// nothing new.
			var monetaryUnitProperty = new ApexUnitProperty("USD_DUR");
			unitProperties.Add(monetaryUnitProperty);
		}

		/// <summary>
		/// Builds the five template contexts with fixed periods; the instant contexts have equal
		/// start and end dates. It then replaces the whole set, so contexts added earlier are
		/// dropped.
		/// </summary>
		private void GenerateContextPropertyHashSet()
		{
			var periodRelatedContextsWithInstant = new ApexContextProperty("DU_INS_BS");
			periodRelatedContextsWithInstant.PeriodType = Element.PeriodType.instant;
			periodRelatedContextsWithInstant.PeriodDisplayName = "Last day of FY";
			periodRelatedContextsWithInstant.PeriodStartDate = new DateTime(2009, 3, 31);
			periodRelatedContextsWithInstant.PeriodEndDate = new DateTime(2009, 3, 31);
			
			var periodRelatedContextsWithDuration = new ApexContextProperty("DU_DUR_FY");
			periodRelatedContextsWithDuration.PeriodType = Element.PeriodType.duration;
			periodRelatedContextsWithDuration.PeriodDisplayName = "Current FY";
			periodRelatedContextsWithDuration.PeriodStartDate = new DateTime(2009, 4, 1);
			periodRelatedContextsWithDuration.PeriodEndDate = new DateTime(2010, 3, 31);
			
			var balanceSheetDateContextWithInstant = new ApexContextProperty(StringDecoder.ResolveString(-135886557));
			balanceSheetDateContextWithInstant.PeriodType = Element.PeriodType.instant;
			balanceSheetDateContextWithInstant.PeriodDisplayName = "Last day of PFY";
			balanceSheetDateContextWithInstant.PeriodStartDate = new DateTime(2010, 3, 31);
			balanceSheetDateContextWithInstant.PeriodEndDate = new DateTime(2010, 3, 31);
			
			var balanceSheetDateContextWithDuration = new ApexContextProperty("DA_DUR_FY");
			balanceSheetDateContextWithDuration.PeriodType = Element.PeriodType.duration;
			balanceSheetDateContextWithDuration.PeriodDisplayName = "Current PFY";
			balanceSheetDateContextWithDuration.PeriodStartDate = new DateTime(2010, 4, 1);
			balanceSheetDateContextWithDuration.PeriodEndDate = new DateTime(2011, 3, 31);
			
			var documentRelatedContextsWithInstant = new ApexContextProperty("DA_INS_FY");
			documentRelatedContextsWithInstant.PeriodType = Element.PeriodType.instant;
			documentRelatedContextsWithInstant.PeriodDisplayName = "End date of FY";
			documentRelatedContextsWithInstant.PeriodStartDate = new DateTime(2011, 3, 31);
			documentRelatedContextsWithInstant.PeriodEndDate = new DateTime(2011, 3, 31);
			
			contexts = new HashSet<ApexContextProperty>(new ApexContextProperty[] 
				{ balanceSheetDateContextWithDuration, documentRelatedContextsWithInstant, 
				  periodRelatedContextsWithDuration, periodRelatedContextsWithInstant, 
					balanceSheetDateContextWithInstant });
			
			// Every context gets the same entity value and schema.
			EnumerableExtensions.PeekEach(contexts, l => l.EntityValue = "Foo_Value");
			EnumerableExtensions.PeekEach(contexts, l => l.EntitySchema = "SomeCompany_Schema");
		}

		/// <summary>
		/// Nodes without a Name never apply. In the general-information link, a restricted
		/// submission keeps only the conditional element names; every other node applies.
		/// </summary>
		internal bool IsNodeApplicable(Node n, DataManager dm)
		{
			if (string.IsNullOrEmpty(n.Name))
			{
				return false;
			}

			string label = NodeExtensions.GetSectionNode(n).Label;
			bool includeThisNode = true;

			if (label == generalInformationExtendedLink)
			{
				AtomicDataItem adi = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135884864)).FirstOrDefault();
				if (adi != null && adi.Value.GetAsString() == StringDecoder.ResolveString(-135881218))
				{
					includeThisNode = conditionalGeneralInfoElementNames.Contains(n.Name);
				}
			}

			return includeThisNode;
		}

		/// <summary>
		/// Decides whether a node gets a second item in the update context. Nodes without an
		/// element never do, single-instance links never do, and the general-information link does
		/// only for listed names. All other links do. The single-instance test comes first, so it
		/// wins when a link is in both settings.
		/// </summary>
		internal bool ShouldCreateDuplicate(Node node)
		{
			if (node.ElementIsNull)
			{
				return false;
			}

			string label = NodeExtensions.GetSectionNode(node).Label;
			bool generateTupleIndicatorItem = true;

			if (singleInstanceExtendedLinks.Contains(label))
			{
				generateTupleIndicatorItem = false;
			}
			else if (label == generalInformationExtendedLink)
			{
				generateTupleIndicatorItem = duplicatedGeneralInfoElementNames.Contains(node.Name);
			}
			
			return generateTupleIndicatorItem;
		}

		/// <summary>
		/// Reads n.Label directly, so n is expected to be the link's group node. The result is 2 by
		/// default and 1 for single-instance links. A conditional link under a restricted
		/// submission gives 0, which overrides 1.
		/// </summary>
		internal int GetNodeInstanceKind(Node n, DataManager dm)
		{
			string label = n.Label;
			int instanceKind = 2;

			if (singleInstanceExtendedLinks.Contains(label))
			{
				instanceKind = 1;
			}

			if (conditionalExtendedLinks.Contains(label))
			{
				bool restricted = IsRestrictedSubmission(dm);
				if (restricted)
				{
					instanceKind = 0;
				}
			}

			return instanceKind;
		}

		/// <summary>
		/// Sums two independent tests. An applicable node in an ordinary link scores 1 + 1 = 2, and
		/// one in a single-instance link scores 1 + 0 = 1.
		/// </summary>
		internal int CountApplicableVariants(Node n, DataManager dm)
		{
			int csvFlags = 0;

			if (IsNodeApplicable(n, dm))
			{
				csvFlags += 1;
			}

			if (ShouldCreateDuplicate(n))
			{
				csvFlags += 1;
			}

			return csvFlags;
		}

		private bool IsRestrictedSubmission(DataManager dm)
		{
			// Uses the first item of the flag element; a missing item means the submission is not
			// restricted.
			AtomicDataItem adi = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135884864)).FirstOrDefault();
			if (adi != null && adi.Value.GetAsString() == StringDecoder.ResolveString(-135881218))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The item must exist in dm, because its Value is read without a check. An empty value is
		/// treated as the first option, and each option removes at most one link from the defaults.
		/// </summary>
		public List<string> GetApplicablePnLExtendedLinks(DataManager dm)
		{
			AtomicDataItem adi = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135886823)).FirstOrDefault();
			string value = adi.Value.GetAsString();
			if (string.IsNullOrEmpty(value))
			{
				value = StringDecoder.ResolveString(-135881247);
			}

			List<string> linksToRemove = new List<string>();
			if (value == StringDecoder.ResolveString(-135881247))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135881444));
			}
			else if (value == StringDecoder.ResolveString(-135881430))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135881380));
			}

			// Except also drops repeated links and keeps first-occurrence order, returning a new
			// list.
			return defaultPnlExtendedLinks.Except(linksToRemove).ToList();
		}

		/// <summary>
		/// Two independent choices, each defaulting to its first option when empty, can each remove
		/// one balance-sheet link. Both items must exist in dm.
		/// </summary>
		public List<string> GetApplicableBalanceSheetExtendedLinks(DataManager dm)
		{
			AtomicDataItem adi = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135886608)).FirstOrDefault();
			AtomicDataItem secondAdi = dm.GetDataItemsByElementName(StringDecoder.ResolveString(-135886843)).FirstOrDefault();
			string value = adi.Value.GetAsString();
			string secondValue = secondAdi.Value.GetAsString();
			if (string.IsNullOrEmpty(value))
			{
				value = StringDecoder.ResolveString(-135881357);
			}
			if (string.IsNullOrEmpty(secondValue))
			{
				secondValue = StringDecoder.ResolveString(-135881540);
			}

			List<string> linksToRemove = new List<string>();
			if (value == StringDecoder.ResolveString(-135881357))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135881566));
			}
			else if (value == StringDecoder.ResolveString(-135881475))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135881724));
			}
			if (secondValue == StringDecoder.ResolveString(-135881540))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135881644));
			}
			else if (secondValue == StringDecoder.ResolveString(-135879783))
			{
				linksToRemove.Add(StringDecoder.ResolveString(-135879795));
			}

			return defaultBalanceSheetExtendedLinks.Except(linksToRemove).ToList();
		}

		/// <summary>
		/// Returns the same list instance when the submission is not restricted; otherwise it
		/// returns a new list without the conditional links.
		/// </summary>
		public List<string> RemoveUnapplicableExtendedLinks(List<string> extendedLinks, DataManager dm)
		{
			if (!IsRestrictedSubmission(dm))
			{
				return extendedLinks;
			}

			// Except uses the default string comparer, not the set's case-insensitive one, so
			// removal needs exact case.
			return extendedLinks.Except(conditionalExtendedLinks).ToList(); 
		}

		private void LoadBusinessRules()
		{
			XElement rules = XElement.Load(StringDecoder.ResolveString(-135879724));
			// Each rule element is keyed by one attribute and holds its text; a repeated key
			// throws.
			allElementsAndBusinessRules = rules.Elements(StringDecoder.ResolveString(-135879699)).
				Select(l => new KeyValuePair<string, string>(l.Attribute(StringDecoder.ResolveString(-135880622)).Value, l.Value)).
				ToDictionary(l => l.Key, l => l.Value);
		}

		private void LoadElementGroups()
		{
			// Each content line is split into a key and a value; values are grouped per key in
			// file order. Grouping is case-sensitive but the dictionary is not, so two keys
			// differing only in case throw. A line with fewer than two fields throws.
			elementGroups = EnumerableExtensions.ToCharacters(StringDecoder.ResolveString(-135879912)).
				Where(l => IsContentLine(l)).
				Select(l =>
				{
					string[] fields = l.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					return new KeyValuePair<string, string>(fields[0], fields[1]);
				}).
				GroupBy(l => l.Key).
				ToDictionary(l => l.Key, l => l.ToList().Select(c => c.Value).ToList(), StringComparer.OrdinalIgnoreCase);
		}

		private void LoadCountryAndCurrencyLists()
		{
			// Each content line is one country name. A currency line holds code then name; fields
			// after the second are dropped, and a repeated code throws regardless of case.
			countryNames = new HashSet<string>(EnumerableExtensions.ToCharacters(@"Resources\ApexCountryList.csv").
				Where(l => IsContentLine(l)).ToList(), StringComparer.OrdinalIgnoreCase);
			currencyCodesAndNames = EnumerableExtensions.ToCharacters(@"Resources\ApexCurrencyCodes.csv").
				Where(l => IsContentLine(l)).
				Select(l => l.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).
				ToDictionary(l => l[0], l => l[1], StringComparer.OrdinalIgnoreCase);
		}

		private void LoadUnitElementMappings()
		{
			XElement elems = XElement.Load(@"Resources\CalculationActsAsPresentation.csv");
			// Each NameElements child gives one entry from its reference's elementName to the pair
			// (parentName, parentType); a repeated element name throws.
			unitElementMappings = elems.Elements("ApexElementAliases").Elements("NameElements").
				Select(b => new ElementReference<string, string, string>(b.Parent.Attribute("Name").Value, b.Parent.Attribute("TypeAttribute").Value, b.Attribute("Name").Value)).
				ToDictionary(b => b.elementName, b => new KeyValuePair<string, string>(b.parentName, b.parentType));
		}

		/// <summary>
		/// Builds the unit for a value inside a tuple. It returns null when the item or row is null
		/// and for non-numeric types. Shares and Percent/Pure use fixed units, and Monetary,
		/// PerShare and Decimal derive their unit from the element's unit value.
		/// </summary>
		internal UnitProperty BuildTupleUnitProperty(AtomicDataItem adi, TupleRow tupleRow, TupleRow inheritedTupleRow, DataManager dm)
		{
			if (adi == null || tupleRow == null)
			{
				return null;
			}

			UnitProperty unit = new UnitProperty();
			switch (adi.itemType)
			{
				case CodeTables.McaValueTypeCode.Boolean:
				case CodeTables.McaValueTypeCode.Date:
				case CodeTables.McaValueTypeCode.TextBlock:
				case CodeTables.McaValueTypeCode.String:
				case CodeTables.McaValueTypeCode.Tuple:
				case CodeTables.McaValueTypeCode.Token:
					return null;

				case CodeTables.McaValueTypeCode.Shares:
					unit.UnitID = StringDecoder.ResolveString(-135879972);
					unit.UnitType = UnitProperty.UnitTypeCode.Standard;
					unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
					unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
					unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880163);
					return unit;

				case CodeTables.McaValueTypeCode.Percent:
				case CodeTables.McaValueTypeCode.Pure:
					unit.UnitID = StringDecoder.ResolveString(-135880182);
					unit.UnitType = UnitProperty.UnitTypeCode.Standard;
					unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
					unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
					unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880187);
					return unit;

				case CodeTables.McaValueTypeCode.Monetary:
					{
						// Looks for the currency in dm's items, then in this row, then in the
						// inherited row, and throws when all three are empty.
						string unitElementName = GetUnitElementName(adi.ElementName, dm);
						string currency = GetUnitValueForTuple(adi.ElementName, tupleRow, dm);
						if (string.IsNullOrEmpty(currency))
						{
							currency = GetUnitValueForTuple(adi.ElementName, inheritedTupleRow, dm);
						}
						if (string.IsNullOrEmpty(currency))
						{
							throw new InvalidOperationException(StringDecoder.ResolveString(-135880144) + unitElementName + StringDecoder.ResolveString(-135880128) + adi.ElementName + StringDecoder.ResolveString(-135880073));
						}
						unit.UnitID = currency;
						unit.UnitType = UnitProperty.UnitTypeCode.Standard;
						unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135884951);
						unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135884953);
						unit.StandardMeasure.MeasureValue = currency;
						return unit;
					}

				case CodeTables.McaValueTypeCode.PerShare:
					{
						string unitElementName = GetUnitElementName(adi.ElementName, dm);
						string currency = GetUnitValueForTuple(adi.ElementName, tupleRow, dm);
						if (string.IsNullOrEmpty(currency))
						{
							currency = GetUnitValueForTuple(adi.ElementName, inheritedTupleRow, dm);
						}
						if (string.IsNullOrEmpty(currency))
						{
							throw new InvalidOperationException(StringDecoder.ResolveString(-135880144) + unitElementName + StringDecoder.ResolveString(-135880128) + adi.ElementName + StringDecoder.ResolveString(-135880073));
						}
						// A per-share unit divides the currency by shares, and its id is the
						// currency followed by a fixed suffix.
						unit.UnitID = currency + StringDecoder.ResolveString(-135880300);
						unit.UnitType = UnitProperty.UnitTypeCode.Divide;
						unit.NumeratorMeasure.MeasureNamespace = StringDecoder.ResolveString(-135884951);
						unit.NumeratorMeasure.MeasureSchema = StringDecoder.ResolveString(-135884953);
						unit.NumeratorMeasure.MeasureValue = currency;
						unit.DenominatorMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
						unit.DenominatorMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
						unit.DenominatorMeasure.MeasureValue = StringDecoder.ResolveString(-135880163);
						return unit;
					}

				case CodeTables.McaValueTypeCode.Decimal:
					{
						// Decimal does not consult the inherited row. Without a unit value it
						// falls back to the same unit as Pure.
						string unitValue = GetUnitValueForTuple(adi.ElementName, tupleRow, dm);
						if (string.IsNullOrEmpty(unitValue))
						{
							unit.UnitID = StringDecoder.ResolveString(-135880182);
							unit.UnitType = UnitProperty.UnitTypeCode.Standard;
							unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
							unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
							unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880187);
							return unit;
						}
						unit.UnitID = unitValue;
						unit.UnitType = UnitProperty.UnitTypeCode.Standard;
						unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135880317);
						unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135880259);
						unit.StandardMeasure.MeasureValue = unitValue;
						return unit;
					}

				default:
					throw new Exception(StringDecoder.ResolveString(-135880248) + adi.itemType.ToString());
			}
		}

		/// <summary>
		/// Resolves the element's unit element and returns its value, preferring dm's items over
		/// the row's own items. It returns an empty string when nothing is mapped or found, or when
		/// the value is null.
		/// </summary>
		private string GetUnitValueForTuple(string elementName, TupleRow tupleRow, DataManager dm)
		{
			string result = string.Empty;
			string unitElementName = GetUnitElementName(elementName, dm);
			if (string.IsNullOrEmpty(unitElementName))
			{
				return result;
			}

			DataItem dataItem = dm.dataItemsWithValueOrFootnotes.Where(l => l.ElementName == unitElementName).FirstOrDefault();
			if (dataItem == null)
			{
				AtomicDataItem tupleItem = tupleRow.AtomicDataItems.Where(l => l.ElementName == unitElementName).FirstOrDefault();
				if (tupleItem == null)
				{
					return result;
				}
				dataItem = tupleItem;
			}

			AtomicDataItem adi = dataItem as AtomicDataItem;
			if (adi == null || adi.Value.IsNull())
			{
				return result;
			}
			return adi.Value.GetAsString();
		}

		/// <summary>
		/// Same unit rules as BuildTupleUnitProperty, but unit values come only from dm's items, so
		/// a missing currency throws at once.
		/// </summary>
		public UnitProperty GetUnitPropertyForNormalElement(AtomicDataItem adi, DataManager dm)
		{
			if (adi == null)
			{
				return null;
			}

			UnitProperty unit = new UnitProperty();
			switch (adi.itemType)
			{
				case CodeTables.McaValueTypeCode.Boolean:
				case CodeTables.McaValueTypeCode.Date:
				case CodeTables.McaValueTypeCode.TextBlock:
				case CodeTables.McaValueTypeCode.String:
				case CodeTables.McaValueTypeCode.Tuple:
				case CodeTables.McaValueTypeCode.Token:
					return null;

				case CodeTables.McaValueTypeCode.Shares:
					unit.UnitID = StringDecoder.ResolveString(-135879972);
					unit.UnitType = UnitProperty.UnitTypeCode.Standard;
					unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
					unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
					unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880163);
					return unit;

				case CodeTables.McaValueTypeCode.Percent:
				case CodeTables.McaValueTypeCode.Pure:
					unit.UnitID = StringDecoder.ResolveString(-135880182);
					unit.UnitType = UnitProperty.UnitTypeCode.Standard;
					unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
					unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
					unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880187);
					return unit;

				case CodeTables.McaValueTypeCode.Monetary:
					{
						string unitElementName = GetUnitElementName(adi.ElementName, dm);
						string currency = GetUnitValue(adi.ElementName, dm);
						if (string.IsNullOrEmpty(currency))
						{
							throw new InvalidOperationException(StringDecoder.ResolveString(-135880144) + unitElementName + StringDecoder.ResolveString(-135880128) + adi.ElementName + StringDecoder.ResolveString(-135880073));
						}
						unit.UnitID = currency;
						unit.UnitType = UnitProperty.UnitTypeCode.Standard;
						unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135884951);
						unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135884953);
						unit.StandardMeasure.MeasureValue = currency;
						return unit;
					}

				case CodeTables.McaValueTypeCode.PerShare:
					{
						string unitElementName = GetUnitElementName(adi.ElementName, dm);
						string currency = GetUnitValue(adi.ElementName, dm);
						if (string.IsNullOrEmpty(currency))
						{
							throw new InvalidOperationException(StringDecoder.ResolveString(-135880144) + unitElementName + StringDecoder.ResolveString(-135880128) + adi.ElementName + StringDecoder.ResolveString(-135880073));
						}
						unit.UnitID = currency + StringDecoder.ResolveString(-135880300);
						unit.UnitType = UnitProperty.UnitTypeCode.Divide;
						unit.NumeratorMeasure.MeasureNamespace = StringDecoder.ResolveString(-135884951);
						unit.NumeratorMeasure.MeasureSchema = StringDecoder.ResolveString(-135884953);
						unit.NumeratorMeasure.MeasureValue = currency;
						unit.DenominatorMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
						unit.DenominatorMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
						unit.DenominatorMeasure.MeasureValue = StringDecoder.ResolveString(-135880163);
						return unit;
					}

				case CodeTables.McaValueTypeCode.Decimal:
					{
						string unitValue = GetUnitValue(adi.ElementName, dm);
						if (string.IsNullOrEmpty(unitValue))
						{
							unit.UnitID = StringDecoder.ResolveString(-135880182);
							unit.UnitType = UnitProperty.UnitTypeCode.Standard;
							unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135879991);
							unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135879995);
							unit.StandardMeasure.MeasureValue = StringDecoder.ResolveString(-135880187);
							return unit;
						}
						unit.UnitID = unitValue;
						unit.UnitType = UnitProperty.UnitTypeCode.Standard;
						unit.StandardMeasure.MeasureNamespace = StringDecoder.ResolveString(-135880423);
						unit.StandardMeasure.MeasureSchema = StringDecoder.ResolveString(-135880389);
						unit.StandardMeasure.MeasureValue = unitValue;
						return unit;
					}

				default:
					throw new Exception(StringDecoder.ResolveString(-135880248) + adi.itemType.ToString());
			}
		}

		/// <summary>
		/// Same as GetUnitValueForTuple without the tuple-row fallback.
		/// </summary>
		private string GetUnitValue(string elementName, DataManager dm)
		{
			string result = string.Empty;
			string unitElementName = GetUnitElementName(elementName, dm);
			if (string.IsNullOrEmpty(unitElementName))
			{
				return result;
			}

			DataItem dataItem = dm.dataItemsWithValueOrFootnotes.Where(l => l.ElementName == unitElementName).FirstOrDefault();
			if (dataItem == null)
			{
				return result;
			}

			AtomicDataItem adi = dataItem as AtomicDataItem;
			if (adi == null || adi.Value.IsNull())
			{
				return result;
			}
			return adi.Value.GetAsString();
		}

		/// <summary>
		/// Mapped elements use their parent name as the unit element, unless the mapping's type
		/// matches the excluded kind while the flag is set. In that case null is returned, and
		/// callers see an empty unit value.
		/// </summary>
		private string GetUnitElementName(string elementName, DataManager dm)
		{
			if (unitElementMappings.Keys.Contains(elementName))
			{
				string mappingKind;
				KeyValuePair<string, string> mapping = unitElementMappings[elementName];
				mappingKind = mapping.Value;
				if (mappingKind == StringDecoder.ResolveString(-135880403) && useStandardAuditCommitteeRole)
				{
					return null;
				}
				KeyValuePair<string, string> unitMapping = unitElementMappings[elementName];
				return unitMapping.Key;
			}
			// Unmapped elements fall back to one default entry; KeyNotFoundException is thrown if
			// the mapping file lacks it.
			return unitElementMappings[StringDecoder.ResolveString(-135880360)].Key;
		}

		public string GetSpecificBusinessRulesForElement(string elementName)
		{
			// Returns an empty string for elements without rules.
			if (allElementsAndBusinessRules.ContainsKey(elementName))
			{
				return allElementsAndBusinessRules[elementName];
			}
			return string.Empty;
		}

		/// <summary>
		/// Only two element names count as currency fields, compared exactly.
		/// </summary>
		public bool IsCurrencyField(Node n)
		{
			if (string.IsNullOrEmpty(n.Name))
			{
				return false;
			}
			switch (n.Name)
			{
				case "Apex_CurrencyOfUnappropriatedCash":
				case "DC_CA_Currency":
					return true;
			}
			return false;
		}

		public bool IsCountryNameField(Node n)
		{
			// Relies on the element's original type name rather than its own name.
			if (n.ElementIsNull == false && n.MyElement.OrigElementType == "CountryName")
			{
				return true;
			}
			return false;
		}

		public HashSet<string> GetCountryNames()
		{
			return countryNames;
		}

		public Dictionary<string, string> GetCurrencyCodesAndNames()
		{
			return currencyCodesAndNames;
		}

		/// <summary>
		/// Absent elements and empty rules count as not mandatory. Otherwise the rule text is
		/// lowercased and searched for the substring below, exactly as written.
		/// </summary>
		public bool IsElementMandatoryBasic(string elementName)
		{
			if (!allElementsAndBusinessRules.ContainsKey(elementName))
			{
				return false;
			}

			string s = allElementsAndBusinessRules[elementName];

			if (string.IsNullOrEmpty(s))
			{
				return false;
			}

			if (s.ToLower().Contains("requird"))
			{
				return true;
			}
			return false;
		}

		private void LoadMultiCalculatedElements()
		{
			XElement elems = XElement.Load(StringDecoder.ResolveString(-135880533));
			// Each set is read from a single child element, and its names are compared
			// case-insensitively.
			multiCalculatedElementNames = new HashSet<string>(elems.Element(StringDecoder.ResolveString(-135880506)).
				Elements(StringDecoder.ResolveString(-135880471)).Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
			conditionallyMultiCalculatedElementNames = new HashSet<string>(elems.Element(StringDecoder.ResolveString(-135880473)).
				Elements(StringDecoder.ResolveString(-135880471)).Select(l => l.Value), StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True when the name is in either set.
		/// </summary>
		public bool IsElementMultiCalculated(string elementName)
		{
			bool namedescriptionsContainsWithSummation = multiCalculatedElementNames.Contains(elementName);
			bool namedescriptionsContainsIfSummation = conditionallyMultiCalculatedElementNames.Contains(elementName);
			if (namedescriptionsContainsWithSummation == false)
			{
				return namedescriptionsContainsIfSummation; 
			}
			return true;
		}

		/// <summary>
		/// Must run after LoadTaxonomy, because it walks CalculationRoot. For every label element
		/// whose text is in the exempted-link file, it collects all named nodes of the calculation
		/// trees with that label.
		/// </summary>
		private void LoadAllowedExemptions()
		{
			HashSet<string> exemptedNames = new HashSet<string>(EnumerableExtensions.ToCharacters(exemptedExtendedLinksFilename).
				Where(l => IsContentLine(l)), StringComparer.OrdinalIgnoreCase);
			AllowedExemptions = new HashSet<string>(EnumerableExtensions.ToCharacters(exemptionsCsvFilename).
				Where(l => IsContentLine(l)), StringComparer.OrdinalIgnoreCase);

			// This is an alias of AllowedExemptions, so UnionWith grows the public set directly.
			HashSet<string> allowed = AllowedExemptions;
			allowed.UnionWith(XElement.Load(exemptionLabelsFilename).
				Descendants(exemptionLabelNamespace + StringDecoder.ResolveString(-135880693)).
				Where(l => exemptedNames.Contains(l.Value)).
				Select(l => l.Value).
				SelectMany(label => CalculationRoot.IterateTrees().Where(t => t.GroupPeekTypeSafe().Label == label)).
				SelectMany(t => EnumerableExtensions.AsReverseSequence(t).Where(n => !string.IsNullOrEmpty(n.Name))).
				Select(n => n.Name));

			// Unlike the other CSV loads, lines are not filtered through IsContentLine. Every
			// non-blank line must therefore hold at least two tokens, split on commas or spaces,
			// and tokens after the second are ignored.
			exemptionRules = EnumerableExtensions.ToCharacters(summationExemptionCsvFilename).
				Where(l => !string.IsNullOrEmpty(l.Trim())).
				Select(l => l.Trim()).
				Select(l => l.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)).
				Select(l =>
				{
					ExemptionRule rule = new ExemptionRule();
					rule.ElementName = l[0];
					rule.ExemptedChildName = l[1];
					return rule;
				}).ToList();

			// Each rule's parent element becomes an allowed exemption, and its child goes into
			// ExemptedChildren.
			AllowedExemptions.UnionWith(exemptionRules.Select(l => l.ElementName));
			ExemptedChildren = new HashSet<string>(exemptionRules.Select(l => l.ExemptedChildName).Distinct(), StringComparer.OrdinalIgnoreCase);
		}

		internal bool IsExemptedChild(string elementName)
		{
			return ExemptedChildren.Contains(elementName);
		}
		#endregion

		/// <summary>
		/// One parsed summation CSV row: the section label, the parent element name and the child
		/// element name.
		/// </summary>
		private sealed class SummationEntry
		{
			public string label;
			public string parentElementName;
			public string elementName;
		}

		/// <summary>
		/// One exemption rule: an element and a child element name taken from the same line of the
		/// exemption file.
		/// </summary>
		public sealed class ExemptionRule
		{
			private string elementName;
			private string exemptedChildName;

			public string ElementName
			{
				get { return elementName; }
				set { elementName = value; }
			}

			public string ExemptedChildName
			{
				get { return exemptedChildName; }
				set { exemptedChildName = value; }
			}
		}
	}
}
