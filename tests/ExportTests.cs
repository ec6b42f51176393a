/*
 * Checks ExportToExcel and the paged export members of Tools_Common by writing .xls files to fresh
 * folders and reading them back through NPOI sheets. ExportToExcel collects batches through
 * InitData, which returns false with one message when a numeric column holds no number, and
 * SaveToExcel writes a caption row and every collected row. It carries on in a file with "_1"
 * added once MaxRowCount is reached. The paged export is reached by reflection: static fields
 * named by prefix plus export name are set, then Export_WriteExcel_ plus that name is called
 * repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using NPOI.SS.UserModel;
using Valreno.Assets.Client.Common;
using Xunit;

namespace Valreno.Assets.Client.Tools.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// The true fourth argument on Code goes with the locked first column that the text test
        /// expects; Name stays editable.
        /// </summary>
        private static readonly List<SunwaysDataCol> TextColumns = new List<SunwaysDataCol>
        {
            new SunwaysDataCol("Code", "编号", typeof(string), true),
            new SunwaysDataCol("Name", "名称", typeof(string), false)
        };

        /// <summary>
        /// Name is left out, so numeric exports write only Code, Qty and Price; Qty is checked as
        /// an integer and Price as a decimal.
        /// </summary>
        private static readonly List<SunwaysDataCol> NumericColumns = new List<SunwaysDataCol>
        {
            new SunwaysDataCol("Code", "编号", typeof(string), true),
            new SunwaysDataCol("Qty", "数量", typeof(long), false),
            new SunwaysDataCol("Price", "单价", typeof(decimal), false)
        };

        /// <summary>
        /// All four columns are string columns; a row array fills columns from the left, so shorter
        /// arrays leave the rest null.
        /// </summary>
        private static DataSet Batch(params string[][] rows)
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add("Batch");
            foreach (string column in new[] { "Code", "Name", "Qty", "Price" })
                table.Columns.Add(column);
            foreach (string[] row in rows)
                table.Rows.Add(row);
            return ds;
        }

        /// <summary>
        /// Row and column numbers here are one-based: Line(sheet, 2, 3) covers the same row that
        /// NPOI's zero-based GetRow(1) returns.
        /// </summary>
        private static string[] Line(ISheet sheet, int row, int columns)
        {
            return Enumerable.Range(1, columns).Select(column => Ui.Text(sheet, row, column)).ToArray();
        }

        [Fact]
        public void TextExportWritesCaptionsThenEveryBatchAndLocksTheReadOnlyColumn()
        {
            Ui.Run(() =>
            {
                string path = Path.Combine(Ui.NewFolder(), "text.xls");
                ExportToExcel export = new ExportToExcel { FileName = path, Columns = TextColumns };
                string error = null;
                using (Dialogs dialogs = new Dialogs())
                {
                    // Both batches land in one file: A on row 2, B on row 3, C on row 4, with C's
                    // null name read back as null.
                    Assert.True(export.InitData(Batch(new[] { "A", "甲" })));
                    Assert.True(export.InitData(Batch(new[] { "B", "乙" }, new[] { "C", null })));
                    export.SaveToExcel(ref error);
                    Assert.Empty(dialogs.Messages);
                }

                // A successful save sets error to an empty string instead of leaving it null.
                Assert.Equal("", error);
                ISheet sheet = Ui.ReadSheet(path);
                Assert.Equal(new[] { "编号", "名称" }, Line(sheet, 1, 2));
                Assert.Equal(new[] { "A", "甲" }, Line(sheet, 2, 2));
                Assert.Equal(new[] { "C", null }, Line(sheet, 4, 2));
                // The sheet is protected and only the Code cells are locked.
                Assert.True(sheet.Protect);
                Assert.True(sheet.GetRow(1).GetCell(0).CellStyle.IsLocked);
                Assert.False(sheet.GetRow(1).GetCell(1).CellStyle.IsLocked);
            });
        }

        [Fact]
        public void NumericExportWritesNumbersAndGoesOnInANumberedFileAtMaxRowCount()
        {
            Ui.Run(() =>
            {
                string path = Path.Combine(Ui.NewFolder(), "num.xls");
                // MaxRowCount 4 counts the caption row, so the first file holds the captions plus
                // A, B and C, and D starts num_1.xls under its own caption row.
                ExportToExcel export = new ExportToExcel { FileName = path, Columns = NumericColumns, MaxRowCount = 4 };
                string error = null;
                using (Dialogs dialogs = new Dialogs())
                {
                    // Empty numeric strings are written as 0 (row B); 5000000000 is larger than an
                    // int yet is written unchanged.
                    Assert.True(export.InitData(Batch(new[] { "A", "", "2", "1.5" }, new[] { "B", "", "", "" }, new[] { "C", "", "5000000000", "3" })));
                    Assert.True(export.InitData(Batch(new[] { "D", "", "7", "3" })));
                    export.SaveToExcel(ref error);
                    Assert.Empty(dialogs.Messages);
                }

                ISheet first = Ui.ReadSheet(path);
                Assert.Equal(new[] { "编号", "数量", "单价" }, Line(first, 1, 3));
                Assert.Equal(new[] { "A", "2", "1.5" }, Line(first, 2, 3));
                Assert.Equal(new[] { "B", "0", "0" }, Line(first, 3, 3));
                Assert.Equal(new[] { "C", "5000000000", "3" }, Line(first, 4, 3));
                // Qty is written as a numeric cell, not as text.
                Assert.Equal(CellType.Numeric, first.GetRow(1).GetCell(1).CellType);
                Assert.Null(first.GetRow(4));
                // The continuation file takes the base name with "_1" before the extension.
                ISheet next = Ui.ReadSheet(Path.Combine(Path.GetDirectoryName(path), "num_1.xls"));
                Assert.Equal(new[] { "编号", "数量", "单价" }, Line(next, 1, 3));
                Assert.Equal(new[] { "D", "7", "3" }, Line(next, 2, 3));
            });
        }

        /// <summary>
        /// One numeric value is replaced with "x"; InitData returns false and raises a single
        /// message that names the kind of number and quotes the value.
        /// </summary>
        [Theory]
        [InlineData("Qty", "发现错误的整数数据")]
        [InlineData("Price", "发现错误的小数数据")]
        public void ValueThatIsNoNumberInANumericColumnShowsTheErrorAndFails(string column, string error)
        {
            Ui.Run(() =>
            {
                ExportToExcel export = new ExportToExcel { FileName = Path.Combine(Ui.NewFolder(), "bad.xls"), Columns = NumericColumns };
                DataSet batch = Batch(new[] { "A", "", "1", "1" });
                batch.Tables[0].Rows[0][column] = "x";
                using (Dialogs dialogs = new Dialogs())
                {
                    Assert.False(export.InitData(batch));
                    Assert.Contains(error, Assert.Single(dialogs.Messages));
                    Assert.Contains("数据值：x", dialogs.Messages[0]);
                }
            });
        }

        /// <summary>
        /// ExportStringToExcel splits the line on tabs into the first row's cells. A second call
        /// with the same path writes to the name with "_1" added.
        /// </summary>
        [Fact]
        public void StringExportWritesTheTabSeparatedLine()
        {
            string path = Path.Combine(Ui.NewFolder(), "line.xls");
            string error = null;
            ExportToExcel export = new ExportToExcel();

            Assert.True(export.ExportStringToExcel("编号\t名称\t数量", path, ref error));
            Assert.Equal(new[] { "编号", "名称", "数量", null }, Line(Ui.ReadSheet(path), 1, 4));
            Assert.True(export.ExportStringToExcel("资产", path, ref error));
            Assert.Equal("资产", Ui.Text(Ui.ReadSheet(path.Replace(".xls", "_1.xls")), 1, 1));
        }

        /// <summary>
        /// Each case names an export variant. Key is its key column, heading is the caption that
        /// key gets, and title is the two-line heading merged over the first row.
        /// </summary>
        [Theory]
        [InlineData("ProjectNewView_Asset", "AssetID", "资产编号", "工程交资数据查询\r\n实物清单")]
        [InlineData("ProjectNewView_Card", "PreCardID", "卡片编号", "工程交资数据查询\r\n卡片清单")]
        [InlineData("AccountBoth_Asset", "AssetID", "资产编号", "实物台账数据查询\r\n实物清单")]
        [InlineData("AccountBoth_Card", "PreCardID", "卡片编号", "卡片台账数据查询\r\n卡片清单")]
        [InlineData("Account_Asset", "AssetID", "资产编号", "实物台账数据查询\r\n实物清单")]
        [InlineData("Account_Card", "PreCardID", "卡片编号", "卡片台账数据查询\r\n卡片清单")]
        public void PagedExportWritesNumberedFilesOfAtMostTheMaximumRows(string export, string key, string heading, string title)
        {
            Ui.Run(() =>
            {
                // set writes the static field Export_<name>_<export>, so one test body drives all
                // six variants.
                Action<string, object> set = (name, value) => typeof(Tools_Common).GetField("Export_" + name + "_" + export).SetValue(null, value);
                MethodInfo write = typeof(Tools_Common).GetMethod("Export_WriteExcel_" + export);
                DataSet ds = new DataSet();
                DataTable table = ds.Tables.Add("Export");
                foreach (string column in new[] { key, "AssetName", "Memo", "IsWriteExcel" })
                    table.Columns.Add(column);
                // Memo has no caption of its own and appears under its column name; IsWriteExcel
                // starts empty for every row.
                for (int i = 1; i <= 5; i++)
                    table.Rows.Add("K" + i, "名称" + i, "备" + i);
                string prefix = Path.Combine(Ui.NewFolder(), "out");
                set("DataSet", ds);
                set("FileName", prefix);
                set("TotalRecord", 5);
                // With a maximum of 4, each file holds the title, the headings and two data rows,
                // so five rows need three files. The finally block restores 30002 for the other
                // tests.
                Tools_Common.Export_ExcelMaxRow = 4;
                try
                {
                    using (Dialogs dialogs = new Dialogs())
                    {
                        // Three calls write the pages; the fourth, with End set, raises the single
                        // summary of 5 rows in 3 files.
                        for (int call = 0; call < 3; call++)
                            write.Invoke(null, null);
                        set("End", true);
                        write.Invoke(null, null);
                        Assert.Contains("共导出了5条数据\n共生成了3个文件", Assert.Single(dialogs.Messages));
                    }
                }
                finally
                {
                    Tools_Common.Export_ExcelMaxRow = 30002;
                }

                // Every row is marked 已写入 once written, and the variant's workbook field is null
                // after the end.
                Assert.All(table.Rows.Cast<DataRow>(), row => Assert.Equal("已写入", row["IsWriteExcel"]));
                Assert.Null(typeof(Tools_Common).GetField("Export_Excel_" + export).GetValue(null));
                string[][] expected = { new[] { "K1", "K2" }, new[] { "K3", "K4" }, new[] { "K5", null } };
                for (int file = 1; file <= 3; file++)
                {
                    // Files are the prefix plus a one-based number, out1.xls to out3.xls; the
                    // third holds only K5, so its row 4 is empty.
                    ISheet sheet = Ui.ReadSheet(prefix + file + ".xls");
                    Assert.Equal(title, Ui.Text(sheet, 1, 1));
                    // The title cell is merged across the three columns of row 1.
                    Assert.Equal("A1:C1", sheet.GetMergedRegion(0).FormatAsString());
                    Assert.Equal(new[] { heading, "资产名称", "Memo" }, Line(sheet, 2, 3));
                    Assert.Equal(expected[file - 1], new[] { Ui.Text(sheet, 3, 1), Ui.Text(sheet, 4, 1) });
                }
            });
        }
    }
}
