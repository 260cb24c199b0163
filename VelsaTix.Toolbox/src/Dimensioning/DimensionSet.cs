/*
 * Reads and writes the presets file that Command loads before showing its dialog. On a first run,
 * createDimensionSetXMLFile builds two default presets from
 * Dimension.createPredefinedDimensionList and serializes them to the user's app data folder.
 * readDimensionSetXMLFile loads the list for the dialog, and writeDimensionSetXMLFile saves it
 * back after the dialog closes. The static members keep no shared state; everything passes through
 * the file and the lists they return.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio;

namespace VelsaTix.Toolbox.Dimensioning
{
   /// <summary>
   /// Handles the presets file, in which each set pairs dimension configurations with Revit
   /// dimension type unique ids.
   /// </summary>
   class DimensionSet
   {
      public DimensionSet(UIApplication uiApp)
      {
         if (uiApp == null)
         {
            throw new ArgumentNullException(); 
         }

         m_uiApp = uiApp;
         // Only uiApp is checked for null, and the document is taken from the active UI document,
         // so an open document is expected when this is constructed.
         m_doc = m_uiApp.ActiveUIDocument.Document;
      }

      public void setConfiguration(DimensionSetConfigurationData data)
      {
         m_configuration = data;
      }

      /// <summary>
      /// Builds the default presets from the predefined dimensions by name. A name that is not
      /// found is skipped, so a preset may come out shorter. The type ids are left unset.
      /// </summary>
      public static IList<DimensionSetConfigurationData> createPredefinedSetList()
      {
         List<DimensionSetConfigurationData> dimensionSet = new List<DimensionSetConfigurationData>();

         IList<DimensionConfigurationData> predefinedDimensions = Dimension.createPredefinedDimensionList();
         Dictionary<string, DimensionConfigurationData> name2Dim = new Dictionary<string, DimensionConfigurationData>();
         foreach (DimensionConfigurationData d in predefinedDimensions)
         {
            // Assigning through the indexer means a repeated name keeps the last configuration
            // instead of throwing.
            name2Dim[d.Name] = d;
         }

         //BiMTOOLS Preset 1
         List<DimensionAndTypePair> dimensionsAndTypes = new List<DimensionAndTypePair>();
         string name = "Overall Dimension";
         // The assert flags a name that the predefined list does not produce, and the check below
         // still skips it, so the preset is saved without that dimension.
         BrareRio.Debug.rvt_assert(name2Dim.ContainsKey(name));
         if (name2Dim.ContainsKey(name))
         {
            DimensionAndTypePair data = new DimensionAndTypePair();
            // Both presets hold the same Overall Dimension object here, but XmlSerializer writes a
            // full copy into each preset, so they load back as separate objects.
            data.DimensionsData = name2Dim[name];
            dimensionsAndTypes.Add(data);
         }

         name = "Wall Intersections";
         BrareRio.Debug.rvt_assert(name2Dim.ContainsKey(name));
         if (name2Dim.ContainsKey(name))
         {
            DimensionAndTypePair data = new DimensionAndTypePair();
            data.DimensionsData = name2Dim[name];
            dimensionsAndTypes.Add(data);
         }

         name = "Columns";
         BrareRio.Debug.rvt_assert(name2Dim.ContainsKey(name));
         if (name2Dim.ContainsKey(name))
         {
            DimensionAndTypePair data = new DimensionAndTypePair();
            data.DimensionsData = name2Dim[name];
            dimensionsAndTypes.Add(data);
         }

         DimensionSetConfigurationData set = new DimensionSetConfigurationData();
         // This unlocalized name is what Command uses as the preset id and as the key it passes to
         // the resource provider for display text.
         set.Name = "BiMTOOLS Preset 1";
         set.DimensionsData = dimensionsAndTypes;
         dimensionSet.Add(set);
         
         //BiMTOOLS Preset 2
         dimensionsAndTypes = new List<DimensionAndTypePair>();
         name = "Overall Dimension";
         BrareRio.Debug.rvt_assert(name2Dim.ContainsKey(name));
         if (name2Dim.ContainsKey(name))
         {
            DimensionAndTypePair data = new DimensionAndTypePair();
            data.DimensionsData = name2Dim[name];
            dimensionsAndTypes.Add(data);
         }

         name = "Beams";
         BrareRio.Debug.rvt_assert(name2Dim.ContainsKey(name));
         if (name2Dim.ContainsKey(name))
         {
            DimensionAndTypePair data = new DimensionAndTypePair();
            data.DimensionsData = name2Dim[name];
            dimensionsAndTypes.Add(data);
         }

         set = new DimensionSetConfigurationData();
         set.Name = "BiMTOOLS Preset 2";
         set.DimensionsData = dimensionsAndTypes;
         dimensionSet.Add(set);

         return dimensionSet;
      }

      /// <summary>
      /// Command calls this only when the file is missing, because XmlWriter.Create replaces an
      /// existing file and would discard saved presets.
      /// </summary>
      public static void createDimensionSetXMLFile()
      {
         IList<DimensionSetConfigurationData> dimensionSet = createPredefinedSetList();
         writeDimensionSetXMLFile(dimensionSet);
      }

      /// <summary>
      /// A null or empty list writes nothing. The serializer uses the runtime type of the list,
      /// while the reader expects List&lt;DimensionSetConfigurationData&gt;.
      /// </summary>
      public static void writeDimensionSetXMLFile(IList<DimensionSetConfigurationData> sets)
      {
         // Returning here keeps an existing file as it is instead of emptying it.
         if (sets == null || sets.Count <= 0)
         {
            return;
         }

         string path = Command.getDimensionSetConfigFilePath();
         System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(path);

         System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(sets.GetType());
         xml.Serialize(writer, sets);
         writer.Close();
      }

      /// <summary>
      /// Returns null both when the file is missing and when it cannot be parsed, and Command
      /// treats either case as an error.
      /// </summary>
      public static IList<DimensionSetConfigurationData> readDimensionSetXMLFile()
      {
         string path = Command.getDimensionSetConfigFilePath();
         if (!System.IO.File.Exists(path))
         {
            return null;
         }

         System.Xml.XmlReader reader = null;
         try
         {
            reader = System.Xml.XmlReader.Create(path);

            // The element type must match what was written. A List of this type serializes under
            // an ArrayOfDimensionSetConfigurationData root, which this serializer expects.
            System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(List<DimensionSetConfigurationData>));
            // The result is a List, so callers get a list they can change before passing it back
            // to writeDimensionSetXMLFile.
            IList<DimensionSetConfigurationData> dimensionSetList = (List<DimensionSetConfigurationData>)xml.Deserialize(reader);
            return dimensionSetList;
         }
         catch (Exception ex)
         {
            BrareRio.Debug.rvt_assert(false);
            BrareRio.Application.instance().logError(@"Failed to read dimension set config file.", ex);
            return null;
         }
         finally
         {
            if (reader != null)
            {
               // Closing in finally releases the file on both success and parse failure, so a
               // later write after the dialog can replace it.
               reader.Close();
            }
         }
      }

      private UIApplication m_uiApp;
      private Document m_doc;
      private DimensionSetConfigurationData m_configuration;
   }
}
