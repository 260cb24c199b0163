/*
 * Runs the dimensioning command. It first checks that the active view is a plan or section with a
 * matching work plane. It then takes the selected elements, or every element in the view when
 * nothing is selected, and creates the dimension and preset XML files in the user app-data folder
 * if they are missing before loading them. Both lists fill a DialogData that MainDialog edits in
 * place; the presets are written back after the dialog closes. After the user picks an insertion
 * point, it builds one Revit dimension per chosen entry inside a single sub-transaction, stepping
 * each one further along an up vector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using BrareRio;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;
using VelsaTix.Toolbox;
using Result = Autodesk.Revit.UI.Result;

namespace VelsaTix.Toolbox.Dimensioning
{
   /// <summary>
   /// Implementation wrapper class for ExternalCommand interface methods
   /// </summary>
   [TransactionAttribute(TransactionMode.Manual)]
   [RegenerationAttribute(RegenerationOption.Manual)]
   public class Command : BrareRio.ExternalCommandBase
   {
      /// <summary>
      /// Both files sit in the same user app-data folder; only these names tell the dimension list
      /// and the preset list apart.
      /// </summary>
      private const string DIMENSION_CONFIG_FILE_NAME = "bimtools_dimensions.xml";
      private const string DIMENSION_SET_CONFIG_FILE_NAME = "bimtools_dimension_sets.xml";

      /// <summary>
      /// Gets the path to the dimension configuration file.
      /// </summary>
      public static string getDimensionConfigFilePath()
      {
         // Resolved on every call from the plugin instance, so the Dimension and DimensionSet
         // helpers reach the same path as this command.
         return System.IO.Path.Combine(VelsaTix.Plugin.instance().getUserAppDataPath(), DIMENSION_CONFIG_FILE_NAME);
      }

      /// <summary>
      /// Gets the path to the dimension set configuration file.
      /// </summary>
      public static string getDimensionSetConfigFilePath()
      {
         return System.IO.Path.Combine(VelsaTix.Plugin.instance().getUserAppDataPath(), DIMENSION_SET_CONFIG_FILE_NAME);
      }

      /// <summary>
      /// Constructor. Pass name of the command to base constructor.
      /// </summary>
      public Command()
         : base("BiMTOOLS Dimensioning")
      {
      }

      /// <summary>
      /// Called whenever an external command is executed by the associated add-in command.
      /// </summary>
      /// <param name="revit">An object passed to the external command
      /// as a function argument, containing the reference to the Application,
      /// and from which you can get the Document.</param>
      /// <param name="message">A message that can be set by the external application
      /// which will be displayed if a failure or cancellation is returned by
      /// the external command.</param>
      /// <param name="elements">A set of elements to which the external application
      /// can add elements that are to be highlighted in case of failure or cancellation.</param>
      /// <returns>Return the status of the external command.
      /// A result of Succeeded means that the API external method functioned as expected.
      /// Cancelled can be used to signify that the user cancelled the external operation
      /// at some point.
      /// Failure should be returned if the application is unable to proceed with
      /// the operation.</returns>
      protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
      {
         BrareRio.ResourceProvider rp = ResourceMgr.instance().getProvider();

         View activeView = RevitDocument.ActiveView;
         // Any other view kind, such as a 3D view or a sheet, ends the command before any file is
         // read or any dialog is shown.
         if (!(activeView is ViewPlan) && !(activeView is ViewSection))
         {
            MessageBox.critical(rp.GetString("ERROR"), rp.GetString("DIMENSIONING_INVALID_VIEW")) ;

            return Result.Failed;
         }

         //workplane
         if (!assertWorkPlane())
         {
            // assertWorkPlane may already have created and assigned a sketch plane; it returns
            // false only when that step threw.
            MessageBox.critical(rp.GetString("ERROR"), rp.GetString("DIMENSIONING_INVALID_WORKPLANE"));
            return Result.Failed;
         }

         // A non-empty selection takes precedence over the rest of the view, so the user can limit
         // dimensioning to chosen elements.
         ElementSet workingElements = RevitUIDocument.Selection.Elements;
         if (workingElements.IsEmpty)
         {
            workingElements = BrareRio.DBUtils.Filtering.getElementsInActiveView(RevitDocument);
         }

         // The view itself can also be empty, and with no elements there is nothing to reference.
         if (workingElements.IsEmpty)
         {
            MessageBox.critical(rp.GetString("ERROR"), rp.GetString("DIMENSIONING_NO_ELEMENTS"));
            return Result.Failed;
         }

         // A first run writes the predefined dimensions and presets.
         Directory.CreateDirectory(VelsaTix.Plugin.instance().getUserAppDataPath());
         // Each file is created only when it is missing, so an existing file, including presets
         // saved on an earlier run, is never overwritten here.
         if (!File.Exists(getDimensionConfigFilePath()))
         {
            VelsaTix.Toolbox.Dimensioning.Dimension.createDimensionXMLFile();
         }
         if (!File.Exists(getDimensionSetConfigFilePath()))
         {
            DimensionSet.createDimensionSetXMLFile();
         }

         // Both readers return null when their file is missing or cannot be deserialized, and
         // either null stops the command.
         IList<DimensionConfigurationData> dimensions = VelsaTix.Toolbox.Dimensioning.Dimension.readDimensionXMLFile();
         IList<DimensionSetConfigurationData> sets = VelsaTix.Toolbox.Dimensioning.DimensionSet.readDimensionSetXMLFile();

         if (dimensions == null || sets == null)
         {
            MessageBox.critical(rp.GetString("FILE_READ_ERROR_TITLE"), rp.GetString("DIMENSIONING_FILE_ERROR"));
            return Result.Failed;
         }

         // Keys are the raw configuration names, and DialogData.Dimension is built with the raw
         // name as its first argument. Later lookups by dim.Id therefore find the configuration.
         // With duplicate names the later entry wins in this map, while both still appear in the
         // dialog list.
         Dictionary<string, DimensionConfigurationData> dimensionName2Data = new Dictionary<string, DimensionConfigurationData>();
         DialogData data = new DialogData();
         foreach (DimensionConfigurationData d in dimensions)
         {
            // The raw name serves as the resource key for the label shown in the dialog and is
            // also passed as the second argument.
            string localizedName = rp.GetString(d.Name, d.Name);
            DialogData.Dimension ddd = new DialogData.Dimension(d.Name, localizedName);
            data.AvailableDimensions.Add(ddd);
            dimensionName2Data[d.Name] = d;
         }

         foreach (DimensionSetConfigurationData set in sets)
         {
            string localizedName = rp.GetString(set.Name, set.Name);
            // A preset holds its own Dimension objects, each paired with the UniqueId string of
            // the Revit dimension type chosen for it.
            DialogData.Preset preset = new DialogData.Preset(set.Name, localizedName);
            foreach (DimensionAndTypePair pair in set.DimensionsData)
            {
               string revitTypeUID = pair.RevitDimensionTypeUID;
               string dimensionName = pair.DimensionsData.Name;
               string localizedDimensionName = rp.GetString(dimensionName, dimensionName);
               DialogData.Dimension d = new DialogData.Dimension(dimensionName, localizedDimensionName);
               KeyValuePair<DialogData.Dimension, string> dd = new KeyValuePair<DialogData.Dimension, string>(d, revitTypeUID);
               preset.Dimensions.Add(dd);
            }

            data.Presets.Add(preset);
         }


         // The dialog reads and changes data directly; its selections are later read back from
         // data.Dimensions2Types and data.DimensionDirection.
         MainDialog dialog = new MainDialog(data);
         try
         {
            BrareRio.UI.Qt.Result res = dialog.exec();

            // Runs before the rejection check, so preset edits are saved even when the user
            // cancels the dialog.
            writePresetsToXMLFile(data, dimensionName2Data);

            if (res == BrareRio.UI.Qt.Result.Rejected)
            {
               return Result.Cancelled;
            }
         }
         finally
         {
            // The finally block releases the dialog on every path: return, normal exit, or an
            // exception from exec or from saving.
            if (dialog != null)
            {
               dialog.Dispose();
            }
         }

         // A zero direction can define neither the dimension line nor the up vector, because its
         // cross product with the view direction is also zero.
         XYZ dimensionDirection = data.DimensionDirection;
         if (dimensionDirection.IsZeroLength())
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError("Direction has zero length.");
            return Result.Failed;
         }

         XYZ pickPoint = null;
         try
         {
            UIDocument doc = revit.Application.ActiveUIDocument;
            Autodesk.Revit.UI.Selection.Selection sel = doc.Selection;
            // The point is picked on the active view's work plane. Escape raises
            // OperationCanceledException, and an unusable plane surfaces as
            // InvalidOperationException.
            pickPoint = sel.PickPoint(rp.GetString("DIMENSIONING_QUERY_POINT"));
         }
         catch (Autodesk.Revit.Exceptions.OperationCanceledException)
         {
            BrareRio.Application.instance().logMessage("User cancelled Pick Point.");
            return Result.Cancelled;
         }
         catch (Autodesk.Revit.Exceptions.InvalidOperationException)
         {
            MessageBox.critical(rp.GetString("ERROR"), rp.GetString("DIMENSIONING_INVALID_WORKPLANE"));
            return Result.Failed;
         }

         // Collects the categories of every sub-dimension of every chosen dimension, duplicates
         // included; calculateUpVector uses them to pick a reference element.
         List<BuiltInCategory> usedCategories = new List<BuiltInCategory>();
         foreach (KeyValuePair<DialogData.Dimension, string> pair in data.Dimensions2Types)
         {
            DialogData.Dimension dim = pair.Key;
            if (!dimensionName2Data.ContainsKey(dim.Id))
            {
               BrareRio.Debug.rvt_assert(false);
               continue;
            }

            DimensionConfigurationData config = dimensionName2Data[dim.Id];
            foreach (SubDimension subDim in config.SubDimensions)
            {
               usedCategories.AddRange(subDim.Categories);
            }
         }

         XYZ upVector = calculateUpVector(dimensionDirection, pickPoint, usedCategories, workingElements);

         // One sub-transaction wraps all dimensions. A failure in a single dimension is caught
         // inside the loop and skipped, so only exceptions outside that inner catch roll back
         // everything.
         SubTransaction subTr = new SubTransaction(RevitDocument);
         try
         {
            subTr.Start();

            // Runs from the last chosen dimension to the first. The last one keeps the picked
            // point, and each earlier one is moved further along -upVector. Example: with no
            // readable TEXT_SIZE the step is 10 mm, and at view Scale 100 that is 1000 mm of model
            // distance, so three dimensions land at the picked point, then 1000 mm and 2000 mm
            // away.
            for (int i = data.Dimensions2Types.Count - 1; i >= 0; i--)
            {
               DialogData.Dimension dim = data.Dimensions2Types[i].Key;
               if (!dimensionName2Data.ContainsKey(dim.Id))
               {
                  BrareRio.Debug.rvt_assert(false);
                  continue;
               }

               // The pair's value is a UniqueId string resolved to a DimensionType; an entry whose
               // type no longer exists in the document is skipped.
               DimensionType dimType = DocumentHelper.getElement<DimensionType>(RevitDocument, data.Dimensions2Types[i].Value);
               BrareRio.Debug.rvt_assert(dimType != null);
               if (dimType == null)
               {
                  continue;
               }

               DimensionConfigurationData config = dimensionName2Data[dim.Id];

               double offset = 0.0;
               // Only entries that are not the last get a step.
               if (i < data.Dimensions2Types.Count - 1)
               {
                  // Default step of 10 mm in internal feet, used when the type's text size cannot
                  // be read.
                  offset = BrareRio.Utils.Units.mm2ft(10.0);

                  //text height of current dimension type (y).
                  DimensionType nextType = DocumentHelper.getElement<DimensionType>(RevitDocument, data.Dimensions2Types[i + 1].Value);
                  if (dimType != null)
                  {
                     double y = 0.0;
                     if (Parameters.readParameter(dimType, BuiltInParameter.TEXT_SIZE, out y))
                     {
                        offset = y;
                     }
                  }
               }

               // Both the text size and the default are paper sizes, so multiplying by the view
               // scale gives the model distance.
               offset *= activeView.Scale;
               // pickPoint is changed in place, so the steps add up across iterations instead of
               // being measured from the picked point.
               pickPoint -= offset * upVector;

               try
               {
                  // Each entry gets a fresh Dimension; setConfiguration must come before
                  // createRevitDimension, which reads the configuration's sub-dimensions.
                  VelsaTix.Toolbox.Dimensioning.Dimension d = new VelsaTix.Toolbox.Dimensioning.Dimension(RevitDocument);
                  d.setConfiguration(config);
                  d.createRevitDimension(workingElements, dimensionDirection, pickPoint, dimType);
               }
               catch(Exception ex)
               {
                  BrareRio.Debug.rvt_assert(false);
                  BrareRio.Application.instance().logError("Failed to create dimension instance", ex);
               }
            } // for( int i

            subTr.Commit();
         }
         catch (Exception ex)
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError("Unhandled exception while creating dimensions.", ex);
            subTr.RollBack();
            // After rolling back, the exception is rethrown to the command's caller rather than
            // turned into a Failed result.
            throw;
         }

         return Result.Succeeded;
      }

      /// <summary>
      /// Returns true without changes when the view's sketch plane has the view direction as its
      /// normal and its origin lies at the same distance from the model origin as the view origin.
      /// Otherwise it creates a plane through the view origin, normal to the view direction, and
      /// assigns it in a sub-transaction.
      /// </summary>
      private bool assertWorkPlane()
      {
         View view = RevitDocument.ActiveView;
         bool alreadySet = false;

         if (view.SketchPlane != null)
         {
            Plane plane = view.SketchPlane.GetPlane();
            // Only the two distances from XYZ.Zero are compared, not the points themselves.
            if (plane.Normal.IsAlmostEqualTo(view.ViewDirection) && BrareRio.Utils.Math.isEqual(plane.Origin.DistanceTo(XYZ.Zero), view.Origin.DistanceTo(XYZ.Zero)))
            {
               alreadySet = true;
            }
         }

         if (alreadySet)
         {
            return true;
         }

         SubTransaction trans = new SubTransaction(RevitDocument);
         try
         {
            trans.Start();

            Plane p = RevitDocument.Application.Create.NewPlane(view.ViewDirection, view.Origin);
            SketchPlane sketchPlane = SketchPlane.Create(RevitDocument, p);
            view.SketchPlane = sketchPlane;

            trans.Commit();

            return true;
         }
         catch (Exception ex)
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError(@"Failed to set a work plane for the active view", ex);
            trans.RollBack();
            // On failure the new plane is rolled back, and the caller reports an invalid work
            // plane.
            return false;
         }
      }

      /// <summary>
      /// Builds a vector perpendicular to the dimension line within the view plane, oriented toward
      /// one of the elements being dimensioned. subExecute subtracts multiples of it to step
      /// dimensions away from that element.
      /// </summary>
      private XYZ calculateUpVector(XYZ dimLineDirection, XYZ insertionPt, IList<BuiltInCategory> usedCategories, ElementSet elems)
      {
         BrareRio.Debug.rvt_assert(!elems.IsEmpty);
         BrareRio.Debug.rvt_assert(!dimLineDirection.IsZeroLength());

         //Vertical up (a)
         XYZ upVector = dimLineDirection.CrossProduct(RevitDocument.ActiveView.ViewDirection);

         //Get any one of used elements
         Element elem = null;
         // Takes the first element in set order whose category belongs to a chosen sub-dimension;
         // elements without a category are passed over.
         foreach (Element e in elems)
         {
            if (e.Category != null &&
                usedCategories.Contains((BuiltInCategory)e.Category.Id.IntegerValue))
            {
               elem = e;
               break;
            }
         }

         // With no matching element the raw cross product is used. For direction (1,0,0) in a plan
         // with view direction (0,0,1), that is (0,-1,0).
         if (elem == null)
         {
            return upVector;
         }

         //Get Bounding box of element
         BoundingBoxXYZ bBoxXYZ = elem.get_BoundingBox(RevitDocument.ActiveView);

         //Get the coordinates in model space by transforming the ones in the Bounding Box space
         XYZ curBBMin = bBoxXYZ.Transform.OfPoint(bBoxXYZ.Min);

         //Get vector (b) from element to insertion point
         XYZ elemPtToInsertionPt = curBBMin - insertionPt;

         // AngleTo gives 0 to π. Example: up (0,-1,0) with the element's min corner 5 ft in +Y
         // from the pick point gives an angle of π, so the vector is flipped to (0,1,0), which
         // points toward the element.
         double angle = elemPtToInsertionPt.AngleTo(upVector);

         if (BrareRio.Utils.Math.isGreater(angle, System.Math.PI / 2))
         {
            upVector = upVector.Negate();
         }

         return upVector;
      }

      /// <summary>
      /// Rebuilds the preset file from the dialog's presets. Pairs whose dimension name is not a
      /// loaded configuration are dropped. Errors are logged and swallowed, so a failed save never
      /// stops dimension creation.
      /// </summary>
      private void writePresetsToXMLFile(DialogData data, Dictionary<string, DimensionConfigurationData> dimensionName2Data)
      {
         try
         {
            List<DimensionSetConfigurationData> dimensionSetConfigurationDataList = new List<DimensionSetConfigurationData>();

            foreach (DialogData.Preset p in data.Presets)
            {
               DimensionSetConfigurationData ddd = new DimensionSetConfigurationData();
               // Stores the raw id, not the localized label, so reloading the file looks up the
               // same resource keys.
               ddd.Name = p.Id;
               ddd.DimensionsData = new List<DimensionAndTypePair>();
               foreach (KeyValuePair<DialogData.Dimension, string> pair in p.Dimensions)
               {
                  string dimensionName = pair.Key.Id;
                  string dimensionTypeRevitUniqueId = pair.Value;

                  if (!dimensionName2Data.ContainsKey(dimensionName))
                  {
                     continue;
                  }
                  DimensionAndTypePair d = new DimensionAndTypePair();
                  // The whole configuration object is attached, so the preset file carries a copy
                  // of its sub-dimensions.
                  d.DimensionsData = dimensionName2Data[dimensionName];
                  d.RevitDimensionTypeUID = dimensionTypeRevitUniqueId;
                  ddd.DimensionsData.Add(d);
               }

               dimensionSetConfigurationDataList.Add(ddd);
            } // foreach( preset

            // With no presets nothing is written, and the existing file stays unchanged.
            if (dimensionSetConfigurationDataList.Count <= 0)
            {
               return;
            }

            DimensionSet.writeDimensionSetXMLFile(dimensionSetConfigurationDataList);
         }
         catch (Exception ex)
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError(@"Saving of dimension preset failed", ex);
         }
      }
   }
}
