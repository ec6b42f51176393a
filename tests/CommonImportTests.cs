/*
 * Exercises the general Excel import as the Excel_CommonImport dialog and as Panel_CommonImport
 * hosted on a plain form. A good sheet has captions in row 1, English field names in row 2 and
 * data below. Both hosts must show the rows sorted by code while DataSet_ImportResult keeps sheet
 * order. BadSheets pairs each malformed layout with a part of the message it must raise, once for
 * each host. The theory expects exactly one message and an empty grid.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Valreno.Assets.Client.Common;
using Xunit;

namespace Valreno.Assets.Client.Tools.Tests
{
    public class CommonImportTests
    {
        /// <summary>
        /// "B2" before "A1" shows that the grid sorts and the data set does not. The null-code row
        /// shows that rows without the first field are dropped. The rows without a quantity show as
        /// empty cells.
        /// </summary>
        private static string GoodSheet()
        {
            object[][] rows =
            {
                new object[] { "编号", "名称", "数量" },
                new object[] { "Code", "Name", "Qty" },
                new object[] { "B2", "乙", 2.0 },
                new object[] { "A1", "甲", 1.0 },
                new object[] { null, "无编号" },
                new object[] { "C3", "丙" }
            };
            // Ten blank rows in a row still do not end the data.
            return Ui.Xls("import.xls", rows.Concat(Enumerable.Repeat(new object[0], 10)).Concat(new[] { new object[] { "D4", "丁" } }).ToArray());
        }

        /// <summary>
        /// Joins each grid row's formatted cell values with commas, so 1.0 reads "1" and a missing
        /// value leaves an empty field, as in "C3,丙,".
        /// </summary>
        private static string[] GridRows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(row => string.Join(",", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.FormattedValue))).ToArray();
        }

        /// <summary>
        /// The grid rows in code order, without the code-less row, with D4 present after the run of
        /// blank rows.
        /// </summary>
        private static readonly string[] Expected = { "A1,甲,1", "B2,乙,2", "C3,丙,", "D4,丁," };

        [Fact]
        public void DialogImportsTheSheetAndHandsTheRowsBackOnOk()
        {
            Ui.Run(() =>
            {
                string path = GoodSheet();
                string[] shown = null, headers = null;
                Excel_CommonImport dialog = new Excel_CommonImport();
                DialogResult result;
                // The import is driven from inside the callback because ShowDialog does not return
                // until the dialog closes, which clicking OK does here.
                using (new Dialogs(onForm: form =>
                {
                    Ui.Get<TextBox>(dialog, "textBox_FilePath").Text = path;
                    Ui.Click(dialog, "button_StartImport");
                    DataGridView grid = Ui.Get<DataGridView>(dialog, "dataGridView_ImportResult");
                    shown = GridRows(grid);
                    headers = grid.Columns.Cast<DataGridViewColumn>().Select(column => column.HeaderText).ToArray();
                    Ui.Click(dialog, "button_OK");
                    return true;
                }))
                    result = dialog.ShowDialog();

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Expected, shown);
                Assert.Equal(new[] { "编号", "名称", "数量" }, headers);
                // The returned table uses the row-2 names as column names and keeps sheet order,
                // whereas the grid headers above are the row-1 captions.
                Assert.Equal(new[] { "B2", "A1", "C3", "D4" }, dialog.DataSet_ImportResult.Tables[0].Rows.Cast<DataRow>().Select(row => row["Code"]));
            });
        }

        /// <summary>
        /// Puts a panel set to the asset-addition templet type on a new shown form; the templet
        /// tests reuse it.
        /// </summary>
        internal static (Form, Panel_CommonImport) ShowPanel()
        {
            Form host = new Form();
            Panel_CommonImport panel = new Panel_CommonImport();
            panel.OpType = ImportTempletType.资产新增模板;
            panel.Dock = DockStyle.Fill;
            host.Controls.Add(panel);
            host.Show();
            return (host, panel);
        }

        [Fact]
        public void PanelImportsTheSheetAndShowsItsFormat()
        {
            Ui.Run(() =>
            {
                (Form host, Panel_CommonImport panel) = ShowPanel();
                Ui.Get<TextBox>(panel, "textBox_FilePath").Text = GoodSheet();
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(panel, "button_StartImport");
                    // The scope expects exactly one message in total, so the import itself must
                    // raise none and the format link raises the one.
                    Ui.Link(panel, "linkLabel_ExcelMode");
                    Assert.StartsWith("通用Excel导入文件格式", Assert.Single(dialogs.Messages));
                }
                Assert.Equal(Expected, GridRows(Ui.Get<DataGridView>(panel, "dataGridView_ImportResult")));
                // Four data rows, because the row without a code is dropped.
                Assert.Equal(4, panel.DataSet_ImportResult.Tables[0].Rows.Count);
                host.Close();
            });
        }

        /// <summary>
        /// Each bad sheet is added twice, for the dialog and for the panel. They give a repeated
        /// field name in row 2, more captions than names, a field name of 255 characters, a missing
        /// caption, a blank name, and null rows for a missing file.
        /// </summary>
        public static TheoryData<bool, object[][], string> BadSheets()
        {
            TheoryData<bool, object[][], string> data = new TheoryData<bool, object[][], string>();
            foreach (bool panel in new[] { false, true })
            {
                data.Add(panel, new[] { new object[] { "编号", "名称" }, new object[] { "Code", "Code" }, new object[] { "A", "B" } }, "第２行的英文字段名有重复");
                data.Add(panel, new[] { new object[] { "编号", "名称", "数量" }, new object[] { "Code", "Name" }, new object[] { "A", "B" } }, "数量不等");
                data.Add(panel, new[] { new object[] { "编号", "名称" }, new object[] { "Code", new string('F', 255) } }, "英文字段名太长");
                data.Add(panel, new[] { new object[] { null, "名称" }, new object[] { "Code" } }, "第１行没有填写中文字段名称");
                data.Add(panel, new[] { new object[] { "编号" }, new object[] { " " } }, "第２行没有填写英文字段名称");
                data.Add(panel, null, "指定的导入文件不存在");
            }
            return data;
        }

        [Theory]
        [MemberData(nameof(BadSheets))]
        public void BadSheetShowsOneMessageAndLeavesTheGridEmpty(bool panel, object[][] rows, string error)
        {
            Ui.Run(() =>
            {
                Form host;
                Control owner;
                if (panel)
                    (host, owner) = ShowPanel();
                else
                {
                    host = new Excel_CommonImport();
                    owner = host;
                    host.Show();
                }
                // A null rows value points at a path that is never written, which gives the
                // not-found case.
                Ui.Get<TextBox>(owner, "textBox_FilePath").Text = rows == null ? "/tmp/none.xls" : Ui.Xls("bad.xls", rows);
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(owner, "button_StartImport");
                    Assert.Contains(error, Assert.Single(dialogs.Messages));
                }
                Assert.Empty(Ui.Get<DataGridView>(owner, "dataGridView_ImportResult").Rows);
                host.Close();
            });
        }
    }
}
