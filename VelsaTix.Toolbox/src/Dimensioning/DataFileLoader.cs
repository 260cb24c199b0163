using System;
using System.Collections.Generic;

namespace VelsaTix.Toolbox.Dimensioning
{
	#region public members/structs

	#region DimensionAndTypePair

	/// <summary>
	/// Links one set of geometry data to the dimension type used for it; marked Serializable so it
	/// can be written to configuration files.
	/// </summary>
	[Serializable]
	public struct DimensionAndTypePair
	{
		/// <summary>
		/// Holds the geometry description to be found in the based DimensionSetCommandData
		/// </summary>
		public DimensionConfigurationData DimensionsData;

		/// <summary>
		/// holds a string implying to the type of the dimension to be created. as defined by Autodesk	
		/// </summary>
		public string RevitDimensionTypeUID;
	}

	#endregion

	#region DimensionConfigurationData

	/// <summary>
	/// A named dimension made of the sub-dimensions whose references go into its one chain.
	/// </summary>
	[Serializable]
	public struct DimensionConfigurationData
	{
		public string Name;

		public List<SubDimension> SubDimensions;
	}

	#endregion

	#region DimensionsSetCommandData

	/// <summary>
	/// A named configuration made of a list of geometry and type pairs; the list can be null when
	/// the struct is default-initialised.
	/// </summary>
	[Serializable]
	public struct DimensionSetConfigurationData
	{
		/// <summary>
		/// holding a users readable name for one instance of this struct, saving configuration sense
		/// </summary>
		public string Name;

		/// <summary>
		/// Holds an instance of a the List class holding Pairs of geometry descriptions and Dimension types, thus basically 
		/// a configuration
		/// </summary>
		public List<DimensionAndTypePair> DimensionsData;
	}

	#endregion

	#endregion //public members/structs
}
