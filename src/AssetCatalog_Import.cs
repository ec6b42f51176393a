/*
 * Imports an asset catalog from the first worksheet of an .xls file through Excel automation,
 * shows it as a tree, and passes the whole table to the main data service to be saved. The Load
 * handler builds the empty nine-column table in ds. The import button checks the path, runs
 * ImportExcel inside a WaitingForm, and then binds the tree to that table. ImportExcel turns each
 * spreadsheet row into one catalog row whose dotted id is built from the codes of the rows above
 * it, and it clears ds on any error. The save handlers go ahead only when ds holds rows and the
 * user confirms, and they then run SaveData or SaveDataMore in a WaitingForm.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Valreno.Client.Sys.Common;

using Valreno.Assets.Client.Common;
using Valreno.Assets.Client.Common.MainDataService;

namespace Valreno.Assets.Client.Tools
{
    public partial class AssetCatalog_Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// 资产基本数据接口
        /// </summary>
        private AssetMainDataService assetmainWeb = WebFactory.Get_MainDataService();

        /// <summary>
        /// One Excel application object, created in the constructor and reused by every import;
        /// CloseExcel closes its workbooks after each one.
        /// </summary>
        private Excel.Application m_xlsApp = null;
        /// <summary>
        /// Holds the imported catalog in Tables[0]. Load replaces this instance with one that has
        /// the column schema, and ImportExcel, the tree binding and both save methods all work on
        /// that table.
        /// </summary>
        private DataSet ds = new DataSet();

        public AssetCatalog_Import()
        {
            InitializeComponent();
            m_xlsApp = new Excel.ApplicationClass();
        }

        /// <summary>
        /// 关闭已打开的Excel工作簿
        /// </summary>
        private void CloseExcel()
        {
            // Every exception is swallowed, so a failure while closing never escapes ImportExcel's
            // finally block.
            try
            {
                foreach (Excel.Workbook wk in m_xlsApp.Workbooks)
                {
                    // Missing.Value leaves each optional COM argument of Close at its default.
                    wk.Close(Missing.Value, Missing.Value, Missing.Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 从Excel文件提取数据
        /// </summary>
        private void ImportExcel()
        {
            // The click handler has already checked that this path exists and ends in .xls before
            // this method runs.
            string fn = textBox_FielPath.Text.Trim();
            Excel.Workbooks wbs = this.m_xlsApp.Workbooks;
            Excel.Workbook wb = null;
            Excel.Worksheet sht = null;
            try
            {
                // Only the file name is given; the remaining optional arguments are Missing.Value.
                wb = wbs.Open(fn,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value);
                // A workbook with no sheets leaves ds holding the previous import's rows, because
                // the clear below has not run yet; the finally block still closes the workbook.
                if (wb.Worksheets.Count == 0)
                    return;
                // Excel collections are 1-based, so index 1 is the first worksheet, and it is the
                // only one read.
                sht = wb.Worksheets[1] as Excel.Worksheet;
                // A new import replaces the rows of the one before.
                ds.Clear();

                // Row 1 is the header and is never read.
                int iRow = 2;    //第二行开始
                int iColumn = 1;    //从第一列开始
                bool bHasCode = false;
                // Counts consecutive rows with no code; it is reset whenever a code is found.
                int iNullCount = 0;    //空行计数
                string sCodeCell = "", sCell = "";
                // These five hold the full dotted id of the latest row at each level and are the
                // only link between rows. A row takes the id of the level above as its parent, and
                // setting a level clears every level below it.
                string sClassID = "";     //类编号
                string sItemID = "";      //项编号
                string sSubItemID = "";   //目编号
                string sSectionID = "";   //节编号
                string sPointID = "";     //点编号
                string sCatalogID = "";
                string sCatalogName = "";
                string sUpCatalogID = "";
                int iLevel = 0;
                string CatalogLevelName = "";
                string MeasureUnit = "";
                int YearsOfDepreciation = 0;
                string CheckType = "";
                string Remark = "";
                string sValue = "";
                Excel.Range range;
                DataRow dr = null;

                iNullCount = 0;
                // Each pass handles one spreadsheet row; the loop ends only through the blank-row
                // limit, an error return or an exception.
                while (true)
                {
                    bHasCode = false;

                    // Codes sit in the odd columns 1, 3, 5, 7 and 9, one per level, each followed
                    // by its name in the next column. The scan stops at the first non-blank code,
                    // so when a row has codes at several levels only the leftmost is used; a cell
                    // holding only spaces counts as blank.
                    for (iColumn = 1; iColumn <= 9; iColumn += 2)
                    {
                        // The address is CommonFunction.ToString of the column number followed by
                        // the row number, and it is handed to get_Range.
                        sCodeCell = CommonFunction.ToString(iColumn) + iRow.ToString();
                        range = sht.get_Range(sCodeCell, Type.Missing);
                        // Value2 is null for an empty cell.
                        if (range.Value2 != null)
                        {
                            sValue = range.Value2.ToString().Trim();
                            if (sValue.Length > 0)
                            {
                                bHasCode = true;
                                iNullCount = 0;
                                sCatalogID = sValue;
                                // One-character codes get a leading zero, so 5 becomes 05, while
                                // 12 stays 12.
                                if (sCatalogID.Length < 2)
                                    sCatalogID = "0" + sCatalogID;

                                sCell = CommonFunction.ToString(iColumn + 1) + iRow.ToString();
                                range = sht.get_Range(sCell, Type.Missing);
                                if (range.Value2 != null)
                                {
                                    sValue = range.Value2.ToString().Trim();
                                    sCatalogName = sValue;

                                    // Worked example: a class row with code 1 gives 01; an item
                                    // row below it with code 3 gives 01.03 with parent 01; a
                                    // sub-item row with code 12 then gives 01.03.12 with parent
                                    // 01.03 and level 3.
                                    switch (iColumn)
                                    {
                                        // A class has no parent, so its UPCATALOGID is empty. It
                                        // also clears every lower level, so the next row must be a
                                        // class or an item.
                                        case 1:
                                            sUpCatalogID = "";
                                            iLevel = 1;
                                            CatalogLevelName = "类";
                                            sClassID = sCatalogID;
                                            sItemID = "";
                                            sSubItemID = "";
                                            sSectionID = "";
                                            sPointID = "";
                                            break;
                                        // An item needs a class from an earlier row; otherwise the
                                        // whole import is discarded, not just this row.
                                        case 3:
                                            if (sClassID.Length <= 0)
                                            {
                                                MessageBox.Show("导入内容错误！\n第" + iRow.ToString() + "行为“项”，没有对应的“类”！\n请检查更改后重新导入！",
                                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                ds.Clear();
                                                return;
                                            }
                                            sUpCatalogID = sClassID;
                                            iLevel = 2;
                                            CatalogLevelName = "项";
                                            sItemID = sClassID + "." + sCatalogID;
                                            sSubItemID = "";
                                            sSectionID = "";
                                            sPointID = "";
                                            sCatalogID = sItemID;
                                            break;
                                        // Same pattern one level down: a sub-item needs an item
                                        // above it and clears the section and point levels.
                                        case 5:
                                            if (sItemID.Length <= 0)
                                            {
                                                MessageBox.Show("导入内容错误！\n第" + iRow.ToString() + "行为“目”，没有对应的“项”！\n请检查更改后重新导入！",
                                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                ds.Clear();
                                                return;
                                            }
                                            sUpCatalogID = sItemID;
                                            iLevel = 3;
                                            CatalogLevelName = "目";
                                            sSubItemID = sItemID + "." + sCatalogID;
                                            sSectionID = "";
                                            sPointID = "";
                                            sCatalogID = sSubItemID;
                                            break;
                                        case 7:
                                            if (sSubItemID.Length <= 0)
                                            {
                                                MessageBox.Show("导入内容错误！\n第" + iRow.ToString() + "行为“节”，没有对应的“目”！\n请检查更改后重新导入！",
                                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                ds.Clear();
                                                return;
                                            }
                                            sUpCatalogID = sSubItemID;
                                            iLevel = 4;
                                            CatalogLevelName = "节";
                                            sSectionID = sSubItemID + "." + sCatalogID;
                                            sPointID = "";
                                            sCatalogID = sSectionID;
                                            break;
                                        // A point is the lowest level, so nothing is cleared, and
                                        // several point rows in a row all share the same section
                                        // as their parent.
                                        case 9:
                                            if (sSectionID.Length <= 0)
                                            {
                                                MessageBox.Show("导入内容错误！\n第" + iRow.ToString() + "行为“点”，没有对应的“节”！\n请检查更改后重新导入！",
                                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                ds.Clear();
                                                return;
                                            }
                                            sUpCatalogID = sSectionID;
                                            iLevel = 5;
                                            CatalogLevelName = "点";
                                            sPointID = sSectionID + "." + sCatalogID;
                                            sCatalogID = sPointID;
                                            break;
                                    }

                                    // Columns 11 to 14 hold the unit, depreciation, ABC class and
                                    // remark. They are read the same way whatever level the code
                                    // was in, and an empty cell becomes an empty string or 0.
                                    sCell = CommonFunction.ToString(11) + iRow.ToString();
                                    range = sht.get_Range(sCell, Type.Missing);
                                    if (range.Value2 != null)
                                        MeasureUnit = range.Value2.ToString().Trim();
                                    else
                                        MeasureUnit = "";

                                    sCell = CommonFunction.ToString(12) + iRow.ToString();
                                    range = sht.get_Range(sCell, Type.Missing);
                                    if (range.Value2 != null)
                                    {
                                        sValue = range.Value2.ToString().Trim();
                                        try
                                        {
                                            // The text of a numeric cell such as 10 converts to
                                            // 10; text like 10.5 or abc throws, and the value
                                            // falls back to 0 instead of ending the import.
                                            YearsOfDepreciation = Convert.ToInt32(sValue);
                                        }
                                        catch
                                        {
                                            YearsOfDepreciation = 0;
                                        }
                                    }
                                    else
                                        YearsOfDepreciation = 0;

                                    sCell = CommonFunction.ToString(13) + iRow.ToString();
                                    range = sht.get_Range(sCell, Type.Missing);
                                    if (range.Value2 != null)
                                        CheckType = range.Value2.ToString().Trim();
                                    else
                                        CheckType = "";

                                    sCell = CommonFunction.ToString(14) + iRow.ToString();
                                    range = sht.get_Range(sCell, Type.Missing);
                                    if (range.Value2 != null)
                                        Remark = range.Value2.ToString().Trim();
                                    else
                                        Remark = "";
                                }
                                else
                                {
                                    // A code without a name rejects the whole file, and the
                                    // message names the name column, iColumn + 1.
                                    MessageBox.Show("导入内容错误！\n第" + iRow.ToString() + "行第" + Convert.ToString(iColumn + 1) + "列缺少名称！\n请检查更改后重新导入！",
                                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    ds.Clear();
                                    return;
                                }
                                // Leaves the column scan once a code has been handled, so the
                                // later code columns of this row are ignored.
                                break;
                            }
                        }
                    }
                    // A row counts as blank when none of the five code columns has a value, even
                    // if other cells are filled.
                    if (!bHasCode)
                    {
                        // Because the check comes before the increment, nine blank rows raise the
                        // count to 9 and the tenth ends the data; a code row in between resets the
                        // count to 0.
                        if (iNullCount >= 9)
                            break;  //连续10行空行时，数据结束
                        iNullCount++;   //空行计数，不为10时延续处理
                    }
                    else
                    {   //加入数据行
                        // All columns in the table that Load builds are strings, so the level and
                        // depreciation numbers are stored as text.
                        dr = ds.Tables[0].NewRow();
                        // The upper-cased names match the columns Load creates and the FieldName
                        // of each tree column.
                        dr["CataLogID".ToUpper()] = sCatalogID;
                        dr["CataLogName".ToUpper()] = sCatalogName;
                        dr["UpCatalogID".ToUpper()] = sUpCatalogID;
                        dr["CatalogLevel".ToUpper()] = iLevel;
                        dr["CatalogLevelName".ToUpper()] = CatalogLevelName;
                        dr["MeasureUnit".ToUpper()] = MeasureUnit;
                        dr["YearsOfDepreciation".ToUpper()] = YearsOfDepreciation;
                        dr["CheckType".ToUpper()] = CheckType;
                        dr["remark".ToUpper()] = Remark;

                        ds.Tables[0].Rows.Add(dr);
                    }

                    iRow++;  //下一行
                }
            }
            catch (Exception ex)
            {
                // Any Excel or data error leaves ds empty, so the save buttons then answer with
                // the import-first message.
                MessageBox.Show("导入" + fn + "文件资产目录数据时发生错误!\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ds.Clear();
                return;
            }
            finally
            {
                // Runs on every path, including the early returns after a validation message, so
                // the workbook is closed each time.
                this.CloseExcel();
            }

        }

        /// <summary>
        /// 保存导入数据
        /// </summary>
        private void SaveData()
        {
            // AssetCatalog_ImportSave receives the whole ds and reports failure by returning false
            // with its text in error; a thrown exception is instead shown in full.
            try
            {
                string error = "";  //错误信息
                if (assetmainWeb.AssetCatalog_ImportSave(ds, ref error))
                {
                    MessageBox.Show("保存导入资产目录成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("保存导入资产目录失败！\n错误信息：\n" + error, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错!\n详细信息:" + ex.ToString(),"系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// 批量保存导入数据
        /// </summary>
        private void SaveDataMore()
        {
            try
            {
                string error = "";  //错误信息
                // Same flow as SaveData, but through AssetCatalog_ImportSave_More.
                if (assetmainWeb.AssetCatalog_ImportSave_More(ds, ref error))
                {
                    MessageBox.Show("保存导入资产目录成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("保存导入资产目录失败！\n错误信息：\n" + error, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错!\n详细信息:" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        //查看导入帮助说明
        private void linkLabel_ViewHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Several of these rules are what ImportExcel checks: the header in row 1, data from
            // row 2, the first worksheet only, the end after ten blank rows, and the
            // fourteen-column layout that its cell addresses read.
            string s = "资产目录导入要求说明：\n----------------------\n"
                + "１、资产目录没有维护功能，只能通过导入的方式进行数据更新！\n"
                + "２、每次导入时，将用新导入数据替换原来的资产目录数据！\n"
                + "３、只能按Excel文件进行导入，只能使用第一个工作表！\n"
                + "４、Excel文件格式必须如下要求：\n"
                + "   １）第一行为标题行，导入时系统不处理！\n"
                + "   ２）第二行第一列开始为导入数据区域，系统从第二行第一列开始导入数据！\n"
                + "   ３）系统自动判断数据结束行，当连续１０行空行时视为数据结束！\n"
                + "   ４）每行按照如下顺序组织数据：\n       |类编号|类名称|项编号|项名称|目编号|目名称|节编号|节名称|点编号|点名称|计量单位|折旧年限|ABC分类|备注|\n"
                + "   ５）列间不能有间隔！\n"
                + "   ６）每行的“类、项、目、节、点”，只能有一个有对应的编号和名称！\n"
                + "   ７）不允许进行单元格合并！\n"
                + "   ８）必须从上到下顺序组织数据：\n       类的下行为项，项的下行为目，目的下行为节，节的下行可以是类、项、目、节、点\n\n";
            MessageBox.Show(s, "系统帮助", MessageBoxButtons.OK, MessageBoxIcon.Information);        }

        //浏览文件
        private void button_FilePath_Click(object sender, EventArgs e)
        {
            // Only fills the text box; nothing is read until the import button is pressed.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox_FielPath.Text = openFileDialog1.FileName;
            }
        }

        //开始导入
        private void button_StartImport_Click(object sender, EventArgs e)
        {
            try
            {

                string fn = textBox_FielPath.Text.Trim();
                // Paths of four characters or fewer are refused here, so the Substring below
                // always has four characters to take.
                if ((fn.Length == 0) || (fn.Length <= 4) || (!File.Exists(fn)))
                {
                    MessageBox.Show("指定的导入文件不存在！\n请检查更改后重新执行导入！",
                                            "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The comparison is exact: a.xls passes, while a.XLS and a.xlsx are both rejected.
                if (fn.Substring(fn.Length - 4) != ".xls")
                {
                    MessageBox.Show("指定的导入文件不Excel文件！\n请检查更改后重新执行导入！\n\n（注：本系统不支持Excel2007，请使用2007以下版本）\n",
                                            "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // ImportExcel is handed to WaitingForm as its work, and the tree is bound only
                // after the modal dialog has closed.
                WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(this.ImportExcel);
                WaitingForm form = new WaitingForm(work);
                form.TipText = "正在提取资产目录数据，请耐心等待......";
                form.ShowDialog();
                form.Dispose();

                // The key and parent fields make the tree nest each row under the row whose
                // CATALOGID equals its UPCATALOGID, such as 01.03 under 01. If the import failed,
                // ds was cleared and the tree shows no rows.
                treeList_AssetCatalog.KeyFieldName = "CATALOGID";
                treeList_AssetCatalog.ParentFieldName = "UPCATALOGID";
                treeList_AssetCatalog.DataSource = ds.Tables[0].DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show("导入出错！\n----------\n详细信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

        }

        //关闭
        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //窗口加载
        private void AssetCatalog_Import_Load(object sender, EventArgs e)
        {
            // Must run before any import, because ImportExcel and the save handlers all use
            // ds.Tables[0] and the upper-cased column names set here. Columns.Add with only a name
            // creates string columns.
            ds = new DataSet();
            ds.Tables.Add("AssetCatalog");
            ds.Tables[0].Columns.Add("CatalogID".ToUpper());
            ds.Tables[0].Columns.Add("CatalogName".ToUpper());
            ds.Tables[0].Columns.Add("UpCatalogID".ToUpper());
            ds.Tables[0].Columns.Add("CatalogLevel".ToUpper());
            ds.Tables[0].Columns.Add("CatalogLevelName".ToUpper());
            ds.Tables[0].Columns.Add("MeasureUnit".ToUpper());
            ds.Tables[0].Columns.Add("YearsOfDepreciation".ToUpper());
            ds.Tables[0].Columns.Add("CheckType".ToUpper());
            ds.Tables[0].Columns.Add("Remark".ToUpper());
        }

        //保存数据
        private void button_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving is refused while the table is empty, which includes after a failed
                // import, since ImportExcel clears ds.
                if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    // Choosing Cancel stops here; the warning text says the existing catalog data
                    // will be deleted and replaced.
                    if (MessageBox.Show("警告：\n----------\n系统将删除原来的数据，将导入的数据保存为资产目录数据！\n",
                        "系统警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        return;

                    WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(this.SaveData);
                    WaitingForm form = new WaitingForm(work);
                    form.TipText = "正在保存资产目录数据，请耐心等待......";
                    form.ShowDialog();
                    form.Dispose();
                }
                else
                    MessageBox.Show("请先导入资产目录数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错！\n----------\n详细信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        //批量保存数据
        private void button_SaveMore_Click(object sender, EventArgs e)
        {
            try
            {
                // Same checks and confirmation as button_Save_Click, but the work run in the
                // WaitingForm is SaveDataMore.
                if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    if (MessageBox.Show("警告：\n----------\n系统将删除原来的数据，将导入的数据保存为资产目录数据！\n",
                        "系统警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        return;

                    WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(this.SaveDataMore);
                    WaitingForm form = new WaitingForm(work);
                    form.TipText = "正在保存资产目录数据，请耐心等待......";
                    form.ShowDialog();
                    form.Dispose();
                }
                else
                    MessageBox.Show("请先导入资产目录数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错！\n----------\n详细信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// 禁用窗体控制条中的图片
        /// </summary>
        private void AssetCatalog_Import_MaximumSizeChanged(object sender, EventArgs e)
        {
            // Clears the form's icon whenever its MaximumSize changes.
            this.Icon = null;
        }

    }
}
