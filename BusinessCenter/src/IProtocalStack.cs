using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    ///协议栈接口
    /// </summary>
    public interface IProtocalStack
    {
        /// <summary>
        /// 取得数据缓冲区
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        IParam GetNetBuffer(IBusinessData pData);

        /// <summary>
        /// 解析接收到的数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        IBusinessData Parser(IParam param);

        /// <summary>
        /// 获取支持的命令集
        /// </summary>
        /// <returns></returns>
        List<string> GetSurpportCommand();
    }
}
