using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    /// 命令中的属性接口
    /// </summary>
    public interface IParamProperty
    {
        /// <summary>
        /// 取得属性名称
        /// </summary>
        /// <returns></returns>
        string GetName();

        /// <summary>
        /// 取得属性值
        /// </summary>
        /// <returns></returns>
        string GetValue();

        /// <summary>
        /// 取得子节点数量
        /// </summary>
        /// <returns></returns>
        int GetChildCount();

        /// <summary>
        /// 按索引取得子节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IParamProperty GetChild(int index);

        /// <summary>
        /// 取得整个子节点列表
        /// </summary>
        /// <returns></returns>
        List<IParamProperty> GetChild();

        /// <summary>
        /// 按子节点名称获取
        /// </summary>
        /// <param name="childName"></param>
        /// <returns></returns>
        List<IParamProperty> GetChild(string childName);

        /// <summary>
        /// 增加子节点
        /// </summary>
        /// <param name="paramProperty"></param>
        void AppendChild(IParamProperty paramProperty);

        /// <summary>
        /// 按子节点名称返回子节点的值
        /// </summary>
        /// <param name="childName"></param>
        /// <returns></returns>
        string GetChildValue(string childName);
    }
}
