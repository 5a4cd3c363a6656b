/*
 * Models a KML Placemark for XmlSerializer: name, description and styleUrl elements, plus either a
 * Point or a LineString depending on which constructor is used. Coordinates are stored as
 * ready-made strings in KML's longitude-then-latitude order, with numbers rendered by
 * AppConfig.DoubleToString. The nested _Point type carries the latitude and longitude pairs that
 * the line constructor turns into that text.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;


namespace HistoryTrackPlugin
{
    public class Placemark
    {
        /// <summary>
        /// IsNullable false makes the serializer leave out the element when the value is null,
        /// instead of writing an xsi:nil element.
        /// </summary>
        [XmlElement("name", IsNullable = false)]
        public string Name { get; set; }

        [XmlElement("description", IsNullable = false)]
        public string Description { get; set; }

        [XmlElement("styleUrl", IsNullable = false)]
        public string StyleUrl { get; set; }

        /// <summary>
        /// Each constructor sets only one of Point and LineString; the other stays null and is left
        /// out of the XML.
        /// </summary>
        public KMLPoint Point { get; set; }

        public KMLLine LineString { get; set; }

        public Placemark(){}
        /// <summary>
        /// Takes latitude before longitude, while the stored coordinates put longitude first.
        /// </summary>
        public Placemark(string name, string description, string styleUrl, double latitude, double longitude)
        {
            Name = name;
            Description = description;
            StyleUrl = styleUrl;
            Point = new KMLPoint(latitude, longitude);
        }
        public Placemark(string name, string description, string styleUrl, List<_Point> pLine)
        {
            Name = name;
            Description = description;
            StyleUrl = styleUrl;
            LineString = new KMLLine(pLine);
        }

        public class KMLPoint
        {
            private string _coordinates;

            public KMLPoint() { }

            public KMLPoint(double latitude, double longitude)
            {
                this.SetCoordinates(latitude, longitude);
            }

            public void SetCoordinates(double latitude, double longitude)
            {
                string strlatitude = ClientConfig.AppConfig.GetInstance.DoubleToString( latitude);
                string strlongitude = ClientConfig.AppConfig.GetInstance.DoubleToString ( longitude);
                // If DoubleToString gives 30.5 and 114.3, the coordinates read 114.3,30.5.
                _coordinates = strlongitude + "," + strlatitude;
            }

            public string coordinates
            {
                get
                {
                    return _coordinates;
                }
                set
                {
                    _coordinates = value;
                }
            }
        }

        public class _Point
        {
            private double _latitude;

            public double Latitude
            {
                get { return _latitude; }
            }
            private double _longitude;

            public double Longitude
            {
                get { return _longitude; }
            }

            /// <summary>
            /// The parameterless constructor leaves both values at 0, and because the properties
            /// are get-only, they can be set only through the other constructor.
            /// </summary>
            public _Point() { }
            public _Point(double latitude, double longitude)
            {
                _latitude = latitude;
                _longitude = longitude;
            }

            
        }

        public class KMLLine
        {

            private string _coordinates;


            public KMLLine(){}
            public KMLLine(List<_Point> Points)
            {
                this.SetLineCoordinates(Points);
            }


            /// <summary>
            /// Appends one lon,lat,0 triple plus a space per point, so two points give 114.3,30.5,0
            /// 114.4,30.6,0 with a trailing space. It adds to any existing text instead of
            /// replacing it, and an empty list leaves the value null.
            /// </summary>
            public void SetLineCoordinates(List<_Point> Points)
            {
                string strlatitude; 
                string strlongitude;
                foreach (_Point p in Points)
                {
                    strlatitude = ClientConfig.AppConfig.GetInstance.DoubleToString(p.Latitude);
                    strlongitude = ClientConfig.AppConfig.GetInstance.DoubleToString(p.Longitude);
                    _coordinates += string.Format("{0},{1},0 ", strlongitude, strlatitude);
                }
            }

            public string coordinates
            {
                get
                {
                    return _coordinates;
                }
                set
                {
                    _coordinates = value;
                }
            }
        }
    }
}
