/*
 * Holds the column definitions used for asset exports and the field lists of import templates. It
 * turns a template type into a field list, a field DataSet or a help text. GetImportTempletFields
 * feeds both ImportTempletFields_DataSet and GetImportTemplet_Message, so a field added there
 * shows in both. The help text treats the first field as the worksheet's key column. The column
 * lists are static List instances, so a change made by one caller is seen by every other caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Valreno.Assets.Client.Common
{
    /// <summary>
    /// 公共变量：导出的列定义与导入模板的字段定义
    /// </summary>
    public static class CommonVaribale
    {
        /// <summary>资产数据导出列</summary>
        public static List<SunwaysDataCol> AssetDataCols = new List<SunwaysDataCol>
        {
            new SunwaysDataCol("AssetID", "资产编号", typeof(string), true),
            new SunwaysDataCol("AssetName", "资产名称", typeof(string), false),
            new SunwaysDataCol("CatalogID", "资产目录", typeof(string), false),
            new SunwaysDataCol("Quantity", "数量", typeof(int), false),
            new SunwaysDataCol("OriginalValue", "原值", typeof(decimal), false),
            new SunwaysDataCol("StartDate", "启用日期", typeof(DateTime), false)
        };

        /// <summary>工程交资、台账导出的资产与卡片列标题</summary>
        public static List<SunwaysDataCol> AssetDataCols_ProjectNew = new List<SunwaysDataCol>
        {
            new SunwaysDataCol("AssetID", "资产编号", typeof(string), true),
            new SunwaysDataCol("PreCardID", "卡片编号", typeof(string), true),
            new SunwaysDataCol("AssetName", "资产名称", typeof(string), false),
            new SunwaysDataCol("ProjectName", "工程名称", typeof(string), false),
            new SunwaysDataCol("Quantity", "数量", typeof(int), false),
            new SunwaysDataCol("OriginalValue", "原值", typeof(decimal), false)
        };

        /// <summary>
        /// 列表中是否有该字段的列，有则由caption返回其标题
        /// </summary>
        public static bool IsExist_Column(List<SunwaysDataCol> cols, string columnName, ref string caption)
        {
            // Names are compared after upper-casing both, so "assetid" finds AssetID. The first
            // match wins, and caption keeps its old value when nothing matches.
            foreach (SunwaysDataCol col in cols)
            {
                if (col.DataFiledName.ToUpper() == columnName.ToUpper())
                {
                    caption = col.Caption;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 导入模板的字段；第一个字段为工作表的关键列，必须可编辑
        /// </summary>
        public static List<SunwaysDataCol> GetImportTempletFields(ImportTempletType type)
        {
            List<SunwaysDataCol> fields = new List<SunwaysDataCol>();
            // Only 资产新增模板 has fields. None, 其他业务 and any other value give an empty list, which
            // GetImportTemplet_Message reports as 未定义模板.
            if (type == ImportTempletType.资产新增模板)
            {
                // AssetName comes first because the help text names the first field as column A,
                // whose empty rows are not imported. AssetID comes last and is read-only.
                fields.Add(new SunwaysDataCol("AssetName", "资产名称", typeof(string), false));
                fields.Add(new SunwaysDataCol("CatalogID", "资产目录", typeof(string), false));
                fields.Add(new SunwaysDataCol("Quantity", "数量", typeof(int), false));
                fields.Add(new SunwaysDataCol("OriginalValue", "原值", typeof(decimal), false));
                fields.Add(new SunwaysDataCol("StartDate", "启用日期", typeof(DateTime), false));
                fields.Add(new SunwaysDataCol("AssetID", "资产编号", typeof(string), true));
            }
            return fields;
        }

        /// <summary>
        /// 模板字段表：Order、ChineseFieldName、EnglishFieldName、IsLocked（只读为"1"）、DataType（类型全名）
        /// </summary>
        public static DataSet ImportTempletFields_DataSet(List<SunwaysDataCol> fields)
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add("ImportTempletFields");
            table.Columns.Add("Order", typeof(int));
            table.Columns.Add("ChineseFieldName");
            table.Columns.Add("EnglishFieldName");
            table.Columns.Add("IsLocked");
            table.Columns.Add("DataType");
            // Order is the 1-based position. IsLocked holds the text "1" or "0", and DataType
            // holds the full type name, for example System.Decimal for OriginalValue.
            for (int i = 0; i < fields.Count; i++)
                table.Rows.Add(i + 1, fields[i].Caption, fields[i].DataFiledName, fields[i].IsReadOnly ? "1" : "0", fields[i].DataType.FullName);
            return ds;
        }

        /// <summary>
        /// 导入模板的帮助说明
        /// </summary>
        public static string GetImportTemplet_Message(ImportTempletType type)
        {
            List<SunwaysDataCol> fields = GetImportTempletFields(type);
            // Returning here keeps fields[0] below from throwing on an empty list.
            if (fields.Count == 0)
                return "未定义模板！";
            StringBuilder s = new StringBuilder(type.ToString() + "导入说明：\n----------------------\n");
            s.Append("１、第１行为中文字段名称，第２行（隐藏）为英文字段名称，均不能修改！\n");
            s.Append("２、从第３行开始填写导入数据，第Ａ列（" + fields[0].Caption + "）为空的行不导入！\n");
            s.Append("３、第Ａ列连续１０行为空时，视为数据结束！\n");
            s.Append("４、空单元格按类型取默认值：数字为0，日期为1900-1-1！\n");
            s.Append("５、字段：\n");
            foreach (SunwaysDataCol field in fields)
                s.Append("   " + field.Caption + "（" + field.DataFiledName + "，" + field.DataType.Name + (field.IsReadOnly ? "，只读" : "") + "）\n");
            return s.ToString();
        }
    }
}
