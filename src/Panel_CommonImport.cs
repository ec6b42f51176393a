/*
 * Loads a spreadsheet into a DataSet and shows it in the grid. The data comes either from an .xls
 * file read through Excel automation or from the data set the template form returns.
 * button_StartImport_Click checks the path, runs ImportExcel under WaitingForm, then calls
 * Set_GridView. linkLabel_ViewHelp_LinkClicked takes over the template form's data and also ends
 * with Set_GridView. Both writers share ds, fieldName and fieldChinaName, which Set_GridView reads
 * to build columns: headers come from row 1 and bindings from row 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Valreno.Client.Sys.Common;
using Valreno.Assets.Client.Common;

namespace Valreno.Assets.Client.Tools
{
    /// <summary>
    /// 用于批量导入资产数据的界面
    /// </summary>
    public partial class Panel_CommonImport : UserControl
    {
        /// <summary>
        /// Created by each ImportExcel call; CloseExcel, run in ImportExcel's finally block, quits
        /// and releases it.
        /// </summary>
        private Excel.Application m_xlsApp = null; //Excel操作对象

        /// <summary>
        /// Replaced by ImportExcel and by the template handler, and set to null by the template
        /// handler when the form returns no tables. Set_GridView checks for that.
        /// </summary>
        private DataSet ds = new DataSet(); //用于显示的数据对象
        /// <summary>
        /// Row 2 names serve as DataTable column names and as the grid's DataPropertyName values.
        /// Set_GridView indexes this list by the same positions as fieldChinaName, so both lists
        /// must be the same length.
        /// </summary>
        private IList<string> fieldName = new List<string>(); //正确的英文名字段名
        private IList<string> fieldChinaName = new List<string>(); //正确的中文名字段名
        /// <summary>
        /// Passed to the template form. While it is None, the template link does nothing.
        /// </summary>
        public ImportTempletType OpType = ImportTempletType.None; //导入数据类型

        public Panel_CommonImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 用于显示导入的结果
        /// </summary>
        public DataSet DataSet_ImportResult
        {
            // Returns ds as it currently stands, so it can be null after the template form returns
            // OK with no tables.
            get { return ds; }
        }

        /// <summary>
        /// 处理ＥＸＣＥＬ的释放问题
        /// </summary>
        public void CloseExcel()
        {
            // Closes every open workbook, quits Excel and releases the COM object. Any exception
            // is swallowed, so cleanup in ImportExcel's finally block cannot replace the import's
            // own outcome or message.
            try
            {
                if (m_xlsApp != null)
                {
                    foreach (Excel.Workbook workbook in m_xlsApp.Workbooks)
                        workbook.Close();
                    m_xlsApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_xlsApp);
                }
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// 把Excel中数据填充到数据集中
        /// </summary>
        private void ImportExcel()
        {
            //得到文件的路径
            string filePathName = this.textBox_FilePath.Text.Trim();

            //创建Excel实例、工作簿实例、工作表实例
            m_xlsApp = new Excel.Application();
            Excel.Workbooks xlBooks = m_xlsApp.Workbooks;
            Excel.Workbook xlBook = null;
            Excel.Worksheet xlSheet = null;

            try
            {
                //利用指定路径创建工作簿实例
                xlBook = xlBooks.Open(filePathName, //路径名
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value);

                //得到工作簿中的工作表的集合
                if (xlBook.Worksheets.Count == 0)
                    return;
                // Only the first worksheet is read, since COM collections are 1-based. A workbook
                // with no sheets returns before ds is replaced, and the finally block still closes
                // Excel.
                xlSheet = xlBook.Worksheets[1] as Excel.Worksheet;

                // The fresh DataSet is built only after the file opened. If Open throws, the
                // previous ds is the one the catch block clears.
                ds = new DataSet(); //生成数据集对象
                ds.Tables.Add("ImportResult"); //生成数据表
                int nReadNullCount = 0; //读空值的累加器
                bool isEnd = false; //读数据结束标志
                DataRow drow = null; //生成数据记录

                //====================================================
                //第一次，读中文字段名
                int workLine = 1; //当前处理的行
                int iReadCol = 1; //当前处理的列
                int iChinaNameCount = 0; //中文字段名的列数
                int iFieldNameCount = 0; //英文字段名的列数
                string itemText = ""; //要读取的每个单元格的值
                string cellName = ""; //单元格名称，如A1

                //设置起始参数值
                workLine = 1;
                iReadCol = 1;
                iChinaNameCount = 0;
                fieldChinaName.Clear();

                //循环读取所有的中文名称
                while (true)
                {
                    // The column counter and row number form the cell address passed to get_Range.
                    // Reading moves right along row 1 and stops at the first empty or blank cell,
                    // so the headers must start in column A with no gaps.
                    cellName = CommonFunction.ToString(iReadCol) + workLine.ToString();
                    Excel.Range range = xlSheet.get_Range(cellName, System.Type.Missing);
                    if (range.get_Value(System.Type.Missing) == null)
                        break;
                    itemText = range.get_Value(System.Type.Missing).ToString().Trim();
                    if (itemText.Length <= 0)
                        break;
                    ++iChinaNameCount;
                    fieldChinaName.Add(itemText);
                    ++iReadCol;
                }
                // From here on, each validation failure shows a message, clears the rows of ds and
                // returns. Where fieldName may hold names it is cleared too, so Set_GridView then
                // leaves the grid unbound.
                if (iChinaNameCount <= 0)
                {
                    MessageBox.Show("导入内容错误！\n第１行没有填写中文字段名称！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    return;
                }

                //====================================================
                //第二次，读英文字段名
                workLine = 2;
                iReadCol = 1;
                iFieldNameCount = 0;
                fieldName.Clear();
                IList<string> rowValue = new List<string>();

                //循环读取所有的英文名称
                while (true)
                {
                    // Row 2 is read the same way. Each name becomes a DataTable column and a row
                    // key, so names of 255 or more characters and repeats are rejected before any
                    // column is added.
                    cellName = CommonFunction.ToString(iReadCol) + workLine.ToString();
                    Excel.Range range = xlSheet.get_Range(cellName, System.Type.Missing);
                    if (range.get_Value(System.Type.Missing) == null)
                        break;
                    itemText = range.get_Value(System.Type.Missing).ToString().Trim();
                    if (itemText.Length <= 0)
                        break;
                    if (itemText.Length >= 255)
                    {
                        MessageBox.Show("导入内容错误！\n第２行的英文字段名太长！\n（注：不能超过254个英文字符）\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ds.Clear();
                        fieldName.Clear();
                        return;
                    }
                    if (fieldName.Contains(itemText))
                    {
                        MessageBox.Show("导入内容错误！\n第２行的英文字段名有重复！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ds.Clear();
                        fieldName.Clear();
                        return;
                    }
                    ++iFieldNameCount;
                    fieldName.Add(itemText);
                    ++iReadCol;
                }
                if (iFieldNameCount <= 0)
                {
                    MessageBox.Show("导入内容错误！\n第２行没有填写英文字段名称！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    return;
                }
                // Headers and names pair up by position, so the counts must match: five headers
                // over four names stops the import here.
                if (iFieldNameCount != iChinaNameCount)
                {
                    MessageBox.Show("导入内容错误！\n第１行的中文字段与第２行的英文字段数量不等！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    fieldName.Clear();
                    return;
                }

                //====================================================
                //填充数据列
                for (int i = 0; i < iFieldNameCount; ++i)
                {
                    //填充默认的数据列
                    DataColumn col = new DataColumn(fieldName[i]); //生成列对象
                    // Columns are added in row 2 order, so fieldName[i] matches sheet column i+1
                    // when data rows are read.
                    ds.Tables[0].Columns.Add(col); //把列对象加入到数据表中
                }

                //====================================================
                //第三次，读数据行
                workLine = 3;
                // Data starts at row 3. nReadNullCount counts consecutive rows with an empty
                // column A and resets on any kept row. The check runs before the increment, so
                // reading ends on the eleventh such row in a row: with rows 3 to 13 all blank in
                // A, it stops at row 13.
                nReadNullCount = 0;
                while (true)
                {
                    iReadCol = 1;
                    isEnd = false;
                    rowValue.Clear();
                    while (true)
                    {
                        cellName = CommonFunction.ToString(iReadCol) + workLine.ToString();
                        Excel.Range range = xlSheet.get_Range(cellName, System.Type.Missing);
                        if (range.get_Value(System.Type.Missing) == null)
                        {
                            // An empty column A skips the whole row, whatever the other cells
                            // hold. Empty cells further right become empty strings, so every kept
                            // row stays full width.
                            if (iReadCol == 1)
                            {
                                isEnd = true;
                                break;
                            }
                            else
                            {
                                itemText = "";
                            }
                        }
                        else
                        {
                            itemText = range.get_Value(System.Type.Missing).ToString().Trim();
                        }
                        rowValue.Add(itemText);
                        ++iReadCol;
                        // Only the first iFieldNameCount columns are read; cells right of the last
                        // named field are ignored.
                        if (iReadCol > iFieldNameCount)
                            break;
                    }
                    if (isEnd)
                    {
                        if (nReadNullCount >= 10)
                            break;
                        else
                            ++nReadNullCount;
                    }
                    else
                    {
                        nReadNullCount = 0;
                        drow = ds.Tables[0].NewRow();
                        for (int i = 0; i < iFieldNameCount; ++i)
                        {
                            // rowValue always holds exactly iFieldNameCount entries here, because
                            // the inner loop stops only at the column limit or on an empty column A.
                            drow[fieldName[i]] = rowValue[i];
                        }
                        ds.Tables[0].Rows.Add(drow);
                    }
                    ++workLine;
                }
            }
            catch (Exception exp)
            {
                // Any COM or data error inside the try block ends up here. Clearing fieldName
                // makes the following Set_GridView leave the grid unbound.
                MessageBox.Show("导入数据时发生错误!\n" + exp.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                fieldName.Clear();
                if (ds != null)
                    ds.Clear();
            }
            finally
            {
                //处理ＥＸＣＥＬ的释放问题
                CloseExcel();
            }
        }

        /// <summary>
        /// 根据设置的中文名称和英文名称填充列表的列
        /// </summary>
        private void Set_GridView()
        {
            //清除数据源
            dataGridView_ImportResult.DataSource = null;

            // Both name lists and at least one table must exist. Otherwise the grid keeps the null
            // data source set just above.
            if (fieldChinaName.Count <= 0 || fieldName.Count <= 0)
                return;
            if (ds == null || ds.Tables.Count <= 0)
                return;

            //根据数据库表生成字段
            List<DataGridViewTextBoxColumn> gridColumns = new List<DataGridViewTextBoxColumn>();
            // One text column per header, bound by DataPropertyName to the row 2 field at the same
            // position and named Column_ plus that field. The header shows row 1 text while the
            // values come from the table.
            for (int i = 0; i < fieldChinaName.Count; i++)
            {
                DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                gridColumn.DataPropertyName = fieldName[i]; //字段名
                gridColumn.HeaderText = fieldChinaName[i]; //字段汉语名 
                gridColumn.Name = ("Column_" + fieldName[i]); //自定义
                gridColumns.Add(gridColumn);
            }

            if (gridColumns.Count <= 0)
                return;
            DataGridViewTextBoxColumn[] cols = new DataGridViewTextBoxColumn[fieldChinaName.Count];
            gridColumns.CopyTo(cols);

            //清除列
            this.dataGridView_ImportResult.Columns.Clear();

            //生成定义字段
            dataGridView_ImportResult.Columns.AddRange(cols);

            //展示基本信息的定义字段数据
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Columns.Count > 0)
            {
                // Turning off AutoGenerateColumns stops binding from adding columns beyond those
                // just built. Every column ImportExcel creates holds strings, so the ascending
                // sort on the first field is textual: 10 sorts before 9.
                dataGridView_ImportResult.AutoGenerateColumns = false;

                // 进行编码的排序
                ds.Tables[0].DefaultView.Sort = fieldName[0] + " asc";

                // 展示该类型编码的定义属性
                dataGridView_ImportResult.DataSource = ds.Tables[0].DefaultView;
            }
        }

        /// <summary>
        /// 浏览给文件路径
        /// </summary>
        private void button_FilePath_Click(object sender, EventArgs e)
        {
            //打开Excel对话框
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only fills the text box; nothing is read until the import button is clicked.
                this.textBox_FilePath.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// 查看导入模板
        /// </summary>
        private void linkLabel_ViewHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The template form is opened only when a template type has been set by the host.
            if (OpType == ImportTempletType.None)
                return;

            Form_CommonImportTemplet form = new Form_CommonImportTemplet();
            form.OpType = OpType;
            form.FormText = "下载资产新增导入模板(可以直接编辑导入数据)";
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                if (form.DataSet_ImportData != null && form.DataSet_ImportData.Tables.Count > 0)
                {
                    // The data set is copied, but the two name lists are taken from the form as
                    // they are. They replace the lists ImportExcel filled.
                    ds = form.DataSet_ImportData.Copy();
                    fieldName = form.EnglishFieldNames;
                    fieldChinaName = form.ChineseFieldNames;
                }
                else
                {
                    // An OK result with no tables clears all shared state, so Set_GridView leaves
                    // the grid unbound.
                    ds = null;
                    fieldName.Clear();
                    fieldChinaName.Clear();
                }
            }
            form.Dispose();

            // Runs even when the form was cancelled, rebuilding the grid from the state held
            // before it opened.
            Set_GridView();
        }

        /// <summary>
        /// 开始导入
        /// </summary>
        private void button_StartImport_Click(object sender, EventArgs e)
        {
            try
            {
                string filePathName = this.textBox_FilePath.Text.Trim();
                // More than four characters are required, so the Substring below has room for a
                // name in front of the four-character suffix.
                if (filePathName.Length <= 0 || filePathName.Length <= 4 || File.Exists
                    (filePathName) == false)
                {
                    MessageBox.Show("指定的导入文件不存在！\n请检查更改后重新执行导入！",
                        "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The suffix test is an exact, case-sensitive comparison, so names ending in .XLS
                // or .xlsx are refused.
                if (filePathName.Substring(filePathName.Length - 4) != ".xls")
                {
                    MessageBox.Show("指定的导入文件不Excel文件！" +
                                    "\n请检查更改后重新执行导入！\n\n（注：本系统不支持Excel2007，请使用2007以下版本）\n", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                //开始执行导入数据的方法
                WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(ImportExcel);
                // ImportExcel is handed to WaitingForm as its work delegate. Set_GridView runs
                // only after the waiting dialog has closed.
                WaitingForm frmWait = new WaitingForm(work);
                frmWait.TipText = "正在提取数据，请耐心等待......";
                frmWait.ShowDialog();
                frmWait.Dispose();

                Set_GridView();
            }
            catch (Exception exp)
            {
                // Shows the full exception text, including the stack trace, for errors raised
                // outside ImportExcel's own try block.
                MessageBox.Show("导入出错！\n----------\n详细信息：\n" + exp.ToString(),
                    "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Ｅxcel文件格式说明
        /// </summary>
        private void linkLabel_ExcelMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only shows a fixed description of the layout ImportExcel reads; nothing is checked
            // here.
            string tempString = "";
            tempString += "通用Excel导入文件格式：\n";
            tempString += "１、只使用Excel的第一个工作表（Sheet1）\n";
            tempString += "２、必须从第１行第Ａ列开始填写数据\n";
            tempString += "３、第１行为中文字段名称，每列一个字段，必须连续，主要为导入后的列表标题展示\n";
            tempString += "４、第２行为真正的表字段名称，每列一个字段，必须连续，且与第１行中文名称相对应\n";
            tempString += "　　第２行很重要，直接关系到导入的保存，可以通过取数据库表字段来设置\n";
            tempString += "５、第３行开始填写要导入的数据，当然必须与第１、２行的字段相对应\n";
            tempString += "６、第３行开始的第Ａ列，均必须有数据，否则视为无效行，导入时放弃第Ａ列为空的行\n";
            tempString += "　　第３行开始的第Ａ列，连续１０行为空时，视为导入结束\n";
            tempString += "\n";
            MessageBox.Show(tempString, "通用Excel导入格式说明", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
