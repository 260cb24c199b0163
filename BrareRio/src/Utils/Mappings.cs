using System.Collections.Generic;

namespace BrareRio.Utils
{
    /// <summary>
    /// Holds named lookup tables from one string to another; the only table built here maps load
    /// nature names in several languages to single-letter analysis categories.
    /// </summary>
    public class Mappings
    {
        private Dictionary<string, Dictionary<string, string>> m_maps;

        public Mappings()
        {
            m_maps = new Dictionary<string, Dictionary<string, string>>();

            // "nature2brarerio"
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                // The map is registered before it is filled, which works because the dictionary is
                // stored by reference.
                m_maps["nature2brarerio"] = map;

                // Keys are exact and case-sensitive, so a nature name that differs in case or
                // spelling is not found and falls through to null or the default.
                map["Dead"] = "G";
                map["Mort"] = "G";
                map["Ständig"] = "G";
                map["Eigengewicht"] = "G";
                map["Live"] = "Q";
                map["Betrieb"] = "Q";
                map["Wind"] = "W";
                map["Snow"] = "S";
                map["Neige"] = "S";
                map["Schnee"] = "S";
                map["Accidental"] = "A";
                map["Zufällig"] = "A";
                map["Temperature"] = "T";
                map["Temperatur"] = "T";
                map["Seismic"] = "E";
                map["Seismisch"] = "E";
            }
        }

        /// <summary>
        /// Returns entries that add the the given keys or null, if mapping id is
        /// not available.
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public Dictionary<string, string> getMapping(string mapId)
        {
            // A null mapId throws from ContainsKey instead of returning null.
            if (!m_maps.ContainsKey(mapId))
            {
                return null;
            }
            return m_maps[mapId];
        }

        /// <summary>
        /// Returns matching value for the given id or null, if mapping or mapped value
        /// is not available.
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getMapped(string mapId, string id)
        {
            Dictionary<string, string> map = getMapping(mapId);
            if (null == map)
            {
                return null;
            }
            // A null id likewise throws here; only a missing key gives null.
            if (!map.ContainsKey(id))
            {
                return null;
            }
            return map[id];
        }

        /// <summary>
        /// Returns matching value for the given id or defaultVal, if mapping or
        /// mapped value is not available.
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="id"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public string getMapped(string mapId, string id, string defaultVal)
        {
            Dictionary<string, string> map = getMapping(mapId);
            if (null == map)
            {
                return defaultVal;
            }
            // Unknown natures get the caller's default, which lets callers supply a fallback
            // category.
            if (!map.ContainsKey(id))
            {
                return defaultVal;
            }
            return map[id];
        }
    }
}
