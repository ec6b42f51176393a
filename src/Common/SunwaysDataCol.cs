/*
 * Describes one data column by field name, display caption, .NET type and read-only flag, as used
 * by the export lists and import templates. The constructor copies its four arguments, and each
 * can be changed afterwards.
 */
using System;

namespace Valreno.Assets.Client.Common
{
    /// <summary>
    /// 数据列定义：字段名、中文标题、数据类型、是否只读
    /// </summary>
    public class SunwaysDataCol
    {
        public SunwaysDataCol(string dataFiledName, string caption, Type dataType, bool isReadOnly)
        {
            DataFiledName = dataFiledName;
            Caption = caption;
            DataType = dataType;
            IsReadOnly = isReadOnly;
        }

        public string DataFiledName { get; set; }
        public string Caption { get; set; }
        public Type DataType { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
