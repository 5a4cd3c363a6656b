/*
 * Models a placemark for XML serialization, mapping name, description and styleUrl to lower-case
 * elements, with either a point or a line string as its geometry. The point constructor builds a
 * KMLPoint from one latitude/longitude pair, and the list constructor builds a KMLLine from _Point
 * items. Each of these constructors sets only one of the two geometries and leaves the other null.
 * Both geometry classes format their numbers through
 * ClientConfig.AppConfig.GetInstance.DoubleToString and keep a single coordinates string with
 * longitude first.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ControlFactroy
{
    public class Placemark
    {
        [XmlElement("name")]
        public string Name
        {
            set;
            get;
        }

        [XmlElement("description")]
        public string Description
        {
            set;
            get;
        }

        [XmlElement("styleUrl")]
        public string StyleUrl
        {
            set;
            get;
        }

        /// <summary>
        /// Point and LineString have no XmlElement attribute, so XmlSerializer names their elements
        /// after the property names.
        /// </summary>
        public KMLPoint Point
        {
            set;
            get;
        }

        public KMLLine LineString
        {
            set;
            get;
        }


        public Placemark()
        { 
        
        }

        public Placemark(string name, string description, string styleUrl, double latitude, double longitude)
        {
            this.Name = name;
            this.Description = description;
            this.StyleUrl = styleUrl;
            this.Point = new KMLPoint(latitude, longitude);
        }

        public Placemark(string name, string description, string styleUrl, List<_Point> pLine)
        {
            this.Name = name;
            this.Description = description;
            this.StyleUrl = styleUrl;
            this.LineString = new KMLLine(pLine);
        }


        public class KMLPoint
        {
            private string _coordinates;

            public KMLPoint()
            { 
            
            }

            public KMLPoint(double latitude, double longitude)
            {
                SetCoordinates(latitude, longitude);
            }

            /// <summary>
            /// 设置经纬度
            /// </summary>
            /// <param name="latitude">纬度--lat</param>
            /// <param name="longitude">经度--lon</param>
            public void SetCoordinates(double latitude, double longitude)
            { 
                string s_latitude =ClientConfig.AppConfig.GetInstance.DoubleToString(latitude);
                string s_longitude = ClientConfig.AppConfig.GetInstance.DoubleToString(longitude);

                // Longitude comes before latitude, so if latitude 30.5 and longitude 120.2 are
                // formatted as those digits, the result is "120.2,30.5".
                _coordinates = s_longitude + "," + s_latitude;
            }

            /// <summary>
            /// The lower-case name becomes a "coordinates" element when serialized, and setting it
            /// replaces any value built by SetCoordinates.
            /// </summary>
            public string coordinates
            {
                set
                { 
                    _coordinates = value;
                }
                get
                {
                    return _coordinates;
                }
            }
        }

        /// <summary>
        /// === 经纬度类 ===
        /// </summary>
        public class _Point
        {
            /// <summary>
            /// 纬度
            /// </summary>
            private double _latitude;

            /// <summary>
            /// 经度
            /// </summary>
            private double _longitude;

            /// <summary>
            /// _Point has no setters, so its values can only come from the two-argument
            /// constructor, and this constructor leaves both at zero.
            /// </summary>
            public _Point()
            { 
            
            }

            public _Point(double latitude, double longitude)
            {
                _latitude = latitude;
                _longitude = longitude;
            }

            /// <summary>
            /// 纬度
            /// </summary>
            public double Latitude
            {
                get
                {
                    return _latitude;
                }
            }

            /// <summary>
            /// 经度
            /// </summary>
            public double Longitude
            {
                get
                {
                    return _longitude;
                }
            }
        }

        public class KMLLine
        {
            private string _coordinates;

            public KMLLine()
            { 
            
            }

            public KMLLine(List<_Point> Points)
            {
                SetLineCoordinates(Points);
            }

            /// <summary>
            /// Appends one "longitude,latitude,0 " triple per point, each followed by a space, so
            /// two points give "lon1,lat1,0 lon2,lat2,0 " with a trailing space. Because it appends
            /// to the existing string, a second call adds to the earlier coordinates instead of
            /// replacing them. An empty list leaves the field unchanged.
            /// </summary>
            public void SetLineCoordinates(List<_Point> Points)
            { 
                string s_latitude, s_longitude;
                foreach (_Point point in Points)
                {
                    s_latitude = ClientConfig.AppConfig.GetInstance.DoubleToString(point.Latitude);
                    s_longitude = ClientConfig.AppConfig.GetInstance.DoubleToString(point.Longitude);
                    _coordinates += string.Format("{0},{1},0 ", s_longitude, s_latitude);
                }
            }

            public string coordinates
            { 
                 set
                { 
                    _coordinates = value;
                }
                get
                {
                    return _coordinates;
                }
            }
        }
    }
}
