/*
 * Two Revit external commands, plus a lazily created holder for the add-in's localized strings
 * that supplies their message text. SectionViewCmd takes three picks from the user: an element, a
 * planar face of that element, and an edge direction. From these it builds an orientation and
 * creates a section view around the element's bounding box in one transaction. Each pick loop
 * repeats until its input passes the check, and cancelling any pick ends the command with
 * Cancelled. AutoTaggingCmd gathers the floor tag types and switches the first floor tag it finds
 * to another of those types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareRio;
using VelsaTix.Toolbox.Commands;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using System.Reflection;

namespace VelsaTix.Toolbox
{
		/// <summary>
		/// Single shared owner of the ResourceProvider for the
		/// VelsaTix.Toolbox.Properties.Resources strings; the private constructor leaves instance()
		/// as the only way to reach it.
		/// </summary>
		internal sealed class ResourceMgr
		{
			/// <summary>
			/// Builds the instance the first time it finds s_instance null and returns that stored
			/// object on every later call, so the provider is created once.
			/// </summary>
			public static ResourceMgr instance()
			{
				if( s_instance == null )
				{
					s_instance = new ResourceMgr();
				}
				return s_instance;
			}

			private ResourceMgr()
			{
				// Resources are looked up under this base name in the assembly running this code.
				m_rm = ResourceProvider.create( "VelsaTix.Toolbox.Properties.Resources", Assembly.GetExecutingAssembly() );
			}

			public ResourceProvider getProvider()
			{
				return m_rm;
			}

			private static ResourceMgr s_instance;

			private ResourceProvider m_rm;
		}
}

namespace VelsaTix.Toolbox.Commands
{
		#region ExternalCommands

		#region SectionViewCmd

	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual )]
	public class SectionViewCmd : ExternalCommandBase
	{
		#region SubExecute

		/// <summary>
		/// Returns Failed when the document has no section view type or view creation throws, and
		/// Cancelled when the user aborts any pick. Otherwise it returns Succeeded, even if
		/// activating the new view fails.
		/// </summary>
		protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
		{
			ResourceProvider rm = ResourceMgr.instance().getProvider();
			Autodesk.Revit.UI.Selection.Selection selection = RevitUIDocument.Selection;
			ElementId sectionTypeId = ElementId.InvalidElementId;

			FilteredElementCollector typeCollector = new FilteredElementCollector( RevitDocument );
			typeCollector.OfClass( typeof( ViewFamilyType ) );
			// Takes the first ViewFamilyType of the Section family that the collector yields; its
			// id is what CreateSection needs later.
			ViewFamilyType sectionType = typeCollector.Cast<ViewFamilyType>().FirstOrDefault( vft => vft.ViewFamily == ViewFamily.Section );
			if( sectionType == null )
			{
				BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "NO_SECTION_VIEW_TYPE_TITLE" ), rm.GetString( "NO_SECTION_VIEW_TYPE_TEXT" ) );
				return Autodesk.Revit.UI.Result.Failed;
			}
			sectionTypeId = sectionType.Id;

			// Pick the element
			Element element = null;
			try
			{
				bool validElement;
				// Repeats the pick until the element is not an Opening; picking an Opening shows
				// an error and asks again.
				do
				{
					validElement = true;
					Reference elementReference = selection.PickObject( ObjectType.Element );
					element = BrareRio.DBUtils.DocumentHelper.getElement( RevitDocument, elementReference.ElementId );
					if( element == null )
					{
						BrareRio.Debug.rvt_assert( false );
					}
					else if( element is Autodesk.Revit.DB.Opening )
					{
						BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "INVALID_ELEMENT" ), rm.GetString( "ELEMENT_MUST_NOT_BE_OPENING" ) );
						validElement = false;
					}
				} while( !validElement );
			}
			catch( Autodesk.Revit.Exceptions.OperationCanceledException )
			{
				// PickObject throws OperationCanceledException when the user escapes the pick;
				// this is logged and the command returns Cancelled before any transaction is
				// opened.
				BrareRio.Application.instance().logMessage( "SectionViewCmd: User canceled pick operation" );
				return Autodesk.Revit.UI.Result.Cancelled;
			}

			// Pick a planar face of the element
			PlanarFace face = null;
			try
			{
				bool validFace;
				do
				{
					validFace = true;
					Reference faceReference = selection.PickObject( ObjectType.Face );
					// The face must belong to the element picked before; a face on any other
					// element is rejected and the pick repeats.
					if( !faceReference.ElementId.Equals( element.Id ) )
					{
						BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "INVALID_FACE" ), rm.GetString( "FACE_MUST_BE_PART_OF_ELEMENT" ) );
						validFace = false;
					}
					if( validFace )
					{
						// The reference can resolve to any face type, but only a PlanarFace
						// passes, since the section needs a single fixed normal.
						face = element.GetGeometryObjectFromReference( faceReference ) as PlanarFace;
						if( face == null )
						{
							BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "INVALID_FACE" ), rm.GetString( "FACE_MUST_BE_PLANAR" ) );
							validFace = false;
						}
					}
				} while( !validFace );
			}
			catch( Autodesk.Revit.Exceptions.OperationCanceledException )
			{
				BrareRio.Application.instance().logMessage( "SectionViewCmd: User canceled pick operation" );
				return Autodesk.Revit.UI.Result.Cancelled;
			}

			BrareRio.Debug.rvt_assert( face != null );
			if( face == null )
			{
				return Autodesk.Revit.UI.Result.Failed;
			}

			// For a planar face the normal is the same at every point, so the UV bounding box
			// minimum is just a sample point. The sign flip makes the view direction oppose the
			// face's computed normal.
			XYZ normal = -face.ComputeNormal( face.GetBoundingBox().Min );

			// Faces of symbol geometry have to be transformed into the instance
			BrareRio.DBUtils.FaceCollector faceCollector = new BrareRio.DBUtils.FaceCollector();
			faceCollector.setCollectSymbolGeometryIfStandalone( false );
			Options options = new Options();
			options.ComputeReferences = false;
			options.DetailLevel = ViewDetailLevel.Fine;
			GeometryElement geometry = element.get_Geometry( options );
			IList<GeometryObject> instanceFaces = faceCollector.collectGeometryObjects( geometry );
			// When the collector finds no instance-level faces, the picked face came from symbol
			// geometry, so its normal is mapped into instance coordinates and renormalized.
			if( instanceFaces.Count == 0 )
			{
				Transform transform = BrareRio.DBUtils.ElementGeometry.getSymbolToInstanceTransformation( geometry );
				normal = transform.OfVector( normal ).Normalize();
			}

			// Pick the horizontal direction of the view
			XYZ direction = null;
			try
			{
				bool validDirection;
				do
				{
					validDirection = true;
					// A null result from the helper counts as cancellation. A zero vector, or one
					// parallel to the normal, is rejected because its cross product with the
					// normal would be zero and give no usable X axis.
					direction = BrareRio.Utils.PickHelper.pickDirectionByEdge( RevitUIDocument, rm.GetString( "PICK_HORIZONTAL_VIEW_VECTOR" ) );
					if( direction == null )
					{
						return Autodesk.Revit.UI.Result.Cancelled;
					}
					if( direction.IsZeroLength() || BrareRio.DBUtils.GeometryHelper.isParallel( direction, normal ) )
					{
						BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "INVALID_LINE" ), rm.GetString( "LINE_MUST_NOT_BE_ORTHO" ) );
						validDirection = false;
					}
				} while( !validDirection );
			}
			catch( Autodesk.Revit.Exceptions.OperationCanceledException )
			{
				BrareRio.Application.instance().logMessage( "SectionViewCmd: User canceled pick operation" );
				return Autodesk.Revit.UI.Result.Cancelled;
			}

			BrareRio.Debug.rvt_assert( direction != null );
			if( direction == null )
			{
				return Autodesk.Revit.UI.Result.Failed;
			}

			// Example: picked direction (0,0,1) and normal (0,1,0) give xDirection (-1,0,0); the
			// parallel check above keeps this vector non-zero.
			XYZ xDirection = direction.CrossProduct( normal );

			using( Transaction transaction = new Transaction( RevitDocument ) )
			{
				transaction.Start( "Creating section view" );

				// The element's model bounding box is re-expressed in a coordinate system built
				// from xDirection and the normal, and that box becomes the section box.
				BrareRio.DBUtils.BoundingBox box = new BrareRio.DBUtils.BoundingBox( element.get_BoundingBox( null ) );
				box.setCoordinateSystemFromXAndZ( xDirection, normal );
				BoundingBoxXYZ sectionBox = box.getAsBoundingBoxXYZ();

				// Enlarge the section box by one meter on each side
				XYZ min = new XYZ( sectionBox.Min.X - BrareRio.Utils.Units.m2ft( 1.0 ), sectionBox.Min.Y - BrareRio.Utils.Units.m2ft( 1.0 ), sectionBox.Min.Z );
				XYZ max = new XYZ( sectionBox.Max.X + BrareRio.Utils.Units.m2ft( 1.0 ), sectionBox.Max.Y + BrareRio.Utils.Units.m2ft( 1.0 ), sectionBox.Max.Z );
				sectionBox.Min = min;
				sectionBox.Max = max;

				ViewSection section = null;
				try
				{
					// If this throws, the error is logged and shown, and returning inside the
					// using block disposes the transaction uncommitted, so no view remains.
					section = ViewSection.CreateSection( RevitDocument, sectionTypeId, sectionBox );
				}
				catch( Exception ex )
				{
					BrareRio.Debug.rvt_assert( false );
					BrareRio.Application.instance().logError( "SectionViewCmd: Creation of section view failed.", ex );
					BrareRio.UI.Qt.MessageBox.critical( rm.GetString( "VIEW_CREATION_FAILED_TITLE" ), rm.GetString( "VIEW_CREATION_FAILED_TEXT" ) );
					return Autodesk.Revit.UI.Result.Failed;
				}

				Parameter farClipping = section.get_Parameter( BuiltInParameter.VIEWER_BOUND_FAR_CLIPPING );
				// The parameter is written only when the new view exposes it.
				if( farClipping != null )
				{
					farClipping.Set( 2 );
				}

				transaction.Commit();

				// Activation runs after Commit, and a failure here is only logged, so the command
				// still reports success.
				try
				{
					RevitUIDocument.ActiveView = section;
				}
				catch( Exception ex )
				{
					BrareRio.Application.instance().logError( "SectionViewCmd: Setting active view failed.", ex );
				}
			}

			return Autodesk.Revit.UI.Result.Succeeded;
		}

		#endregion
	}

		#endregion

		#region AutoTaggingCmd

	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual )]
	[Autodesk.Revit.Attributes.Regeneration( Autodesk.Revit.Attributes.RegenerationOption.Manual )]
	public class AutoTaggingCmd : ExternalCommandBase
	{
		/// <summary>
		/// Collects the ids of all FamilySymbols in the floor tag category, then takes the first
		/// IndependentTag in that category and gives it the first collected type that differs from
		/// its current one. The change runs in its own transaction. With no floor tags, or only one
		/// floor tag type, nothing changes.
		/// </summary>
		protected override Result subExecute( ExternalCommandData revit, ref string message, ElementSet elements )
		{
			Document document = revit.Application.ActiveUIDocument.Document;

			// Flooring will be tagged
			var ecfFloor = new ElementCategoryFilter( BuiltInCategory.OST_FloorTags );
			FilteredElementCollector flooringSymbolCollector = new FilteredElementCollector( document );
			IList<Element> flooringSymbolList = flooringSymbolCollector.WherePasses( ecfFloor ).OfClass( typeof( FamilySymbol ) ).ToElements();
			List<ElementId> itemsWhichWillBeTagged = new List<ElementId>();
			FamilySymbol fs;

			foreach( Element item in flooringSymbolList )
			{
				fs = item as FamilySymbol;
				// OfClass(FamilySymbol) lets only FamilySymbols through, so the cast here does not
				// yield null.
				itemsWhichWillBeTagged.Add( fs.Id );
			}

			FilteredElementCollector collector = new FilteredElementCollector( document );
			flooringSymbolCollector.WherePasses( ecfFloor ).OfClass( typeof( IndependentTag ) ).ToElements();

			IList<Element> indTags = collector.WherePasses( ecfFloor ).OfClass( typeof( IndependentTag ) ).ToElements();
			if( indTags.Count > 0 )
			{
				IndependentTag tag = indTags[0] as IndependentTag;
				if( tag != null )
				{
					ElementId currentTypeId = tag.GetTypeId();
					foreach( ElementId elemId in itemsWhichWillBeTagged )
					{
						if( elemId != currentTypeId )
						{
							Transaction trans1 = new Transaction( document );
							trans1.Start( "Changing tag type" );
							tag.ChangeTypeId( elemId );
							trans1.Commit();
							// Stopping after the first change means at most one tag is retyped per
							// run.
							break;
						}
					}
				}
			}

			return Result.Succeeded;
		}
	}
		#endregion

		#endregion
}
