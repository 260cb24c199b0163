using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// Places a category's tags on the side of the element's extent in the view that the
    /// category's alignment names (its middle for centre); the leader points outwards from there.
    /// </summary>
    internal class TagPositioner : ITagPositioner
    {
        private CategorySettings m_settings;

        public TagPositioner(CategorySettings settings)
        {
            m_settings = settings;
        }

        public XYZ getInsertionPoint(View view, Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(view);
            XYZ center = (box.Min + box.Max) / 2;
            XYZ half = (box.Max - box.Min) / 2;
            return center + view.RightDirection * (getHorizontalSide() * getExtent(half, view.RightDirection))
                + view.UpDirection * (getVerticalSide() * getExtent(half, view.UpDirection));
        }

        public XYZ getLeaderDirection(View view, Element element)
        {
            return (view.RightDirection * getHorizontalSide() + view.UpDirection * getVerticalSide()).Normalize();
        }

        /// <summary>
        /// Half the width of a box with these half sides, measured along the direction.
        /// </summary>
        private static double getExtent(XYZ half, XYZ direction)
        {
            return System.Math.Abs(half.X * direction.X) + System.Math.Abs(half.Y * direction.Y) + System.Math.Abs(half.Z * direction.Z);
        }

        private int getHorizontalSide()
        {
            return m_settings.TagAlignmentHorizontal == HorizontalTagAlignment.ALIGN_RIGHT ? 1
                : m_settings.TagAlignmentHorizontal == HorizontalTagAlignment.ALIGN_LEFT ? -1 : 0;
        }

        private int getVerticalSide()
        {
            return m_settings.TagAlignmentVertical == VerticalTagAlignment.ALIGN_TOP ? 1
                : m_settings.TagAlignmentVertical == VerticalTagAlignment.ALIGN_BOTTOM ? -1 : 0;
        }
    }
}
