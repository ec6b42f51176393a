/*
 * Shows an Excel worksheet inside the hosted framer control as a fill-in template for a chosen
 * import business type, then reads the filled rows back into a DataSet for the caller. The caller
 * may preset OpType; after Load, a one-shot timer runs InitForm_Do, which creates the workbook,
 * hooks the sheet's Change event and calls InitForm. InitForm fills the type combo and builds the
 * sheet through Init_Excel. Init_Excel loads the field definitions into ds_Fields, writes captions
 * in row 1 and English field names in hidden row 2, and creates one ds_ImportData column per
 * field. On OK, Get_DataSet reads rows from row 3 onward in the same field order and closes the
 * dialog with DialogResult.OK, while the stopEvent flag silences the combo and sheet handlers
 * during InitForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using Valreno.Client.Sys.Common;
using Valreno.Assets.Client.Common;

namespace Valreno.Assets.Client.Tools
{
    ///<summary>
    ///功能：通用导入模板＋数据测览
    ///</summary>
    public partial class Form_CommonImportTemplet : System.Windows.Forms.Form
    {
        private Button button_Close;
        private SaveFileDialog saveFileDialog1;
        private Button button_SaveToFile;
        /// <summary>
        /// Hosts the Excel workbook; InitForm_Do creates it and both save buttons write it to the
        /// chosen file.
        /// </summary>
        public AxDSOFramer.AxFramerControl axFramerControl1;
        private Panel panel_Top;
        private Label label_OpType;
        private ComboBox comboBox_OpType;
        private Button button_Ok;
        #region//变量定义
        /// <summary>
        /// 操作类型
        /// </summary>
        ImportTempletType opType = ImportTempletType.None;
        /// <summary>
        /// 字段定义
        /// </summary>
        private DataSet ds_Fields = null;
        /// <summary>
        /// 导入数据
        /// </summary>
        private DataSet ds_ImportData = null;
        /// <summary>
        /// WORKSHEET
        /// </summary>
        Excel.Worksheet m_sheet = null;
        //屏蔽事件
        bool stopEvent = false;
        LinkLabel linkLabel_Help;
        /// <summary>
        /// One-shot timer: it is enabled in Load and disabled on its first tick, so the sheet setup
        /// in InitForm_Do runs once, after the form has loaded.
        /// </summary>
        System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        #endregion
        /// <summary>
        /// Widens the edited column to fit its content. The sheet is protected, so AutoFit needs an
        /// unprotect before it and a protect after it; as a result, any cell write made while
        /// stopEvent is false leaves the sheet protected again.
        /// </summary>
        void m_sheet_Change(Excel.Range Target)
        {
            if (stopEvent)
                return;
            m_sheet.Unprotect("123");
            Target.EntireColumn.AutoFit();
            m_sheet.Protect("123", Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }
        public Form_CommonImportTemplet()
        {
            InitializeComponent(); 
        }
        public string FormText
        {
            set
            {
                this.Text = value;
            }
        }
        /// <summary>
        /// 导入数据
        /// </summary>
        public DataSet DataSet_ImportData
        {
            get { return ds_ImportData; }
        }
        /// <summary>
        ///  中文字段
        /// </summary>
        public List<string> ChineseFieldNames
        {
            get
            {
                List<string> list = new List<string>();
                // Returns an empty list when no field definitions are loaded. Setting Sort here
                // changes the shared DefaultView that Init_Excel and Get_DataSet iterate; both use
                // ascending Order, so the column sequence does not change.
                if (ds_Fields != null
                    && ds_Fields.Tables.Count > 0
                    && ds_Fields.Tables[0].Rows.Count > 0)
                {
                    //排序
                    ds_Fields.Tables[0].DefaultView.Sort = "Order";
                    foreach (DataRowView view in ds_Fields.Tables[0].DefaultView)
                    {
                        DataRow row = view.Row;
                        list.Add(row["ChineseFieldName"].ToString());
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// 英文字段
        /// </summary>
        public List<string> EnglishFieldNames
        {
            get
            {
                List<string> list = new List<string>();
                // Uses the same ordering as ChineseFieldNames, so index i in both lists refers to
                // the same field, which sits in sheet column i + 1.
                if (ds_Fields != null
                    && ds_Fields.Tables.Count > 0
                    && ds_Fields.Tables[0].Rows.Count > 0)
                {
                    //排序
                    ds_Fields.Tables[0].DefaultView.Sort = "Order";
                    foreach (DataRowView view in ds_Fields.Tables[0].DefaultView)
                    {
                        DataRow row = view.Row;
                        list.Add(row["EnglishFieldName"].ToString());
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// The caller sets this before showing the form. None lets the user pick any type in the
        /// combo and hides the OK button; any other value locks the combo to that type.
        /// </summary>
        public ImportTempletType OpType
        {
            get { return opType; }
            set { opType = value; }
        }
        /// <summary>
        /// 当前选中导入模板项
        /// </summary>
        private ImportTempletType Con_OpType
        {
            // The selected ControlItem carries the enum's integer value in Object, and that value
            // is converted back to ImportTempletType; an empty selection yields None.
            get {
                if (comboBox_OpType.SelectedItem == null)
                    return ImportTempletType.None;
                else
                    return (ImportTempletType)Convert.ToInt32((comboBox_OpType.SelectedItem as ControlItem).Object.ToString());
            }
        }
        /// <summary>
        /// The try block is empty, so closing the form only forces a garbage collection here.
        /// </summary>
        private void CloseExcel()
        {
            try
            {
            }
            catch { }
            finally
            {
                GC.Collect();
            }
        }
        //关闭
        protected override void OnClosed(EventArgs e)
        {
            CloseExcel();
            base.OnClosed(e);
        }
        //初始化界面
        void InitForm()
        {
            // Set before filling the combo so that assigning SelectedIndex does not start
            // Init_Excel_Do through SelectedIndexChanged; Init_Excel is called directly below
            // instead. The flag is cleared in finally, even on error.
            stopEvent = true;
            try
            {
                if (OpType == ImportTempletType.None)
                {
                    button_Ok.Visible = false;
                    button_Ok.Enabled = false;                
                }
                else
                {
                    button_Ok.Visible = true;
                    button_Ok.Enabled = true;
                }
                Init_ComboBox_OpType();
                Init_Excel();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("出错信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                stopEvent = false;
            }
        }
        //初始类型
        private void Init_ComboBox_OpType()
        {
            comboBox_OpType.Items.Clear();
            if (OpType == ImportTempletType.None)
            {
                comboBox_OpType.Enabled = true;
                foreach (object obj in Enum.GetValues(typeof(ImportTempletType)))
                {
                    // These two members are excluded by their names as text, so renaming them in
                    // the enum would make them appear in the list.
                    if (obj.ToString() == "None" || obj.ToString() == "其他业务")
                    {
                        continue;
                    }
                    comboBox_OpType.Items.Add(new ControlItem(Convert.ToInt32(obj), obj.ToString()));
                }
            }
            else
            {
                comboBox_OpType.Enabled = false;
                comboBox_OpType.Items.Add(new ControlItem(Convert.ToInt32(OpType), OpType.ToString()));
            }
            // Selecting the first item makes Con_OpType non-None whenever the list has entries,
            // and Init_Excel needs that to build a sheet.
            if (comboBox_OpType.Items.Count > 0)
                comboBox_OpType.SelectedIndex = 0;
        }
        //创建文档并初始化界面
        void InitForm_Do()
        {
            // A new blank workbook is created; m_sheet keeps its active sheet, and the Change
            // handler is attached before InitForm writes into it.
            axFramerControl1.CreateNew("Excel.Sheet");
            m_sheet = (axFramerControl1.ActiveDocument as Excel.Workbook).ActiveSheet as Excel.Worksheet;
            m_sheet.Change += new Excel.DocEvents_ChangeEventHandler(m_sheet_Change);
            InitForm();
        }
        void Init_Excel_Do()
        {
            // Rebuilds the template for a newly chosen type by running Init_Excel inside
            // WaitingForm's modal dialog.
            WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(Init_Excel);
            WaitingForm wf = new WaitingForm(work);
            wf.TipText = "正在装载模板数据，请稍候......";
            wf.ShowDialog();
         
        }
        void Init_Excel()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // With no type selected, the sheet and ds_ImportData are left as they were.
                if (Con_OpType == ImportTempletType.None)
                    return;
                // The first table of ds_Fields must have the columns Order, ChineseFieldName,
                // EnglishFieldName, IsLocked and DataType, which are read here and in Get_DataSet.
                ds_Fields = CommonVaribale.ImportTempletFields_DataSet(CommonVaribale.GetImportTempletFields(Con_OpType));
                if (ds_Fields == null || ds_Fields.Tables.Count <= 0 || ds_Fields.Tables[0].Rows.Count <= 0)
                {
                    MessageBox.Show("未定义模板！\n请开发人员定义对应导入业务的数据字段！", CommonMessage.MessageBoxTitle_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //定义dataset
                ds_ImportData = new DataSet();
                // ds_ImportData is rebuilt on every template load, so rows from a previous type
                // are discarded; its columns are added below in Order sequence, named by
                // EnglishFieldName.
                ds_ImportData.Tables.Add("ImportData");
                Excel.Range range1 = null;
                m_sheet.Unprotect("123");
                m_sheet.Cells.Clear();
                m_sheet.Unprotect("123");
                // All cells are unlocked and row 2 is hidden first. Everything is then locked, and
                // only the data ranges of editable fields are unlocked in the loop.
                m_sheet.Cells.Locked = false;

                // Row 2 holds the English field names, which Get_DataSet does not read. Hiding it
                // leaves captions in row 1 and data from row 3.
                range1 = (m_sheet.Cells[2, 1] as Excel.Range);
                range1.EntireRow.Hidden = true;

                m_sheet.Cells.Locked = true;
                // This ascending Order sort on the shared view fixes the column sequence.
                // Get_DataSet walks the same view later and relies on it to map sheet column k to
                // the k-th field.
                ds_Fields.Tables[0].DefaultView.Sort = "Order asc";
                int captionRow = 1;
                int fieldNameRow = captionRow + 1;
                int k = 1;
                foreach (DataRowView view in ds_Fields.Tables[0].DefaultView)
                {
                    DataRow row = view.Row;
                    //中文字段
                    range1 = (m_sheet.Cells[captionRow, k] as Excel.Range);
                    range1.Value2 = row["ChineseFieldName"].ToString();
                    // Writing Value2 while stopEvent is false raises m_sheet_Change, which
                    // protects the sheet again, so it is unprotected before each formatting step.
                    m_sheet.Unprotect("123");
                    range1.Font.Bold = 1;
                    //英文字段
                    range1 = (m_sheet.Cells[fieldNameRow, k] as Excel.Range);
                    range1.Value2 = row["EnglishFieldName"].ToString();
                    // For a field whose IsLocked is not "1", its column is unlocked from row 3 to
                    // the last sheet row. Other fields stay read-only once the sheet is protected.
                    if (row["IsLocked"].ToString() != "1")
                    {
                        //不保护
                        string ColumnName = CommonFunction.ToString(k);
                        range1 = m_sheet.get_Range(ColumnName + "3", ColumnName + m_sheet.Rows.Count.ToString());
                        m_sheet.Unprotect("123");
                        range1.Locked = false;
                    }
                    DataColumn column1 = new DataColumn(row["EnglishFieldName"].ToString());
                    ds_ImportData.Tables[0].Columns.Add(column1);

                    k++;
                }
                // AutoFit runs over every column of the sheet, so the captions written above are
                // fully visible.
                range1 = m_sheet.get_Range("A1", CommonFunction.ToString(m_sheet.Columns.Count) + m_sheet.Rows.Count.ToString());
                range1.EntireColumn.AutoFit();
                //边框
                range1 = m_sheet.get_Range("A1", CommonFunction.ToString(ds_Fields.Tables[0].Rows.Count) + m_sheet.Rows.Count.ToString());
                Excel.Border border1 = range1.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
                border1.Weight = 2;
                border1 = range1.Borders[Excel.XlBordersIndex.xlInsideVertical];
                border1.Weight = 2;
                border1 = range1.Borders[Excel.XlBordersIndex.xlEdgeBottom];
                border1.Weight = 2;
                border1 = range1.Borders[Excel.XlBordersIndex.xlEdgeLeft];
                border1.Weight = 2;
                border1 = range1.Borders[Excel.XlBordersIndex.xlEdgeRight];
                border1.Weight = 2;
                border1 = range1.Borders[Excel.XlBordersIndex.xlEdgeTop];
                border1.Weight = 2;
                //保护
                 m_sheet.Protect("123", Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("出错信息：\n" + ex.ToString(), CommonMessage.MessageBoxTitle_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        //获取线束数据
        void Get_DataSet()
        {
            try
            {
                // Both guards clear any old rows and return without setting DialogResult, so the
                // form stays open and the caller gets no OK without a template.
                if (ds_Fields == null || ds_Fields.Tables.Count <= 0 || ds_Fields.Tables[0].Rows.Count <= 0)
                {
                    MessageBox.Show("没有要导入的数据字段定义，无法导入！", CommonMessage.MessageBoxTitle_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (ds_ImportData != null)
                        ds_ImportData.Clear();
                    return;
                }
                if (ds_ImportData == null || ds_ImportData.Tables.Count <= 0 || ds_ImportData.Tables[0].Columns.Count <= 0)
                {
                    MessageBox.Show("没有要导入的数据字段定义，无法导入！", CommonMessage.MessageBoxTitle_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (ds_ImportData != null)
                        ds_ImportData.Clear();
                    return;
                }
                int RowCount = 0;
                Excel.Range range1 = null;
                int nrow = 3;//从第三行开始取数据
                int emptycount = 0, lastEmptyRow = 0;
                //空记录固定10行
                while (true)
                {
                    // Scans column A from row 3 and stops at the 11th consecutive empty cell, that
                    // is, after ten empties in a row. Example: with data in rows 3 to 5, the
                    // empties counted are rows 6 to 15, and the loop breaks with nrow 16. Only
                    // column A is tested, so a row with an empty first cell counts as empty.
                    range1 = m_sheet.Cells[nrow, 1] as Excel.Range;
                    if (range1.Value2 == null)
                    {
                        if (emptycount >= 10)
                            break;
                        // An empty cell that does not follow the previous empty restarts the count
                        // at 1; a filled cell resets it to 0 in the else branch.
                        if (lastEmptyRow == nrow - 1)
                            emptycount++;
                        else
                            emptycount = 1;
                        lastEmptyRow = nrow;
                    }
                    else
                        emptycount = 0;
                    nrow++;
                }
                // The break comes eleven rows past the last filled row, so nrow - 11 is the last
                // filled row of column A. In the example it is 5; when nothing is filled it is 2,
                // which this check rejects.
                RowCount = nrow - 11;
                if (RowCount < 3)
                {
                    MessageBox.Show("请填写导入数据！", CommonMessage.MessageBoxTitle_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ds_ImportData.Clear();
                    return;
                }
                else
                {
                    // One extra row is included: in the example the range becomes A3 to row 6, and
                    // the loop below skips that empty row through the column A test.
                    RowCount = RowCount + 1;
                }
                //已空十行为结束判断条件
                range1 = m_sheet.get_Range("A3", CommonFunction.ToString(ds_Fields.Tables[0].Rows.Count) + RowCount.ToString());
                // Range.Value returns a 1-based two-dimensional array, so element (i, k) is sheet
                // row i + 2, field column k.
                Array values = (Array)range1.Value;
                for (int i = 1; i <= RowCount - 2; i++)
                {
                    // Rows with an empty first column are skipped, which matches the end-of-data
                    // test above.
                    if (values.GetValue(i, 1) == null || values.GetValue(i, 1).ToString().Length <= 0)
                        continue;
                    int k = 1;
                    DataRow dr = ds_ImportData.Tables[0].NewRow();
                    // Fields are walked in the view order set by Init_Excel, so k stays aligned
                    // with the sheet column.
                    foreach (DataRowView drv_key in ds_Fields.Tables[0].DefaultView)
                    {
                        DataRow dr_key = drv_key.Row;
                        string value = "";
                        // An empty cell gets a text default by DataType: 0 for the numeric types,
                        // 1900-1-1 for DateTime, and an empty string otherwise. Every value is
                        // stored as a string.
                        if (values.GetValue(i, k) == null)
                        {
                            switch (dr_key["DataType"].ToString())
                            {
                                case "System.Int16":
                                    value = "0";
                                    break;
                                case "System.Int32":
                                    value = "0";
                                    break;
                                case "System.Double":
                                    value = "0";
                                    break;
                                case "System.Decimal":
                                    value = "0";
                                    break;
                                case "System.DateTime":
                                    value = "1900-1-1";
                                    break;
                                default:
                                    value = "";
                                    break;
                            }                        
                        }
                        else
                        {
                            value = values.GetValue(i, k).ToString();
                        }
                        k++;
                        dr[dr_key["EnglishFieldName"].ToString()] = value;
                    }
                    ds_ImportData.Tables[0].Rows.Add(dr);
                }
                // On a form shown with ShowDialog, setting DialogResult closes it; the caller then
                // reads DataSet_ImportData.
                DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                // An exception shows the details and leaves the form open, with any rows already
                // added kept in ds_ImportData.
                MessageBox.Show("出错信息：\n" + ex.ToString(), CommonMessage.MessageBoxTitle_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void Form_CommonImportTemplet_Load(object sender, EventArgs e)
        {
            // Enabling the timer moves template creation to its first tick, after Load has
            // returned.
            timer1.Enabled = true;
        }
        //业务类型改变
        private void comboBox_OpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while InitForm fills the combo; a later user selection rebuilds the template
            // for the new type.
            if (stopEvent)
                return;
            Init_Excel_Do();
        }      
        //确定
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Answering Yes and then cancelling the file dialog aborts OK without reading any
            // data; answering No goes straight to reading.
            if (MessageBox.Show("是否将模板和数据保存到文件？ \n", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    axFramerControl1.Save(saveFileDialog1.FileName, true, "", "");
                    MessageBox.Show("已成功保存到文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    return;
                }
            }
            Get_DataSet();
        }
        //导出模板＋数据
        private void button_SaveToFile_Click(object sender, EventArgs e)
        {
            // Saves the workbook, with its captions and any entered rows, to the chosen file
            // without reading data or closing the form.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                axFramerControl1.Save(saveFileDialog1.FileName, true,"", "");
                MessageBox.Show("已成功保存到文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        //关闭
        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
        //帮助
        private void linkLabel_Help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the help text for the type currently selected in the combo.
            MessageBox.Show(CommonVaribale.GetImportTemplet_Message(Con_OpType), "帮助信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first, so the timer cannot fire again and rerun the setup while the modal
            // WaitingForm is open.
            timer1.Enabled = false;
            try
            {
                WaitingForm.WorkDelegate work = new WaitingForm.WorkDelegate(InitForm_Do);
                WaitingForm wf = new WaitingForm(work);
                wf.TipText = "正在初始化界面，请稍候......";
                wf.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Disposing the designer container also releases timer1, which InitializeComponent creates
        /// inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_CommonImportTemplet));
            this.button_Close = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.button_SaveToFile = new System.Windows.Forms.Button();
            this.axFramerControl1 = new AxDSOFramer.AxFramerControl();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.linkLabel_Help = new System.Windows.Forms.LinkLabel();
            this.comboBox_OpType = new System.Windows.Forms.ComboBox();
            this.button_Ok = new System.Windows.Forms.Button();
            this.label_OpType = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.axFramerControl1)).BeginInit();
            this.panel_Top.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.Location = new System.Drawing.Point(632, 8);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "关闭(&C)";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Excel文件|*.xls";
            // 
            // button_SaveToFile
            // 
            this.button_SaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SaveToFile.Location = new System.Drawing.Point(518, 8);
            this.button_SaveToFile.Name = "button_SaveToFile";
            this.button_SaveToFile.Size = new System.Drawing.Size(108, 23);
            this.button_SaveToFile.TabIndex = 1;
            this.button_SaveToFile.Text = "保存到文件(&S)";
            this.button_SaveToFile.UseVisualStyleBackColor = true;
            this.button_SaveToFile.Click += new System.EventHandler(this.button_SaveToFile_Click);
            // 
            // axFramerControl1
            // 
            this.axFramerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axFramerControl1.Enabled = true;
            this.axFramerControl1.Location = new System.Drawing.Point(0, 41);
            this.axFramerControl1.Name = "axFramerControl1";
            this.axFramerControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFramerControl1.OcxState")));
            this.axFramerControl1.Size = new System.Drawing.Size(713, 442);
            this.axFramerControl1.TabIndex = 4;
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.linkLabel_Help);
            this.panel_Top.Controls.Add(this.comboBox_OpType);
            this.panel_Top.Controls.Add(this.button_Ok);
            this.panel_Top.Controls.Add(this.label_OpType);
            this.panel_Top.Controls.Add(this.button_SaveToFile);
            this.panel_Top.Controls.Add(this.button_Close);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(713, 41);
            this.panel_Top.TabIndex = 5;
            // 
            // linkLabel_Help
            // 
            this.linkLabel_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel_Help.AutoSize = true;
            this.linkLabel_Help.Location = new System.Drawing.Point(366, 13);
            this.linkLabel_Help.Name = "linkLabel_Help";
            this.linkLabel_Help.Size = new System.Drawing.Size(29, 12);
            this.linkLabel_Help.TabIndex = 5;
            this.linkLabel_Help.TabStop = true;
            this.linkLabel_Help.Text = "帮助";
            this.linkLabel_Help.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Help_LinkClicked);
            // 
            // comboBox_OpType
            // 
            this.comboBox_OpType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_OpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_OpType.FormattingEnabled = true;
            this.comboBox_OpType.Location = new System.Drawing.Point(72, 9);
            this.comboBox_OpType.Name = "comboBox_OpType";
            this.comboBox_OpType.Size = new System.Drawing.Size(289, 20);
            this.comboBox_OpType.TabIndex = 4;
            this.comboBox_OpType.SelectedIndexChanged += new System.EventHandler(this.comboBox_OpType_SelectedIndexChanged);
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Ok.Location = new System.Drawing.Point(437, 8);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(75, 23);
            this.button_Ok.TabIndex = 3;
            this.button_Ok.Text = "确定(&O)";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // label_OpType
            // 
            this.label_OpType.AutoSize = true;
            this.label_OpType.Location = new System.Drawing.Point(9, 13);
            this.label_OpType.Name = "label_OpType";
            this.label_OpType.Size = new System.Drawing.Size(65, 12);
            this.label_OpType.TabIndex = 2;
            this.label_OpType.Text = "应用业务：";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form_CommonImportTemplet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 483);
            this.Controls.Add(this.axFramerControl1);
            this.Controls.Add(this.panel_Top);
            this.Name = "Form_CommonImportTemplet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载导入模板＋数据编辑";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_CommonImportTemplet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axFramerControl1)).EndInit();
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
