using System;
using System.Collections.Generic;
using BrareRio.DBUtils;
using Autodesk.Revit.DB;
using System.Runtime.ExceptionServices;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
	// a helper class to collect all instances of the 'armed' class 
	// FamilyDocumentManager
	class FamilyDocumentCollector : IDisposable
	{
		public FamilyDocumentCollector()
		{
			m_armed = false;
			m_familyDocuments = new DocumentSet();
		}

		/// <summary>
		/// The finalizer unsubscribes so the static event stops calling into a collected object's
		/// handler.
		/// </summary>
		~FamilyDocumentCollector()
		{
			this.disarm();
		}

		public DocumentSet getFamilyDocuments()
		{
			return m_familyDocuments;
		}

		public void arm()
		{
			// Each call adds a subscription; calling arm twice registers the handler twice while
			// disarm removes only one.
			FamilyDocumentManager.FamilyEdited += new FamilyDocumentManager.FamilyEditedHandler(this.OnFamilyEdited);
			m_armed = true;
		}

		public void disarm()
		{
			if(m_armed)
			{
				// A new delegate of the same target and method compares equal, so this removes the
				// earlier subscription.
				FamilyDocumentManager.FamilyEdited -= new FamilyDocumentManager.FamilyEditedHandler(this.OnFamilyEdited);
				m_armed = false;
			}
		}

		private void OnFamilyEdited(Family family, Document familyDocument)
		{
			// Every family edited while armed is recorded, not only those opened through this
			// collector.
			m_familyDocuments.Insert(familyDocument);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				//dispose managed objects
				if(m_armed)
				{
					FamilyDocumentManager.FamilyEdited -= new FamilyDocumentManager.FamilyEditedHandler(this.OnFamilyEdited);
					m_armed = false;
				}
			}
			else
			{
				//release unmanaged objects
				this.disarm();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// After an explicit Dispose the finalizer is skipped, so unsubscribing happens only
			// once.
			GC.SuppressFinalize(this);
		}

		private DocumentSet m_familyDocuments;
		private bool m_armed;
	}

	static class TreeCreatorHelper
	{
		public static FamilyNode createFamilyNode(Document doc,Family family)
		{
			Document familyDocument = null;
			try
			{
				FamilyDocumentManager manager = new FamilyDocumentManager();
				// Any failure or a non-family document returns null, which callers treat the same
				// as "no text types".
				familyDocument = manager.editFamily(doc,family);
				if(familyDocument == null || familyDocument.IsFamilyDocument == false)
				{
					return null;
				}
			}
			catch(Exception)
			{
				return null;
			}

			IList<Element> textElementTypes;
			using(FilteredElementCollector typeCollector = new FilteredElementCollector(familyDocument))
			{
				// The collector is disposed here; the element list stays usable afterwards.
				textElementTypes = typeCollector.OfClass(typeof(TextElementType)).ToElements();
			}

			if(textElementTypes != null && textElementTypes.Count > 0)
			{
				using(FilteredElementCollector textCollector = new FilteredElementCollector(familyDocument))
				{
					IList<Element> textElementInstances = textCollector.OfClass(typeof(TextElement)).ToElements();

					// Each TextElementType is referenced by at least one TextElement in the family
					// document; however these are not necessarily *active* TextElements which are
					// relevant for the text alignment tool.

					// To find all active TextElements, we'll have to do filtering on the TextElements in
					// the document
					HashSet<ElementId> usedTextElementTypes = new HashSet<ElementId>();

					foreach(Element textElementInstance in textElementInstances)
					{
						ElementId typeId = textElementInstance.GetTypeId();

						// make sure we don't have a 'weird' ElementId
						if(typeId != null && typeId != ElementId.InvalidElementId)
						{
							usedTextElementTypes.Add(typeId);
						}
					}

					// Now filter out all the instances that are used in the family document.
					// We want to find the text elements which are unused in this document but
					// nontheless are provided by the family -
					// these are the interesting ones.
					List<Element> unusedTextElementTypes = new List<Element>();

					// Unused types are gathered first so the list is not changed while it is
					// enumerated.
					foreach(Element textElementType in textElementTypes)
					{
						if(usedTextElementTypes.Contains(textElementType.Id) == false)
						{
							unusedTextElementTypes.Add(textElementType);
						}
					}

					// now: Remove all unused text element types from the textElements list
					// We'll add the unused ones manually to the list
					foreach(Element unusedTextElementType in unusedTextElementTypes)
					{
						// Only types referenced by some text element in the family document
						// remain.
						textElementTypes.Remove(unusedTextElementType);
					}
				}

				FamilyNode rootNode = new FamilyNode(family);

				// create the untypecast nodes in the family instance
				foreach(TextElementType textElementType in textElementTypes)
				{
					TextElementTypeNode childNode = new TextElementTypeNode(textElementType);
					// Child nodes are marked external because their elements live in the family
					// document, not in doc.
					childNode.IsExternalElement = true;
					rootNode.addChild(childNode);
				}

				// A family whose text types are all unused still gets a root node, just without
				// children.
				return rootNode;
			}

			// no root node...no text at all.
			return null;
		}

		// a node for each family of the categories whose text types are used, under one root
		public static ElementTreeNode createFamiliesTree(Document doc, string text, Func<BuiltInCategory, bool> isFamilyCategory)
		{
			NullNode rootNode = new NullNode(text);
			foreach(Family family in new FilteredElementCollector(doc).OfClass(typeof(Family)))
			{
				if(family.FamilyCategory != null && isFamilyCategory((BuiltInCategory)family.FamilyCategory.Id.IntegerValue))
				{
					FamilyNode familyNode = createFamilyNode(doc, family);
					if(familyNode != null)
					{
						rootNode.addChild(familyNode);
					}
				}
			}
			return rootOrNull(rootNode);
		}

		// a root without children stands for no tree at all
		public static ElementTreeNode rootOrNull(ElementTreeNode rootNode)
		{
			return rootNode.getChildren().Count > 0 ? rootNode : null;
		}
	}

	// all the tree creator-stuff

	sealed class DimensionTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			NullNode rootNode = new NullNode("Dimension types");
			foreach(Element element in new FilteredElementCollector(doc).OfClass(typeof(DimensionType)))
			{
				rootNode.addChild(new DimensionTypeNode((DimensionType)element));
			}
			return TreeCreatorHelper.rootOrNull(rootNode);
		}
	}

	sealed class TextElementTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			NullNode rootNode = new NullNode("Text types");
			foreach(Element element in new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)))
			{
				rootNode.addChild(new TextElementTypeNode((TextElementType)element));
			}
			return TreeCreatorHelper.rootOrNull(rootNode);
		}
	}

	// tag families: those of the categories whose name ends in "Tags"
	sealed class TagTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			return TreeCreatorHelper.createFamiliesTree(doc, "Tags", category => category.ToString().EndsWith("Tags"));
		}
	}

	sealed class SymbolTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			return TreeCreatorHelper.createFamiliesTree(doc, "Symbols", category => category == BuiltInCategory.OST_GenericAnnotation);
		}
	}

	sealed class TitleBlockTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			return TreeCreatorHelper.createFamiliesTree(doc, "Title blocks", category => category == BuiltInCategory.OST_TitleBlocks);
		}
	}

	// the types that carry line and text attributes: dimension types and text types
	sealed class LineAndTextAttrTreeCreator : IElementTreeCreator
	{
		public ElementTreeNode createTree(Document doc)
		{
			NullNode rootNode = new NullNode("Line and text attributes");
			foreach(IElementTreeCreator creator in new IElementTreeCreator[] { new DimensionTreeCreator(), new TextElementTreeCreator() })
			{
				ElementTreeNode tree = creator.createTree(doc);
				if(tree != null)
				{
					rootNode.addChild(tree);
				}
			}
			return TreeCreatorHelper.rootOrNull(rootNode);
		}
	}
}
