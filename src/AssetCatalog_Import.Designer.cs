namespace Valreno.Assets.Client.Tools
{
    partial class AssetCatalog_Import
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label_Warn = new System.Windows.Forms.Label();
            this.label_FilePath = new System.Windows.Forms.Label();
            this.label_Notice = new System.Windows.Forms.Label();
            this.linkLabel_ViewHelp = new System.Windows.Forms.LinkLabel();
            this.textBox_FielPath = new System.Windows.Forms.TextBox();
            this.button_FilePath = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.label_Line = new System.Windows.Forms.Label();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.button_SaveMore = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_StartImport = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.treeList_AssetCatalog = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel_Bottom.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList_AssetCatalog)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Warn
            // 
            this.label_Warn.AutoSize = true;
            this.label_Warn.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Warn.ForeColor = System.Drawing.Color.Red;
            this.label_Warn.Location = new System.Drawing.Point(3, 14);
            this.label_Warn.Name = "label_Warn";
            this.label_Warn.Size = new System.Drawing.Size(457, 14);
            this.label_Warn.TabIndex = 0;
            this.label_Warn.Text = "警告：本功能将全部删除数据库中资产目录数据，请务必小心使用！";
            // 
            // label_FilePath
            // 
            this.label_FilePath.AutoSize = true;
            this.label_FilePath.Location = new System.Drawing.Point(4, 71);
            this.label_FilePath.Name = "label_FilePath";
            this.label_FilePath.Size = new System.Drawing.Size(65, 12);
            this.label_FilePath.TabIndex = 1;
            this.label_FilePath.Text = "导入文件：";
            // 
            // label_Notice
            // 
            this.label_Notice.AutoSize = true;
            this.label_Notice.Location = new System.Drawing.Point(4, 39);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(281, 12);
            this.label_Notice.TabIndex = 2;
            this.label_Notice.Text = "注意：必须严格按照标准的Ｅxcel文件格式进行导入";
            // 
            // linkLabel_ViewHelp
            // 
            this.linkLabel_ViewHelp.AutoSize = true;
            this.linkLabel_ViewHelp.Location = new System.Drawing.Point(292, 38);
            this.linkLabel_ViewHelp.Name = "linkLabel_ViewHelp";
            this.linkLabel_ViewHelp.Size = new System.Drawing.Size(101, 12);
            this.linkLabel_ViewHelp.TabIndex = 3;
            this.linkLabel_ViewHelp.TabStop = true;
            this.linkLabel_ViewHelp.Text = "查看文件格式要求";
            this.linkLabel_ViewHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_ViewHelp_LinkClicked);
            // 
            // textBox_FielPath
            // 
            this.textBox_FielPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_FielPath.Location = new System.Drawing.Point(65, 66);
            this.textBox_FielPath.Name = "textBox_FielPath";
            this.textBox_FielPath.Size = new System.Drawing.Size(586, 21);
            this.textBox_FielPath.TabIndex = 4;
            // 
            // button_FilePath
            // 
            this.button_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_FilePath.Location = new System.Drawing.Point(657, 64);
            this.button_FilePath.Name = "button_FilePath";
            this.button_FilePath.Size = new System.Drawing.Size(75, 23);
            this.button_FilePath.TabIndex = 5;
            this.button_FilePath.Text = "浏览(&F)";
            this.button_FilePath.UseVisualStyleBackColor = true;
            this.button_FilePath.Click += new System.EventHandler(this.button_FilePath_Click);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.Location = new System.Drawing.Point(636, 18);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(96, 23);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "关闭(&C)";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // label_Line
            // 
            this.label_Line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_Line.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_Line.Location = new System.Drawing.Point(0, 0);
            this.label_Line.Name = "label_Line";
            this.label_Line.Size = new System.Drawing.Size(744, 2);
            this.label_Line.TabIndex = 7;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.button_SaveMore);
            this.panel_Bottom.Controls.Add(this.button_Save);
            this.panel_Bottom.Controls.Add(this.button_StartImport);
            this.panel_Bottom.Controls.Add(this.button_Close);
            this.panel_Bottom.Controls.Add(this.label_Line);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 371);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(744, 57);
            this.panel_Bottom.TabIndex = 8;
            // 
            // button_SaveMore
            // 
            this.button_SaveMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SaveMore.Location = new System.Drawing.Point(12, 18);
            this.button_SaveMore.Name = "button_SaveMore";
            this.button_SaveMore.Size = new System.Drawing.Size(96, 23);
            this.button_SaveMore.TabIndex = 10;
            this.button_SaveMore.Text = "批量保存(&M)";
            this.button_SaveMore.UseVisualStyleBackColor = true;
            this.button_SaveMore.Visible = false;
            this.button_SaveMore.Click += new System.EventHandler(this.button_SaveMore_Click);
            // 
            // button_Save
            // 
            this.button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Save.Location = new System.Drawing.Point(534, 18);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(96, 23);
            this.button_Save.TabIndex = 9;
            this.button_Save.Text = "保存(&S)";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_SaveMore_Click);
            // 
            // button_StartImport
            // 
            this.button_StartImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_StartImport.Location = new System.Drawing.Point(432, 18);
            this.button_StartImport.Name = "button_StartImport";
            this.button_StartImport.Size = new System.Drawing.Size(96, 23);
            this.button_StartImport.TabIndex = 8;
            this.button_StartImport.Text = "开始导入(&I)";
            this.button_StartImport.UseVisualStyleBackColor = true;
            this.button_StartImport.Click += new System.EventHandler(this.button_StartImport_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Excel文件|*.xls";
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.textBox_FielPath);
            this.panel_Top.Controls.Add(this.label_Warn);
            this.panel_Top.Controls.Add(this.label_FilePath);
            this.panel_Top.Controls.Add(this.button_FilePath);
            this.panel_Top.Controls.Add(this.label_Notice);
            this.panel_Top.Controls.Add(this.linkLabel_ViewHelp);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(744, 94);
            this.panel_Top.TabIndex = 9;
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.treeList_AssetCatalog);
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Main.Location = new System.Drawing.Point(0, 94);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Padding = new System.Windows.Forms.Padding(2);
            this.panel_Main.Size = new System.Drawing.Size(744, 277);
            this.panel_Main.TabIndex = 10;
            // 
            // treeList_AssetCatalog
            // 
            this.treeList_AssetCatalog.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn9});
            this.treeList_AssetCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList_AssetCatalog.Location = new System.Drawing.Point(2, 2);
            this.treeList_AssetCatalog.Name = "treeList_AssetCatalog";
            this.treeList_AssetCatalog.Size = new System.Drawing.Size(740, 273);
            this.treeList_AssetCatalog.TabIndex = 0;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "编号";
            this.treeListColumn1.FieldName = "CATALOGID";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "名称";
            this.treeListColumn2.FieldName = "CATALOGNAME";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "上级编号";
            this.treeListColumn3.FieldName = "UPCATALOGID";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 2;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.Caption = "级别";
            this.treeListColumn4.FieldName = "CATALOGLEVEL";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 3;
            // 
            // treeListColumn5
            // 
            this.treeListColumn5.Caption = "级别名称";
            this.treeListColumn5.FieldName = "CATALOGLEVELNAME";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.Visible = true;
            this.treeListColumn5.VisibleIndex = 4;
            // 
            // treeListColumn6
            // 
            this.treeListColumn6.Caption = "计量单位";
            this.treeListColumn6.FieldName = "MEASUREUNIT";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.Visible = true;
            this.treeListColumn6.VisibleIndex = 5;
            // 
            // treeListColumn7
            // 
            this.treeListColumn7.Caption = "年折旧率";
            this.treeListColumn7.FieldName = "YEARSOFDEPRECIATION";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.Visible = true;
            this.treeListColumn7.VisibleIndex = 6;
            // 
            // treeListColumn8
            // 
            this.treeListColumn8.Caption = "ABC分类";
            this.treeListColumn8.FieldName = "CHECKTYPE";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.Visible = true;
            this.treeListColumn8.VisibleIndex = 7;
            // 
            // treeListColumn9
            // 
            this.treeListColumn9.Caption = "备注";
            this.treeListColumn9.FieldName = "REMARK";
            this.treeListColumn9.Name = "treeListColumn9";
            this.treeListColumn9.Visible = true;
            this.treeListColumn9.VisibleIndex = 8;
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
            // AssetCatalog_Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 428);
            this.Controls.Add(this.panel_Main);
            this.Controls.Add(this.panel_Top);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "AssetCatalog_Import";
            this.Text = "导入资产目录";
            this.Load += new System.EventHandler(this.AssetCatalog_Import_Load);
            this.MaximumSizeChanged += new System.EventHandler(this.AssetCatalog_Import_MaximumSizeChanged);
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList_AssetCatalog)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label_Warn;
        private System.Windows.Forms.Label label_FilePath;
        private System.Windows.Forms.Label label_Notice;
        private System.Windows.Forms.LinkLabel linkLabel_ViewHelp;
        private System.Windows.Forms.TextBox textBox_FielPath;
        private System.Windows.Forms.Button button_FilePath;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Label label_Line;
        private System.Windows.Forms.Panel panel_Bottom;
        private System.Windows.Forms.Button button_StartImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.Panel panel_Main;
        private DevExpress.XtraTreeList.TreeList treeList_AssetCatalog;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.Button button_SaveMore;
    }
}
