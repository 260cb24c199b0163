/*
 * Clears an element's Mark when a tracked property no longer matches what is stored for it in the
 * positioning extensible-storage entity. Registration adds one updater with a trigger that fires
 * on any change to elements of the listed categories. On each run, elements without a non-empty
 * Mark or without a valid entity are skipped. The category is always compared; when geometry was
 * considered, type, level, the level parameter, material (if material was considered) and volume
 * within PositioningCmd.VOL_EPS are compared too. Elements that differ, or whose comparison
 * throws, get an empty Mark and lose their entity in one sub-transaction.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

using BrareRio;
using BrareRio.DBUtils;


namespace VelsaTix.Toolbox.Positioning
{

/// <summary>
/// Updater removing position strings from elements whose relevant properties have changed
/// </summary>
public class PositioningUpdater : BrareRio.DynamicUpdaterBase
{
    /// <summary>
    /// Static, so PositioningCmd can switch the updater off process-wide without holding its
    /// instance.
    /// </summary>
    static bool s_isEnabled = true;

    /// <summary>
    /// Registers the dynamic updater
    /// </summary>
    /// <param name="addinId"></param>
    public static void registerUpdater(AddInId addinId)
    {
        try
        {
            // The instance is created here only for its id; if that id is already registered, no
            // trigger is added again.
            PositioningUpdater updater = new PositioningUpdater(addinId);

            // if the updater has already been registered,
            // simply return without doing anything
            if ( UpdaterRegistry.IsUpdaterRegistered( updater.GetUpdaterId() ) )
                return;

            // An InvalidOperationException from RegisterUpdater also returns before the trigger is
            // added.
            try
            {
                BrareRio.Application.instance().logMessage("PositioningUpdater: Registering Updater");
                UpdaterRegistry.RegisterUpdater( updater );
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                BrareRio.Application.instance().logMessage("PositioningUpdater: Updater has already been registered for this document");
                return;
            }


            // The category filters are OR-combined below, so a change to an element of any one of
            // these categories fires the updater.
            List<ElementFilter> filters = new List<ElementFilter>();
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_Floors ) );
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_Roofs ) );
            filters.Add( new ElementCategoryFilter( unchecked((BuiltInCategory)(-2001392)) ) );
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_StructuralColumns ) ); // Columns
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_StructuralFraming ) ); // Framing
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_StructuralFoundation ) );
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_StructuralTruss ) );
            filters.Add( new ElementCategoryFilter( BuiltInCategory.OST_Walls ) );
            

            // Combine all the filters
            LogicalOrFilter filter = new LogicalOrFilter( filters );

            // Add a trigger that fires on any change of the filtered elements
            UpdaterRegistry.AddTrigger( updater.GetUpdaterId(), filter, Element.GetChangeTypeAny() );
        }
        catch (Exception e)
        {
            BrareRio.Application.instance().logCritical("PositioningUpdater: An exception occurred while registering the updater:" + Environment.NewLine + e.Message);
        }
    }

    public static void setEnabled(bool enabled)
    {
        s_isEnabled = enabled;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="addinId">id of this AddIn</param>
    private PositioningUpdater(AddInId addinId)
        : base(
			addinId,
			new Guid("FAA5B241-3370-4F69-BE48-9F5126BEE294"),
			"BrareRio Positioning Updater") {
    }


	/// <summary>
    /// Sub-function of GetAdditionalInformation implementation; returns additional text which is displayed in failure dialog
    /// </summary>
	protected override string subGetAdditionalInformation() {
		return "";
	}

	/// <summary>
    /// Sub-function of GetChangePriority implementation; returns the ChangePriority that sets order of execution
    /// </summary>
	protected override Autodesk.Revit.DB.ChangePriority subGetChangePriority() {
		return Autodesk.Revit.DB.ChangePriority.FloorsRoofsStructuralWalls;
	}

	/// <summary>
    /// Sub-function of updater Execute implementation
    /// </summary>
	protected override void subExecute( UpdaterData data ) {

        // While the command has this off, the run returns at once and modified elements keep their
        // marks.
        if (!s_isEnabled)
        {
            return;
        }

        BrareRio.Application.instance().logMessage("PositioningUpdater: Starting Update");

		var doc = data.GetDocument();

        Schema apiSchema = SchemaProvider.instance().getSchema( SchemaProvider.Schema.Positioning );

        // couple helper accessors
        Field categoryField = apiSchema.GetField("Category");
        Field typeField = apiSchema.GetField("ElementType");
        Field levelField = apiSchema.GetField("Level");
        Field sofLevelField = apiSchema.GetField("BrarerioLevel");
        Field materialField = apiSchema.GetField("Material");
        Field volField = apiSchema.GetField("Volume");
        Field positioningConsiderGeoSettingField = apiSchema.GetField("ConsiderGeometrySetting");
        Field positioningConsiderMatSettingField = apiSchema.GetField("ConsiderMaterialSetting");

        List<Element> elementsToProcess = new List<Element>();
        foreach (ElementId id in data.GetModifiedElementIds())
        {
            // get element from given id
            Element elem = doc.GetElement( id );
            BrareRio.Application.instance().logMessage(String.Format("PositioningUpdater: Starting update for element {0}", elem.Id.ToString()));


            Parameter positionParam = elem.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
            string positionString;
            // An element whose Mark cannot be read or is empty has nothing to clear, so it is
            // skipped.
            if (!Parameters.readParameter(positionParam, out positionString) || String.IsNullOrEmpty(positionString))
            {
                // This element does not have the required parameter. There is no need to process this element.
                continue;
            }

            Entity entity = elem.GetEntity(apiSchema);

            // Elements without a valid entity are never cleared here, whatever changed on them.
            if (entity != null && entity.IsValid())
            {
                try
                {
                    // fetch settings
                    bool considerGeometry = entity.Get<bool>(positioningConsiderGeoSettingField);
                    bool considerMaterial = entity.Get<bool>(positioningConsiderMatSettingField);

                    // check if category changed
                    int previousCatId =  entity.Get<int> ( categoryField );
                    // The category is compared by its integer id against the stored int, and a
                    // change clears the element even when geometry is not considered.
                    if (elem.Category.Id.IntegerValue != previousCatId)
                    {
                        BrareRio.Application.instance().logMessage("PositioningUpdater: Category has changed. Removing position parameter.");
                        elementsToProcess.Add(elem);
                        continue;
                    }

                    // With ConsiderGeometry off, only the category check above applies.
                    if (considerGeometry)
                    {
                        // check if element type has changed 
                        string prevTypeId = entity.Get<string> ( typeField );
                        // The type is compared by UniqueId; an element with no type makes
                        // GetElement return null, this line throws, and the catch clears the
                        // element.
                        if (doc.GetElement(elem.GetTypeId()).UniqueId != prevTypeId)
                        {
                            BrareRio.Application.instance().logMessage("PositioningUpdater: Element Type has changed. Removing position parameter.");
                            elementsToProcess.Add(elem);
                            continue;
                        }

                        // check if element changed the level it is on
                        string prevLevelId = entity.Get<string> ( levelField );
                        Level curLevel = DocumentHelper.getElement<Level>(elem.Document, elem.LevelId);
                        // A change counts when the element now has no level but a stored id is
                        // non-empty, or when its level's UniqueId differs; no level with an empty
                        // stored id counts as unchanged.
                        if ( ( curLevel == null && !String.IsNullOrEmpty(prevLevelId)) ||
                           ( curLevel != null && curLevel.UniqueId != prevLevelId) )
                        {
                            BrareRio.Application.instance().logMessage("PositioningUpdater: Element Level has changed. Removing position parameter.");
                            elementsToProcess.Add(elem);
                            continue;
                        }

                        // check if brarerio property has changed
                        string prevSLevel = entity.Get<string> ( sofLevelField );
                        string curSLevel;
                        // The read result is ignored, and the comparison below is plain string
                        // inequality, so null and an empty string count as different.
                        Parameters.readParameter(elem, SharedParameter.Parameter.Level, out curSLevel);
                        if (prevSLevel != curSLevel)
                        {
                            BrareRio.Application.instance().logMessage("PositioningUpdater: BrareRio_Level has changed. Removing position parameter.");
                            elementsToProcess.Add(elem);
                            continue;
                        }

                        if (considerMaterial)
                        {
                            // does element have different material?
                            string prevMatId = entity.Get<string> ( materialField );
                            // An element without a material compares as an empty string, which
                            // matches an empty stored id.
                            string curMatId = "";
                            ElementId elemMatId = MaterialHelper.getElementMaterial(elem);
                            if (elemMatId != ElementId.InvalidElementId)
                            {
                                curMatId = doc.GetElement(elemMatId).UniqueId;
                            }

                            if (prevMatId != curMatId)
                            {
                                BrareRio.Application.instance().logMessage("PositioningUpdater: Element Material has changed. Removing position parameter.");
                                elementsToProcess.Add(elem);
                                continue;
                            }
                        }

                        // does element have different volume?
                        double prevVol = entity.Get<double> ( volField, DisplayUnitType.DUT_CUSTOM );
                        double curVol = 0.0;
                        // Family instances are measured with calculateOriginalElementVolume, and
                        // all other elements with calculateElementVolume.
                        if (elem is FamilyInstance)
                        {
                            curVol = ElementGeometry.calculateOriginalElementVolume(elem as FamilyInstance);
                        }
                        else
                        {
                            curVol = ElementGeometry.calculateElementVolume(elem);
                        }

                        if (!BrareRio.Utils.Math.isAlmostEqualTo(prevVol, curVol, PositioningCmd.VOL_EPS))
                        {
                            BrareRio.Application.instance().logMessage("PositioningUpdater: Element Volume has changed. Removing position parameter.");
                            elementsToProcess.Add(elem);
                            continue;
                        }
                    }

                }
                catch (Exception e)
                {
                    BrareRio.Application.instance().logError("PositioningUpdater: An exception occurred while comparing states:" + Environment.NewLine + e.Message);
                    // Any exception while comparing clears the element's position, so an
                    // unreadable state is treated like a change.
                    elementsToProcess.Add(elem);
                }
            }
        }

        if (elementsToProcess.Count > 0)
        {
            // The clearing runs in a sub-transaction inside the transaction that fired the
            // updater; if Start throws, the run logs the error and returns with nothing cleared.
            SubTransaction trans = new SubTransaction(doc);
            try
            {
                trans.Start();
            }
            catch (Exception e)
            {
                BrareRio.Application.instance().logError("PositioningUpdater: An excpetion occured when starting transaction:" + Environment.NewLine + e.Message);
                return;
            }

            foreach (Element elem in elementsToProcess)
            {
                Parameter positionParam = elem.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                // With the Mark empty and the entity deleted, a later run skips this element at
                // the empty-Mark check.
                positionParam.Set("");
                elem.DeleteEntity(apiSchema);
            }

            trans.Commit();
        }
    }
}


}
