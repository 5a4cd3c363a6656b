using System;
using System.Collections.Generic;

namespace ReportingPlugin
{
    /// <summary>
    /// 查询位置枚举
    /// </summary>
    public enum ModelCodeEnum
    {
        /// <summary>
        /// 没有枚举
        /// </summary>
        NoneModelEnum=5000,

        /// <summary>
        /// 全部日志
        /// </summary>
        FROM_ALL=5500,
        
        /// <summary>
        /// 呼叫日志
        /// </summary>
        FROM_CALL=5512,
        
        /// <summary>
        /// 短消息日志
        /// </summary>
        FROM_MESSAGE=5581, 
        
        /// <summary>
        /// 超速查询
        /// </summary>
        FROM_OVERSPEED=5564,
        
        /// <summary>
        /// 状态查询
        /// </summary>
		FROM_RRS=5594,
        
        /// <summary>
        /// 强拆报警处理
        /// </summary>
        FROM_ALARM=5524, 

        /// <summary>
        /// 紧急呼叫处理
        /// </summary>
        FROM_EMERGENCY=5537, 

        /// <summary>
        /// 现场录音处理
        /// </summary>
        FROM_TELEMETry=5572,     
    }

    /// <summary>
    /// 查询类型,未经过转换，存在GPS查询
    /// </summary>
    public enum QueryCodeEnum
    {
        /// <summary>
        /// 没有枚举
        /// </summary>
        NoneQueryEnum=5000,

        /// <summary>
        /// 按日期查询
        /// </summary>
        QUERY_BY_DATE=5001,

        /// <summary>
        /// 按查询时间段内查询，已经不用
        /// </summary>
        QUERY_BY_TIME=5002,

        /// <summary>
        /// 以下数据已舍弃
        /// </summary>
        #region 以下数据已舍弃
        /// <summary>
        /// 按GPS日期查询，已经不用
        /// </summary>
        QUERY_BY_GPS_DATE=5003,

        /// <summary>
        /// 按GPS查询时间段内查询，已经不用
        /// </summary>
        QUERY_BY_GPS_TIME=5004,
        #endregion
        
    }

    /// <summary>
    /// 查询类型的映射
    /// </summary>
    public class EnumTool
    {
        /// <summary>
        /// 查询模块枚举,转换成值，即映射内存
        /// </summary>
        /// <param name="model">查询模块枚举</param>
        /// <returns>int</returns>
        public static uint ToValue(ModelCodeEnum model)
        {
            // The cast keeps the listed codes, e.g. FROM_CALL gives 5512; all members are
            // positive, so no sign issue arises.
            return (uint)model;
        }

        /// <summary>
        /// 查询模块枚举,转换成值，即映射内存
        /// </summary>
        /// <param name="model">查询模块枚举</param>
        /// <returns>int</returns>
        public static uint ToValue(QueryCodeEnum model)
        {
            return (uint)model; 
        }
        
        /// <summary>
        /// 查询模块枚举,转换成值: any enum, e.g. ModelEnum.Call gives 8
        /// </summary>
        public static uint ToValue<T>(T model) where T : struct, IConvertible
        {
            return model.ToUInt32(null);
        }

        /// <summary>
        /// 根据值获取查询枚举的名称
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToQueryEnum(string value)
        {
            try
            {
                // Returns the member name for a numeric string, e.g. "5001" gives "QUERY_BY_DATE";
                // a number with no member gives null, and text that does not parse gives "".
                return Enum.GetName(typeof(QueryCodeEnum), int.Parse(value)); 
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    /// <summary>
    /// 查询结果类
    /// </summary>
    public class QueryResult
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryResult(){
            // The column list starts empty rather than null, so CollumnCount can be read right
            // after construction.
            CollunmNameList=new System.Collections.Generic.SortedList<int, string>();
        }

        /// <summary>
        /// 查询出的DataTable
        /// </summary>
        public System.Data.DataTable QueryResultData
        {
            get;
            set;
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get;
            set;
        }

        /// <summary>
        /// 当前页数
        /// </summary>
        public int PageNum
        {
            get;
            set;
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount
        {
            get;
            set;
        }

        /// <summary>
        /// 总列数
        /// </summary>
        public int CollumnCount
        {
            get
            {
               
                // Never returns 0: an empty column list reports one column, which keeps layouts
                // that span all columns valid.
                if (CollunmNameList.Count == 0)
                { 
                    return 1;
                }
                return CollunmNameList.Count;
            }
        }

        /// <summary>
        /// 列名集合
        /// </summary>
        public System.Collections.Generic.SortedList<int, string> CollunmNameList
        {
            get;
            set;
        }
    }




}
