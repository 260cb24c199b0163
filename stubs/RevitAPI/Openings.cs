// Stand-in for the host's API (Revit 2014 era), not the real product: doors, windows and other
// hosted openings, and the project's place in the shared coordinates. An opening is a
// FamilyInstance with a host and a level whose INSTANCE_SILL_HEIGHT_PARAM and
// INSTANCE_HEAD_HEIGHT_PARAM are given above its level; it keeps its height, so setting one of the
// two moves the other by as much, as a user's edit does. The active project location takes the
// shared coordinates from the survey point (the shared BasePoint): their origin at its east-west,
// north-south and elevation values, turned by its angle to north. Not handled: several project
// locations, openings whose location point follows their sill.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>Called after a parameter of the element was given a new value.</summary>
        internal virtual void parameterSet(Parameter parameter, object old) { }
    }

    public partial class FamilyInstance
    {
        internal override void parameterSet(Parameter parameter, object old)
        {
            BuiltInParameter set = ((InternalDefinition)parameter.Definition).BuiltInParameter;
            if (set != BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM && set != BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM || !(old is double))
                return;
            Parameter follower = get_Parameter(set == BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM ? BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM : BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
            if (follower != null)
                follower.move(parameter.AsDouble() - (double)old);
        }
    }

    public partial class Parameter
    {
        /// <summary>Adds to the value without telling the element, so that the two heights do not move each other in turn.</summary>
        internal void move(double delta)
        {
            object old = m_value;
            Element.Document.change(Element, () => m_value = old);
            m_value = AsDouble() + delta;
        }
    }

    public partial class ProjectLocation : Element
    {
        private readonly Transform m_transform;
        internal ProjectLocation(Transform transform) { m_transform = transform; }

        /// <summary>The placement of the shared coordinates in the project's own.</summary>
        public Transform GetTransform() { return new Transform(m_transform); }
    }

    public partial class Document
    {
        public ProjectLocation ActiveProjectLocation
        {
            get
            {
                BasePoint survey = elements.OfType<BasePoint>().FirstOrDefault(p => p.IsShared);
                Func<BuiltInParameter, double> value = id =>
                {
                    Parameter p = survey == null ? null : survey.get_Parameter(id);
                    return p == null ? 0 : p.AsDouble();
                };
                Transform transform = Transform.CreateRotation(XYZ.BasisZ, -value(BuiltInParameter.BASEPOINT_ANGLETONORTH_PARAM));
                transform.Origin = new XYZ(value(BuiltInParameter.BASEPOINT_EASTWEST_PARAM), value(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM),
                    value(BuiltInParameter.BASEPOINT_ELEVATION_PARAM));
                return new ProjectLocation(transform) { Document = this };
            }
        }
    }
}
