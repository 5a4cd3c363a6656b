/*
 * Adds polygon area measurement to the followLine point queue. TotalArea copies the queued points
 * into separate X and Y lists, dropping consecutive repeats and a closing point equal to the
 * first. It then calls CalPolygonArea in geographic mode, with X as longitude and Y as latitude in
 * degrees. That mode sums the spherical angle at every vertex and applies the spherical-excess
 * formula on a sphere of radius 6378000 m. The planar mode uses the shoelace sum instead.
 * FirstPoint and IsMeasureArea are only stored here for callers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace OpenStreetMapPlugin
{
    public class RegionLine:followLine
    {
        private bool _isMeasureArea;
        private PointF _firstPoint;
        public PointF FirstPoint
        {
            get
            {
                return _firstPoint;
            }
            set
            {
                this._firstPoint = value;
            }
        }

        public RegionLine(Color lineColor, int lineWidth):base(lineColor,lineWidth ) 
        {
        }
        public bool IsMeasureArea
        {
            get
            {
                return _isMeasureArea;
            }
            set
            {
                this._isMeasureArea = value;
            }
        }
        /// <summary>
        /// 得到面积
        /// </summary>
        /// <returns></returns>
        public double TotalArea()
        {
            
            try
            {
                ArrayList listX = new ArrayList();
                ArrayList listY = new ArrayList();
                // Reads the queue in insertion order without dequeuing, so the line keeps its
                // points after measuring.
                foreach (object obj in GetPointList)
                {
                    PointF pf = (PointF)obj;
                    // Skips a point equal to the last kept one: (1,2),(1,2),(3,4) gives X [1,3]
                    // and Y [2,4]. A repeated vertex would make a zero-length tangent below and
                    // turn its angle into NaN.
                    if (listX.Count > 0 && (float)listX[listX.Count - 1] == pf.X && (float)listY[listY.Count - 1] == pf.Y)
                    {
                        continue;
                    }
                    listX.Add(pf.X);
                    listY.Add(pf.Y); 
                }
                // A ring closed by repeating its start would otherwise count that vertex twice.
                // The Count > 1 guard stops a lone point from comparing equal to itself and being
                // removed.
                if (listX.Count > 1 && (float)listX[0] == (float)listX[listX.Count - 1] && (float)listY[0] == (float)listY[listY.Count - 1])
                {
                    listX.RemoveAt(listX.Count - 1);
                    listY.RemoveAt(listY.Count - 1);
                }
                //S平方米 
                double S = CalPolygonArea(listX, listY, true);// 由多个点求得的图形面积注意第3个参数，会影响面积大小，一定要注意设置
                return S;
            }
            catch
            {
                // Any exception during copying or calculation, such as a queue item that is not a
                // PointF, is reported as zero area.
                return 0;
            }

        }
        /// <summary>
        /// 由多个点求得的图形面积
        /// </summary>
        /// <param name="PointX">点X坐标集合</param>
        /// <param name="PointY">点Y坐标集合</param>
        /// <param name="bFlag">bFlag为True：按地理坐标系计算，bFlag为false： 按平面坐标系计算</param>
        /// <returns></returns>
        private double CalPolygonArea(ArrayList PointX, ArrayList PointY, bool bFlag)
        {
            double Area = 0.0;
           
            int I = PointX.Count;
            // Fewer than three distinct vertices enclose nothing, so the result is 0.
            if (I > 2)
            {
                if (bFlag)
                {
                    double PI = Math.PI;
                    double j1a = 0.0;
                    double j1o = 0.0;
                    double j2a = 0.0;
                    double j2o = 0.0;
                    double j3a = 0.0;
                    double j3o = 0.0;
                    double j1x = 0.0;
                    double j1y = 0.0;
                    double j1z = 0.0;
                    double j2x = 0.0;
                    double j2y = 0.0;
                    double j2z = 0.0;
                    double j3x = 0.0;
                    double j3y = 0.0;
                    double j3z = 0.0;
                    double d = 0.0;
                    double ma = 0.0;
                    double mb = 0.0;
                    double mc = 0.0;
                    double md = 0.0;
                    double me = 0.0;
                    double mf = 0.0;
                    double mg = 0.0;
                    double mh = 0.0;
                    double mj = 0.0;
                    double mk = 0.0;
                    double ml = 0.0;
                    double mm = 0.0;
                    double mn = 0.0;
                    double mq = 0.0;
                    double mL = 0.0;
                    double S = 0.0;
                    double jarea = 0.0;
                    // Sphere radius in metres, which makes the returned Area square metres.
                    int R = 6378000;
                    for (int i = 0; i < I; i++)
                    {
                        if (i == 0)
                        {
                            j1o = StringToDouble(PointX[I - 1].ToString()) * PI / 180;
                            j1a = StringToDouble(PointY[I - 1].ToString()) * PI / 180;
                            j2o = StringToDouble(PointX[0].ToString()) * PI / 180;
                            j2a = StringToDouble(PointY[0].ToString()) * PI / 180;
                            j3o = StringToDouble(PointX[1].ToString()) * PI / 180;
                            j3a = StringToDouble(PointY[1].ToString()) * PI / 180;
                        }
                        else
                        {
                            if (i == I - 1)
                            {
                                j1o = StringToDouble(PointX[I - 2].ToString()) * PI / 180;
                                j1a = StringToDouble(PointY[I - 2].ToString()) * PI / 180;
                                j2o = StringToDouble(PointX[I - 1].ToString()) * PI / 180;
                                j2a = StringToDouble(PointY[I - 1].ToString()) * PI / 180;
                                j3o = StringToDouble(PointX[0].ToString()) * PI / 180;
                                j3a = StringToDouble(PointY[0].ToString()) * PI / 180;
                            }
                            else
                            {
                                j1o = StringToDouble(PointX[i - 1].ToString()) * PI / 180;
                                j1a = StringToDouble(PointY[i - 1].ToString()) * PI / 180;
                                j2o = StringToDouble(PointX[i].ToString()) * PI / 180;
                                j2a = StringToDouble(PointY[i].ToString()) * PI / 180;
                                j3o = StringToDouble(PointX[i + 1].ToString()) * PI / 180;
                                j3a = StringToDouble(PointY[i + 1].ToString()) * PI / 180;
                            }
                        }
                        // Unit vectors on the sphere, with swapped names: j1x..j1z is the current
                        // vertex (from j2a/j2o), j2x..j2z the previous vertex and j3x..j3z the
                        // next one.
                        j1x = Math.Cos(j2a) * Math.Cos(j2o);
                        j1y = Math.Cos(j2a) * Math.Sin(j2o);
                        j1z = Math.Sin(j2a);
                        j2x = Math.Cos(j1a) * Math.Cos(j1o);
                        j2y = Math.Cos(j1a) * Math.Sin(j1o);
                        j2z = Math.Sin(j1a);
                        j3x = Math.Cos(j3a) * Math.Cos(j3o);
                        j3y = Math.Cos(j3a) * Math.Sin(j3o);
                        j3z = Math.Sin(j3a);
                        // ma and mb rescale each neighbour so its dot product with the current
                        // vertex equals 1. Subtracting the current vertex then leaves mc..me and
                        // mf..mj perpendicular to it, as tangent directions toward the previous
                        // and next vertices.
                        ma = (j1x * j1x + j1y * j1y + j1z * j1z) / (j1x * j2x + j1y * j2y + j1z * j2z);
                        mb = (j1x * j1x + j1y * j1y + j1z * j1z) / (j1x * j3x + j1y * j3y + j1z * j3z);
                        mc = ma * j2x - (j1x); // 'j1与j2构成的向量 
                        md = ma * j2y - j1y;
                        me = ma * j2z - j1z;
                        mf = mb * j3x - j1x; // 'j1与j3构成的向量 
                        mg = mb * j3y - j1y;
                        mj = mb * j3z - j1z;
                        // The cosine of the angle between the two tangent directions; Acos turns
                        // it into the vertex angle d, in the range 0 to π.
                        d = (mf * mc + mg * md + mj * me) / (Math.Sqrt(mf * mf + mg * mg + mj * mj) * Math.Sqrt(mc * mc + md * md + me * me));
                        d = Math.Acos(d);
                        // (mk, ml, mm) is the cross product of the next-direction with the
                        // previous-direction, so it lies along the current vertex vector, pointing
                        // one way or the other.
                        mk = mg * me - mj * md; // 'j1，j2，j3构成平面的法向量的x分量 
                        ml = 0 - (mf * me - mj * mc);
                        mm = mf * md - mg * mc;
                        // Dividing a nonzero component of the normal by the same component of the
                        // vertex gives a signed ratio whose sign shows which way the path turns
                        // here. The code falls back to y and then z when the earlier components
                        // are zero.
                        if ((j1x != 0))
                        {
                            mh = mk / (j1x); // '利用比例求得x的系数 
                        }
                        else
                        {
                            if ((j1y != 0))
                            {
                                mh = ml / (j1y);
                            }
                            else
                            {
                                mh = mm / (j1z);
                            }
                        }
                        // Angles of one turn direction are summed in S and counted in jarea; the
                        // rest go to mn and are counted in mq.
                        if (mh > 0)
                        {
                            S = S + d;
                            jarea = jarea + 1;
                        }
                        else
                        {
                            mn = mn + d;
                            mq = mq + 1;
                        }
                    }
                    // The group that yields the smaller area is taken as interior angles. Each angle in the other group
                    // is replaced by 2π minus that angle.
                    if (S + ((2 * PI) * mq - mn) < 2 * PI * jarea - S + mn)// *逆时针和顺时针情况下，算出来的余量面积是不同的，所以还要具体考察pointx,pointy的储存情况，还有旋转方向（这个与地理测量X,Y方向的定义差异有关的） 
                    {
                        mL = S + ((2 * PI) * mq - mn);
                    }
                    else
                    {
                        mL = 2 * PI * jarea - S + mn;
                    }
                    // Spherical excess: area = (interior angle sum − (I−2)π)·R². For the octant
                    // triangle with three right angles, (3π/2 − π)·R² = πR²/2, one eighth of the
                    // sphere's 4πR².
                    Area = (mL - (I - 2) * PI) * R * R;
                }
                else
                {
                    // Planar shoelace sum, in the units of the input coordinates squared. j trails
                    // i and starts at the last vertex, so the closing edge is included.
                    int i, j;
                    double tmpx1 = 0;
                    double tmpy1 = 0;
                    double tmpx2 = 0;
                    double tmpy2 = 0;
                    double tmparea = 0;
                    j = I - 1;
                    for (i = 0; i < I; i++)
                    {
                        // The boxed floats go through ToString and back through StringToDouble,
                        // rather than being cast, before being used as doubles.
                        tmpx1 = StringToDouble(PointX[j].ToString());
                        tmpy1 = StringToDouble(PointY[j].ToString());
                        tmpx2 = StringToDouble(PointX[i].ToString());
                        tmpy2 = StringToDouble(PointY[i].ToString());
                        // For the unit square (0,0),(1,0),(1,1),(0,1) the terms are 0, 0, 1, 1;
                        // the sum 2 halves to 1. Clockwise order gives −1, and the sign is kept.
                        tmparea = tmpx1 * tmpy2 - tmpx2 * tmpy1;
                        Area += tmparea; // '求总面积 
                        j = i;
                    }
                    Area /= 2;
                }
                return Area;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 将数值型的转换为double
        /// </summary>
        /// <param name="strDouble"></param>
        /// <returns></returns>
        private double StringToDouble(string strDouble)
        {
            try
            {
                // Null or empty text gives 0, and any parse failure also gives 0 through the catch
                // below.
                if (string.IsNullOrEmpty(strDouble))
                {
                    return 0;

                }
                else
                {
                    // Copies the current culture's decimal separator, the one float.ToString used.
                    // Under a comma culture, "1,5" then parses back to 1.5.
                    NumberFormatInfo myNFI = new NumberFormatInfo();
                    myNFI.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                    return double.Parse(strDouble,NumberStyles.Any,myNFI);
                    
                }

            }
            catch { return 0; }
        }
    }
}
