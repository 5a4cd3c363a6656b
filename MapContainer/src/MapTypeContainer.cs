/*
 * Keeps a process-wide registry of map plugins: assemblies keyed by full type name, map names
 * mapped to those full names, and an XML parameter string per map name. GetCurrentMapType follows
 * CurrentMapName to a full name, then to its assembly, and creates an instance, so both
 * AddMapNameToFullName and AddMapType must have been called for that map first. All three
 * dictionaries share one lock.
 */
using System.Collections.Generic;
using System.Reflection;
using MapPlugin;

namespace MapContainer
{
    /// <summary>
    /// 地图容器 
    /// </summary>
    public class MapTypeContainer
    {
        private Dictionary<string, Assembly> _mapTypeList = new Dictionary<string, Assembly>();
        private Dictionary<string, string> _mapNameToFullName = new Dictionary<string, string>();
        private Dictionary<string, string> _mapConfigParameter = new Dictionary<string, string>();

        private object _lock = new object();

        private static MapTypeContainer _pMapTypeContainer;

        private string _mapName = string.Empty;
        private string _mapFullName =string.Empty;

        /// <summary>
        /// Creates the single instance on first read; later reads return that same object.
        /// </summary>
        public static MapTypeContainer GetInstance
        {
            get
            {
                if (null == _pMapTypeContainer)
                {
                    _pMapTypeContainer = new MapTypeContainer();
                }

                return _pMapTypeContainer;
            }
        }

        /// <summary>
        /// Reads fall back to "GoogleMap" when unset, and lookups use the same default.
        /// </summary>
        public string CurrentMapName
        {
            get
            {
                if (!string.IsNullOrEmpty(_mapName))
                {
                    return _mapName;
                }

                return "GoogleMap";
            }
            set
            {
                _mapName = value;
            }
        }

        /// <summary>
        /// Registering a full name again replaces its assembly, so the last call wins.
        /// </summary>
        public void AddMapType(string fullName, Assembly mapPlugin)
        {
            lock (_lock)
            {
                if (!_mapTypeList.ContainsKey(fullName))
                {
                    _mapTypeList.Add(fullName,mapPlugin);
                }
                else
                {
                    _mapTypeList[fullName] = mapPlugin;
                }
            }
        }

        public void AddMapNameToFullName(string mapName,string fullName)
        {
            lock (_lock)
            {
                _mapNameToFullName[mapName] = fullName;
            }
        }


        /// <summary>
        /// Returns null when the current name has no mapping, maps to an empty full name, has no
        /// registered assembly, or the created object is not an IMapPlugin; otherwise each call
        /// builds a fresh instance through the type's parameterless constructor.
        /// </summary>
        public IMapPlugin GetCurrentMapType()
        {
            lock (_lock)
            {
                if (_mapNameToFullName.ContainsKey(CurrentMapName))
                {
                    string fullName = _mapNameToFullName[CurrentMapName];

                    if (!string.IsNullOrEmpty(fullName))
                    {
                        if (_mapTypeList.ContainsKey(fullName))
                        {
                            Assembly mapAssembly = _mapTypeList[fullName];
                            return mapAssembly.CreateInstance(fullName) as IMapPlugin;
                        }
                    }

                }
                return null;
            }
        }


        /// <summary>
        /// Keyed by map name, the same key GetMapParameterXml looks up through CurrentMapName; a
        /// second call for a name overwrites the first.
        /// </summary>
        public void AddMapParameter(string mapType,string mapParameterXml)
        {
            lock (_lock)
            {
                if (_mapConfigParameter.ContainsKey(mapType))
                {
                    _mapConfigParameter[mapType] = mapParameterXml;
                }
                else
                {
                    _mapConfigParameter.Add(mapType,mapParameterXml);
                } 
            }
        }


        public string GetMapParameterXml()
        {
            lock (_lock)
            {
                if (_mapConfigParameter.ContainsKey(CurrentMapName))
                {
                    return _mapConfigParameter[CurrentMapName];
                }
                // When no XML is stored for the current map name, the result is an empty string
                // rather than null.
                return string.Empty;
            }
        }


        public Dictionary<string, string> GetMapParameterXMLList()
        {
            lock (_lock)
            {
                // Hands out the container's own dictionary, not a copy, so changes made through it
                // show up in GetMapParameterXml.
                return _mapConfigParameter;
            }
        }
    }
}
