/*
 * Holds one GPS position fix: longitude, latitude, direction, speed, a fix status code, the GPS
 * time and a GPS source code. Each is exposed as a plain read/write property with no range checks.
 */
using System;
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 位置信息数据类
    /// </summary>
    public class Location
    {
        private double _longitude = 0;
        private double _latitude = 0;
        private short _direction = 0;
        private double _speed = 0;
        private int _status = 0;
        private DateTime _gpsTime;
        /// <summary>
        /// Sets the numeric fields to zero. GPSTime stays default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public Location()
        {
            _longitude = 0;
            _latitude = 0;
            _direction = 0;
            _speed = 0;
            _status = 0;
        }

        /// <summary>
        /// Only the coordinates are set. GPSTime is left at DateTime.MinValue and status at 0.
        /// </summary>
        public Location(double longitude, double latitude)
        {
            _longitude = longitude;
            _latitude = latitude;
            _direction = 0;
            _speed = 0;
            _status = 0;
        }

        /// <summary>
        /// Sets every field except GPSType, which keeps its default of 0.
        /// </summary>
        public Location(double longitude, double latitude, short direction, double speed, int status, DateTime gpsTime)
        {
            _longitude = longitude;
            _latitude = latitude;
            _direction = direction;
            _speed = speed;
            _status = status;
            _gpsTime = gpsTime;
        }

        /// <summary>
        /// GPS信息时间
        /// </summary>
        public DateTime GPSTime
        {
            get { return _gpsTime; }
            set { _gpsTime = value; }
        }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public short Direction
        {
            get { return _direction; }
            // Stored as given without normalising: 370 stays 370 and negative values are kept.
            set { _direction = value; }
        }

        /// <summary>
        /// 速度，单位公里／小时
        /// </summary>
        public double Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        /// <summary>
        /// 状态，定义如下：
        /// 3 - 定位状态，差分码
        /// 2 - 定位状态，精确定位
        /// 1 - 定位状态，非差分码
        /// 0 - 没有定位
        /// </summary>
        public int Status
        {
            get { return _status; }
            // Any int is accepted, and values outside the listed codes are kept unchanged.
            set { _status = value; }
        }

        /// <summary>
        /// GPS源，0：手台，1：GPS板卡 2:手台2
        /// </summary>
        public int GPSType
        {
            // Auto-property with a default of 0; no constructor sets it.
            get;
            set;
        }
    }
}
