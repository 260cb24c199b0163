using System;
using System.Collections.Generic;
using BrareRio.DBUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
	internal static class TreeCreatorHelper
	{
		/// <summary>
		/// Opens the family for editing and builds a node holding only the text types that some
		/// text element in the family uses. Returns null if editing fails or throws, if the result
		/// is not a family document, or if the family has no text types.
		/// </summary>
		public static unsafe FamilyNode createFamilyNode(Document doc, Family family)
		{
			Document document = null;
			try
			{
				if ((document = new FamilyDocumentManager().editFamily(doc, family)) == null || !document.IsFamilyDocument)
				{
					return null;
				}
			}
			catch (Exception)
			{
				return null;
			}
			ICollection<Element> elements;
			using (FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document))
			{
				elements = filteredElementCollector.OfClass(typeof(TextElementType)).ToElements();
			}
			if (elements != null && elements.Count > 0)
			{
				using (FilteredElementCollector filteredElementCollector2 = new FilteredElementCollector(document))
				{
					IList<Element> elements2 = filteredElementCollector2.OfClass(typeof(TextElement)).ToElements();
					// Collects type ids that text elements really reference; invalid ids are
					// skipped.
					HashSet<ElementId> hashSet = new HashSet<ElementId>();
					using (IEnumerator<Element> enumerator = elements2.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							ElementId typeId = enumerator.Current.GetTypeId();
							if (typeId != null && typeId != ElementId.InvalidElementId)
							{
								hashSet.Add(typeId);
							}
						}
					}
					// Unused types are gathered first and removed afterwards, so the collection is
					// not changed while it is being enumerated.
					List<Element> list = new List<Element>();
					using (IEnumerator<Element> enumerator = elements.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							Element current = enumerator.Current;
							if (!hashSet.Contains(current.Id))
							{
								list.Add(current);
							}
						}
					}
					using (List<Element>.Enumerator enumerator = list.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							Element current2 = enumerator.Current;
							elements.Remove(current2);
						}
					}
				}
				FamilyNode familyNode = new FamilyNode(family);
				using (IEnumerator<Element> enumerator = elements.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						TextElementTypeNode textElementTypeNode = new TextElementTypeNode((TextElementType)enumerator.Current);
						// Marked external so that writers reload the family into the project after
						// changing it.
						textElementTypeNode.IsExternalElement = true;
						familyNode.addChild(textElementTypeNode);
					}
				}
				return familyNode;
			}
			return null;
		}
	}
	
	internal sealed class DimensionTreeCreator : IElementTreeCreator { }
	
	internal sealed class TextElementTreeCreator : IElementTreeCreator { }
	
	internal sealed class TagTreeCreator : IElementTreeCreator { }
	
	internal sealed class SymbolTreeCreator : IElementTreeCreator { }

	internal sealed class TitleBlockTreeCreator : IElementTreeCreator { }
	
	internal sealed class LineAndTextAttrTreeCreator : IElementTreeCreator { }
}

namespace BrareRio.DBUtils
{
	public sealed class DimensionTypeNode : ElementTreeNode
	{
		private DimensionType m_dimensionTypeElement;
		
		public DimensionTypeNode(DimensionType dimensionTypeElement)
		{
			this.m_dimensionTypeElement = dimensionTypeElement;
		}
		
		public sealed override Element getElement()
		{
			return this.m_dimensionTypeElement;
		}
		
		public sealed override string getText()
		{
			return this.m_dimensionTypeElement.Name;
		}
		
		protected sealed override ElementTreeNode subClone()
		{
			DimensionTypeNode dimensionTypeNode = new DimensionTypeNode(this.m_dimensionTypeElement);
			base.cloneBase(dimensionTypeNode);
			return dimensionTypeNode;
		}
	}
	
	public sealed class FamilyNode : ElementTreeNode
	{
		private Family m_familyElement;
		
		public FamilyNode(Family familyElement)
		{
			this.m_familyElement = familyElement;
		}
		
		public sealed override Element getElement()
		{
			return this.m_familyElement;
		}
		
		public sealed override string getText()
		{
			return this.m_familyElement.Name;
		}
		
		protected sealed override ElementTreeNode subClone()
		{
			FamilyNode familyNode = new FamilyNode(this.m_familyElement);
			base.cloneBase(familyNode);
			return familyNode;
		}
	}
	
	public sealed class TextElementTypeNode : ElementTreeNode
	{
		private TextElementType m_revitElement;
		
		public TextElementTypeNode(TextElementType textElement)
		{
			this.m_revitElement = textElement;
		}
		
		public sealed override Element getElement()
		{
			return this.m_revitElement;
		}
		
		public sealed override string getText()
		{
			return this.m_revitElement.Name;
		}
		
		protected sealed override ElementTreeNode subClone()
		{
			TextElementTypeNode textElementTypeNode = new TextElementTypeNode(this.m_revitElement);
			base.cloneBase(textElementTypeNode);
			return textElementTypeNode;
		}
	}
}
