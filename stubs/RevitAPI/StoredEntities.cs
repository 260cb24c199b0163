// Stand-in for the host's API (Revit 2014 era), not the real product: an entity in the model file
// whose schema the add-in has not built yet when the file is read. It is kept as written and read
// when the add-in first asks for, sets or deletes an entity of that schema, and is saved back
// unchanged if it never does.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal readonly Dictionary<Guid, XElement> m_unreadEntities = new Dictionary<Guid, XElement>();

        private void readEntity(Guid schema)
        {
            XElement xml;
            if (!m_unreadEntities.TryGetValue(schema, out xml))
                return;
            m_unreadEntities.Remove(schema);
            ExtensibleStorage.Entity.read(this, xml);
        }
    }
}
