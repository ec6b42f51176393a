namespace Valreno.Assets.Client.Tools
{
    partial class Panel_CommonImport
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary> 
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary> 
        private void InitializeComponent()
        {
            this.panel_Top = new System.Windows.Forms.Panel();
            this.textBox_FilePath = new System.Windows.Forms.TextBox();
            this.button_StartImport = new System.Windows.Forms.Button();
            this.label_FilePath = new System.Windows.Forms.Label();
            this.button_FilePath = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label_Notice = new System.Windows.Forms.Label();
            this.linkLabel_ViewHelp = new System.Windows.Forms.LinkLabel();
            this.label_Line = new System.Windows.Forms.Label();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.linkLabel_ExcelMode = new System.Windows.Forms.LinkLabel();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.dataGridView_ImportResult = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel_Top.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ImportResult)).BeginInit();
            this.SuspendLayout();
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
            this.panel_Top.Size = new System.Drawing.Size(628, 45);
            this.panel_Top.TabIndex = 15;
            // 
            // textBox_FilePath
            // 
            this.textBox_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_FilePath.Location = new System.Drawing.Point(68, 12);
            this.textBox_FilePath.Name = "textBox_FilePath";
            this.textBox_FilePath.Size = new System.Drawing.Size(374, 21);
            this.textBox_FilePath.TabIndex = 4;
            // 
            // button_StartImport
            // 
            this.button_StartImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_StartImport.Location = new System.Drawing.Point(523, 11);
            this.button_StartImport.Name = "button_StartImport";
            this.button_StartImport.Size = new System.Drawing.Size(96, 23);
            this.button_StartImport.TabIndex = 8;
            this.button_StartImport.Text = "开始导入(&I)";
            this.button_StartImport.UseVisualStyleBackColor = true;
            this.button_StartImport.Click += new System.EventHandler(this.button_StartImport_Click);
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
            this.button_FilePath.Location = new System.Drawing.Point(442, 11);
            this.button_FilePath.Name = "button_FilePath";
            this.button_FilePath.Size = new System.Drawing.Size(75, 23);
            this.button_FilePath.TabIndex = 5;
            this.button_FilePath.Text = "浏览(&F)";
            this.button_FilePath.UseVisualStyleBackColor = true;
            this.button_FilePath.Click += new System.EventHandler(this.button_FilePath_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Excel文件|*.xls";
            // 
            // label_Notice
            // 
            this.label_Notice.AutoSize = true;
            this.label_Notice.Location = new System.Drawing.Point(4, 12);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(419, 12);
            this.label_Notice.TabIndex = 2;
            this.label_Notice.Text = "注意：必须严格按照标准的Ｅxcel文件格式 进行导入，还可以按模板进行导入";
            // 
            // linkLabel_ViewHelp
            // 
            this.linkLabel_ViewHelp.AutoSize = true;
            this.linkLabel_ViewHelp.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel_ViewHelp.Location = new System.Drawing.Point(429, 11);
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
            this.label_Line.Size = new System.Drawing.Size(628, 2);
            this.label_Line.TabIndex = 7;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.linkLabel_ExcelMode);
            this.panel_Bottom.Controls.Add(this.label_Line);
            this.panel_Bottom.Controls.Add(this.label_Notice);
            this.panel_Bottom.Controls.Add(this.linkLabel_ViewHelp);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 444);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(628, 34);
            this.panel_Bottom.TabIndex = 14;
            // 
            // linkLabel_ExcelMode
            // 
            this.linkLabel_ExcelMode.AutoSize = true;
            this.linkLabel_ExcelMode.Location = new System.Drawing.Point(150, 12);
            this.linkLabel_ExcelMode.Name = "linkLabel_ExcelMode";
            this.linkLabel_ExcelMode.Size = new System.Drawing.Size(89, 12);
            this.linkLabel_ExcelMode.TabIndex = 8;
            this.linkLabel_ExcelMode.TabStop = true;
            this.linkLabel_ExcelMode.Text = "Ｅxcel文件格式";
            this.linkLabel_ExcelMode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_ExcelMode_LinkClicked);
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.dataGridView_ImportResult);
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Main.Location = new System.Drawing.Point(0, 45);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Padding = new System.Windows.Forms.Padding(2);
            this.panel_Main.Size = new System.Drawing.Size(628, 399);
            this.panel_Main.TabIndex = 16;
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
            this.dataGridView_ImportResult.Size = new System.Drawing.Size(624, 395);
            this.dataGridView_ImportResult.TabIndex = 0;
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "FieldName";
            this.ColumnName.HeaderText = "列名";
            this.ColumnName.Name = "ColumnName";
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
            // Panel_CommonImport
            // 
            this.Controls.Add(this.panel_Main);
            this.Controls.Add(this.panel_Top);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "Panel_CommonImport";
            this.Size = new System.Drawing.Size(628, 478);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Bottom.PerformLayout();
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ImportResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.TextBox textBox_FilePath;
        private System.Windows.Forms.Button button_StartImport;
        private System.Windows.Forms.Label label_FilePath;
        private System.Windows.Forms.Button button_FilePath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label_Notice;
        private System.Windows.Forms.LinkLabel linkLabel_ViewHelp;
        private System.Windows.Forms.Label label_Line;
        private System.Windows.Forms.Panel panel_Bottom;
        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.DataGridView dataGridView_ImportResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private System.Windows.Forms.LinkLabel linkLabel_ExcelMode;
    }
}
