/*
 * Carries a width for the main left view and implements IBusinessData itself, keeping its own
 * command name, command GUID and socket type in private fields instead of inheriting them.
 */
using System;

namespace BusinessCenter
{
    public class MainLeftViewFoldBusinessData : IBusinessData
    {
        /// <summary>
        /// Defaults to 0 and changes only through the SocketType setter.
        /// </summary>
        private Int32 _socketType = 0;

        /// <summary>
        /// Starts empty, so a command name must be set through SetCommandName before it identifies
        /// anything.
        /// </summary>
        private String _cmdName = String.Empty;

        private String _cmdGuid = String.Empty;

        /// <summary>
        /// Width used when the parameterless constructor runs; the int constructor replaces it, and
        /// neither constructor checks the value, so zero or negative widths are stored as given.
        /// </summary>
        private int _width = 282;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MainLeftViewFoldBusinessData()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="width"></param>
        public MainLeftViewFoldBusinessData(int width)
        {

            _width = width;
        }



        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        #region IBusinessData成员

        /// <summary>
        /// 获取命令名称
        /// </summary>
        /// <returns></returns>
        public String GetCommandName()
        {
            return _cmdName;
        }

        /// <summary>
        /// 设置命令名称
        /// </summary>
        public void SetCommandName(String cmdName)
        {
            _cmdName = cmdName;
        }

        /// <summary>
        /// 获取命令GUID
        /// </summary>
        public String GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        public void SetCommandGUID(String guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// 设置运行模式
        /// </summary>
        public Int32 SocketType
        {
            get
            {
                return _socketType;
            }
            set
            {
                _socketType = value;
            }
        }

        #endregion
    }
}
