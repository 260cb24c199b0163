/*
 * Holds the data for a dimensioning dialog: the dimensions that can be chosen, named presets that
 * pair dimensions with strings, a direction vector and a further list of dimension-string pairs.
 * The constructor creates every collection empty, so the getters return non-null values until a
 * setter assigns null. The getters hand out the stored lists themselves, so callers fill them in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace VelsaTix
{
  namespace Toolbox
  {
    namespace Dimensioning
    {
      public class DialogData
      {
        public class Dimension
        {
          public Dimension(String id, String text)
          {
            // make sure that id and text are not blank
            BrareRio.Debug.rvt_assert(!String.IsNullOrWhiteSpace(id) && !String.IsNullOrWhiteSpace(text));

            // store our members
            this.id = id;
            this.text = text;
          }

          public String Id
          {
            get { return this.id; }
            set { this.id = value; }
          }

          public String Text
          {
            get { return this.text; }
            set { this.text = value; }
          }

          private String id;
          private String text;
        }

        public class Preset
        {
          public Preset(String id, String text)
          {
            // make sure that we have our strings
            BrareRio.Debug.rvt_assert(!String.IsNullOrWhiteSpace(id) && !String.IsNullOrWhiteSpace(text));

            // store our members
            this.id = id;
            this.text = text;
            // Each preset starts with no pairs; each entry's key is a Dimension object and its
            // value the string paired with it.
            this.dimensions = new List<KeyValuePair<Dimension, String>>();
          }

          public String Id
          {
            get { return this.id; }
            set { this.id = value; }
          }

          public String Text
          {
            get { return this.text; }
            set { this.text = value; }
          }

          /// <summary>
          /// The setter replaces the list reference, so a list fetched earlier through this
          /// property no longer belongs to the preset.
          /// </summary>
          public List<KeyValuePair<Dimension, String>> Dimensions
          {
            get { return this.dimensions; }
            set { this.dimensions = value; }
          }

          private String id;
          private String text;
          private List<KeyValuePair<Dimension, String>> dimensions;
        }

        public List<Dimension> AvailableDimensions
        {
          get { return this.availableDimensions; }
          set { this.availableDimensions = value; }
        }

        public List<Preset> Presets
        {
          get { return this.presets; }
          set { this.presets = value; }
        }

        public DialogData()
        {
          availableDimensions = new List<Dimension>();
          presets = new List<Preset>();
          // new XYZ() is the zero vector (0, 0, 0), so the direction stays zero until a caller
          // sets it.
          dimensionDirection = new Autodesk.Revit.DB.XYZ();
          dimensions2Types = new List<KeyValuePair<Dimension, String>>();
        }

        public Autodesk.Revit.DB.XYZ DimensionDirection
        {
          get { return this.dimensionDirection; }
          set { this.dimensionDirection = value; }
        }

        /// <summary>
        /// A list of pairs rather than a dictionary, so the same Dimension may appear more than
        /// once and insertion order is kept.
        /// </summary>
        public List<KeyValuePair<Dimension, String>> Dimensions2Types
        {
          get { return this.dimensions2Types; }
          set { this.dimensions2Types = value; }
        }

        private List<Dimension> availableDimensions;
        private List<Preset> presets;
        private Autodesk.Revit.DB.XYZ dimensionDirection;
        private List<KeyValuePair<Dimension, String>> dimensions2Types;
      }
    }
  }
}
