/*
 * Creates one Revit linear dimension from a DimensionConfigurationData, and creates and reads the
 * XML list of such configurations. Elements are grouped by built-in category. For each
 * sub-dimension, a ReferenceCollector subclass is instantiated by reflection from its stored type
 * name and fed the matching groups, and all collected references are joined. A trial dimension in
 * a rolled-back sub-transaction then filters out references that give zero-length segments. The
 * static methods build the default list from SubDimensionCreator and read or write it with
 * XmlSerializer at the path supplied by Command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;

namespace VelsaTix.Toolbox.Dimensioning
{
   class Dimension
   {
      public Dimension(Document doc)
      {
         if (doc == null)
         {
            throw new ArgumentNullException();
         }

         m_doc = doc;
      }

      /// <summary>
      /// Must be called before createRevitDimension, which reads SubDimensions from this
      /// configuration without checking it.
      /// </summary>
      public void setConfiguration(DimensionConfigurationData data)
      {
         m_configuration = data;
      }

      /// <summary>
      /// Throws on null arguments, on arguments matched against XYZ.Zero and on non-linear types;
      /// an empty element set returns without creating anything. It needs an open transaction,
      /// because cleanReferences starts a sub-transaction.
      /// </summary>
      public void createRevitDimension(ElementSet elems, XYZ direction, XYZ pt, DimensionType type)
      {
         if (elems == null || direction == null || pt == null || type == null)
         {
            throw new ArgumentNullException();
         }

         if (direction == XYZ.Zero)
         {
            throw new ArgumentException("Direction of dimension must not be Zero.");
         }

         if (pt == XYZ.Zero)
         {
            throw new ArgumentException("Insertion point of dimension must not be Zero.");
         }

         if (type.StyleType != DimensionStyleType.Linear)
         {
            throw new ArgumentException("Dimension Type must be linear style.");
         }

         if (elems.IsEmpty)
         {
            return;
         }

         Dictionary<BuiltInCategory, List<Element>> elementMap = null;
         buildElementMap(elems, out elementMap);

         ReferenceArray refs = new ReferenceArray();
         foreach (SubDimension subDim in m_configuration.SubDimensions)
         {
            ReferenceCollector collector = null;
            try
            {
               // The type name is looked up in this assembly with case ignored, and the
               // application's RevitDocument is passed to the constructor. Any exception is
               // swallowed, so a failure shows up only as a null collector, which is logged and
               // skipped.
               System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
               collector = (ReferenceCollector)assembly.CreateInstance(subDim.CollectorTypeFullName, true, System.Reflection.BindingFlags.CreateInstance, null,
                                                                     new object[] { BrareRio.Application.instance().RevitDocument },
                                                                     null,
                                                                     new object[] {});
            }
            catch
            {
            }

            if (collector == null)
            {
               BrareRio.Debug.rvt_assert(false);
               BrareRio.Application.instance().logError(string.Format("Failed to create ReferenceCollector instance for class {0}.",
                                                                subDim.CollectorTypeFullName));
               continue;
            }

            // A sub-dimension with no categories receives every grouped element; otherwise it
            // receives only the groups of its listed categories that are present.
            if (subDim.Categories.Count <= 0)
            {
               foreach (KeyValuePair<BuiltInCategory, List<Element>> pair in elementMap)
               {
                  collector.addElements(pair.Value);
               }
            }
            else
            {
               foreach (BuiltInCategory cat in subDim.Categories)
               {
                  if (elementMap.ContainsKey(cat))
                  {
                     collector.addElements(elementMap[cat]);
                  }
               }
            }
            

            XYZ viewDirection = m_doc.ActiveView.ViewDirection;
            // References are appended in sub-dimension order, so the trial dimension sees them in
            // that order.
            ReferenceArray subRefs = collector.collectReferences(direction, viewDirection);
            foreach (Reference subRef in subRefs)
            {
               refs.Append(subRef);
            }
         }

         // The line starts at the insertion point and runs 10 times the direction vector, which is
         // 10 ft for a unit direction.
         XYZ end = pt + 10 * direction;
         Line dimLine = Line.CreateBound(pt, end);

         refs = cleanReferences(refs, dimLine);

         Autodesk.Revit.DB.Dimension dim = m_doc.Create.NewDimension(m_doc.ActiveView, dimLine, refs, type);
         BrareRio.Debug.rvt_assert(dim != null);
      }

      /// <summary>
      /// Drops null references, then creates a trial dimension with the default type and keeps the
      /// references whose index matches no null or zero-valued segment. Example: references at 0, 0
      /// and 5 give segments 0 and 5, so index 0 is left out. If the trial creation throws, the
      /// sub-transaction is rolled back and the exception passes to the caller.
      /// </summary>
      private ReferenceArray cleanReferences(ReferenceArray orgRefs, Line dimLine)
      {
         ReferenceArray cleanedRefs = new ReferenceArray();
         foreach(Reference r in orgRefs)
         {
            if (r == null)
            {
               BrareRio.Debug.rvt_assert(false);
            }
            else
            {
               cleanedRefs.Append(r);
            }
         }

         ReferenceArray refs = new ReferenceArray();
         SubTransaction subTr = new SubTransaction(m_doc);
         subTr.Start();

         Autodesk.Revit.DB.Dimension curDim;
         try
         {
            curDim = m_doc.Create.NewDimension(m_doc.ActiveView, dimLine, cleanedRefs);
         }
         catch (Exception)
         {
            subTr.RollBack();
            throw;
         }

         List<int> zeroLengthSegments = new List<int>();
         for (int i = 0; i < curDim.Segments.Size; i++)
         {
            DimensionSegment seg = curDim.Segments.get_Item(i);
            BrareRio.Debug.rvt_assert(seg.Value != null);
            if (seg.Value == null || BrareRio.Utils.Math.isZero((double)seg.Value))
            {
               zeroLengthSegments.Add(i);
            }
         }

         if (zeroLengthSegments.Count <= 0)
         {
            // With no zero-length segment, the null-filtered array is returned unchanged.
            refs = cleanedRefs;
         }
         else
         {
            for (int i = 0; i < curDim.References.Size; i++)
            {
               if (!zeroLengthSegments.Contains(i))
               {
                  refs.Append(curDim.References.get_Item(i));
               }
            }
         }

         // Rolling back removes the trial dimension; the references were already copied out of it.
         subTr.RollBack();

         return refs;
      }

      /// <summary>
      /// Groups elements under the built-in category cast from their category id, skipping elements
      /// without a category. For a null or empty set, it instead collects every element in the
      /// active view for each distinct category named by the sub-dimensions.
      /// </summary>
      private void buildElementMap(ElementSet elems, out Dictionary<BuiltInCategory, List<Element>> elementMap)
      {
         elementMap = new Dictionary<BuiltInCategory, List<Element>>();

         if (elems == null || elems.Size <= 0)
         {
            List<BuiltInCategory> cats = new List<BuiltInCategory>();
            foreach (SubDimension subDim in m_configuration.SubDimensions)
            {
               foreach (BuiltInCategory cat in subDim.Categories)
               {
                  if (!cats.Contains(cat))
                  {
                     cats.Add(cat);
                  }
               }
            }

            foreach (BuiltInCategory cat in cats)
            {
               if (!elementMap.ContainsKey(cat))
               {
                  Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(m_doc, m_doc.ActiveView.Id);
                  elementMap[cat] = new List<Element>(col.OfCategory(cat).ToElements());
               }
            }

            return;
         }

         foreach (Element elem in elems)
         {
            if (elem.Category == null)
            {
               continue;
            }

            BuiltInCategory key = (BuiltInCategory)elem.Category.Id.IntegerValue;
            List<Element> list = null;
            if (!elementMap.TryGetValue(key, out list))
            {
               list = new List<Element>();
            }

            list.Add(elem);
            elementMap[key] = list;
         }
      }

      /// <summary>
      /// Makes one configuration per predefined sub-dimension, named after it; every configuration
      /// after the first also holds the first sub-dimension ahead of its own. Example:
      /// sub-dimensions A, B, C give [A], [A,B], [A,C].
      /// </summary>
      public static IList<DimensionConfigurationData> createPredefinedDimensionList()
      {
         List<DimensionConfigurationData> dimensionData = new List<DimensionConfigurationData>();

         IList<SubDimension> subDims = SubDimensionCreator.createSubDimensions();
         for (int i = 0; i < subDims.Count; i++)
         {
            SubDimension subDim = subDims[i];

            DimensionConfigurationData d = new DimensionConfigurationData();
            d.SubDimensions = new List<SubDimension>();
            d.Name = subDim.Name;

            if (i > 0)
            {
               d.SubDimensions.Add(subDims[0]);
            }

            d.SubDimensions.Add(subDim);

            dimensionData.Add(d);
         }

         return dimensionData;
      }

      public static void createDimensionXMLFile()
      {
         IList<DimensionConfigurationData> predefinedDimensions = Dimension.createPredefinedDimensionList();
         string path = Command.getDimensionConfigFilePath();
         // Creates the file at the path, replacing any existing one; Command calls this only when
         // the file is missing.
         System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(path);

         System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(List<DimensionConfigurationData>));
         xml.Serialize(writer, predefinedDimensions);
         writer.Close();
      }

      /// <summary>
      /// Returns null when the file is missing or cannot be deserialized, logging the latter; the
      /// reader is closed on every path.
      /// </summary>
      public static IList<DimensionConfigurationData> readDimensionXMLFile()
      {
         string path = Command.getDimensionConfigFilePath();
         if (!System.IO.File.Exists(path))
         {
            return null;
         }

         System.Xml.XmlReader reader = null;
         try
         {
            reader = System.Xml.XmlReader.Create(path);

            System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(List<DimensionConfigurationData>));
            IList<DimensionConfigurationData> dimensionList = (List<DimensionConfigurationData>)xml.Deserialize(reader);
            return dimensionList;
         }
         catch (Exception ex)
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError(@"Failed to read dimension config file.", ex);
            return null;
         }
         finally
         {
            if (reader != null)
            {
               reader.Close();
            }
         }
      }

      private Document m_doc;
      private DimensionConfigurationData m_configuration;
   }
}
