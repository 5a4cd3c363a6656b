using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 基础的业务数据接口
    /// 所有要处理的业务数据需继承该接口
    /// </summary>
    public interface IBasicBusinessData:IBusinessData
    {
        /// <summary>
        /// 获取当前总片数(从0开始)
        /// </summary>
        /// <returns></returns>
        int GetCurrentPiece();
        /// <summary>
        /// 设置当前总片数(从0开始)
        /// </summary>
        /// <param name="curPiece"></param>
        void SetCurrentPiece(int curPiece);
        /// <summary>
        /// 判定是否是最后一片
        /// </summary>
        /// <returns></returns>
        bool GetIsLastPiece();
        /// <summary>
        /// Set to true on the final piece so the receiver knows the sequence is complete.
        /// </summary>
        void SetIsLastPiece(bool isLastPiece);
    }
}
