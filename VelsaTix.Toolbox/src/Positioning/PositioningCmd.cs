/*
 * Assigns position strings to model elements chosen in a dialog. It builds an element tree from
 * the document and lets the user check category nodes and pick settings. Each category is then
 * numbered either per level, when its position template holds the level placeholder, or as a
 * whole, and its elements are ordered spatially before each element or group of matching
 * properties is written. A map from level key to per-property numbers is loaded from the project
 * dictionary or a NOD parameter, shared by every string creator, and stored back before the single
 * outer transaction commits. The positioning updater is off for the whole run and is re-enabled on
 * every return path, so the command's own writes do not clear the marks it sets.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using BrareRio;
using BrareRio.DBUtils;
using BrareRio.UI;
using Transaction = Autodesk.Revit.DB.Transaction;


namespace VelsaTix.Toolbox.Positioning
{

/// <summary>
/// Revit external command assigning position strings to the chosen elements
/// </summary>
[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
public class PositioningCmd : BrareRio.ExternalCommandBase
{
    /// <summary>
    /// Tolerance that PositioningUpdater uses when it compares an element's stored volume with its
    /// current one; a change within it keeps the position string.
    /// </summary>
    public const double VOL_EPS = 0.001; /* m^3 */

    /// <summary>
	/// Sub-function of Execute calling implementation
    /// </summary>    
	protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
    {
        // Declared outside the try so the catch can roll the main transaction back; it stays null
        // when a failure happens before that point.
        Transaction transaction = null;
        try
        {
            // deactivate the positioning updater, so this command does not trigger the position update mechanism
            PositioningUpdater.setEnabled(false);

            ResourceProvider resProvider = ResourceMgr.instance().getProvider();
            
            // collect element tree
            PostionableTreeCreator creator = new PostionableTreeCreator();
            // The root's children are the category nodes the dialog shows, and checked ones come
            // back from getCheckedNodes.
            ElementTreeNode rootNode = creator.createTree(this.RevitDocument);

            // Without a tree the command ends as Succeeded with nothing written, re-enabling the
            // updater before it returns.
            if (rootNode == null)
            {
                // abort if the tree has not been created properly
                PositioningUpdater.setEnabled(true);
                return Result.Succeeded;
            }

            PositioningSettings settings = null;
            IList<ElementTreeNode> nodes = null;
            using (MainDialog mainDlg = new MainDialog())
            {
                // The dialog runs inside its own transaction, which is committed as soon as the
                // dialog closes, before the result is checked, so whatever it changes in the
                // document is kept even when the user rejects it.
                using (Transaction dialogTrans = new Transaction(this.RevitDocument))
                {
                    dialogTrans.Start("Dialog transaction");
                    mainDlg.setModel(rootNode.getChildren());
                    BrareRio.UI.Qt.Result res = mainDlg.exec();
                    dialogTrans.Commit();

                    // Rejected ends the command as Cancelled before any position data is read or
                    // written.
                    if (res == BrareRio.UI.Qt.Result.Rejected)
                    {
                        PositioningUpdater.setEnabled(true);
                        return Result.Cancelled;
                    }
                    // Both are read while the dialog is still alive; settings is used below
                    // without a null check.
                    settings = mainDlg.getPositioningSettings();
                    nodes = mainDlg.getCheckedNodes();
                }
            }

            ProjectDictionaryAccess projDict = new ProjectDictionaryAccess(this.RevitDocument);

            // load existing category/position number map
            Dictionary<string, Dictionary<PositionProperty, uint>> level2posMap = null;
            // The project dictionary is read only when existing numbers are kept, but the NOD
            // parameter below is tried whenever the map is still null, including when this setting
            // is off.
            if (settings.KeepExistingPositionNumbers)
            {
                projDict.deserializeFromDictionary<Dictionary<string, Dictionary<PositionProperty, uint>>>(
                    "BrareRio_BiMTOOLS_Level2PositionsMap",
                    out level2posMap);
            }

            if (level2posMap == null)
            {
                // try to load position map from NOD
                level2posMap = LabUtils.DeserializeFromNODParameter<Dictionary<string, Dictionary<PositionProperty, uint>>>(
                        this.RevitDocument,
                        "BrareRio_BiMTOOLS_Level2PositionsMap");
            }

            // If neither source produced a map, numbering starts from an empty one; the same
            // object is later written back to the project dictionary.
            if (level2posMap == null)
            {
                // fallback: create new empty list
                level2posMap = new Dictionary<string, Dictionary<PositionProperty, uint>>();
            }

            // The preprocessor is attached before Start, so duplicate-value warnings raised by
            // equal marks are deleted when this transaction commits.
            transaction = new Transaction(this.RevitDocument);
            FailureHandlingOptions failHandlingOpts = transaction.GetFailureHandlingOptions();
            failHandlingOpts.SetFailuresPreprocessor(new PositionParameterWarningSwallower());
            transaction.SetFailureHandlingOptions(failHandlingOpts);

            transaction.Start("Setting position strings");
            // Each checked node is expected to be a CategoryNode; anything else fails the
            // assertion and is skipped.
            foreach (ElementTreeNode childNode in nodes)
            {
                CategoryNode categoryNode = childNode as CategoryNode;
                Debug.rvt_assert(categoryNode != null);

                if (categoryNode == null)
                {
                    continue;
                }

                // The selection filter removes entries from this list directly, and removals are
                // gathered first because a list cannot change while it is being enumerated.
                IList<ElementTreeNode> categoryElements = categoryNode.getChildren();

                if (settings.SelectedElementsOnly)
                {
                    // remove all elements not in the users selection
                    List<ElementTreeNode> nodesToRemove = new List<ElementTreeNode>();
                    foreach (ElementTreeNode node in categoryElements)
                    {
                        Element e = node.getElement();
                        // Membership is tested against the current UI selection, one element at a
                        // time.
                        if (!RevitUIDocument.Selection.Elements.Contains(e))
                        {
                            nodesToRemove.Add(node);
                        }
                    }

                    foreach (ElementTreeNode nodeToRemove in nodesToRemove)
                    {
                        categoryElements.Remove(nodeToRemove);
                    }
                }

                // only work if there are still elements in the node's list
                if (categoryElements.Count > 0)
                {
                    // A template holding the localized level placeholder switches to per-level
                    // numbering: each level gets its own LevelBasedPositionStringCreator with
                    // resetSerial called on it. Otherwise one DefaultPositionStringCreator numbers
                    // the whole category.
                    if (settings.getCategorySetting(categoryNode.getCategory()).PositionString.Contains(resProvider.GetString("Positioning_Level_Placeholder")))
                    {
                        // gather for each level its elements
                        SortedDictionary<string, List<ElementTreeNode>> levelElemMap = new SortedDictionary<string, List<ElementTreeNode>>();
                        foreach (ElementTreeNode node in categoryElements)
                        {
                            Element e = node.getElement();
                            string levelString = PositionStringCreatorBase.getElementLevelString(e, settings.UseBrarerioLevelParameter);
                            if (!levelElemMap.ContainsKey(levelString))
                            {
                                levelElemMap[levelString] = new List<ElementTreeNode>();
                            }
                            levelElemMap[levelString].Add(node);
                        }

                        // inside each level, assign position strings
                        foreach (KeyValuePair<string, List<ElementTreeNode>> kvp in levelElemMap)
                        {
                            string levelString = kvp.Key;
                            List<ElementTreeNode> categoryLevelElements = kvp.Value;

                            IPositionStringCreator posStrCreator = new LevelBasedPositionStringCreator(
                                settings,
                                categoryNode.getCategory(),
                                level2posMap,
                                levelString);
                            posStrCreator.resetSerial();

                            // False starts the spatial ordering at Y and then X, skipping Z, since
                            // these elements share a level.
                            this.writePositionsToNodes(categoryLevelElements, settings, posStrCreator, false);
                        }
                    }
                    else
                    {
                        IPositionStringCreator posStrCreator = new DefaultPositionStringCreator(
                            settings,
                            categoryNode.getCategory(),
                            level2posMap);
                                    
                        // True starts the ordering at Z, so elements on different heights are
                        // separated first.
                        this.writePositionsToNodes(categoryElements, settings, posStrCreator, true);
                    }
                }
            }

            // store the position number map in the project file's information
            projDict.serializeToDictionary<Dictionary<string, Dictionary<PositionProperty, uint>>>(
                "BrareRio_BiMTOOLS_Level2PositionsMap",
                level2posMap);

            // commit the data
            transaction.Commit();
            // Re-enabled only after Commit, because updaters run as a transaction commits and
            // would otherwise react to the marks just written.
            PositioningUpdater.setEnabled(true);
        }
        catch (Exception e)
        {
            BrareRio.Application.instance().logError("BiMTOOLS - Positioning command: An exception occurred:" + Environment.NewLine + e.Message);
            // Rollback only when the main transaction was actually started; the error is only
            // logged, and the ref message is left as passed.
            if (transaction != null && transaction.HasStarted())
            {
                transaction.RollBack();
            }
            PositioningUpdater.setEnabled(true);
            return Result.Failed;
        }

        return Result.Succeeded;
    }

    /// <summary>
    /// Groups the nodes by PositionProperty first. Without ConsiderGeometry every element gets its
    /// own serial; with it, all elements sharing one property get the same serial.
    /// </summary>
    private void writePositionsToNodes(
        IList<ElementTreeNode> nodes,
        PositioningSettings settings,
        IPositionStringCreator stringCreator,
        bool sortByGlobalZ)
    {
        Dictionary<PositionProperty, List<ElementTreeNode>> positions = this.collectPositionsForNodes(nodes, settings);
        if (!settings.ConsiderGeometry)
        {
            this.writePositionsToNodes_NoGeometryComparison(nodes, settings, stringCreator, positions, sortByGlobalZ);
        }
        else
        {
            this.writePositionsToNodes_WithGeometryComparison(nodes, settings, stringCreator, positions, sortByGlobalZ);
        }     
    }

    private void writePositionsToNodes_NoGeometryComparison(
        IList<ElementTreeNode> nodes,
        PositioningSettings settings,
        IPositionStringCreator stringCreator,
        Dictionary<PositionProperty, List<ElementTreeNode>> posMap,
        bool sortByGlobalZ)
    {
        List<ElementTreeNode> sortedNodes = new List<ElementTreeNode>();
        // Index 0 starts at Z and 1 at Y. Elements with no element or whose geometry throws are
        // dropped from sortedNodes and receive no position string.
        bool success = this.sortNodesByDirections(nodes, sortByGlobalZ ? 0 : 1, sortedNodes);
        Debug.rvt_assert(success);

        foreach (ElementTreeNode curNode in sortedNodes)
        {
            try
            {
                Element curElem = curNode.getElement();
                Debug.rvt_assert(curElem != null);
                if (curElem == null)
                {
                    continue;
                }

                // obtain position property, which the current node is watching
                PositionProperty curProperty = null;
                // Linear search through every group for the node; the first group holding it (in
                // dictionary enumeration order) wins, and the check at the top exits the outer
                // loop once one is found.
                foreach (KeyValuePair<PositionProperty, List<ElementTreeNode>> kvp in posMap)
                {
                    if (curProperty != null)
                    {
                        break;
                    }

                    foreach (ElementTreeNode watchedNode in kvp.Value)
                    {
                        if (watchedNode == curNode)
                        {
                            curProperty = kvp.Key;
                            break;
                        }
                    }
                }

                Debug.rvt_assert(curProperty != null);
                if (curProperty == null)
                {
                    continue;
                }

                // One creator is shared by all properties, so the serial runs on across groups. It
                // advances only when writeProperty returns true: if the second of three elements
                // is not written, the third gets the number the second would have had.
                curProperty.setStringCreator(stringCreator);
                bool written = curProperty.writeProperty(curNode);
                if (written)
                {
                    stringCreator.increaseSerial();
                }
            }
            catch (Exception e)
            {
                // the other elements are still numbered
                BrareRio.Application.instance().logError("BiMTOOLS - Positioning: An exception occurred.", e);
            }
        }
    }

    private void writePositionsToNodes_WithGeometryComparison(
        IList<ElementTreeNode> nodes,
        PositioningSettings settings,
        IPositionStringCreator stringCreator,
        Dictionary<PositionProperty, List<ElementTreeNode>> posMap,
        bool sortByGlobalZ)
    {
        List<PositionProperty> sortedPositions = new List<PositionProperty>();
        // Groups come back ordered by their own spatially first member; on false the list may be
        // empty and then nothing is written.
        bool result = this.sortPositionsByDirections(posMap, sortByGlobalZ, sortedPositions);
        Debug.rvt_assert(result);

        // Sub-transaction nested in the command's main transaction; each group has its own try, so
        // a failing group is logged and Commit is still reached.
        SubTransaction trans = new SubTransaction(this.RevitDocument);
        trans.Start();

        // write the parameters
        foreach (PositionProperty curTemplProp in sortedPositions)
        {
            try
            {
                Debug.rvt_assert(posMap.ContainsKey(curTemplProp));
                if (!posMap.ContainsKey(curTemplProp))
                {
                    continue;
                }
                List<ElementTreeNode> curNodes = posMap[curTemplProp];

                curTemplProp.setStringCreator(stringCreator);

                bool increaseSerial = false;
                foreach (ElementTreeNode curNode in curNodes)
                {
                    Element curElem = curNode.getElement();
                    Debug.rvt_assert(curElem != null);
                    // Only nodes from the passed list are written; map entries for any other node
                    // are skipped. Contains is a linear scan per node.
                    if (curElem != null && nodes.Contains(curNode))
                    {
                        bool written = curTemplProp.writeProperty(curNode);
                        if (written)
                        {
                            increaseSerial = true;
                        }
                    }
                }

                // The counter advances once per group if at least one element was written, so
                // every member of the group shares one number.
                if (increaseSerial)
                {
                    stringCreator.increaseSerial();
                }
            }
            catch (Exception e)
            {
                // the other groups are still numbered
                BrareRio.Application.instance().logError("BiMTOOLS - Positioning: An exception occurred.", e);
            }
        }
        trans.Commit();
    }

    private Dictionary<PositionProperty, List<ElementTreeNode>> collectPositionsForNodes(IList<ElementTreeNode> nodes, PositioningSettings settings)
    {
        PositionProperty templProp = new PositionProperty(settings);
        NodePropertyCollector<PositionProperty, ElementTreeDefaultIterator> collector = new NodePropertyCollector<PositionProperty, ElementTreeDefaultIterator>(templProp);

        // The nodes are attached under a temporary NullNode so the collector can walk them as one
        // tree and fill posMap.
        ElementTreeNode workingNode = new NullNode("dummy");
        foreach (ElementTreeNode child in nodes)
        {
            workingNode.addChild(child);
        }

        Dictionary<PositionProperty, List<ElementTreeNode>> posMap = new Dictionary<PositionProperty, List<ElementTreeNode>>();
        collector.collect(workingNode, posMap);
        return posMap;
    }

    /// <summary>
    /// Each group is sorted on its own and represented by its first node; the representatives are
    /// then sorted, and their groups are emitted in that order, with groups sharing a
    /// representative keeping their enumeration order. A group whose sort dropped nodes is left
    /// out, and if sorting the representatives drops any, the method returns false before adding
    /// anything.
    /// </summary>
    private bool sortPositionsByDirections(
        Dictionary<PositionProperty, List<ElementTreeNode>> posMap,
        bool sortByGlobalZ,
        IList<PositionProperty> sortedPositions)
    {
        Dictionary<ElementTreeNode, List<PositionProperty>> nodePositionMap = new Dictionary<ElementTreeNode, List<PositionProperty>>();
        List<ElementTreeNode> nodesToSort = new List<ElementTreeNode>();

        bool result = true;

        foreach (KeyValuePair<PositionProperty, List<ElementTreeNode>> kvp in posMap)
        {
            PositionProperty curTemplProp = kvp.Key;
            List<ElementTreeNode> curNodes = kvp.Value;

            if (curNodes.Count > 0)
            {
                List<ElementTreeNode> curSortedNodes = new List<ElementTreeNode>();
                result = this.sortNodesByDirections(curNodes, sortByGlobalZ ? 0 : 1, curSortedNodes);

                Debug.rvt_assert(result && curSortedNodes.Count == curNodes.Count);

                if (result && curSortedNodes.Count == curNodes.Count)
                {
                    ElementTreeNode firstNode = curSortedNodes[0];
                    nodesToSort.Add(firstNode);
                    if (!nodePositionMap.ContainsKey(firstNode))
                    {
                        nodePositionMap[firstNode] = new List<PositionProperty>();
                    }

                    nodePositionMap[firstNode].Add(curTemplProp);
                }
            }
        }

        List<ElementTreeNode> sortedSortNodes = new List<ElementTreeNode>();
        result = this.sortNodesByDirections(nodesToSort, sortByGlobalZ ? 0 : 1, sortedSortNodes);
        if (!result || sortedSortNodes.Count != nodesToSort.Count)
        {
            return false;
        }

        foreach (ElementTreeNode curNode in sortedSortNodes)
        {
            foreach (PositionProperty curProperty in nodePositionMap[curNode])
            {
                sortedPositions.Add(curProperty);
            }
        }

        return true;
    }

    /// <summary>
    /// Buckets nodes by distance to the plane through the origin with normal vec, divided by 0.01
    /// and truncated to a long. For example, 1.234 and 1.238 both land in bucket 123 and count as
    /// ties, while 1.241 lands in 124. Truncation toward zero puts -0.005 and 0.005 together in
    /// bucket 0.
    /// </summary>
    private SortedDictionary<long, List<ElementTreeNode>> sortNodesByVector(IList<ElementTreeNode> nodes, XYZ vec)
    {
        Plane plane = new Plane(vec, XYZ.Zero);
        SortedDictionary<long, List<ElementTreeNode>> sortedDict = new SortedDictionary<long,List<ElementTreeNode>>();

        foreach (ElementTreeNode curNode in nodes)
        {
            Element curElem = curNode.getElement();
            if (curElem != null)
            {
                try
                {
                    ElementGeometry geometry = ElementGeometry.createGeometry(curElem);
                    double planeDist = geometry.distanceToPlane(plane);
                    long coordHash = (long)(planeDist / 0.01);

                    if (!sortedDict.ContainsKey(coordHash))
                    {
                        sortedDict[coordHash] = new List<ElementTreeNode>();
                    }
                    sortedDict[coordHash].Add(curNode);
                }
                catch (Exception e)
                {
                    BrareRio.Application.instance().logError("BiMTOOLS - Positioning: An exception occurred.", e);
                }
            }
        }

        return sortedDict;
    }

    /// <summary>
    /// Appends the nodes to sortedNodes in ascending bucket order along Z (0), Y (1) or X (2).
    /// Single-node buckets are added directly, and ties are resolved by recursing into the next
    /// axis. Ties that remain after X keep their input order. Nodes without an element or with
    /// failing geometry are dropped, so callers compare counts. Empty input returns true with
    /// nothing added.
    /// </summary>
    private bool sortNodesByDirections(IList<ElementTreeNode> nodes, int whichVector, IList<ElementTreeNode> sortedNodes)
    {
        Debug.rvt_assert(whichVector <= 2);
        if (whichVector > 2)
        {
            return false;
        }

        if (nodes.Count <= 0)
        {
            // empty
            return true;
        }

        // The initial value is always replaced, since only indices 0 to 2 get past the guard
        // above.
        XYZ dirVector = new XYZ();
        switch (whichVector)
        {
        case 0: dirVector = XYZ.BasisZ; break; // Z
        case 1: dirVector = XYZ.BasisY; break; // Y
        case 2: dirVector = XYZ.BasisX; break; // X
        }

        SortedDictionary<long, List<ElementTreeNode>> curSorted = this.sortNodesByVector(nodes, dirVector);
        foreach (KeyValuePair<long, List<ElementTreeNode>> kvp in curSorted)
        {
            List<ElementTreeNode> curNodes = kvp.Value;
            Debug.rvt_assert(curNodes.Count > 0);
            if (curNodes.Count == 0)
            {
                continue;
            }

            // only one element, no need to go further
            if (curNodes.Count == 1)
            {
                sortedNodes.Add(curNodes[0]);
                continue;
            }

            // last sort criteria, all the same
            if (whichVector >= 2)
            {
                foreach (ElementTreeNode curNode in curNodes)
                {
                    sortedNodes.Add(curNode);
                }
                continue;
            }

            // recurse
            bool result = this.sortNodesByDirections(curNodes, whichVector + 1, sortedNodes);
            Debug.rvt_assert(result);
            if (!result)
            {
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// Failures preprocessor removing duplicate value warnings caused by position strings
/// </summary>
internal class PositionParameterWarningSwallower : IFailuresPreprocessor
{
    /// <summary>
    /// Deletes every DuplicateValue warning in the batch and continues; all other failure messages
    /// are left for Revit's normal handling.
    /// </summary>
    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        foreach (FailureMessageAccessor failureMessage in failuresAccessor.GetFailureMessages())
        {
            if (failureMessage.GetFailureDefinitionId() == BuiltInFailures.GeneralFailures.DuplicateValue)
            {
                failuresAccessor.DeleteWarning(failureMessage);
            }
        }

        return FailureProcessingResult.Continue;
    }
}

}
