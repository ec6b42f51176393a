/*
 * Hands out a new AssetMainDataService on each call, so callers share no service instance.
 */
using Valreno.Assets.Client.Common.MainDataService;

namespace Valreno.Assets.Client.Common
{
    /// <summary>
    /// 服务接口工厂
    /// </summary>
    public static class WebFactory
    {
        /// <summary>
        /// 取得资产基本数据服务
        /// </summary>
        public static AssetMainDataService Get_MainDataService()
        {
            return new AssetMainDataService();
        }
    }
}
