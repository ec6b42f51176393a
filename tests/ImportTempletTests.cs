/*
 * Covers Form_CommonImportTemplet, whose axFramerControl1 holds an Excel workbook to fill, reached
 * directly and through the view-help links of the panel and of Excel_CommonImport. Dialog
 * callbacks first check Ready, which needs a caption in A1 of the active sheet. Values are typed
 * through the DataGridView inside the document control or written straight into sheet cells.
 * Clicking OK hands the filled rows to the caller's DataSet_ImportResult, and saving writes a file
 * that the general import reads back.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Valreno.Assets.Client.Tools.Tests
{
    public class ImportTempletTests
    {
        /// <summary>
        /// Null until the document control has a workbook open, so callers can keep checking it.
        /// </summary>
        private static Excel.Worksheet Sheet(Form_CommonImportTemplet form)
        {
            Excel.Workbook book = form.axFramerControl1.ActiveDocument as Excel.Workbook;
            return book == null ? null : book.ActiveSheet as Excel.Worksheet;
        }

        private static object Cell(Excel.Worksheet sheet, int row, int column)
        {
            return ((Excel.Range)sheet.Cells[row, column]).Value2;
        }

        /// <summary>
        /// True only for a templet form whose active sheet has a value in A1, the first caption
        /// cell.
        /// </summary>
        private static bool Ready(Form form)
        {
            Form_CommonImportTemplet templet = form as Form_CommonImportTemplet;
            return templet != null && Sheet(templet) != null && Cell(Sheet(templet), 1, 1) != null;
        }

        // Types into the document control's grid as a user does; false when the cell refuses typing.
        private static bool Type(DataGridView grid, int row, int column, string text)
        {
            // EndEdit's result is returned, so a cell that rejects the typed value also counts as
            // refused.
            grid.CurrentCell = grid[column, row];
            if (!grid.BeginEdit(false))
                return false;
            grid.EditingControl.Text = text;
            return grid.EndEdit();
        }

        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(row => row[name].ToString()).ToArray();
        }

        [Fact]
        public void TempletBuildsTheSheetTakesTypingAndSavesAFileThatImportReadsBack()
        {
            Ui.Run(() =>
            {
                Form_CommonImportTemplet form = new Form_CommonImportTemplet();
                form.Show();
                Ui.WaitFor(() => Ready(form));
                Excel.Worksheet sheet = Sheet(form);
                string[] captions = { "资产名称", "资产目录", "数量", "原值", "启用日期", "资产编号" };

                // Opened on its own, the templet offers only the asset-addition type.
                Assert.Equal(new object[] { "资产新增模板" }, Ui.Get<ComboBox>(form, "comboBox_OpType").Items.Cast<object>().Select(item => item.ToString()));
                // Row 1 holds the six captions and hidden row 2 holds field names, starting with
                // AssetName; data starts at row 3.
                Assert.Equal(captions, Enumerable.Range(1, 6).Select(c => Cell(sheet, 1, c)));
                Assert.Equal("AssetName", Cell(sheet, 2, 1));
                Assert.True((bool)((Excel.Range)sheet.Cells[2, 1]).EntireRow.Hidden);
                DataGridView grid = (DataGridView)form.axFramerControl1.Controls[0];
                // The grid skips the hidden row, so grid row 0 is the caption row and grid row 1
                // is sheet row 3. Captions and column 6, the asset number, refuse typing.
                Assert.False(Type(grid, 0, 0, "标题"));
                Assert.False(Type(grid, 1, 5, "A-1"));
                Assert.True(Type(grid, 1, 0, "办公楼"));
                Assert.True(Type(grid, 1, 2, "3"));
                Assert.Equal("办公楼", Cell(sheet, 3, 1));

                string path = Path.Combine(Ui.NewFolder(), "templet.xls");
                SaveFileDialog save = Ui.Get<SaveFileDialog>(form, "saveFileDialog1");
                // The callback fills the save dialog's name box and clicks its save button. The
                // help link's message comes first and pairs captions with field names.
                using (Dialogs dialogs = new Dialogs(onForm: dialog =>
                {
                    Ui.Get<ComboBox>(save, "fileNameComboBox").Text = path;
                    Ui.Get<Button>(save, "openSaveButton").PerformClick();
                    return true;
                }))
                {
                    Ui.Link(form, "linkLabel_Help");
                    Ui.Click(form, "button_SaveToFile");
                    Assert.Contains("资产名称（AssetName", dialogs.Messages[0]);
                    Assert.Equal("已成功保存到文件！", dialogs.Messages[1]);
                }
                form.Close();

                // Reading the saved file back gives the captions as fieldChinaName and the hidden
                // row's names as column names, with Quantity as "3".
                Excel_CommonImport import = new Excel_CommonImport();
                import.Show();
                Ui.Get<TextBox>(import, "textBox_FilePath").Text = path;
                using (new Dialogs())
                    Ui.Click(import, "button_StartImport");
                Assert.Equal(captions, Ui.Get<IList<string>>(import, "fieldChinaName"));
                DataTable imported = import.DataSet_ImportResult.Tables[0];
                Assert.Equal("AssetName", imported.Columns[0].ColumnName);
                Assert.Equal(new[] { "办公楼" }, Column(imported, "AssetName"));
                Assert.Equal(new[] { "3" }, Column(imported, "Quantity"));
                import.Close();
            });
        }

        [Fact]
        public void PanelLinkOpensThePresetTempletAndShowsTheTypedRows()
        {
            Ui.Run(() =>
            {
                (Form host, Panel_CommonImport panel) = CommonImportTests.ShowPanel();
                bool presetOnly = false, stayedOpen = false;
                // Questions starting with 是否 get No, so nothing is saved to a file; every other
                // message gets OK.
                using (Dialogs dialogs = new Dialogs(text => text.StartsWith("是否") ? DialogResult.No : DialogResult.OK, form =>
                {
                    if (!Ready(form))
                        return false;
                    ComboBox type = Ui.Get<ComboBox>(form, "comboBox_OpType");
                    // From the panel the type box is disabled and holds only the panel's preset
                    // type.
                    presetOnly = !type.Enabled && type.Items.Count == 1;
                    // The first OK, with no data yet, asks the save question and then 请填写导入数据 and
                    // leaves the form open. The handler then fills cells and clicks OK again,
                    // which asks the save question a second time.
                    Ui.Click(form, "button_Ok");
                    stayedOpen = form.Visible;
                    Excel.Worksheet sheet = Sheet((Form_CommonImportTemplet)form);
                    // Rows 3 and 4 are the first two data rows; columns 3 and 4 come back as
                    // Quantity and OriginalValue.
                    sheet.Cells[3, 1] = "甲楼";
                    sheet.Cells[3, 3] = "2";
                    sheet.Cells[4, 1] = "乙楼";
                    sheet.Cells[4, 4] = "1.5";
                    Ui.Click(form, "button_Ok");
                    return true;
                }))
                {
                    Ui.Link(panel, "linkLabel_ViewHelp");
                    Assert.Equal(new[] { "是否将模板和数据保存到文件？ \n", "请填写导入数据！", "是否将模板和数据保存到文件？ \n" }, dialogs.Messages);
                }
                Assert.True(presetOnly);
                Assert.True(stayedOpen);
                DataTable rows = panel.DataSet_ImportResult.Tables[0];
                Assert.Equal(new[] { "甲楼", "乙楼" }, Column(rows, "AssetName"));
                Assert.Equal(new[] { "2", "1.5" }, new[] { rows.Rows[0]["Quantity"], rows.Rows[1]["OriginalValue"] });
                Assert.Equal(2, Ui.Get<DataGridView>(panel, "dataGridView_ImportResult").Rows.Count);
                host.Close();
            });
        }

        [Fact]
        public void TypedDataSkipsRowsWithoutTheKeyColumnAndFillsEmptyCellsWithTheirTypesDefault()
        {
            Ui.Run(() =>
            {
                Excel_CommonImport import = new Excel_CommonImport();
                import.Show();
                using (new Dialogs(text => DialogResult.No, form =>
                {
                    if (!Ready(form))
                        return false;
                    Excel.Worksheet sheet = Sheet((Form_CommonImportTemplet)form);
                    // Row 4 has a catalogue code but no asset name, so it is dropped; rows 3 and 5
                    // keep their empty cells filled with defaults.
                    sheet.Cells[3, 1] = "甲楼";
                    sheet.Cells[4, 2] = "01.02";
                    sheet.Cells[5, 1] = "丙楼";
                    sheet.Cells[5, 5] = "2020-1-1";
                    Ui.Click(form, "button_Ok");
                    return true;
                }))
                    Ui.Link(import, "linkLabel_ViewHelp");

                DataTable rows = import.DataSet_ImportResult.Tables[0];
                Assert.Equal(new[] { "甲楼", "丙楼" }, Column(rows, "AssetName"));
                // Row 3 has only a name, so its other fields fall back to their type's defaults:
                // empty catalogue, "0" quantity, "0" original value, "1900-1-1" start date and
                // empty asset number.
                Assert.Equal(new object[] { "", "0", "0", "1900-1-1", "" }, rows.Rows[0].ItemArray.Skip(1));
                Assert.Equal("2020-1-1", rows.Rows[1]["StartDate"]);
                Assert.Equal(2, Ui.Get<DataGridView>(import, "dataGridView_ImportResult").Rows.Count);
                import.Close();
            });
        }
    }
}
