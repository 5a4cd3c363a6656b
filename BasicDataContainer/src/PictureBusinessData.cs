/*
 * Carries one piece of a picture transfer: the picture type and the picture data as strings,
 * together with a command name, command GUID, piece number, last-piece flag and socket type. It
 * derives from Equipment and also implements IBasicBusinessData. By default it describes a single
 * final piece numbered 0, with empty strings.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    public class PictureBusinessData : Equipment, IBasicBusinessData
    {
        //命令名称
        private string _commandName = string.Empty;

        //当前分包
        private int _nCurPiece = 0;

        //是否为最后一个数据分片
        private bool _bLastPiece = true;

        /// <summary>
        /// 图片类型
        /// </summary>
        private string _picType = string.Empty;

        /// <summary>
        /// 图片数据
        /// </summary>
        private string _picData = string.Empty;

        /// <summary>
        /// 命令GUID
        /// </summary>
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// TCP Socket类型
        /// </summary>
        public int SocketType { get; set; }

        public PictureBusinessData()
        {
        }

        //获取命令请求名称
        public string GetCommandName()
        {
            return _commandName;
        }

        //获取当前分包
        public int GetCurrentPiece()
        {
            // The piece number is stored as given; nothing here checks that it is in range or in
            // order.
            return _nCurPiece;
        }

        //获取是否为最后一个数据分片
        public bool GetIsLastPiece()
        {
            // Starts as true, so an object whose flag is never set is treated as the final piece.
            return _bLastPiece;
        }
        //获取命令GUID
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        //设置命令请求名称
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;

        }

        //设置当前分包
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }

        //设置是否为最后一个数据分片
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        //设置命令GUID
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// 获取图片类型
        /// </summary>
        /// <returns></returns>
        public string GetPicType()
        {
            return _picType;
        }

        /// <summary>
        /// 设置图片类型
        /// </summary>
        /// <param name="pictype"></param>
        public void SetPicType(string pictype)
        {
            _picType = pictype;
        }

        /// <summary>
        /// 获取图片数据
        /// </summary>
        /// <returns></returns>
        public string GetPicData()
        {
            // Holds only this object's own piece of the data; nothing in this class joins pieces
            // together.
            return _picData;
        }

        /// <summary>
        /// 设置图片数据
        /// </summary>
        /// <param name="picdata"></param>
        public void SetPicData(string picdata)
        {
            _picData = picdata;
        }
    }
}
