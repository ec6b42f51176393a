namespace Valreno.Client.Sys.Common
{
    /// <summary>
    /// 公共提示信息
    /// </summary>
    public static class CommonMessage
    {
        /// <summary>提示信息标题</summary>
        public const string MessageBoxTitle_Message = "提示";

        /// <summary>错误信息标题</summary>
        public const string MessageBoxTitle_Error = "系统错误";
    }
}
