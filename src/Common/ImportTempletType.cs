/*
 * Names the import template kinds; only 资产新增模板 has fields defined.
 */
namespace Valreno.Assets.Client.Common
{
    /// <summary>
    /// 导入模板类型
    /// </summary>
    public enum ImportTempletType
    {
        None = 0,
        资产新增模板 = 1,
        其他业务 = 2
    }
}
