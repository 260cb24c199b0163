/*
 * Gathers, for the element behind one tree node, the values that decide whether two elements share
 * a position number: category, type unique id, material unique id and volume. subReadProperty
 * fills these values from the Revit element. Equals and GetHashCode let instances serve as
 * dictionary keys inside the string creators. subWriteProperty asks the assigned
 * IPositionStringCreator for a string, writes it into the element's Mark parameter and attaches an
 * extensible-storage entity holding the same values. setStringCreator has to be called before
 * writing, because a missing creator makes the write return false.
 */
namespace VelsaTix.Toolbox.Positioning
{
    using BrareRio.DBUtils;
    using SharedParameter = BrareRio.SharedParameter.Parameter;
    using Autodesk.Revit.DB;
    using System;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using BrareRio;
    using Utilities = BrareRio.Utils;
    using Autodesk.Revit.UI;
    using VelsaTix.Toolbox;

    [Serializable]
    class PositionProperty : NodePropertyBase
    {
        /// <summary>
        /// INVALID until subReadProperty runs; subIsPropertyValid treats INVALID as not yet read.
        /// </summary>
        private BuiltInCategory m_category = BuiltInCategory.INVALID;
        private string m_elementTypeId = "";
        /// <summary>
        /// Stays empty when the element has no valid material, and an empty value makes
        /// subIsPropertyValid return false.
        /// </summary>
        private string m_materialId = "";
        private double m_elementVolume = 0.0;
        private PositioningSettings m_settings;
        /// <summary>
        /// Excluded from serialization, so a deserialized instance has no creator until
        /// setStringCreator is called again.
        /// </summary>
        [NonSerialized]
        private IPositionStringCreator m_stringCreator;

        public BuiltInCategory Category
        {
            get { return m_category; }
        }

        public String Material
        {
            get { return m_materialId; }
        }

        #region C_D_TOR
        /// <summary>
        /// Used by subClone, which then assigns every field, settings included, through its object
        /// initializer.
        /// </summary>
        public PositionProperty()
        {

        }

        public PositionProperty(PositioningSettings settings)
        {
            m_settings = settings;
        }
        #endregion
        #region OBJECT_OVERRIDES

        /// <summary>
        /// Anything that is not a PositionProperty, null included, is unequal; otherwise subEquals
        /// decides, so Equals and the creators' dictionary lookups follow the same rules.
        /// </summary>
        public override bool Equals(object obj)
        {
            var position = obj as PositionProperty;

            if (position == null)
            {
                return false;
            }

            var result = subEquals(position);

            return result;
        }

        /// <summary>
        /// Volume is left out, as subEquals compares it with a 0.001 tolerance, so two elements
        /// that compare equal land in the same hash bucket.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // With ConsiderMaterial off, elements of the same category and type hash alike
            // whatever their material, which matches subEquals ignoring material in that case.
            int hash = 2 * m_category.GetHashCode();
            hash += 3 * m_elementTypeId.GetHashCode();

            if (m_settings.ConsiderMaterial)
            {
                hash += 7 * m_materialId.GetHashCode();
            }

            return hash;
        }

        #endregion

        /// <summary>
        /// Null is rejected with ArgumentNullException, so this method can replace the creator but
        /// never clear it.
        /// </summary>
        public void setStringCreator(IPositionStringCreator stringCreator)
        {
            if (stringCreator == null)
            {
                throw new ArgumentNullException();
            }

            m_stringCreator = stringCreator;
        }

        #region NODE_PROPERTY_BASE
        /// <summary>
        /// Copies the four read values; settings and string creator are assigned from this
        /// instance, so the clone writes through the same creator object and its serial state.
        /// </summary>
        protected override IElementProperty subClone()
        {
            var prop = new PositionProperty
            {
                m_category = this.m_category,
                m_elementTypeId = this.m_elementTypeId,
                m_materialId = this.m_materialId,                
                m_elementVolume = this.m_elementVolume,
                m_settings = m_settings,
                m_stringCreator = m_stringCreator,
            };

            return prop;
        }

        /// <summary>
        /// A null node throws; a node without an element returns false and leaves every field as it
        /// was; otherwise the fields are overwritten from the element.
        /// </summary>
        protected override bool subReadProperty(ElementTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }

            var element = node.getElement();

            if (element == null)
            {
                return false;
            }

            var doc = element.Document;

            this.m_category = (BuiltInCategory)element.Category.Id.IntegerValue;
            this.m_elementTypeId = doc.GetElement(element.GetTypeId()).UniqueId;

            var materialId = MaterialHelper.getElementMaterial(element);

