/*
 * Builds the tree of elements offered for positioning from a Revit document. A root NullNode
 * receives one CategoryNode per supported category, in a fixed order from structural columns to
 * roofs, with one ElementNode child per element. A category with no elements gets no node, so a
 * document without any of them yields a root with no children. Every category node hides its
 * children in its visualization settings. Each category is gathered through
 * Filtering.getElementsOfClassAndCategory with a class suited to it, and the foundation category
 * merges three such queries.
 */
namespace VelsaTix.Toolbox.Positioning
{
    using Autodesk.Revit.DB;
    using BrareRio.DBUtils;
    using Autodesk.Revit.DB.Structure;

    /// <summary>
    /// Has no fields, so one instance can build trees for several documents in turn.
    /// </summary>
    class PostionableTreeCreator : IElementTreeCreator
    {
        #region I_ELEMENT_TREE_CREATOR
        public PostionableTreeCreator()
        {            
        }

        /// <summary>
        /// The regions run in sequence and each attaches its node before filling it, so the root's
        /// child order is the order of the regions below.
        /// </summary>
        public ElementTreeNode createTree(Document doc)
        {
            // The root is named Positionable; only category nodes are attached to it directly.
            var rootNode = new NullNode("Positionable");
            
            #region Structural_Columns
            {
                // Columns are queried as FamilyInstance; the last argument is true here, as it is
                // for every query below that names a specific class.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_StructuralColumns, doc, true);

                // This count check keeps empty categories out of the tree; every region repeats
                // it.
                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructuralColumns, doc);
                    // Children are hidden only in the visualization; they are still added as nodes
                    // below.
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Structural_Framing
            {
                // Framing members are also FamilyInstance, so only the category separates them
                // from columns.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_StructuralFraming, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructuralFraming, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Floors
            {
                // Floors are filtered by the Floor class under the floor category; Floor elements
                // under the foundation category are collected separately below.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Floor), BuiltInCategory.OST_Floors, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Floors, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Structural_Foundation
            {
                // Foundations come in three classes, Floor slabs, FamilyInstance isolated footings
                // and ContFooting wall footings, and each class needs its own call.
                var slabs = Filtering.getElementsOfClassAndCategory(typeof(Floor), BuiltInCategory.OST_StructuralFoundation, doc, true);
                var isolated = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_StructuralFoundation, doc, true);
                var walls = Filtering.getElementsOfClassAndCategory(typeof(ContFooting), BuiltInCategory.OST_StructuralFoundation, doc, true);

                // One node is created if any of the three lists is non-empty, and its children are
                // added slabs first, then isolated footings, then wall footings.
                if (slabs.Count + isolated.Count + walls.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructuralFoundation, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in slabs)
                    {
                        catNode.addChild(new ElementNode(element));
                    }

                    foreach (var element in isolated)
                    {
                        catNode.addChild(new ElementNode(element));
                    }

                    foreach (var element in walls)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Structural_Connection
            {
                // Connections are queried with the base Element class and false as the last
                // argument, unlike the class-specific queries; railings, ramps and stairs use the
                // same form.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Element), BuiltInCategory.OST_StructConnections, doc, false);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructConnections, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Walls
            {
                // Walls are filtered by the Wall class.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Wall), BuiltInCategory.OST_Walls, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Walls, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Structural_Trusses
            {
                // Trusses are filtered by the Truss class from Autodesk.Revit.DB.Structure.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Truss), BuiltInCategory.OST_StructuralTruss, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructuralTruss, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Generic_Models
            {
                // Generic models use FamilyInstance, like columns, framing, doors and windows.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_GenericModel, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_GenericModel, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Structural_Framing_System
            {
                // Beam systems are filtered by BeamSystem under the framing system category, and
                // get a node separate from the framing members above.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(BeamSystem), BuiltInCategory.OST_StructuralFramingSystem, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StructuralFramingSystem, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Railings
            {
                // Railings are gathered through the base Element class, in the same form as
                // connections.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Element), BuiltInCategory.OST_StairsRailing, doc, false);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_StairsRailing, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Ramps
            {
                // Ramps use the same Element-based query with false as the last argument.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Element), BuiltInCategory.OST_Ramps, doc, false);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Ramps, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Stairs
            {
                // Stairs also use the Element-based form, so every element in the stairs category
                // is considered.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(Element), BuiltInCategory.OST_Stairs, doc, false);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Stairs, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Doors
            {
                // Doors and windows both use FamilyInstance, and each category gets its own node.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_Doors, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Doors, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Windows
            {
                var elements = Filtering.getElementsOfClassAndCategory(typeof(FamilyInstance), BuiltInCategory.OST_Windows, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Windows, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion
            #region Roofs
            {
                // Roofs are filtered by RoofBase, so every roof class deriving from it is
                // included.
                var elements = Filtering.getElementsOfClassAndCategory(typeof(RoofBase), BuiltInCategory.OST_Roofs, doc, true);

                if (elements.Count > 0)
                {
                    var catNode = new CategoryNode(BuiltInCategory.OST_Roofs, doc);
                    catNode.getVisualizationSettings().HideChildren = true;
                    rootNode.addChild(catNode);

                    foreach (var element in elements)
                    {
                        catNode.addChild(new ElementNode(element));
                    }
                }            
            }
            #endregion

            // The root is returned even when no category node was added.
            return rootNode;
        }
        #endregion
    }
}
