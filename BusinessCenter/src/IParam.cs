using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    /// 由XML命令解析形成的命令对象
    /// </summary>
    public interface IParam
    {
        #region ICmdParam Members

        /// <summary>
        /// 取得命令名称
        /// </summary>
        /// <returns></returns>
        string GetCommandName();

        /// <summary>
        /// 设置命令名称
        /// </summary>
        /// <param name="cmdName"></param>
        void SetCommandName(string cmdName);

        /// <summary>
        /// 取得产品名称
        /// </summary>
        /// <returns></returns>
        string GetProductName();

        /// <summary>
        /// 设置产品名称
        /// </summary>
        /// <param name="productName"></param>
        void SetProductName(string productName);

        /// <summary>
        /// 取得版本
        /// </summary>
        /// <returns></returns>
        string GetVersion();

        /// <summary>
        /// 设置版本
        /// </summary>
        /// <param name="version"></param>
        void SetVersion(string version);

        /// <summary>
        /// 取得命令GUID
        /// </summary>
        /// <returns></returns>
        string GetCommandGUID();

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        /// <param name="guid"></param>
        void SetCommandGUID(string guid);

        /// <summary>
        /// 取得属性个数
        /// </summary>
        /// <returns></returns>
        int GetPropertyCount();

        /// <summary>
        /// 按索引取得属性对象
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IParamProperty GetProperty(int index);

        /// <summary>
        /// 按属性名称取得属性
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        System.Collections.Generic.List<IParamProperty> GetProperty(string paramName);

        /// <summary>
        /// 取得整个属性列表
        /// </summary>
        /// <returns></returns>
        System.Collections.Generic.List<IParamProperty> GetProperty();

        /// <summary>
        /// 增加属性
        /// </summary>
        /// <param name="paramProperty"></param>
        void AddProperty(IParamProperty paramProperty);

        /// <summary>
        /// 取得属性值
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        string GetPropertyValue(string paramName);

        #endregion
    }
}
