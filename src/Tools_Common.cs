/*
 * Writes the rows of an in-memory DataSet to a series of Excel workbooks. There are six parallel,
 * independent exports, and each has its own set of static state fields and a Write/Close method
 * pair. Each Write call takes the rows whose IsWriteExcel column is null or empty and copies them
 * into a hidden Excel instance, below a merged title row and a heading row. It then marks those
 * rows in the source table so that later calls skip them. When a sheet reaches Export_ExcelMaxRow,
 * the workbook is saved as the file name prefix plus an index plus ".xls", the cells are cleared
 * and the index advances. Once the End flag is set and no rows are pending, the last workbook is
 * saved, and Close shows a summary, quits Excel and resets that export's fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Valreno.Client.Sys.Common;
using Valreno.Assets.Client.Common;

namespace Valreno.Assets.Client.Tools
{
    /// <summary>
    /// All state is held in static fields, so each export kind has one slot that every caller
    /// shares. For each kind, the DataSet must be assigned before a Write call does anything, and
    /// FileName must be set before the first save. The End flag must be raised before the last file
    /// is written. The source table needs an IsWriteExcel column, plus AssetID for asset tables or
    /// the card ID column for card tables, because the filter and the marking step read them by
    /// name. With Export_ExcelMaxRow at 30002 and two heading rows per sheet, each file holds at
    /// most 30000 data rows.
    /// </summary>
    public class Tools_Common
    {
        #region 导出变量

        /// <summary>每个Excel文件的最大行数</summary>
        public static int Export_ExcelMaxRow = 30002;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_ProjectNewView_Asset = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_ProjectNewView_Asset = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_ProjectNewView_Asset = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_ProjectNewView_Asset = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_ProjectNewView_Asset = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_ProjectNewView_Asset = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_ProjectNewView_Asset = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_ProjectNewView_Asset = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_ProjectNewView_Asset = 1;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_ProjectNewView_Card = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_ProjectNewView_Card = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_ProjectNewView_Card = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_ProjectNewView_Card = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_ProjectNewView_Card = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_ProjectNewView_Card = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_ProjectNewView_Card = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_ProjectNewView_Card = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_ProjectNewView_Card = 1;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_AccountBoth_Asset = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_AccountBoth_Asset = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_AccountBoth_Asset = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_AccountBoth_Asset = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_AccountBoth_Asset = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_AccountBoth_Asset = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_AccountBoth_Asset = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_AccountBoth_Asset = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_AccountBoth_Asset = 1;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_AccountBoth_Card = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_AccountBoth_Card = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_AccountBoth_Card = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_AccountBoth_Card = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_AccountBoth_Card = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_AccountBoth_Card = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_AccountBoth_Card = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_AccountBoth_Card = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_AccountBoth_Card = 1;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_Account_Asset = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_Account_Asset = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_Account_Asset = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_Account_Asset = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_Account_Asset = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_Account_Asset = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_Account_Asset = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_Account_Asset = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_Account_Asset = 1;

        /// <summary>是否停止输出</summary>
        public static bool Export_Stop_Account_Card = false;

        /// <summary>数据集</summary>
        public static DataSet Export_DataSet_Account_Card = null;

        /// <summary>输出文件名</summary>
        public static string Export_FileName_Account_Card = null;

        /// <summary>Excel文档保存器</summary>
        public static Excel.Application Export_Excel_Account_Card = null;

        /// <summary>数据是否已全部取得</summary>
        public static bool Export_End_Account_Card = false;

        /// <summary>出错原因</summary>
        public static string Export_Error_Account_Card = "";

        /// <summary>总记录数 </summary>
        public static int Export_TotalRecord_Account_Card = 0;

        /// <summary>当前表格行数</summary>
        public static int Export_CurPageTotalRecord_Account_Card = 0;

        /// <summary>文件序列号</summary>
        public static int Export_FileIndex_Account_Card = 1;

        #endregion

        #region 工程新视图_> 导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_ProjectNewView_Asset()
        {
            //判断数据集是否存在
            if ((Export_DataSet_ProjectNewView_Asset != null) &&
                (Export_DataSet_ProjectNewView_Asset.Tables.Count > 0) &&
                (Export_DataSet_ProjectNewView_Asset.Tables[0].Columns.Count > 0))
            {
                // A single range handle is reused for the title cell, the merged title, each
                // heading cell and each block of data rows within this call.
                Excel.Range range = null;
                // This is one less than the table's column count, because IsWriteExcel never goes
                // to the sheet. With 12 table columns, 11 sheet columns are used, and this value
                // feeds the title's end cell.
                int dataColumnCount = Export_DataSet_ProjectNewView_Asset.Tables[0].Columns.Count - 1;
                // Any exception from Excel automation or from the DataTable calls below is caught
                // at the end and shown. The static fields keep whatever values they had reached,
                // so a later call continues from that point instead of starting over.
                try
                {
                    // The Excel instance is created on the first call and kept in the static field
                    // across calls until Close sets it back to null. Every output file of this
                    // export is therefore produced from this one instance.
                    if (Export_Excel_ProjectNewView_Asset == null)
                    {
                        Export_Excel_ProjectNewView_Asset = new Excel.Application();
                        // This adds the one workbook whose ActiveWorkbook is saved under each
                        // indexed name. Later files come from clearing its cells and saving again,
                        // not from adding new workbooks.
                        Export_Excel_ProjectNewView_Asset.Application.Workbooks.Add(true);
                        Export_Excel_ProjectNewView_Asset.Visible = false;
                        // Setting the index here makes the first file of a new export end in 1,
                        // whatever value the field held before.
                        Export_FileIndex_ProjectNewView_Asset = 1;
                    }

                    #region 数据集无数据
                    // The finishing branch needs both conditions. End alone does not finish while
                    // any row still has an empty IsWriteExcel, and an empty pending set does not
                    // finish while End is false. The Select expression is the same text as the
                    // RowFilter applied further down, so both places agree on what "pending"
                    // means.
                    if (Export_End_ProjectNewView_Asset == true && Export_DataSet_ProjectNewView_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // The file name is the prefix with the current index appended. For
                        // example, prefix "export_" with index 3 is saved as "export_3.xls" in the
                        // xlWorkbookNormal format.
                        Export_Excel_ProjectNewView_Asset.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Asset +
                            Export_FileIndex_ProjectNewView_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Close runs inside this try block, so an exception it throws is reported
                        // by the same catch. After Close returns normally, the DataSet and Excel
                        // fields of this export are null.
                        Export_CloseExcel_ProjectNewView_Asset();
                        // The return keeps the rest of the method from reading the DataSet field,
                        // which Close has just set to null.
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // This is reached only when the previous call filled the sheet to exactly
                    // Export_ExcelMaxRow through the branch that does not split. The split branch
                    // saves and resets by itself. This call saves, moves to the next index and
                    // writes no data. The pending rows wait for the next call.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_ProjectNewView_Asset >= Export_ExcelMaxRow && Export_DataSet_ProjectNewView_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        Export_Excel_ProjectNewView_Asset.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Asset +
                            Export_FileIndex_ProjectNewView_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // A count of 0 makes the next call write the title and headings again on
                        // the cleared sheet before it writes any data.
                        Export_CurPageTotalRecord_ProjectNewView_Asset = 0;
                        Export_FileIndex_ProjectNewView_Asset = Export_FileIndex_ProjectNewView_Asset + 1;
                        // The cleared sheet of the same workbook receives the next file's content,
                        // and the next SaveAs stores it under the advanced index.
                        Export_Excel_ProjectNewView_Asset.Cells.Clear();
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // A count of 0 marks a fresh sheet: either the first call of an export or the
                    // first call after a sheet was saved and cleared. Rows 1 and 2 are filled here
                    // and the count moves to 2, so data starts on row 3.
                    if (Export_CurPageTotalRecord_ProjectNewView_Asset == 0)
                    {
                        // The clear here also covers a fresh sheet that was reached without
                        // passing through a saving branch, which is the case on the first call.
                        Export_Excel_ProjectNewView_Asset.Cells.Clear();
                        range = Export_Excel_ProjectNewView_Asset.Cells[1, 1] as Excel.Range;
                        // The title text contains a line break. It shows as two lines because
                        // WrapText is switched on for the merged range below.
                        range.Value2 = "工程交资数据查询" + "\r\n" + "实物清单";

                        // The title cell is merged across the row-1 range that ends at the cell
                        // built from dataColumnCount, and the formatting is applied to the merged
                        // range.
                        range = Export_Excel_ProjectNewView_Asset.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        // Type.Missing passes Excel's default for the optional Across argument.
                        // The result is one merged cell over the row-1 range.
                        range.Merge(Type.Missing);

                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // The same column map, AssetDataCols_ProjectNew, turns table column names
                        // into heading text in all six exports.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        // colIndex counts sheet columns separately from table columns, so skipping
                        // IsWriteExcel leaves no gap. The headings therefore line up with the data
                        // arrays, whose loops skip the same column in the same order.
                        int colIndex = 1;
                        foreach (DataColumn col in Export_DataSet_ProjectNewView_Asset.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // strHead starts empty and is passed by ref. When the lookup returns
                            // true, whatever it left in strHead becomes the heading, and the empty
                            // block means nothing else is done in that case.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                // A column the map does not know keeps its own name as the
                                // heading. For example, a column named "Remark" would appear as
                                // "Remark" in row 2.
                                strHead = col.ColumnName;
                            }

                            // Headings go on row 2, under the merged title on row 1. colIndex++
                            // moves one column right after each heading is placed.
                            range = Export_Excel_ProjectNewView_Asset.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;
                            // AutoFit runs here for each heading and again after each data block,
                            // so column widths follow the widest content written to the sheet so
                            // far.
                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // Two rows are now used, so the next data block starts on row 3. That
                        // leaves Export_ExcelMaxRow − 2 rows, which is 30000, for data on this
                        // sheet.
                        Export_CurPageTotalRecord_ProjectNewView_Asset = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_ProjectNewView_Asset.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // ToTable copies the rows that pass the filter into a new table. Changing
                    // dtDataTemp would not change the source, so the marking step below has to
                    // find each source row again by ID. The RowFilter stays set on the source
                    // table's DefaultView after the call.
                    DataTable dtDataTemp = Export_DataSet_ProjectNewView_Asset.Tables[0].DefaultView.ToTable();

                    // When nothing is pending, the call ends here. Nothing is saved, and the sheet
                    // waits for more rows or for the End flag. If the title step ran in this call,
                    // the sheet holds just the two heading rows.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        // The array is sized for the whole pending set and is filled by the first
                        // branch. Its width leaves out IsWriteExcel: 500 pending rows from a
                        // 12-column table give a 500 × 11 array.
                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        // icount is the array row and jcount is the array column. jcount is not
                        // advanced for IsWriteExcel, so values pack leftward with no empty column.
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // The pending set fits when its last row lands on or before the row limit.
                        // For example, a count of 2 plus 30000 pending rows gives 30002, which
                        // fits and fills the sheet exactly; one more pending row sends the call to
                        // the split branch.
                        if (Export_CurPageTotalRecord_ProjectNewView_Asset + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            // Every pending row is copied as text through ToString. A DBNull cell
                            // becomes an empty string, and numbers and dates are written in their
                            // .NET string form.
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Values are read by column name, in dtDataTemp's column
                                    // order. ToTable keeps the source order that the headings were
                                    // written in.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // The target block starts one row below the last used row and has
                            // exactly the same height and width as arrout. For example, a count of
                            // 2 with 500 rows and 11 columns covers rows 3 to 502 and columns 1 to
                            // 11.
                            range = Export_Excel_ProjectNewView_Asset.get_Range(Export_Excel_ProjectNewView_Asset.Cells[Export_CurPageTotalRecord_ProjectNewView_Asset + 1, 1],
                               Export_Excel_ProjectNewView_Asset.Cells[Export_CurPageTotalRecord_ProjectNewView_Asset + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            // One Value2 assignment writes the whole two-dimensional array in a
                            // single Excel call instead of one call per cell.
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // The count now points at the last used row, which is 502 in the
                            // example above, so the next call appends below it.
                            Export_CurPageTotalRecord_ProjectNewView_Asset = Export_CurPageTotalRecord_ProjectNewView_Asset + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Each copied row is found again in the source table by AssetID,
                                // and its value is placed between single quotes in the filter
                                // expression. If several source rows share an AssetID, only the
                                // first match is marked, and the others stay pending for a later
                                // call.
                                DataRow[] drs = Export_DataSet_ProjectNewView_Asset.Tables[0].Select("AssetID='" + dr["AssetID"].ToString() + "'");
                                // When no source row matches, nothing is marked. The row keeps an
                                // empty IsWriteExcel and passes the filter again on the next call.
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // This is the number of free rows left on the sheet. For example, a
                            // count of 2 with 45000 pending rows gives 30002 − 2 = 30000, so the
                            // first 30000 rows go to rows 3 to 30002 and 15000 stay pending.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_ProjectNewView_Asset;

                            // The array is sized for just the rows that fit on this sheet, not for
                            // the whole pending set.
                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // Rows are taken by position from the start of dtDataTemp, so the
                            // first curCount rows in the view's order are written. The rest keep
                            // their empty IsWriteExcel value.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // The block covers rows count + 1 to count + curCount, which ends
                            // exactly on row Export_ExcelMaxRow.
                            range = Export_Excel_ProjectNewView_Asset.get_Range(Export_Excel_ProjectNewView_Asset.Cells[Export_CurPageTotalRecord_ProjectNewView_Asset + 1, 1],
                               Export_Excel_ProjectNewView_Asset.Cells[Export_CurPageTotalRecord_ProjectNewView_Asset + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count reaches Export_ExcelMaxRow here, and it is reset to 0
                            // after the save below.
                            Export_CurPageTotalRecord_ProjectNewView_Asset = Export_CurPageTotalRecord_ProjectNewView_Asset + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks the same curCount row positions that the copy loop read,
                                // so the rows left pending are exactly those beyond curCount.
                                DataRow[] drs = Export_DataSet_ProjectNewView_Asset.Tables[0].Select("AssetID='" + dtDataTemp.Rows[r]["AssetID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_ProjectNewView_Asset.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Asset +
                                Export_FileIndex_ProjectNewView_Asset.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // After the save, a count of 0 and the cleared sheet make the next
                            // call start a new file with its title and headings. In the example
                            // above, the 15000 leftover rows go there.
                            Export_CurPageTotalRecord_ProjectNewView_Asset = 0;
                            // Advancing the index after the save gives the next file the next
                            // number, for example "export_2.xls" after "export_1.xls".
                            Export_FileIndex_ProjectNewView_Asset = Export_FileIndex_ProjectNewView_Asset + 1;
                            Export_Excel_ProjectNewView_Asset.Cells.Clear();
                            #endregion
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // Shows the full exception text, including the stack trace, in a message box.
                    // The method then returns normally and no state is rolled back.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_ProjectNewView_Asset()
        {


            // The summary reads the fields before they are reset below. The file count shown is
            // the current file index. The record total is whatever value Export_TotalRecord holds,
            // since the Write method never changes it.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_ProjectNewView_Asset.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_ProjectNewView_Asset.ToString() + "个文件\n生成文件为" + Export_FileName_ProjectNewView_Asset + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the workbook with default arguments after the Write method's final SaveAs,
            // then quits the Excel application.
            Export_Excel_ProjectNewView_Asset.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            Export_Excel_ProjectNewView_Asset.Quit();

            // With the field null, the next Write call creates a new Excel instance and resets the
            // index to 1.
            Export_Excel_ProjectNewView_Asset = null;




            // The prefix is cleared, so a new export needs a file name set before its first save.
            Export_FileName_ProjectNewView_Asset = "";
            Export_FileIndex_ProjectNewView_Asset = 1;

            Export_Error_ProjectNewView_Asset = "";
            // Clearing End keeps a later Write call on a new DataSet from finishing straight away.
            Export_End_ProjectNewView_Asset = false;
            Export_Stop_ProjectNewView_Asset = false;

            // With the DataSet null, Write calls do nothing until a new DataSet is assigned.
            Export_DataSet_ProjectNewView_Asset = null;

            Export_CurPageTotalRecord_ProjectNewView_Asset = 0;
            Export_TotalRecord_ProjectNewView_Asset = 0;
            // A garbage collection is forced after every static reference to this export's Excel
            // instance and DataSet has been dropped.
            GC.Collect();
        }
        #endregion

        #region 工程新视图_> 卡片导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_ProjectNewView_Card()
        {
            //判断数据集是否存在
            if ((Export_DataSet_ProjectNewView_Card != null) &&
                (Export_DataSet_ProjectNewView_Card.Tables.Count > 0) &&
                (Export_DataSet_ProjectNewView_Card.Tables[0].Columns.Count > 0))
            {
                // The range handle is a local, so between calls nothing is kept but the static
                // fields of the card export.
                Excel.Range range = null;
                // The width used for the title range excludes IsWriteExcel, matching the
                // Columns.Count − 1 width of the data arrays.
                int dataColumnCount = Export_DataSet_ProjectNewView_Card.Tables[0].Columns.Count - 1;
                try
                {
                    // The card export creates its own Excel instance, separate from the asset
                    // export's, so both exports can have a workbook open at the same time.
                    if (Export_Excel_ProjectNewView_Card == null)
                    {
                        Export_Excel_ProjectNewView_Card = new Excel.Application();
                        Export_Excel_ProjectNewView_Card.Application.Workbooks.Add(true);
                        Export_Excel_ProjectNewView_Card.Visible = false;
                        Export_FileIndex_ProjectNewView_Card = 1;
                    }

                    #region 数据集无数据
                    // The export finishes once the caller has set End and no row in the source
                    // table still has an empty IsWriteExcel.
                    if (Export_End_ProjectNewView_Card == true && Export_DataSet_ProjectNewView_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // Saves the current sheet under the current index. For example, prefix
                        // "card_" with index 2 gives "card_2.xls".
                        Export_Excel_ProjectNewView_Card.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Card +
                            Export_FileIndex_ProjectNewView_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Close resets the card export's fields and nulls its DataSet and Excel
                        // instance, and the return right after keeps the method from reading them.
                        Export_CloseExcel_ProjectNewView_Card();
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // This is reached only when the previous call filled the sheet exactly through
                    // the branch that does not split. The sheet is saved, the index advances, and
                    // the pending rows wait for the next call.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_ProjectNewView_Card >= Export_ExcelMaxRow && Export_DataSet_ProjectNewView_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        Export_Excel_ProjectNewView_Card.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Card +
                            Export_FileIndex_ProjectNewView_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // A count of 0 sends the next call through the title step on the cleared
                        // sheet.
                        Export_CurPageTotalRecord_ProjectNewView_Card = 0;
                        Export_FileIndex_ProjectNewView_Card = Export_FileIndex_ProjectNewView_Card + 1;
                        Export_Excel_ProjectNewView_Card.Cells.Clear();
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // The title and headings are written only while the count is 0, so calls that
                    // append to a partly filled sheet leave rows 1 and 2 untouched.
                    if (Export_CurPageTotalRecord_ProjectNewView_Card == 0)
                    {
                        Export_Excel_ProjectNewView_Card.Cells.Clear();
                        range = Export_Excel_ProjectNewView_Card.Cells[1, 1] as Excel.Range;
                        // The title text differs from the ProjectNewView asset export only in its
                        // second line.
                        range.Value2 = "工程交资数据查询" + "\r\n" + "卡片清单";
                                                                        
                        range = Export_Excel_ProjectNewView_Card.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        range.Merge(Type.Missing);
                      

                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // Card headings come from the same AssetDataCols_ProjectNew map as the
                        // asset headings. Card columns not found there fall back to their own
                        // names.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        int colIndex = 1;
                        // Walks the source table's columns in the same order in which the data
                        // loops later read the copied table.
                        foreach (DataColumn col in Export_DataSet_ProjectNewView_Card.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // When the lookup returns true, the heading is whatever it left in the
                            // ref argument strHead.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                strHead = col.ColumnName;
                            }

                            // IsWriteExcel takes no sheet column. With a 9-column table, the
                            // headings fill columns 1 to 8.
                            range = Export_Excel_ProjectNewView_Card.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;

                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // One title row and one heading row are used, so data begins on row 3.
                        Export_CurPageTotalRecord_ProjectNewView_Card = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_ProjectNewView_Card.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // The copy holds the rows that are pending at the moment of this call. Rows
                    // added to the source table afterwards are picked up by a later call.
                    DataTable dtDataTemp = Export_DataSet_ProjectNewView_Card.Tables[0].DefaultView.ToTable();

                    // Returns without saving when nothing is pending, even if a title was just
                    // written.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        // One row per pending record and one column per table column except
                        // IsWriteExcel.
                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // For example, a count of 15002 with 20000 pending rows gives 35002, which
                        // is over 30002. The split branch then writes 15000 rows and leaves 5000
                        // pending.
                        if (Export_CurPageTotalRecord_ProjectNewView_Card + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // DBNull values are written as empty text, and every other
                                    // value as its ToString result.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // Writes the block directly below the last used row, with the same
                            // height and width as the array.
                            range = Export_Excel_ProjectNewView_Card.get_Range(Export_Excel_ProjectNewView_Card.Cells[Export_CurPageTotalRecord_ProjectNewView_Card + 1, 1],
                               Export_Excel_ProjectNewView_Card.Cells[Export_CurPageTotalRecord_ProjectNewView_Card + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // The count grows by the number of rows just written, so 15002 plus
                            // 10000 rows gives 25002.
                            Export_CurPageTotalRecord_ProjectNewView_Card = Export_CurPageTotalRecord_ProjectNewView_Card + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Card rows are matched by PrecardID, whose value is quoted inside
                                // the filter expression. The first matching source row is marked,
                                // which removes it from the pending filter.
                                DataRow[] drs = Export_DataSet_ProjectNewView_Card.Tables[0].Select("PrecardID='" + dr["PrecardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // The rows the sheet can still take: with a count of 15002, that is
                            // 15000.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_ProjectNewView_Card;

                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // Copies rows 0 to curCount − 1 of the pending copy. Later rows are
                            // not read and keep their pending state.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // The block ends on row count + curCount, which equals
                            // Export_ExcelMaxRow.
                            range = Export_Excel_ProjectNewView_Card.get_Range(Export_Excel_ProjectNewView_Card.Cells[Export_CurPageTotalRecord_ProjectNewView_Card + 1, 1],
                               Export_Excel_ProjectNewView_Card.Cells[Export_CurPageTotalRecord_ProjectNewView_Card + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count now equals the row limit until the reset after the save.
                            Export_CurPageTotalRecord_ProjectNewView_Card = Export_CurPageTotalRecord_ProjectNewView_Card + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks, by PrecardID, the same first curCount positions that the
                                // copy loop read.
                                DataRow[] drs = Export_DataSet_ProjectNewView_Card.Tables[0].Select("PrecardID='" + dtDataTemp.Rows[r]["PrecardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_ProjectNewView_Card.ActiveWorkbook.SaveAs(Export_FileName_ProjectNewView_Card +
                                Export_FileIndex_ProjectNewView_Card.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // The reset after the split save lets the leftover rows start the next
                            // file on the next call.
                            Export_CurPageTotalRecord_ProjectNewView_Card = 0;
                            // The next SaveAs uses the advanced index, so the file just saved is
                            // not overwritten.
                            Export_FileIndex_ProjectNewView_Card = Export_FileIndex_ProjectNewView_Card + 1;
                            Export_Excel_ProjectNewView_Card.Cells.Clear();
                            #endregion
                        }
                    } 
                }
                catch (System.Exception ex)
                {
                    // The card export's state is kept as it was, so a later call resumes from the
                    // same row count and index.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_ProjectNewView_Card()
        {
            // The message box appears while the Excel instance is still open, and closing begins
            // after the user dismisses it.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_ProjectNewView_Card.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_ProjectNewView_Card.ToString() + "个文件\n生成文件为" + Export_FileName_ProjectNewView_Card + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Default arguments are passed to Close; the workbook was saved by the Write method
            // just before this call.
            Export_Excel_ProjectNewView_Card.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            Export_Excel_ProjectNewView_Card.Quit();
            // Nulling the field makes the next Write call create a new instance.
            Export_Excel_ProjectNewView_Card = null;




            // The prefix is cleared, so the next card export needs a new FileName before saving.
            Export_FileName_ProjectNewView_Card = "";
            Export_FileIndex_ProjectNewView_Card = 1;

            Export_Error_ProjectNewView_Card = "";
            Export_End_ProjectNewView_Card = false;
            // Stop, Error and End return to the same values as their field initializers, false,
            // empty and false.
            Export_Stop_ProjectNewView_Card = false;

            // Without a DataSet, Write calls do nothing until the caller assigns a new one.
            Export_DataSet_ProjectNewView_Card = null;

            Export_CurPageTotalRecord_ProjectNewView_Card = 0;
            // The record total returns to its initial value of 0.
            Export_TotalRecord_ProjectNewView_Card = 0;
            GC.Collect();
        }
        #endregion


        #region 资产总账-实物台账导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_AccountBoth_Asset()
        {
            //判断数据集是否存在
            if ((Export_DataSet_AccountBoth_Asset != null) &&
                (Export_DataSet_AccountBoth_Asset.Tables.Count > 0) &&
                (Export_DataSet_AccountBoth_Asset.Tables[0].Columns.Count > 0))
            {
                // The range handle is reused across the title, heading and data steps of one call.
                Excel.Range range = null;
                // The table's column count minus the IsWriteExcel column; it feeds the end cell of
                // the title range.
                int dataColumnCount = Export_DataSet_AccountBoth_Asset.Tables[0].Columns.Count - 1;
                try
                {
                    // The Excel instance belongs to the AccountBoth asset export alone and lives
                    // until Close nulls it.
                    if (Export_Excel_AccountBoth_Asset == null)
                    {
                        Export_Excel_AccountBoth_Asset = new Excel.Application();
                        Export_Excel_AccountBoth_Asset.Application.Workbooks.Add(true);
                        Export_Excel_AccountBoth_Asset.Visible = false;
                        // A new instance always starts at file index 1.
                        Export_FileIndex_AccountBoth_Asset = 1;
                    }

                    #region 数据集无数据
                    // Finishing is checked before the row-limit and title steps, so a final call
                    // with nothing pending saves the sheet as it stands and closes.
                    if (Export_End_AccountBoth_Asset == true && Export_DataSet_AccountBoth_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // The current sheet is saved under the prefix plus the current index plus
                        // ".xls".
                        Export_Excel_AccountBoth_Asset.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Asset +
                            Export_FileIndex_AccountBoth_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // After Close, the DataSet and Excel fields are null, so the method
                        // returns at once.
                        Export_CloseExcel_AccountBoth_Asset();
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // This is reached after a call that filled the sheet exactly without
                    // splitting. The call saves, advances the index and returns without writing
                    // data.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_AccountBoth_Asset >= Export_ExcelMaxRow && Export_DataSet_AccountBoth_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        // Reached on the call after an exact fill. For example, a call that wrote
                        // 30000 rows from row 3 left the count at 30002, so this call saves that
                        // file as it stands.
                        Export_Excel_AccountBoth_Asset.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Asset +
                            Export_FileIndex_AccountBoth_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // The reset makes the following call write a new title and headings before
                        // any data.
                        Export_CurPageTotalRecord_AccountBoth_Asset = 0;
                        Export_FileIndex_AccountBoth_Asset = Export_FileIndex_AccountBoth_Asset + 1;
                        // Clearing the cells empties the sheet that the next file is built on.
                        Export_Excel_AccountBoth_Asset.Cells.Clear();
                        // The pending rows are not written in this call; the next call writes them
                        // below new headings.
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // Runs on a count of 0, so once per output file.
                    if (Export_CurPageTotalRecord_AccountBoth_Asset == 0)
                    {
                        Export_Excel_AccountBoth_Asset.Cells.Clear();
                        range = Export_Excel_AccountBoth_Asset.Cells[1, 1] as Excel.Range;
                        // The title has two lines, which show because wrapping is turned on below.
                        range.Value2 = "实物台账数据查询" + "\r\n" + "实物清单";

                        // The title range runs along row 1 from A1 to the cell built from
                        // dataColumnCount.
                        range = Export_Excel_AccountBoth_Asset.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        // Merges the title range into one cell, using Excel's default for the
                        // optional argument.
                        range.Merge(Type.Missing);

                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // The same map as the other exports translates the table's column names
                        // into heading text.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        // Sheet column counter, independent of the table's column index so that
                        // IsWriteExcel leaves no gap.
                        int colIndex = 1;
                        foreach (DataColumn col in Export_DataSet_AccountBoth_Asset.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // A true result uses the heading text the lookup placed in strHead.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                // An unmapped column keeps its name as the heading.
                                strHead = col.ColumnName;
                            }

                            // Headings fill row 2 from column 1 rightward.
                            range = Export_Excel_AccountBoth_Asset.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;
                            // Each heading's column is auto-fitted as soon as the heading is
                            // written.
                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // The count is 2 after the title and heading rows.
                        Export_CurPageTotalRecord_AccountBoth_Asset = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_AccountBoth_Asset.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // Rows are copied under the pending filter, so each source row is written at
                    // most once unless its marking fails to find it.
                    DataTable dtDataTemp = Export_DataSet_AccountBoth_Asset.Tables[0].DefaultView.ToTable();

                    // No pending rows means nothing is written and nothing is saved.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // Example: a count of 2 with 30000 pending rows reaches 30002, so this
                        // branch fills the sheet exactly. On the next call with 100 pending rows,
                        // the full-sheet branch saves file 1. The call after that writes rows 3 to
                        // 102 of file 2.
                        if (Export_CurPageTotalRecord_AccountBoth_Asset + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            // Each pending row becomes one array row, holding its values as
                            // strings.
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    // Skips the marker column so that the array columns match the
                                    // headings.
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Values are converted with ToString, so DBNull becomes an
                                    // empty string.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // The block from row count + 1 to row count + rows, columns 1 to
                            // Columns.Count − 1, matches the array's shape.
                            range = Export_Excel_AccountBoth_Asset.get_Range(Export_Excel_AccountBoth_Asset.Cells[Export_CurPageTotalRecord_AccountBoth_Asset + 1, 1],
                               Export_Excel_AccountBoth_Asset.Cells[Export_CurPageTotalRecord_AccountBoth_Asset + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            // The whole array is written in one Excel call.
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // The count becomes the last used row of the sheet.
                            Export_CurPageTotalRecord_AccountBoth_Asset = Export_CurPageTotalRecord_AccountBoth_Asset + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Finds each written row in the source table by AssetID and marks
                                // the first match, so it fails the filter on later calls.
                                DataRow[] drs = Export_DataSet_AccountBoth_Asset.Tables[0].Select("AssetID='" + dr["AssetID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // The number of sheet rows still free before the limit.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_AccountBoth_Asset;

                            // The array is sized for curCount rows, not the whole pending set.
                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // The first curCount pending rows, in view order, are copied.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Reads by row position from the pending copy, with the same
                                    // column order as the headings.
                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // This block ends exactly on row Export_ExcelMaxRow.
                            range = Export_Excel_AccountBoth_Asset.get_Range(Export_Excel_AccountBoth_Asset.Cells[Export_CurPageTotalRecord_AccountBoth_Asset + 1, 1],
                               Export_Excel_AccountBoth_Asset.Cells[Export_CurPageTotalRecord_AccountBoth_Asset + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count equals the limit until the reset after the save.
                            Export_CurPageTotalRecord_AccountBoth_Asset = Export_CurPageTotalRecord_AccountBoth_Asset + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks by AssetID the same positions that were just copied.
                                DataRow[] drs = Export_DataSet_AccountBoth_Asset.Tables[0].Select("AssetID='" + dtDataTemp.Rows[r]["AssetID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_AccountBoth_Asset.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Asset +
                                Export_FileIndex_AccountBoth_Asset.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // After the save, a count of 0 starts a new file on the next call.
                            Export_CurPageTotalRecord_AccountBoth_Asset = 0;
                            // The index moves to the next file.
                            Export_FileIndex_AccountBoth_Asset = Export_FileIndex_AccountBoth_Asset + 1;
                            // The sheet is emptied for the next file's title and data.
                            Export_Excel_AccountBoth_Asset.Cells.Clear();
                            #endregion
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // The error is shown, and the state stays as it was when the exception
                    // occurred.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_AccountBoth_Asset()
        {


            // The summary shows the current file index as the number of files and the value held
            // in the record total.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_AccountBoth_Asset.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_AccountBoth_Asset.ToString() + "个文件\n生成文件为" + Export_FileName_AccountBoth_Asset + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the workbook that the last SaveAs wrote.
            Export_Excel_AccountBoth_Asset.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            // Quits the Excel application created by the Write method.
            Export_Excel_AccountBoth_Asset.Quit();

            // The next Write call creates a new instance.
            Export_Excel_AccountBoth_Asset = null;




            // Clearing the prefix means a new export needs a new FileName.
            Export_FileName_AccountBoth_Asset = "";
            // The index returns to 1 for the next export.
            Export_FileIndex_AccountBoth_Asset = 1;

            Export_Error_AccountBoth_Asset = "";
            // End is cleared so that a new export is not finished at its first call.
            Export_End_AccountBoth_Asset = false;
            Export_Stop_AccountBoth_Asset = false;

            // Write calls do nothing while the DataSet is null.
            Export_DataSet_AccountBoth_Asset = null;

            // The row count returns to 0, so the first call of the next export writes the title
            // step.
            Export_CurPageTotalRecord_AccountBoth_Asset = 0;
            Export_TotalRecord_AccountBoth_Asset = 0;
            // A collection is forced after the Excel and DataSet references are dropped.
            GC.Collect();
        }
        #endregion

        #region 资产总账-卡片台账导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_AccountBoth_Card()
        {
            //判断数据集是否存在
            if ((Export_DataSet_AccountBoth_Card != null) &&
                (Export_DataSet_AccountBoth_Card.Tables.Count > 0) &&
                (Export_DataSet_AccountBoth_Card.Tables[0].Columns.Count > 0))
            {
                // A local range handle, discarded at the end of each call.
                Excel.Range range = null;
                // One less than the table's columns, because the marker column is not exported.
                int dataColumnCount = Export_DataSet_AccountBoth_Card.Tables[0].Columns.Count - 1;
                try
                {
                    // The card ledger export keeps its own Excel instance, separate from the other
                    // five exports.
                    if (Export_Excel_AccountBoth_Card == null)
                    {
                        Export_Excel_AccountBoth_Card = new Excel.Application();
                        Export_Excel_AccountBoth_Card.Application.Workbooks.Add(true);
                        Export_Excel_AccountBoth_Card.Visible = false;
                        Export_FileIndex_AccountBoth_Card = 1;
                    }

                    #region 数据集无数据
                    // Edge case: if End is already set and the table has no pending rows on the
                    // first call, the fresh workbook is saved as index 1 with no title or data,
                    // and the export closes.
                    if (Export_End_AccountBoth_Card == true && Export_DataSet_AccountBoth_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // Saves under the current index, for example "ledger_4.xls" for index 4.
                        Export_Excel_AccountBoth_Card.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Card +
                            Export_FileIndex_AccountBoth_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Close resets every field of this export, and the return avoids reading
                        // the now-null DataSet.
                        Export_CloseExcel_AccountBoth_Card();
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // This runs only after a sheet was filled exactly by the branch that does not
                    // split. The call saves and advances, and no rows are written in it.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_AccountBoth_Card >= Export_ExcelMaxRow && Export_DataSet_AccountBoth_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        // Saves a sheet that the previous call filled exactly to the limit.
                        Export_Excel_AccountBoth_Card.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Card +
                            Export_FileIndex_AccountBoth_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Resetting the count makes the next call write headings on the cleared
                        // sheet.
                        Export_CurPageTotalRecord_AccountBoth_Card = 0;
                        Export_FileIndex_AccountBoth_Card = Export_FileIndex_AccountBoth_Card + 1;
                        Export_Excel_AccountBoth_Card.Cells.Clear();
                        // No rows are written on this call.
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // The title and headings are written once per output file.
                    if (Export_CurPageTotalRecord_AccountBoth_Card == 0)
                    {
                        Export_Excel_AccountBoth_Card.Cells.Clear();
                        range = Export_Excel_AccountBoth_Card.Cells[1, 1] as Excel.Range;
                        // The same title text as the Account_Card export.
                        range.Value2 = "卡片台账数据查询" + "\r\n" + "卡片清单";

                        range = Export_Excel_AccountBoth_Card.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        // One merged cell spans the title range.
                        range.Merge(Type.Missing);
                       
                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // Headings use the same AssetDataCols_ProjectNew map as every export here.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        int colIndex = 1;
                        // Columns are visited in table order, skipping the marker.
                        foreach (DataColumn col in Export_DataSet_AccountBoth_Card.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // On true, the lookup's ref output becomes the heading.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                // An unmapped column uses its own name.
                                strHead = col.ColumnName;
                            }

                            // The heading is placed on row 2, and colIndex moves right.
                            range = Export_Excel_AccountBoth_Card.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;
                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // Data starts on row 3.
                        Export_CurPageTotalRecord_AccountBoth_Card = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_AccountBoth_Card.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // A filtered copy; rows must be marked back in the source by ID.
                    DataTable dtDataTemp = Export_DataSet_AccountBoth_Card.Tables[0].DefaultView.ToTable();

                    // If nothing is pending, the call ends without saving.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        // The array size is pending rows × (columns − 1).
                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // For example, a count of 2 with 30001 pending rows gives 30003, so the
                        // split branch runs. It writes 30000 rows and leaves one for the next
                        // file.
                        if (Export_CurPageTotalRecord_AccountBoth_Card + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            // Copies every pending row as strings.
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // DBNull is written as empty text.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // The block sits directly below the last used row.
                            range = Export_Excel_AccountBoth_Card.get_Range(Export_Excel_AccountBoth_Card.Cells[Export_CurPageTotalRecord_AccountBoth_Card + 1, 1],
                               Export_Excel_AccountBoth_Card.Cells[Export_CurPageTotalRecord_AccountBoth_Card + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            // One call writes all the rows.
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // The count advances by the number of rows written.
                            Export_CurPageTotalRecord_AccountBoth_Card = Export_CurPageTotalRecord_AccountBoth_Card + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Marks the first source row whose PreCardID matches, quoting the
                                // value in the filter expression.
                                DataRow[] drs = Export_DataSet_AccountBoth_Card.Tables[0].Select("PreCardID='" + dr["PreCardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // For example, 30002 − 2 gives 30000 free rows on a fresh sheet.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_AccountBoth_Card;

                            // One array row for each row that fits.
                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // Copies just the rows that fit; later rows stay pending.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Reads by position, in the heading column order.
                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // The block ends on the row limit.
                            range = Export_Excel_AccountBoth_Card.get_Range(Export_Excel_AccountBoth_Card.Cells[Export_CurPageTotalRecord_AccountBoth_Card + 1, 1],
                               Export_Excel_AccountBoth_Card.Cells[Export_CurPageTotalRecord_AccountBoth_Card + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count reaches the limit.
                            Export_CurPageTotalRecord_AccountBoth_Card = Export_CurPageTotalRecord_AccountBoth_Card + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks, by PreCardID, the rows just written.
                                DataRow[] drs = Export_DataSet_AccountBoth_Card.Tables[0].Select("PreCardID='" + dtDataTemp.Rows[r]["PreCardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_AccountBoth_Card.ActiveWorkbook.SaveAs(Export_FileName_AccountBoth_Card +
                                Export_FileIndex_AccountBoth_Card.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // A new file begins on the next call.
                            Export_CurPageTotalRecord_AccountBoth_Card = 0;
                            // The next save uses the next index.
                            Export_FileIndex_AccountBoth_Card = Export_FileIndex_AccountBoth_Card + 1;
                            // The sheet is cleared for the next file.
                            Export_Excel_AccountBoth_Card.Cells.Clear();
                            #endregion
                        }
                    } 
                }
                catch (System.Exception ex)
                {
                    // The exception is shown and the state is left as it was.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_AccountBoth_Card()
        {


            // Summary, shown before Excel is closed.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_AccountBoth_Card.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_AccountBoth_Card.ToString() + "个文件\n生成文件为" + Export_FileName_AccountBoth_Card + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the saved workbook.
            Export_Excel_AccountBoth_Card.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            // Quits the Excel application.
            Export_Excel_AccountBoth_Card.Quit();

            // The next Write call creates a new instance.
            Export_Excel_AccountBoth_Card = null;




            // A new prefix is needed for the next export.
            Export_FileName_AccountBoth_Card = "";
            Export_FileIndex_AccountBoth_Card = 1;

            Export_Error_AccountBoth_Card = "";
            // Flags return to their initial values.
            Export_End_AccountBoth_Card = false;
            Export_Stop_AccountBoth_Card = false;

            // Write calls do nothing until a new DataSet is set.
            Export_DataSet_AccountBoth_Card = null;

            Export_CurPageTotalRecord_AccountBoth_Card = 0;
            Export_TotalRecord_AccountBoth_Card = 0;
            // A forced collection after the references are dropped.
            GC.Collect();
        }
        #endregion

        #region 资产总账-实物台账导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_Account_Asset()
        {
            //判断数据集是否存在
            if ((Export_DataSet_Account_Asset != null) &&
                (Export_DataSet_Account_Asset.Tables.Count > 0) &&
                (Export_DataSet_Account_Asset.Tables[0].Columns.Count > 0))
            {
                // The range handle is reused within the call.
                Excel.Range range = null;
                // The column count minus the marker column.
                int dataColumnCount = Export_DataSet_Account_Asset.Tables[0].Columns.Count - 1;
                try
                {
                    // The Account asset export has its own instance and file counter, separate
                    // from AccountBoth asset even though the titles match.
                    if (Export_Excel_Account_Asset == null)
                    {
                        Export_Excel_Account_Asset = new Excel.Application();
                        Export_Excel_Account_Asset.Application.Workbooks.Add(true);
                        Export_Excel_Account_Asset.Visible = false;
                        Export_FileIndex_Account_Asset = 1;
                    }

                    #region 数据集无数据
                    // A DataSet with no tables or no columns never reaches this point, because the
                    // guard above skips the whole method.
                    if (Export_End_Account_Asset == true && Export_DataSet_Account_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // Saves as the prefix plus the index plus ".xls".
                        Export_Excel_Account_Asset.ActiveWorkbook.SaveAs(Export_FileName_Account_Asset +
                            Export_FileIndex_Account_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Closes and resets this export.
                        Export_CloseExcel_Account_Asset();
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // Only a sheet that was filled exactly by the branch that does not split gets
                    // here. The call saves and moves to the next index.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_Account_Asset >= Export_ExcelMaxRow && Export_DataSet_Account_Asset.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        // Saves the exactly filled sheet before new rows are added.
                        Export_Excel_Account_Asset.ActiveWorkbook.SaveAs(Export_FileName_Account_Asset +
                            Export_FileIndex_Account_Asset.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // The count of 0 triggers the title step on the next call.
                        Export_CurPageTotalRecord_Account_Asset = 0;
                        Export_FileIndex_Account_Asset = Export_FileIndex_Account_Asset + 1;
                        Export_Excel_Account_Asset.Cells.Clear();
                        // Rows wait for the next call.
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // Writes the two heading rows once per file.
                    if (Export_CurPageTotalRecord_Account_Asset == 0)
                    {
                        Export_Excel_Account_Asset.Cells.Clear();
                        range = Export_Excel_Account_Asset.Cells[1, 1] as Excel.Range;
                        // The same title as the AccountBoth asset export.
                        range.Value2 = "实物台账数据查询" + "\r\n" + "实物清单";

                        range = Export_Excel_Account_Asset.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        // Merges row 1 over the title range.
                        range.Merge(Type.Missing);

                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // The shared heading map.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        int colIndex = 1;
                        foreach (DataColumn col in Export_DataSet_Account_Asset.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // On true, the lookup's ref output is used.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                // Falls back to the column name.
                                strHead = col.ColumnName;
                            }

                            // Heading row 2.
                            range = Export_Excel_Account_Asset.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;
                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // Two rows used.
                        Export_CurPageTotalRecord_Account_Asset = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_Account_Asset.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // The pending rows, copied out of the source table.
                    DataTable dtDataTemp = Export_DataSet_Account_Asset.Tables[0].DefaultView.ToTable();

                    // No pending rows means no write and no save.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        // Sized for all pending rows.
                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // Chooses between writing everything and writing up to the limit.
                        if (Export_CurPageTotalRecord_Account_Asset + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            // Builds the string array row by row.
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // ToString of each value, with DBNull as empty text.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // The block below the last used row.
                            range = Export_Excel_Account_Asset.get_Range(Export_Excel_Account_Asset.Cells[Export_CurPageTotalRecord_Account_Asset + 1, 1],
                               Export_Excel_Account_Asset.Cells[Export_CurPageTotalRecord_Account_Asset + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            // A single bulk write.
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // The count advances.
                            Export_CurPageTotalRecord_Account_Asset = Export_CurPageTotalRecord_Account_Asset + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Marks the first AssetID match in the source table.
                                DataRow[] drs = Export_DataSet_Account_Asset.Tables[0].Select("AssetID='" + dr["AssetID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // The free rows left on the sheet.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_Account_Asset;

                            // An array of just that many rows.
                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // The first curCount pending rows.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Reads values by position and column name.
                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // The block ends at the row limit.
                            range = Export_Excel_Account_Asset.get_Range(Export_Excel_Account_Asset.Cells[Export_CurPageTotalRecord_Account_Asset + 1, 1],
                               Export_Excel_Account_Asset.Cells[Export_CurPageTotalRecord_Account_Asset + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count hits the limit.
                            Export_CurPageTotalRecord_Account_Asset = Export_CurPageTotalRecord_Account_Asset + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks the written rows by AssetID.
                                DataRow[] drs = Export_DataSet_Account_Asset.Tables[0].Select("AssetID='" + dtDataTemp.Rows[r]["AssetID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_Account_Asset.ActiveWorkbook.SaveAs(Export_FileName_Account_Asset +
                                Export_FileIndex_Account_Asset.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // Starts the next file on the next call.
                            Export_CurPageTotalRecord_Account_Asset = 0;
                            // Next index.
                            Export_FileIndex_Account_Asset = Export_FileIndex_Account_Asset + 1;
                            // Clears the sheet.
                            Export_Excel_Account_Asset.Cells.Clear();
                            #endregion
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // Shows the error and leaves the state unchanged.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_Account_Asset()
        {


            // The summary uses the current index and record total.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_Account_Asset.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_Account_Asset.ToString() + "个文件\n生成文件为" + Export_FileName_Account_Asset + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the workbook.
            Export_Excel_Account_Asset.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            // Quits Excel.
            Export_Excel_Account_Asset.Quit();

            // A new instance on the next Write.
            Export_Excel_Account_Asset = null;




            // Clears the prefix.
            Export_FileName_Account_Asset = "";
            Export_FileIndex_Account_Asset = 1;

            Export_Error_Account_Asset = "";
            // Clears End.
            Export_End_Account_Asset = false;
            Export_Stop_Account_Asset = false;

            // Drops the DataSet.
            Export_DataSet_Account_Asset = null;

            Export_CurPageTotalRecord_Account_Asset = 0;
            // Resets the total.
            Export_TotalRecord_Account_Asset = 0;
            // Forced collection.
            GC.Collect();
        }
        #endregion

        #region 资产总账-卡片台账导出brow上的数据
        /// <summary>
        /// 开始写入至Excel文档
        /// </summary>
        public static void Export_WriteExcel_Account_Card()
        {
            //判断数据集是否存在
            if ((Export_DataSet_Account_Card != null) &&
                (Export_DataSet_Account_Card.Tables.Count > 0) &&
                (Export_DataSet_Account_Card.Tables[0].Columns.Count > 0))
            {
                // Local range handle.
                Excel.Range range = null;
                // The column count minus the marker column.
                int dataColumnCount = Export_DataSet_Account_Card.Tables[0].Columns.Count - 1;
                // For example, if SaveAs throws because the target folder cannot be written, the
                // message box appears. The count and index stay as they were, so the next call
                // tries the same step again.
                try
                {
                    // This export's own Excel instance.
                    if (Export_Excel_Account_Card == null)
                    {
                        Export_Excel_Account_Card = new Excel.Application();
                        Export_Excel_Account_Card.Application.Workbooks.Add(true);
                        Export_Excel_Account_Card.Visible = false;
                        Export_FileIndex_Account_Card = 1;
                    }

                    #region 数据集无数据
                    // Finishes when End is set and nothing is pending.
                    if (Export_End_Account_Card == true && Export_DataSet_Account_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length == 0)
                    {
                        // Saves under the current index.
                        Export_Excel_Account_Card.ActiveWorkbook.SaveAs(Export_FileName_Account_Card +
                            Export_FileIndex_Account_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Closes and resets this export.
                        Export_CloseExcel_Account_Card();
                        return;
                    }
                    #endregion

                    #region 当前表格超出限制范围换工作薄
                    // This handles a sheet that was filled exactly by the previous call. The call
                    // saves and advances, and writing continues on the next call.
                    // It waits for pending rows, so an exactly full last sheet is saved by the End branch.
                    if (Export_CurPageTotalRecord_Account_Card >= Export_ExcelMaxRow && Export_DataSet_Account_Card.Tables[0].Select("IsWriteExcel is null or IsWriteExcel=''").Length > 0)
                    {
                        // Saves the exactly filled sheet.
                        Export_Excel_Account_Card.ActiveWorkbook.SaveAs(Export_FileName_Account_Card +
                            Export_FileIndex_Account_Card.ToString() + ".xls",
                            Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                            Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                        // Resets the count for the next file.
                        Export_CurPageTotalRecord_Account_Card = 0;
                        Export_FileIndex_Account_Card = Export_FileIndex_Account_Card + 1;
                        Export_Excel_Account_Card.Cells.Clear();
                        // The next call writes the pending rows.
                        return;
                    }
                    #endregion

                    #region 写入标题
                    // The title step for a fresh sheet.
                    if (Export_CurPageTotalRecord_Account_Card == 0)
                    {
                        Export_Excel_Account_Card.Cells.Clear();
                        range = Export_Excel_Account_Card.Cells[1, 1] as Excel.Range;
                        // The same title as the AccountBoth card export.
                        range.Value2 = "卡片台账数据查询" + "\r\n" + "卡片清单";

                        range = Export_Excel_Account_Card.get_Range("A1", CommonFunction.ToString(dataColumnCount) + "1");
                        // Merges the title cells.
                        range.Merge(Type.Missing);

                        range.HorizontalAlignment = Excel.Constants.xlCenter;
                        range.Font.Name = "楷体";
                        range.Font.Size = 20;
                        range.Font.Bold = 1;
                        range.WrapText = true;

                        #region 写表格字段标题

                        // The shared heading map.
                        List<SunwaysDataCol> sourceCols = CommonVaribale.AssetDataCols_ProjectNew;

                        int colIndex = 1;
                        foreach (DataColumn col in Export_DataSet_Account_Card.Tables[0].Columns)
                        {
                            if (col.ColumnName == "IsWriteExcel")
                                continue;

                            string strHead = "";//维表列名

                            // On true, the ref output is used as the heading.
                            if (CommonVaribale.IsExist_Column(sourceCols, col.ColumnName, ref strHead))
                            {

                            }
                            else
                            {
                                // Falls back to the column name.
                                strHead = col.ColumnName;
                            }

                            // Heading row 2, moving one column right each time.
                            range = Export_Excel_Account_Card.Cells[2, colIndex++] as Excel.Range;
                            range.Value2 = strHead;

                            range.Font.Bold = 1;
                            range.Font.Name = "楷体";
                            range.Font.Size = 12;
                            range.EntireColumn.AutoFit();
                        }

                        #endregion

                        // Data starts on row 3.
                        Export_CurPageTotalRecord_Account_Card = 2;
                    #endregion
                    }
                    //取得要向Excel中写的行数
                    Export_DataSet_Account_Card.Tables[0].DefaultView.RowFilter = "IsWriteExcel is null or IsWriteExcel=''";
                    // The filtered copy of the pending rows.
                    DataTable dtDataTemp = Export_DataSet_Account_Card.Tables[0].DefaultView.ToTable();

                    // Nothing pending means nothing is written.
                    if (dtDataTemp != null && dtDataTemp.Rows.Count > 0)
                    {

                        // An array of pending rows × (columns − 1).
                        string[,] arrout = new string[dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1];
                        int icount = 0;

                        int jcount = 0;

                        #region 当前页未超出总纸张数时
                        // Checks whether all pending rows fit below the current count.
                        if (Export_CurPageTotalRecord_Account_Card + dtDataTemp.Rows.Count <= Export_ExcelMaxRow)
                        {
                            #region 构造批量数据
                            icount = 0;
                            // Copies all pending rows.
                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // String form of each value.
                                    arrout[icount, jcount] = dr[dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            #region 执行批量插入
                            // The target block below the last used row.
                            range = Export_Excel_Account_Card.get_Range(Export_Excel_Account_Card.Cells[Export_CurPageTotalRecord_Account_Card + 1, 1],
                               Export_Excel_Account_Card.Cells[Export_CurPageTotalRecord_Account_Card + dtDataTemp.Rows.Count, dtDataTemp.Columns.Count - 1]);
                            // Bulk write.
                            range.Value2 = arrout;
                            range.EntireColumn.AutoFit();
                            #endregion

                            // Advances the count.
                            Export_CurPageTotalRecord_Account_Card = Export_CurPageTotalRecord_Account_Card + dtDataTemp.Rows.Count;

                            //标记已写入状态

                            foreach (DataRow dr in dtDataTemp.Rows)
                            {
                                // Marks the first PreCardID match in the source table.
                                DataRow[] drs = Export_DataSet_Account_Card.Tables[0].Select("PreCardID='" + dr["PreCardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }
                        }
                        #endregion
                        else
                        {
                            #region 当前页面超出总数时,要将之截成多份
                            // Free rows before the limit.
                            int curCount = Export_ExcelMaxRow - Export_CurPageTotalRecord_Account_Card;

                            // Array for the rows that fit.
                            string[,] arrCur = new string[curCount, dtDataTemp.Columns.Count - 1];
                            icount = 0;

                            #region 截出一些....
                            // Copies the first curCount rows.
                            for (int r = 0; r < curCount; r++)
                            {
                                jcount = 0;
                                foreach (DataColumn dc in dtDataTemp.Columns)
                                {
                                    if (dc.ColumnName == "IsWriteExcel")
                                        continue;

                                    // Reads by position.
                                    arrCur[icount, jcount] = dtDataTemp.Rows[r][dc.ColumnName].ToString();
                                    jcount = jcount + 1;
                                }
                                icount = icount + 1;
                            }
                            #endregion

                            // The block ends at the limit.
                            range = Export_Excel_Account_Card.get_Range(Export_Excel_Account_Card.Cells[Export_CurPageTotalRecord_Account_Card + 1, 1],
                               Export_Excel_Account_Card.Cells[Export_CurPageTotalRecord_Account_Card + curCount, dtDataTemp.Columns.Count - 1]);
                            range.Value2 = arrCur;
                            range.EntireColumn.AutoFit();


                            // The count reaches the limit.
                            Export_CurPageTotalRecord_Account_Card = Export_CurPageTotalRecord_Account_Card + curCount;

                            //标记已写入状态
                            for (int r = 0; r < curCount; r++)
                            {
                                // Marks the written rows by PreCardID.
                                DataRow[] drs = Export_DataSet_Account_Card.Tables[0].Select("PreCardID='" + dtDataTemp.Rows[r]["PreCardID"].ToString() + "'");
                                if (drs.Length > 0)
                                    drs[0]["IsWriteExcel"] = "已写入";
                            }

                            //保存
                            Export_Excel_Account_Card.ActiveWorkbook.SaveAs(Export_FileName_Account_Card +
                                Export_FileIndex_Account_Card.ToString() + ".xls",
                                Excel.XlFileFormat.xlWorkbookNormal, null, null, false, false,
                                Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null);
                            // The next call starts a new file.
                            Export_CurPageTotalRecord_Account_Card = 0;
                            // Next index.
                            Export_FileIndex_Account_Card = Export_FileIndex_Account_Card + 1;
                            // Empties the sheet.
                            Export_Excel_Account_Card.Cells.Clear();
                            #endregion
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // Reports the error without resetting state.
                    MessageBox.Show("错误信息：\n" + ex.ToString(), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 关闭Excel
        /// </summary>
        public static void Export_CloseExcel_Account_Card()
        {


            // Summary before closing.
            MessageBox.Show("导出结束！\n" + "共导出了" + Export_TotalRecord_Account_Card.ToString() + "条数据" + "\n共生成了" + Export_FileIndex_Account_Card.ToString() + "个文件\n生成文件为" + Export_FileName_Account_Card + "*.xls\n", "导出结束信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the workbook.
            Export_Excel_Account_Card.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            // Quits Excel.
            Export_Excel_Account_Card.Quit();

            // The next Write creates a new instance.
            Export_Excel_Account_Card = null;




            // Clears the prefix.
            Export_FileName_Account_Card = "";
            Export_FileIndex_Account_Card = 1;

            Export_Error_Account_Card = "";
            // Clears End.
            Export_End_Account_Card = false;
            Export_Stop_Account_Card = false;

            // Drops the DataSet.
            Export_DataSet_Account_Card = null;

            Export_CurPageTotalRecord_Account_Card = 0;
            // Resets the total.
            Export_TotalRecord_Account_Card = 0;
            // Forced collection.
            GC.Collect();
        }
        #endregion
    }
}