            // The material id is only updated when a material is found; otherwise it keeps its
            // earlier value, which is empty on a fresh instance.
            if (materialId != ElementId.InvalidElementId)
            {
                this.m_materialId = doc.GetElement(materialId).UniqueId;
            }

            // Family instances take their volume from calculateOriginalElementVolume, and all
            // other elements take it from calculateElementVolume.
            if (element is FamilyInstance)
            {
                this.m_elementVolume = ElementGeometry.calculateOriginalElementVolume(element as FamilyInstance);
            }
            else
            {
                this.m_elementVolume = ElementGeometry.calculateElementVolume(element);
            }

            return true;
        }

        /// <summary>
        /// Returns false without writing when no creator is set, the element is missing, Mark is
        /// absent or not a string, or existing marks are kept and this one is non-empty.
        /// </summary>
        protected override bool subWriteProperty(ElementTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }

            if (m_stringCreator == null)
            {
                return false;
            }

            var element = node.getElement();

            if (element == null)
            {
                return false;
            }

            var param = element.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);

            Debug.rvt_assert(param != null && param.StorageType == StorageType.String);

            if (param == null ||
                param.StorageType != StorageType.String)
            {
                return false;
            }

            // With KeepExistingPositionNumbers, an element whose Mark already holds text is left
            // untouched, and false tells the caller nothing was written.
            if (m_settings.KeepExistingPositionNumbers)
            {
                string position;

                Parameters.readParameter(param, out position);

                if (!String.IsNullOrEmpty(position))
                {                    
                    return false;
                }
            }

            // The string and the entity are both built before anything is set, so an exception
            // while building either one leaves the element unchanged.
            var positionString = m_stringCreator.createPositionString(this, element);

            var entity = createSchemaEntity(element);

            param.Set(positionString);
            element.SetEntity(entity);

            return true;
        }

        /// <summary>
        /// Valid only when every read value is present: a real category, a type id, a material id
        /// and a volume greater than zero.
        /// </summary>
        protected override bool subIsPropertyValid()
        {
            bool result = (Category != BuiltInCategory.INVALID) &&
                           !String.IsNullOrEmpty(m_elementTypeId) &&
                           !String.IsNullOrEmpty(m_materialId) &&
                           Utilities.Math.isGreater(m_elementVolume, 0);

            return result;
        }

        protected override bool subEquals(NodePropertyBase other)
        {
            var position = other as PositionProperty;

            if (position == null)
            {
                return false;
            }

            bool result = Category == position.Category;

            // Each further check runs only while result is still true.
            result = result && m_elementTypeId.Equals(position.m_elementTypeId);
            result = result && Utilities.Math.isAlmostEqualTo(m_elementVolume, position.m_elementVolume, 0.001);

            // Material is compared only when ConsiderMaterial is set, matching GetHashCode; the
            // assertion expects ConsiderMaterial to come with ConsiderGeometry.
            if (m_settings.ConsiderMaterial)
            {
                Debug.rvt_assert(m_settings.ConsiderGeometry);
                result = result && this.Material.Equals(position.Material);
            }

            return result;
        }

        /// <summary>
        /// The Level field holds the level's unique id and is left unset when no Level element is
        /// found. BrarerioLevel holds the element's own shared Level parameter text. The two
        /// Consider fields record the settings in force when the number was assigned.
        /// </summary>
        private Entity createSchemaEntity(Element elem)
        {
            var schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.Positioning);
            var entity = new Entity(schema);

            var field = schema.GetField("Category");
            entity.Set<int>(field, (int)this.Category);
            field = schema.GetField("ElementType");
            entity.Set<string>(field, m_elementTypeId);
            field = schema.GetField("Level");
            var level = DocumentHelper.getElement<Level>(elem.Document, elem.LevelId);
            if (level != null)
            {
                entity.Set<string>(field, level.UniqueId);
            }
            string levelName;
            Parameters.readParameter(elem, SharedParameter.Level, out levelName);
            field = schema.GetField("BrarerioLevel");
            entity.Set<string>(field, levelName);
            field = schema.GetField("Material");
            entity.Set<string>(field, m_materialId);
            field = schema.GetField("Volume");
            entity.Set<double>(field, m_elementVolume, DisplayUnitType.DUT_CUSTOM);
            field = schema.GetField("ConsiderGeometrySetting");
            entity.Set<bool>(field, m_settings.ConsiderGeometry);
            field = schema.GetField("ConsiderMaterialSetting");
            entity.Set<bool>(field, m_settings.ConsiderMaterial);

            return entity;
        }
        #endregion
    }
}
