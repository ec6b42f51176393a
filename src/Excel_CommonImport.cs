/*
 * A Windows Forms dialog that reads a .xls workbook through Excel COM automation into a DataSet
 * and shows the result in a grid. The user picks a path, and Start Import checks it, runs
 * ImportExcel inside a WaitingForm and then rebuilds the grid with Set_GridView; the template link
 * can instead fill the same state from a template dialog. One Excel application object lives from
 * the constructor until OnClosing. ds, fieldName and fieldChinaName are written by the import or
 * the template path and read by Set_GridView and DataSet_ImportResult, so the caller should read
 * the result after OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Excel;
using Valreno.Client.Sys.Common;

namespace Valreno.Assets.Client.Tools
{
    public class Excel_CommonImport : Form
    {
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private System.Windows.Forms.TextBox textBox_FilePath;
        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Label label_FilePath;
        private System.Windows.Forms.Button button_FilePath;
        private System.Windows.Forms.Label label_Notice;
        private System.Windows.Forms.LinkLabel linkLabel_ViewHelp;
        private System.Windows.Forms.Label label_Line;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.Panel panel_Bottom;
        private System.Windows.Forms.Button button_StartImport;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.DataGridView dataGridView_ImportResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Excel application shared by every import; created in the constructor and quit only in
        /// OnClosing, so each import reuses it and closes its workbooks through CloseExcel.
        /// </summary>
        private Excel.Application m_xlsApp = null;
        /// <summary>
        /// Import result; ImportExcel replaces it with a fresh DataSet holding one table, and the
        /// template path can replace it with a copy or set it to null.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// English field names from row 2, in column order; each becomes a DataColumn name and a
        /// grid DataPropertyName, so index i must match fieldChinaName[i].
        /// </summary>
        private IList<string> fieldName = new List<string>();
        /// <summary>
        /// Chinese captions from row 1, in the same column order as fieldName; used as grid header
        /// text.
        /// </summary>
        private IList<string> fieldChinaName = new List<string>();

        public Excel_CommonImport()
        {
            // The Excel application is started after the controls are built, so opening the form
            // launches Excel even if no import runs.
            InitializeComponent();

            //初始化初始化Excel应用对象
            m_xlsApp = new Excel.ApplicationClass();
        }

        /// <summary>
        /// Releases only designer components; the Excel application is released in OnClosing
        /// instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top panel with the path box, browse and start buttons, a filling grid, and a
        /// bottom panel with OK, Close, a notice and the template link; the file dialog is filtered
        /// to *.xls.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.textBox_FilePath = new System.Windows.Forms.TextBox();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.dataGridView_ImportResult = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_Close = new System.Windows.Forms.Button();
            this.label_FilePath = new System.Windows.Forms.Label();
            this.button_FilePath = new System.Windows.Forms.Button();
            this.label_Notice = new System.Windows.Forms.Label();
            this.linkLabel_ViewHelp = new System.Windows.Forms.LinkLabel();
            this.label_Line = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_StartImport = new System.Windows.Forms.Button();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ImportResult)).BeginInit();
            this.panel_Top.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeListColumn10
            // 
            this.treeListColumn10.Caption = "treeListColumn10";
            this.treeListColumn10.FieldName = "treeListColumn10";
            this.treeListColumn10.Name = "treeListColumn10";
            this.treeListColumn10.Visible = true;
            this.treeListColumn10.VisibleIndex = 0;
            // 
            // treeListColumn11
            // 
            this.treeListColumn11.Caption = "treeListColumn11";
            this.treeListColumn11.FieldName = "treeListColumn11";
            this.treeListColumn11.Name = "treeListColumn11";
            this.treeListColumn11.Visible = true;
            this.treeListColumn11.VisibleIndex = 1;
            // 
            // textBox_FilePath
            // 
            this.textBox_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_FilePath.Location = new System.Drawing.Point(68, 12);
            this.textBox_FilePath.Name = "textBox_FilePath";
            this.textBox_FilePath.Size = new System.Drawing.Size(489, 21);
            this.textBox_FilePath.TabIndex = 4;
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.dataGridView_ImportResult);
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Main.Location = new System.Drawing.Point(0, 45);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Padding = new System.Windows.Forms.Padding(2);
            this.panel_Main.Size = new System.Drawing.Size(743, 327);
            this.panel_Main.TabIndex = 13;
            // 
            // dataGridView_ImportResult
            // 
            this.dataGridView_ImportResult.AllowUserToAddRows = false;
            this.dataGridView_ImportResult.AllowUserToDeleteRows = false;
            this.dataGridView_ImportResult.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dataGridView_ImportResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ImportResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName});
            this.dataGridView_ImportResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ImportResult.Location = new System.Drawing.Point(2, 2);
            this.dataGridView_ImportResult.Name = "dataGridView_ImportResult";
            this.dataGridView_ImportResult.RowTemplate.Height = 23;
            this.dataGridView_ImportResult.Size = new System.Drawing.Size(739, 323);
            this.dataGridView_ImportResult.TabIndex = 0;
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "FieldName";
            this.ColumnName.HeaderText = "列名";
            this.ColumnName.Name = "ColumnName";
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.Location = new System.Drawing.Point(662, 18);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(72, 23);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "关闭(&C)";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // label_FilePath
            // 
            this.label_FilePath.AutoSize = true;
            this.label_FilePath.Location = new System.Drawing.Point(7, 17);
            this.label_FilePath.Name = "label_FilePath";
            this.label_FilePath.Size = new System.Drawing.Size(65, 12);
            this.label_FilePath.TabIndex = 1;
            this.label_FilePath.Text = "导入文件：";
            // 
            // button_FilePath
            // 
            this.button_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_FilePath.Location = new System.Drawing.Point(557, 11);
            this.button_FilePath.Name = "button_FilePath";
            this.button_FilePath.Size = new System.Drawing.Size(75, 23);
            this.button_FilePath.TabIndex = 5;
            this.button_FilePath.Text = "浏览(&F)";
            this.button_FilePath.UseVisualStyleBackColor = true;
            this.button_FilePath.Click += new System.EventHandler(this.button_FilePath_Click);
            // 
            // label_Notice
            // 
            this.label_Notice.AutoSize = true;
            this.label_Notice.Location = new System.Drawing.Point(4, 23);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(281, 12);
            this.label_Notice.TabIndex = 2;
            this.label_Notice.Text = "注意：必须严格按照标准的Ｅxcel文件格式进行导入";
            // 
            // linkLabel_ViewHelp
            // 
            this.linkLabel_ViewHelp.AutoSize = true;
            this.linkLabel_ViewHelp.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel_ViewHelp.Location = new System.Drawing.Point(292, 22);
            this.linkLabel_ViewHelp.Name = "linkLabel_ViewHelp";
            this.linkLabel_ViewHelp.Size = new System.Drawing.Size(97, 14);
            this.linkLabel_ViewHelp.TabIndex = 3;
            this.linkLabel_ViewHelp.TabStop = true;
            this.linkLabel_ViewHelp.Text = "下载导入模板";
            this.linkLabel_ViewHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_ViewHelp_LinkClicked);
            // 
            // label_Line
            // 
            this.label_Line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_Line.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_Line.Location = new System.Drawing.Point(0, 0);
            this.label_Line.Name = "label_Line";
            this.label_Line.Size = new System.Drawing.Size(743, 2);
            this.label_Line.TabIndex = 7;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Excel文件|*.xls";
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.textBox_FilePath);
            this.panel_Top.Controls.Add(this.button_StartImport);
            this.panel_Top.Controls.Add(this.label_FilePath);
            this.panel_Top.Controls.Add(this.button_FilePath);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(743, 45);
            this.panel_Top.TabIndex = 12;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.button_OK);
            this.panel_Bottom.Controls.Add(this.button_Close);
            this.panel_Bottom.Controls.Add(this.label_Line);
            this.panel_Bottom.Controls.Add(this.label_Notice);
            this.panel_Bottom.Controls.Add(this.linkLabel_ViewHelp);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 372);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(743, 57);
            this.panel_Bottom.TabIndex = 11;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(584, 18);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(72, 23);
            this.button_OK.TabIndex = 9;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_StartImport
            // 
            this.button_StartImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_StartImport.Location = new System.Drawing.Point(638, 11);
            this.button_StartImport.Name = "button_StartImport";
            this.button_StartImport.Size = new System.Drawing.Size(96, 23);
            this.button_StartImport.TabIndex = 8;
            this.button_StartImport.Text = "开始导入(&I)";
            this.button_StartImport.UseVisualStyleBackColor = true;
            this.button_StartImport.Click += new System.EventHandler(this.button_StartImport_Click);
            // 
            // Excel_CommonImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(743, 429);
            this.Controls.Add(this.panel_Main);
            this.Controls.Add(this.panel_Top);
            this.Controls.Add(this.panel_Bottom);
            this.MinimumSize = new System.Drawing.Size(751, 463);
            this.Name = "Excel_CommonImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通用Excel导入管理";
            this.Load += new System.EventHandler(this.Excel_CommonImport_Load);
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ImportResult)).EndInit();
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Bottom.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Excel数据导入结果
        /// </summary>
        public DataSet DataSet_ImportResult
        {
            // Returns the current ds as is, which may be null after the template dialog returns OK
            // with no data, or hold an empty table after a failed import.
            get
            {
                return ds;
            }
        }

        /// <summary>
        /// 窗体标题
        /// </summary>
        public string Form_Text
        {
            // Sets the form caption so callers can reuse the dialog under another title.
            set
            {
                this.Text = value;
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        private void CloseExcel()
        {
            // Closes every open workbook with all optional arguments left missing, and swallows
            // any COM error so that cleanup in finally blocks and OnClosing cannot throw.
            try
            {
                foreach (Excel.Workbook wb in m_xlsApp.Workbooks)
                {
                    wb.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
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
        /// 从Excel中读取数据
        /// </summary>
        private void ImportExcel()
        {
            //获得xls的(文件路径及)名字
            string filePath = textBox_FilePath.Text.Trim();

            // Opens the path typed in the text box and reads only the first worksheet: row 1 holds
            // captions, row 2 holds field names, and data starts at row 3.
            Excel.Workbooks wbs = m_xlsApp.Workbooks;
            Excel.Workbook wb = null;
            Excel.Worksheet sht = null;

            try
            {
                wb = wbs.Open(filePath, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value, System.Reflection.Missing.Value
                    , System.Reflection.Missing.Value);

                // This return comes before ds is replaced, so a workbook with no sheets leaves the
                // previous result untouched; finally still closes the workbook.
                if (wb.Worksheets.Count == 0)
                {
                    return;
                }

                sht = wb.Worksheets[1] as Excel.Worksheet;

                //实例化DataSet对象
                ds = new DataSet();
                // Rebuilt on each import, so data from an earlier run is never merged in.
                ds.Tables.Add("ImportResult");

                int iNullCount = 0;//空行计数
                bool isEnd = false;
                DataRow dr = null;

                int iRow = 1;//初始行
                int iColumn = 1;//初始列
                int iColumnCount = 0;//总列数
                int iFieldNameCount = 0;//英文字段数
                string cell_name = "";
                string cell_value = "";

                //以下是读取第一行的中文字段名称
                iRow = 1; iColumn = 1; iColumnCount = 0;
                fieldChinaName.Clear();
                // Scans row 1 left to right until the first empty or whitespace-only cell; each
                // cell address is built from the column number through CommonFunction.ToString
                // plus the row number and passed to get_Range. Example: captions in A1–C1 and D1
                // empty give iColumnCount 3.
                for (; ; )
                {
                    //构建单元格名称，如Ａ１
                    cell_name = Valreno.Client.Sys.Common.CommonFunction.ToString(iColumn) + iRow.ToString();

                    //读取一格表格区所有内容，赋值给名称为N列M行的range对象：如A1 
                    Excel.Range range = sht.get_Range(cell_name, Type.Missing);

                    if (range.Value == null)
                    {
                        break;
                    }

                    //获得表格内容的字符串表示.
                    cell_value = range.Value.ToString().Trim();

                    if (cell_value.Length == 0)
                    {
                        break;
                    }

                    iColumnCount++;
                    fieldChinaName.Add(cell_value);

                    iColumn++;
                }

                // An empty A1 leaves the count at zero; Clear removes rows but keeps the empty
                // ImportResult table.
                if (iColumnCount <= 0)
                {
                    MessageBox.Show("导入内容错误！\n第１行没有填写中文字段名称！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    return;
                }

                //以下是读取第二行的英文字段名称
                iRow = 2; iColumn = 1; iFieldNameCount = 0;

                fieldName.Clear();
                // Scans row 2 the same way, stopping at the first empty cell, so the field-name
                // count can differ from the caption count and is checked afterwards.
                for (; ; )
                {
                    //构建单元格名称，如Ａ１
                    cell_name = Valreno.Client.Sys.Common.CommonFunction.ToString(iColumn) + iRow.ToString();

                    //读取一格表格区所有内容，赋值给名称为N列M行的range对象：如A1 
                    Excel.Range range = sht.get_Range(cell_name, Type.Missing);

                    if (range.Value == null)
                    {
                        break;
                    }

                    //获得表格内容的字符串表示.
                    cell_value = range.Value.ToString().Trim();

                    // Names of 255 characters or more are rejected, and duplicate names are
                    // rejected because each becomes a DataColumn name in the same table.
                    if (cell_value.Length == 0)
                    {
                        break;
                    }

                    //判断新添加字段是否超过254个
                    if (cell_value.Length >= 255)
                    {
                        MessageBox.Show("导入内容错误！\n第２行的英文字段名太长！\n（注：不能超过254个英文字符）\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ds.Clear();
                        fieldName.Clear();
                        return;
                    }

                    //检查导入的数据，前后是否有重复的字段
                    if (fieldName.Contains(cell_value))
                    {
                        MessageBox.Show("导入内容错误！\n第２行的英文字段名有重复！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ds.Clear();
                        fieldName.Clear();
                        return;
                    }

                    iFieldNameCount++;
                    fieldName.Add(cell_value);

                    iColumn++;
                }

                if (iFieldNameCount <= 0)
                {
                    MessageBox.Show("导入内容错误！\n第２行没有填写英文字段名称！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    return;
                }

                // Example: three captions in row 1 but two names in row 2 give 3 != 2, so the
                // import stops and fieldName is cleared, which also makes Set_GridView bind
                // nothing.
                if (iFieldNameCount != iColumnCount)
                {
                    MessageBox.Show("导入内容错误！\n第１行的中文字段与第２行的英文字段数量不等！\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ds.Clear();
                    fieldName.Clear();
                    return;
                }

                // Columns are created with no type given, so every column holds strings.
                for (int i=0;i< iFieldNameCount;i++)
                {
                    DataColumn dc =new DataColumn(fieldName[i]);
                    ds.Tables[0].Columns.Add(dc);
                }

                iRow = 3;
                iNullCount = 0;
                // Reads data rows from row 3 down. A row whose column-A cell is null counts as
                // blank and is skipped, and a data row resets the blank-row counter. The loop
                // stops once a blank row is met while the counter is already 10, so the eleventh
                // blank row in a row ends the data. Example: data in rows 3–5 and nothing after
                // ends the read at row 16.
                for (; ; )
                {
                    // Each pass reads one sheet row across columns 1..iColumnCount, so a non-blank
                    // row always yields exactly iColumnCount values and any cells to the right are
                    // ignored.
                    iColumn = 1;
                    isEnd = false;
                    IList<string> datas = new List<string>();
                    datas.Clear();
                    for (; ; )
                    {
                        //构建单元格名称，如Ａ１
                        cell_name = Valreno.Client.Sys.Common.CommonFunction.ToString(iColumn) + iRow.ToString();

                        //读取一格表格区所有内容，赋值给名称为N列M行的range对象：如A1 
                        Excel.Range range = sht.get_Range(cell_name, Type.Missing);

                        // Only a null column-A cell marks the row blank; a null cell further right
                        // is stored as an empty string, and a column-A cell holding only spaces is
                        // not null and keeps the row as data.
                        if (range.Value == null)
                        {
                            if (iColumn == 1)
                            {
                                isEnd = true;
                                break;
                            }
                            else
                            {
                                cell_value = "";
                            }
                        }
                        else
                        {
                            //获得表格内容的字符串表示.
                            cell_value = range.Value.ToString().Trim();
                        }
                        datas.Add(cell_value);
                        iColumn++;

                        if (iColumn > iColumnCount)
                        {
                            break;
                        }
                    }

                    if (isEnd)
                    {
                        if (iNullCount >= 10)
                        {
                            break;
                        }

                        iNullCount++;
                    }
                    else
                    {
                        iNullCount = 0;
                        // Values are stored by field name in the same order the names were read,
                        // so datas[i] lands in the column named fieldName[i].
                        dr = ds.Tables[0].NewRow(); //添加行数据
                        for (int i = 0; i < iColumnCount; i++)
                        {
                            dr[fieldName[i]] = datas[i];
                        }

                        ds.Tables[0].Rows.Add(dr);
                    }

                    iRow++;
                }

            }
            catch (System.Exception ex)
            {
                // Any COM or data error shows its message, clears the field names and empties the
                // table, so Set_GridView then binds nothing.
                MessageBox.Show("导入数据时发生错误!\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                fieldName.Clear();
                if (ds != null)
                    ds.Clear();
            }
            finally
            {
                // Runs on every exit, including the early returns, so the opened workbook never
                // stays open across imports.
                CloseExcel();
            }
        }

        private void Set_GridView()
        {
            // Clearing the data source first leaves an empty grid when the checks below return.
            dataGridView_ImportResult.DataSource = null; //赋空值，目的是清空所有绑定和GridView列
            if (fieldChinaName.Count <= 0 || fieldName.Count <= 0 || ds == null || ds.Tables.Count <= 0)
            {
                return;
            }
            List<DataGridViewTextBoxColumn> gridColumns = new List<DataGridViewTextBoxColumn>();

            // One text column per caption, bound by English name and headed by the Chinese
            // caption; the designer's placeholder column is removed by the Columns.Clear call
            // below.
            for (int i = 0; i < fieldChinaName.Count; i++)
            {
                DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                gridColumn.DataPropertyName = fieldName[i];
                gridColumn.HeaderText = fieldChinaName[i];
                gridColumn.Name = "Column_" + fieldName[i];
                gridColumns.Add(gridColumn);
            }

            if (gridColumns.Count <= 0)
            {
                return;
            }

            DataGridViewTextBoxColumn[] cols = new DataGridViewTextBoxColumn[fieldChinaName.Count];

            gridColumns.CopyTo(cols);

            dataGridView_ImportResult.Columns.Clear();
            dataGridView_ImportResult.Columns.AddRange(cols);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Columns.Count > 0)
            {
                // Automatic columns are turned off so only the columns built here are shown, in
                // sheet order.
                dataGridView_ImportResult.AutoGenerateColumns = false;
                // Rows are sorted by the first field as text, so "10" comes before "9".
                ds.Tables[0].DefaultView.Sort = fieldName[0] + " asc";
                dataGridView_ImportResult.DataSource = ds.Tables[0].DefaultView;
            }

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            //基本的Excel程序退出及组件内存释放动作，任何进程在完成excel.exe的基本操作后必须执行，以下两条语句顺序不能颠倒，颠倒会导致excel.exe这个进程句柄不释放
            CloseExcel();
            // Quit runs after CloseExcel so every workbook is closed before the Excel application
            // exits. ReleaseComObject then drops the interop reference to a COM application. The
            // form's own comment says that if these steps run in the other order, the excel.exe
            // process handle is not released.
            m_xlsApp.Quit();
            if (System.Runtime.InteropServices.Marshal.IsComObject(m_xlsApp))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_xlsApp);

            base.OnClosing(e);
        }

        private void Excel_CommonImport_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only copies the chosen path into the text box; the import reads the path from there, so
        /// a typed path works the same way.
        /// </summary>
        private void button_FilePath_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox_FilePath.Text = openFileDialog1.FileName;
            }
        }

        private void linkLabel_ViewHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the template dialog for the asset template; on OK its data and name lists
            // replace the current import state.
            Form_CommonImportTemplet imp = new Form_CommonImportTemplet();
            imp.OpType = Valreno.Assets.Client.Common.ImportTempletType.资产新增模板;
            imp.FormText = "下载资产新增导入模板(可以直接编辑导入数据)";
            imp.ShowDialog();

            if (imp.DialogResult == DialogResult.OK)
            {
                if (imp.DataSet_ImportData != null && imp.DataSet_ImportData.Tables.Count > 0)
                {
                    // A copy is taken because the template dialog is disposed right after this
                    // block.
                    ds = imp.DataSet_ImportData.Copy();
                    fieldName = imp.EnglishFieldNames;
                    fieldChinaName = imp.ChineseFieldNames;
                }
                else
                {
                    // OK with no data clears the state, so DataSet_ImportResult returns null until
                    // the next import.
                    ds = null;
                    fieldName.Clear();
                    fieldChinaName.Clear();
                }
            }
            imp.Dispose();

            // Runs whatever the dialog result, so the grid always reflects the current state.
            Set_GridView();
        }

        private void button_StartImport_Click(object sender, EventArgs e)
        {
            try
            {
                string excelFilePath = textBox_FilePath.Text.Trim();

                // Paths of four characters or fewer are refused before the extension check, so
                // Substring below always has enough characters.
                if (excelFilePath.Length <= 0 || excelFilePath.Length <= 4 || !System.IO.File.Exists(excelFilePath))
                {
                    MessageBox.Show("指定的导入文件不存在！\n请检查更改后重新执行导入！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The check is exact and case-sensitive: "data.XLS" and "data.xlsx" are both
                // refused.
                if (excelFilePath.Substring(excelFilePath.Length - 4) != ".xls")
                {
                    MessageBox.Show("指定的导入文件不Excel文件！\n请检查更改后重新执行导入！\n\n（注：本系统不支持Excel2007，请使用2007以下版本）\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // ImportExcel runs while the modal WaitingForm is shown; the grid is rebuilt only
                // after that form closes.
                WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(ImportExcel);
                WaitingForm form = new WaitingForm(work);
                form.TipText = "正在提取资产目录数据，请耐心等待......";
                form.ShowDialog();
                form.Dispose();

                Set_GridView();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("导入出错！\n----------\n详细信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }


        private void button_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog, after which the caller reads
            // DataSet_ImportResult.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            // Closing goes through OnClosing, which shuts down the Excel application.
            this.Close();
        }


    }
}
