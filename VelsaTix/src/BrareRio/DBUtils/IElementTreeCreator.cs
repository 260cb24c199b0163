/*
 * Declares the contract for building a document's element tree, plus three sealed node types that
 * each wrap one Revit element: a dimension type, a family or a text element type. Each node
 * returns its element from getElement and the element's Name as display text. Cloning builds a new
 * node around the same element and passes it to the base class's cloneBase.
 */
using System;
using System.Collections.Generic;
using BrareRio.DBUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BrareRio.DBUtils
{
	/// <summary>
	/// Builds the tree of a document's elements that a dialog shows.
	/// </summary>
	public interface IElementTreeCreator
	{
		ElementTreeNode createTree(Document doc);
	}

	public sealed class DimensionTypeNode : ElementTreeNode
	{
		private DimensionType m_dimensionTypeElement;
		
		/// <summary>
		/// The argument is stored without a null check, so a node built with null fails only later,
		/// when getText reads Name.
		/// </summary>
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
			// The clone holds the same element reference as the original, not a copy of the
			// element, so both nodes act on one Revit element.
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
			// Clones the same way as DimensionTypeNode: same Family reference, then cloneBase on
			// the new node.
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
