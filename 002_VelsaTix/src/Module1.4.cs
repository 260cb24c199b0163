using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using BrareRio;
using BrareRio.DBUtils;
using VelsaTix.Toolbox.Positioning;

internal partial class Module1
{
	private static readonly Dictionary<int, int> s_controls = new Dictionary<int, int>();

	/// <summary>
	/// Sets a control value of the toolbox library; control 108 is the language code.
	/// </summary>
	internal static void sof_put_ctrl(int control, int value)
	{
		s_controls[control] = value;
	}

	/// <summary>
	/// Returns false only for the listed values; every other value, including any not named in
	/// BuiltInCategory, falls to the default and is accepted.
	/// </summary>
	internal static bool IsSupportedCategory(BuiltInCategory cat)
	{
		// Matches the raw integer, so each case must equal the exact enum value to reject.
		switch ((int)cat)
		{
		case -2000110:
		case -2000111:
		case -2000112:
		case -2000196:
		case -2000197:
		case -2000198:
		case -2000201:
		case -2000262:
		case -2000267:
		case -2000269:
		case -2000278:
		case -2000279:
		case -2000302:
		case -2000304:
		case -2000310:
		case -2000341:
		case -2000400:
		case -2000500:
		case -2000501:
		case -2000547:
		case -2000549:
		case -2000570:
		case -2000700:
		case -2000710:
		case -2000924:
		case -2001220:
		case -2001267:
		case -2003000:
		case -2003100:
		case -2003101:
		case -2003331:
		case -2005100:
		case -2006020:
		case -2006040:
		case -2006070:
		case -2008037:
		case -2008040:
		case -2008106:
		case -2008119:
		case -2008120:
		case -2008142:
		case -2008143:
		case -2008145:
		case -2008146:
		case -2008147:
		case -2008148:
		case -2009014:
		case -2009015:
		case -2009609:
		case -2009645:
			return false;
		default:
			return true;
		}
	}

    internal static PositioningSettings LoadPositioningSettings()
    {
        PositioningSettings result;
        try
        {
            Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.PositioningSettings);
            Entity entity = Application.instance().RevitDocument.ProjectInformation.GetEntity(schema);
            // A project that has never saved settings has no valid entity, which yields null
            // rather than an exception; callers must handle null.
            result = ((!entity.IsValid()) ? null : LabUtils.DeserializeFromBase64<PositioningSettings>(entity.Get<string>("PositioningSettings")));
        }
        catch (Exception nestedException)
        {
            BrareRio.Debug.rvt_assert(false);
            Application.instance().logError("Failed to load Positioning settings from NOD.", nestedException);
            result = null;
        }
        return result;
    }

    internal static void SavePositioningSettings(PositioningSettings settings)
    {
        try
        {
            Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.PositioningSettings);
            // A fresh entity replaces whatever was stored, so the whole settings object is
            // rewritten on every save.
            Entity entity = new Entity(schema);
            string value = LabUtils.SerializeToBase64(settings);
            entity.Set("PositioningSettings", value);
            // SetEntity changes the document, so this call needs an open transaction; a failure
            // here is only logged and the caller is not told.
            Application.instance().RevitDocument.ProjectInformation.SetEntity(entity);
        }
        catch (Exception nestedException)
        {
            BrareRio.Debug.rvt_assert(false);
            Application.instance().logError("Failed to save Positioning settings to NOD.", nestedException);
        }
    }
}
