// Stand-in for the DSOFramer ActiveX document control (ActiveX doesn't exist under Mono). It holds one
// workbook of the Excel stand-in and shows its active sheet in a grid the user can type in: hidden
// rows are left out, and locked cells are read-only while the sheet is protected.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxDSOFramer
{
    public class AxFramerControl : Control, ISupportInitialize
    {
        private readonly DataGridView m_grid = new DataGridView();
        private readonly List<int> m_rows = new List<int>();
        private Excel.Application m_application;
        private Excel.Workbook m_workbook;
        private Excel.Worksheet m_sheet;
        private bool m_layoutPending;

        public AxFramerControl()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.VirtualMode = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.CellValueNeeded += Grid_CellValueNeeded;
            m_grid.CellValuePushed += Grid_CellValuePushed;
            m_grid.CellBeginEdit += Grid_CellBeginEdit;
            Controls.Add(m_grid);
        }

        public AxHost.State OcxState { get; set; }

        public object ActiveDocument { get { return m_workbook; } }

        /// <summary>
        /// Both methods are empty here, whereas AxHost, which an ActiveX wrapper derives from, uses
        /// EndInit to create the underlying control.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The ProgID or template is passed on but ignored, so a blank .xls workbook with one sheet
        /// is always made; DSOFramer opens a document of the type the ProgID names.
        /// </summary>
        public void CreateNew(object ProgIdOrTemplate)
        {
            Close();
            m_application = new Excel.Application();
            m_workbook = m_application.Workbooks.Add(ProgIdOrTemplate);
            m_sheet = (Excel.Worksheet)m_workbook.ActiveSheet;
            m_sheet.Modified += Sheet_Modified;
            Layout_Sheet();
        }

        public void Save(object SaveAsDocument, object OverwriteExisting, object WebUsername, object WebPassword)
        {
            m_workbook.SaveAs(SaveAsDocument, Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
        }

        public void Close()
        {
            if (m_workbook != null)
            {
                m_sheet.Modified -= Sheet_Modified;
                m_application.Quit();
            }
            m_workbook = null;
            m_sheet = null;
            Layout_Sheet();
        }

        private void Sheet_Modified()
        {
            if (!IsHandleCreated)
                Layout_Sheet();
            else if (!m_layoutPending)
            {
                m_layoutPending = true;
                BeginInvoke(new MethodInvoker(Layout_Sheet));
            }
        }

        // The sheet's used rows and some blank ones below them, hidden rows left out, and its used columns.
        private void Layout_Sheet()
        {
            m_layoutPending = false;
            m_rows.Clear();
            int columns = 0;
            if (m_sheet != null)
            {
                for (int row = 1; row <= m_sheet.LastRow + 20; row++)
                    if (!(bool)((Excel.Range)m_sheet.Cells[row, 1]).EntireRow.Hidden)
                        m_rows.Add(row);
                columns = m_sheet.LastColumn;
            }
            m_grid.ColumnCount = columns;
            m_grid.RowCount = columns == 0 ? 0 : m_rows.Count;
            m_grid.Invalidate();
        }

        private Excel.Range Cell(int rowIndex, int columnIndex)
        {
            return (Excel.Range)m_sheet.Cells[m_rows[rowIndex], columnIndex + 1];
        }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (m_sheet != null && e.RowIndex < m_rows.Count)
                e.Value = Cell(e.RowIndex, e.ColumnIndex).Value2;
        }

        private void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            string text = e.Value == null ? "" : e.Value.ToString();
            m_sheet.Cells[m_rows[e.RowIndex], e.ColumnIndex + 1] = text.Length == 0 ? null : text;
        }

        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = m_sheet.IsProtected && (bool)Cell(e.RowIndex, e.ColumnIndex).Locked;
        }
    }
}
