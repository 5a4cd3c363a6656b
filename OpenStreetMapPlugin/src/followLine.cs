/*
 * Holds a drawn line: its colour, width, name and points in a FIFO Queue. InsertPoint,
 * DeletePoint, ClearNodeList and GetFristPoint change the queue under a private lock. NodeCount,
 * GetPointList and the methods that enumerate the queue read it without that lock.
 * GetTotalDistance sums TileCoordinatesConverter.GetDistanceByPoints over consecutive points and
 * caches the result for TotalDistance. GetFollowLineOutRegion gives the bounding box, and Bearing
 * the heading between two points in whole degrees.
 */
using System;
using System.Drawing;
using System.Collections;
namespace OpenStreetMapPlugin
{
    /// <summary>
    /// 绘制的线
    /// </summary>
    public class followLine
    {
        //总长度
        private double _totalDistance;
        /// <summary>
        /// 线宽
        /// </summary>
        private int _lineWidth = 5;
        /// <summary>
        /// 线颜色
        /// </summary>
        private Color _lineColor = Color.Red;
        /// <summary>
        /// 线的名称
        /// </summary>
        private string _lineName = string.Empty; 
        //线集合
        private Queue _lineNodeList = new Queue();
        /// <summary>
        /// Serializes the methods that add, remove or clear points, so concurrent callers never
        /// interleave queue changes.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="lineColor"></param>
        /// <param name="lineWidth"></param>
        public followLine(Color lineColor, int lineWidth)
        {
            _lineColor = lineColor;
            _lineWidth = lineWidth;
        }
        /// <summary>
        /// 线宽
        /// </summary>
        public int LineWidth
        {
            get
            {
                return _lineWidth;
            }
            set
            {
                _lineWidth = value;
            }
        }
        /// <summary>
        /// 线颜色
        /// </summary>
        public Color LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
            }
        }
        /// <summary>
        /// 线的名称
        /// </summary>
        public string LineName
        {
            get
            {
                return this._lineName;
            }
            set
            {
                this._lineName = value;
            }
        } 

        /// <summary>
        /// 插入点
        /// </summary>
        /// <param name="pointF"></param>
        public void InsertPoint(PointF pointF)
        {
            lock (_lock)
            {
                // Appends at the tail; the distance and area calculations rely on this insertion
                // order.
                _lineNodeList.Enqueue(pointF);
            }
        }
        /// <summary>
        /// 删除线上的点
        /// </summary>
        public void DeletePoint() { 
            lock (_lock)
            {
                // Removes the oldest point; Queue.Dequeue throws InvalidOperationException when
                // the queue is empty.
                _lineNodeList.Dequeue();
            }
        }

        public  void ClearNodeList()
        {
            lock (_lock)
            {
                _lineNodeList.Clear();
            }
        }
        public int NodeCount
        {
            get
            {
               return _lineNodeList.Count;
            }
        }
        public Queue GetPointList
        {
            get
            {
                // Returns the live queue, not a copy, so callers see later inserts and removals
                // and can change it directly.
                return _lineNodeList;
            }
        }
        public object GetFristPoint()
        {
            lock (_lock)
            {
                if (_lineNodeList.Count > 0)
                {
                    // Unlike DeletePoint, this returns null on an empty queue instead of throwing,
                    // and still removes the point it returns.
                    return _lineNodeList.Dequeue();
                }
                return null;
            }
        }
        /// <summary>
        /// 得到线占的范围点
        /// </summary>
        /// <param name="topLeft"></param>
        /// <param name="bottomRight"></param>
        public void GetFollowLineOutRegion(ref PointF topLeft, ref PointF bottomRight)
        {
            // These world-range defaults are returned unchanged when there are no points; the
            // first point resets all four edges. With (10,20) and (30,5), topLeft is (10,20) and
            // bottomRight is (30,5), with top as the larger Y.
            float right = 180, top = 90, left = -180, bottom = -90;
            int index = 0;
            foreach (object obj in _lineNodeList)
            {
                PointF pf = (PointF)obj;
                if (index == 0)
                {
                    right = left = pf.X;
                    top = bottom = pf.Y;
                }
                else
                {
                    right = pf.X >= right ? pf.X : right;
                    top = pf.Y >= top ? pf.Y : top;
                    left = pf.X <= left ? pf.X : left;
                    bottom = pf.Y <= bottom ? pf.Y : bottom;
                }
                index++;
            }
            topLeft = new PointF(left, top);
            bottomRight = new PointF(right, bottom);
        }
        /// <summary>
        /// 得到线的长度
        /// </summary>
        /// <returns></returns>
        public double GetTotalDistance()
        {
            double dis = 0;
            // With fewer than two points there is no segment, so the distance is 0. With three
            // points A, B, C it is AB + BC.
            if (NodeCount > 1)
            {
                int index = 0;
                PointF old = new PointF();
                foreach (object obj in _lineNodeList)
                {
                    if (index != 0)
                    {
                        //计算距离
                        PointF new1 = (PointF)obj;
                        dis += TileCoordinatesConverter.GetDistanceByPoints(old.X, old.Y, new1.X, new1.Y);
                    }
                    old = (PointF)obj;
                    index++;
                } 
            }
            // Caches the sum for the TotalDistance getter, whose setter can later overwrite it.
            _totalDistance = dis;
            return dis;
        }
        /// <summary>
        /// 线的总长度
        /// </summary>
        public double TotalDistance
        {
            get
            {
                return _totalDistance;
            }
            set
            {
                _totalDistance = value;
            }
        }
        /// <summary>
        /// Treats X as longitude and Y as latitude in degrees and returns the initial heading
        /// clockwise from north. Negating atan2 of sin(lon1 − lon2) equals the usual formula with
        /// sin(lon2 − lon1). From (0,0) to (1,0), atan2 gives −π/2, which becomes π/2 after
        /// negation, so the result is 90.
        /// </summary>
        public int Bearing(PointF from, PointF to)
        {   
            double bearing;
            const double radToDeg = 180.0 / Math.PI;  
            double lat1 = from.Y / radToDeg;
            double lon1 = from.X / radToDeg;
            double lat2 = to.Y / radToDeg;
            double lon2 = to.X / radToDeg;   
            bearing = -Math.Atan2(Math.Sin(lon1 - lon2) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(lon1 - lon2));   
            // Moves westward results from (−π, 0) into (π, 2π) so headings are non-negative.
            if (bearing < 0.0)   
            {   
                // 朝向为正   
                bearing += 2.0 * Math.PI;   
            }   
            bearing *= radToDeg;   
            // The cast truncates, so 89.9° becomes 89.
            return (int)bearing; 
        }
    } 
}
