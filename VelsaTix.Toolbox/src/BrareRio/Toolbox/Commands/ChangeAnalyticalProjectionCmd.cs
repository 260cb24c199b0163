using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using BrareRio;
using Autodesk.Revit.Attributes;

namespace BrareRio.Toolbox.Commands
{

	public class ChangeAnalyticalProjectionCmd
	{
		private static AnalyticalProjectionUpdater updater;


		/// <summary>
	    /// Registers the IUpdater with Revit for execusion.
	    /// </summary>
	    /// <param name="id"> Add-In ID. </param>
	    public static void registerUpdater(AddInId id)
	    {
		    // Reuses the same updater object on later calls, so its UpdaterId stays the same.
		    if (updater == null)
		    {
		        updater = new AnalyticalProjectionUpdater(id);
		    }
		    UpdaterRegistry.RegisterUpdater(updater);

		    ElementClassFilter floorFilter = new ElementClassFilter(typeof(Floor));
		    // Fires on newly created floors and on any change to any Floor, so the updater also
		    // reacts to edits of existing floors.
		    UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), floorFilter, Element.GetChangeTypeAny());
		    UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), floorFilter, Element.GetChangeTypeElementAddition());
		}

		/// <summary>
		/// Unregisters the updater.
		/// </summary>
		public static void unregisterUpdater()
		{
			// If registerUpdater was never called there is nothing to unregister, and the call
			// does nothing.
			if (updater != null)
		    {
		        UpdaterRegistry.UnregisterUpdater(updater.GetUpdaterId());
		    }
		}
	}

	[Autodesk.Revit.Attributes.Regeneration( Autodesk.Revit.Attributes.RegenerationOption.Manual )]
	[Autodesk.Revit.Attributes.Transaction( Autodesk.Revit.Attributes.TransactionMode.Manual )]
	class AnalyticalProjectionUpdater : IUpdater
	{
		UpdaterId m_updaterId;
		public AnalyticalProjectionUpdater(AddInId id)
	    {
	        // This GUID, together with the add-in id, identifies the updater across sessions;
	        // changing it makes Revit treat it as a different updater.
	        m_updaterId = new UpdaterId(id, new Guid("FBFBF611-4C06-42d4-97C1-D1B4EB593EFF"));
	    }

		#region IUpdater members
		/// <summary>
		/// IUpdater member. Returns additional information about the updater.
		/// </summary>
		public string GetAdditionalInformation()
		{
			return "Sets the horizontal alignment of all newly created floors to Automatic";
		}

		/// <summary>
		/// IUpdater member. 
		/// Defines where updater is executed in the updater execution sequence.
		/// </summary>
		/// <returns>Updater execution priority</returns>
		public ChangePriority GetChangePriority()
		{
			return ChangePriority.FloorsRoofsStructuralWalls;
		}

		/// <summary>
		/// IUpdater member. Gets the UpdaterId object.
		/// </summary>
		/// <returns></returns>
		public UpdaterId GetUpdaterId()
		{
			return m_updaterId;
		}

		/// <summary>
		/// IUpdater member. Gets the Updater's name.
		/// </summary>
		/// <returns>The updater name.</returns>
		public string GetUpdaterName()
		{
			return "FloorAlignmentUpdater";
		}



		/// <summary>
		/// Runs inside the transaction that triggered it; each sketch component of a new or changed
		/// floor's analytical model gets AutoDetect projection.
		/// </summary>
		public void Execute(UpdaterData data)
		{
			Document doc = data.GetDocument();

			// Start Subtransaction
			SubTransaction subT = new SubTransaction(doc);
			subT.Start();

			// For each added or modified element...
			foreach (ElementId addedFloorId in data.GetAddedElementIds().Concat(data.GetModifiedElementIds()))
			{
				Floor floor = doc.GetElement(addedFloorId) as Floor;
				// A null result means the id is not a Floor, and the id is skipped.
				if (floor != null)
				{
					AnalyticalModel analModel = floor.GetAnalyticalModel();
					// Floors without an analytical model are skipped.
					if (analModel != null)
					{
						IList<AnalyticalModelSketchComponent> components =  analModel.GetAnalyticalModelSketchComponents();
						foreach (AnalyticalModelSketchComponent comp in components)
						{
							comp.SetAnalyticalProjectionType(AnalyticalProjectionType.AutoDetect);
						}
					}
				}
			}

			// Commit Subtransaction
			subT.Commit();
		}
		#endregion
	}
}
