/*
 * Converts a 1-based worksheet column number into its letter name.
 */
namespace Valreno.Client.Sys.Common
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// 取得工作表第n列的列名：1为A，26为Z，27为AA，256为IV
        /// </summary>
        public static string ToString(int column)
        {
            string letters = "";
            while (column > 0)
            {
                // The letters use base 26 with no zero digit: 28 gives B, then column 1 gives A,
                // so the result is AB. Zero or a negative number gives "".
                letters = (char)('A' + (column - 1) % 26) + letters;
                column = (column - 1) / 26;
            }
            return letters;
        }
    }
}
