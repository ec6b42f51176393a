/*
 * Writes DataSet batches into an Excel worksheet through COM automation and saves them as .xls
 * files, splitting the output across numbered files when a sheet grows too large. InitData appends
 * each batch at rownow and writes the captions from Columns into row 1 on a fresh sheet. Before
 * writing, it calls saveAndSaveOther, which formats, saves and replaces the workbook once the next
 * batch would reach MaxRowCount. SaveToExcel applies the same formatting to the last sheet and
 * saves it without closing Excel, so Dispose releases the instance afterwards. Get_FileName
 * numbers each saved file through ExportAll_FileIndex, a counter also used by the single-line
 * ExportStringToExcel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using Valreno.Assets.Client.Common;
using Valreno.Client.Sys.Common;

namespace Valreno.Assets.Client.Tools
{
    /// <summary>
    /// Instances keep the Excel application, the row cursor and the file counter between calls, so
    /// one instance carries one export sequence from its first batch to its final save.
    /// </summary>
    public class ExportToExcel
    {
        /// <summary>
        /// Appends ds.Tables[0] below the rows already written and returns true. It returns false
        /// after showing a message box when Excel or a value conversion fails. Values are looked up
        /// by each entry's DataFiledName, so table columns not listed in Columns are ignored.
        /// </summary>
        public bool InitData(DataSet ds)
        {
            if (myExcel == null)
                myExcel = new Excel.ApplicationClass();
            // A workbook-less application is quit and replaced rather than reused, so the sheet
            // always comes from a freshly started instance.
            if(myExcel.Workbooks == null || myExcel.Workbooks.Count == 0)
            {
                myExcel.Quit();
                myExcel = new Excel.ApplicationClass();
                myExcel.Application.Workbooks.Add(true);
                myExcel.Visible = false;
                // Unprotects the sheet with the same password that Protect uses at save time, so
                // the new sheet can be written.
                if (IsLocked)
                    (myExcel.ActiveWorkbook.ActiveSheet as Excel.Worksheet).Unprotect("123");//设置为未保护状态，文件才能读写
                
            }
            // Runs before any writing so that a batch that would push the sheet to MaxRowCount
            // lands in a new workbook. After such a save rownow is back to 1, so the header block
            // below is written again.
            saveAndSaveOther(ds);
            try
            {
                //导出字段名 
                if (rownow == 1)
                {
                    ifhaveNum = false; 
                    // The header block runs only on a fresh sheet. Formats are set from row 2 down
                    // to the sheet's last row, so later batches inherit them without repeating
                    // this step.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        Excel.Range range = myExcel.get_Range(myExcel.Cells[2, i + 1],
                                         myExcel.Cells[myExcel.Rows.Count, i + 1]);
                        if (Columns[i].DataType == typeof(DateTime))
                            range.NumberFormatLocal = "yyyy-m-d"; //设置单元格格式为时间形式 
                        else if (Columns[i].DataType == typeof(string))
                            range.NumberFormatLocal = "@"; //设置单元格格式为文本形式 
                        // With IsLocked, only read-only columns stay locked below the header, so
                        // once the sheet is protected at save the other columns remain editable.
                        if (IsLocked)
                            range.Locked = Columns[i].IsReadOnly;
                        // ifhaveNum becomes true if any column's type name contains double,
                        // decimal, float or int, for example System.Int32 or System.Decimal. That
                        // one flag picks the write mode for the whole batch.
                        if (!ifhaveNum)
                            // 用数字格式导出 
                            if (Columns[i].DataType.ToString().ToLower().Contains("double") ||
                                   Columns[i].DataType.ToString().ToLower().Contains("decimal") ||
                                   Columns[i].DataType.ToString().ToLower().Contains("float") ||
                                Columns[i].DataType.ToString().ToLower().Contains("int")
                                   )
                                ifhaveNum = true;
                        myExcel.Cells[1, i + 1] = Columns[i].Caption;
                    }
                    myExcel.get_Range(myExcel.Cells[1, 1],
                                      myExcel.Cells[1, Columns.Count]).Font.Bold = true;
                    myExcel.get_Range(myExcel.Cells[1, 1],
                                      myExcel.Cells[1, Columns.Count]).Font.Size = 13;
                    // Moves the cursor to 2, the first data row.
                    rownow++;
                }
                // colarr is filled only in text mode: one row per table row and one column per
                // entry in Columns.
                string[,] colarr = new string[ds.Tables[0].Rows.Count, Columns.Count];
                DataRow dr = null;
                // 用字符模式导出 
                if (!ifhaveNum)
                {
                    for (int rowindex = 0; rowindex < ds.Tables[0].Rows.Count; rowindex++)
                    {
                        for (int colindex = 0; colindex < Columns.Count; colindex++)
                        {
                            // A Columns entry missing from the table leaves a null slot, which
                            // writes an empty cell.
                            if (ds.Tables[0].Columns.Contains(Columns[colindex].DataFiledName))
                                colarr[rowindex, colindex] = ds.Tables[0].Rows[rowindex][Columns[colindex].DataFiledName].ToString();
                        }

                    }
                    // One assignment writes the whole block. Example: rownow 2 with 100 rows fills
                    // rows 2 to 101 across all columns.
                    myExcel.get_Range(myExcel.Cells[rownow, 1],
                        myExcel.Cells[rownow - 1 + ds.Tables[0].Rows.Count, Columns.Count]).Value2 = colarr;
                }
                else //用数字格式导出
                {

                    #region 数字
                    // Numeric mode writes one column at a time as an n×1 array, so each column
                    // keeps its own value type.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        // Columns absent from the table are skipped, and their cells keep whatever
                        // they held.
                        if (!ds.Tables[0].Columns.Contains(Columns[i].DataFiledName))
                            continue;
                        if (Columns[i].DataType.ToString().ToLower().Contains("double") ||
                              Columns[i].DataType.ToString().ToLower().Contains("decimal") ||
                              Columns[i].DataType.ToString().ToLower().Contains("float")
                            )
                        {
                            double[,] rdbvalue = new double[ds.Tables[0].Rows.Count, 1];
                            int rowindex = 0;
                            // These loops walk DefaultView, while text mode walks Rows directly,
                            // so a sorted view changes row order only in this mode.
                            foreach (DataRowView drv in ds.Tables[0].DefaultView)
                            {
                                dr = drv.Row;
                                // DBNull and empty text both become 0.
                                if ((dr[Columns[i].DataFiledName] == DBNull.Value) || (dr[Columns[i].DataFiledName].ToString().Length == 0))
                                    rdbvalue[rowindex, 0] = 0;
                                else
                                    try
                                    {
                                        rdbvalue[rowindex, 0] = Convert.ToDouble(dr[Columns[i].DataFiledName].ToString());
                                    }
                                    catch
                                    {
                                        // Returning here leaves rownow unchanged. Columns already
                                        // written for this batch stay on the sheet, and the next
                                        // batch starts at the same row.
                                        error = "发现错误的小数数据！  \n\n数据项：" + Columns[i].DataFiledName + "  \n数据值：" + dr[Columns[i].DataFiledName].ToString() + "  \n\n";
                                        MessageBox.Show(error);
                                        return false;
                                    }
                                rowindex++;
                            }
                            myExcel.get_Range(myExcel.Cells[rownow, i + 1],
                                myExcel.Cells[rownow - 1 + ds.Tables[0].Rows.Count, i + 1]).Value2 = rdbvalue;
                        }

                        else
                                if (Columns[i].DataType.ToString().ToLower().Contains("int"))
                                {
                                    long[,] rdbvalue = new long[ds.Tables[0].Rows.Count, 1];
                                    int rowindex = 0;
                                    foreach (DataRowView drv in ds.Tables[0].DefaultView)
                                    {
                                        dr = drv.Row;
                                        if ((dr[Columns[i].DataFiledName] == DBNull.Value) || (dr[Columns[i].DataFiledName].ToString().Length == 0))
                                            rdbvalue[rowindex, 0] = 0;
                                        else
                                            try
                                            {
                                                // Convert.ToInt64 throws on fractional text such as
                                                // "3.5", so decimal data routed here fails the export.
                                                rdbvalue[rowindex, 0] = Convert.ToInt64(dr[Columns[i].DataFiledName].ToString());
                                            }
                                            catch
                                            {
                                                error = "发现错误的整数数据！  \n\n数据项：" + Columns[i].DataFiledName + "  \n数据值：" + dr[Columns[i].DataFiledName].ToString() + "  \n\n";
                                                MessageBox.Show(error);
                                                return false;
                                            }
                                        rowindex++;
                                    }
                                    myExcel.get_Range(myExcel.Cells[rownow, i + 1],
                                       myExcel.Cells[rownow - 1 + ds.Tables[0].Rows.Count, i + 1]).Value2 = rdbvalue;
                                }
                                else //文本类型 
                                {
                                    // Non-numeric columns, DateTime included, are written as their
                                    // ToString text, with DBNull written as an empty string.
                                    string[,] rdbvalue = new string[ds.Tables[0].Rows.Count, 1];
                                    int rowindex = 0;
                                    foreach (DataRowView drv in ds.Tables[0].DefaultView)
                                    {
                                        dr = drv.Row;
                                        if ((dr[Columns[i].DataFiledName] == DBNull.Value) || (dr[Columns[i].DataFiledName].ToString().Length == 0))
                                            rdbvalue[rowindex, 0] = "";
                                        else
                                            rdbvalue[rowindex, 0] = dr[Columns[i].DataFiledName].ToString();
                                        rowindex++;
                                    }
                                    myExcel.get_Range(myExcel.Cells[rownow, i + 1],
                                        myExcel.Cells[rownow - 1 + ds.Tables[0].Rows.Count, i + 1]).Value2 = rdbvalue;
                                }
                    }
                    #endregion 
                }
                // Advances the cursor past the batch; for example, rownow 2 plus 100 rows gives
                // 102.
                rownow += ds.Tables[0].Rows.Count;
                return true;

            }
            catch (Exception ex)
            {
                // A COM or indexing failure is shown to the user instead of being thrown, and
                // rownow is not advanced.
                MessageBox.Show(ex.Message, "错误",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Warning);
                return false;
            }
        }


        /// <summary>
        /// Returns the save path for the next file and advances ExportAll_FileIndex. With
        /// report.xls, the first call gives report.xls, the next report_1.xls, then report_2.xls.
        /// Text from the last .xls onward is replaced by .xls, so a.xlsx becomes a.xls. A name
        /// without .xls, or with .xls at position 0, gets the suffix and .xls appended.
        /// </summary>
        private string Get_FileName(string filename)
        {
            string indexstr = "";
            if (ExportAll_FileIndex > 0)
                indexstr = "_" + ExportAll_FileIndex.ToString();
            ExportAll_FileIndex++;
            int extIndex = filename.LastIndexOf(".xls");
            if (extIndex > 0)
            {
                string iname = filename.Substring(0, extIndex);
                return iname + indexstr + ".xls";
            }
            else
                return filename + indexstr + ".xls";
        }

        /// <summary>
        /// When the incoming batch would push the sheet to the row limit, finishes and saves the
        /// current workbook, starts a new Excel instance and resets rownow to 1. Nothing happens on
        /// a fresh sheet.
        /// </summary>
        private void saveAndSaveOther(DataSet ds)
        {
            try
            {
                // The check is inclusive and counts the header row through rownow, so each saved
                // file holds fewer than MaxRowCount lines. A single batch of MaxRowCount rows or
                // more is written in full: into a new file after a save, or into the current one
                // while that is still fresh (rownow 1), which is never saved empty.
                if (rownow > 1 && rownow + ds.Tables[0].Rows.Count >= MaxRowCount)
                {
                    // Formatting mirrors SaveToExcel: a bold header, then borders of weight 2 and
                    // the font over rows 1 to rownow-1, then column autofit.
                    Excel.Range range = myExcel.get_Range(myExcel.Cells[1, 1],
                                      myExcel.Cells[1, Columns.Count]);
                    range.Font.Bold = 1;
                    range = myExcel.get_Range(myExcel.Cells[1, 1],
                                           myExcel.Cells[rownow - 1, Columns.Count]);
                    Excel.Border border = range.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
                    border.Weight = 2;
                    border = range.Borders[Excel.XlBordersIndex.xlInsideVertical];
                    border.Weight = 2;
                    border = range.Borders[Excel.XlBordersIndex.xlEdgeTop];
                    border.Weight = 2;
                    border = range.Borders[Excel.XlBordersIndex.xlEdgeLeft];
                    border.Weight = 2;
                    border = range.Borders[Excel.XlBordersIndex.xlEdgeRight];
                    border.Weight = 2;
                    border = range.Borders[Excel.XlBordersIndex.xlEdgeBottom];
                    border.Weight = 2;
                    range.Font.Name = "楷体";
                    range.Font.Size = 10;
                    range.EntireColumn.AutoFit();
                    ifhaveNum = false; 
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        range = myExcel.get_Range(myExcel.Cells[2, i + 1],
                                             myExcel.Cells[rownow - 1, i + 1]);
                        if (Columns[i].DataType == typeof(DateTime))
                            range.NumberFormatLocal = "yyyy-m-d"; //设置单元格格式为时间形式 
                        else if (Columns[i].DataType == typeof(string))
                            range.NumberFormatLocal = "@"; //设置单元格格式为文本形式 
                        // Recomputed the same way as in InitData; saving does not read the flag.
                        if (!ifhaveNum)
                            // 用数字格式导出 
                            if (Columns[i].DataType.ToString().ToLower().Contains("double") ||
                                   Columns[i].DataType.ToString().ToLower().Contains("decimal") ||
                                   Columns[i].DataType.ToString().ToLower().Contains("float") ||
                                Columns[i].DataType.ToString().ToLower().Contains("int")
                                   )
                                ifhaveNum = true;

                        if (IsLocked)
                        {
                            if (Columns[i].IsReadOnly)
                            {
                                range = myExcel.get_Range(myExcel.Cells[2, i + 1],
                                                  myExcel.Cells[rownow - 1, i + 1]);
                                // ColorIndex 15 shades the read-only columns, which are the cells
                                // InitData locked.
                                range.Interior.ColorIndex = 15;//阴影 
                            }
                        }
                        myExcel.Cells[1, i + 1] = Columns[i].Caption;
                    }

                    string SaveFileName =Get_FileName( FileName); 
                    // Protection is applied just before saving, so the file is stored with its
                    // read-only columns locked.
                    if (IsLocked)
                        (myExcel.ActiveWorkbook.ActiveSheet as Excel.Worksheet).Protect("123", Missing.Value, Missing.Value, Missing.Value, Missing.Value); //设置为保护状态 
                    myExcel.ActiveWorkbook.SaveAs(SaveFileName, Excel.XlFileFormat.xlWorkbookNormal, null,
                                                    null, false, false,
                                                    Excel.XlSaveAsAccessMode.xlNoChange,
                                                    null, null, null,
                                                    null);
                    // Dispose closes the saved workbook and quits Excel. A new instance with one
                    // fresh workbook replaces it, and rownow 1 makes InitData write the header
                    // again.
                    Dispose();
                    myExcel = new Excel.ApplicationClass();
                    if (myExcel.Workbooks == null || myExcel.Workbooks.Count == 0)
                    {
                        myExcel.Application.Workbooks.Add(true);
                        myExcel.Visible = false;
                    }
                    rownow = 1;
                }
                 

            }
            catch (Exception ex)
            {
                // The error is shown and the instance released through Dispose; the exception does
                // not reach InitData.
                MessageBox.Show(ex.Message, "错误",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Warning);
                Dispose();
            }
        }

        /// <summary>
        /// Writes one tab-separated line into row 1 as bold, bordered text and saves it under the
        /// next Get_FileName name. On failure it returns false with the exception text in error. It
        /// shares myExcel and the file counter with the batch export.
        /// </summary>
        public bool ExportStringToExcel(string s,string filename,ref string error)
        {
            error = "" ;
            try
            {
                if (myExcel == null)
                    myExcel = new Excel.ApplicationClass();
                if(myExcel.Workbooks == null || myExcel.Workbooks.Count == 0)
                {
                    myExcel.Quit();
                    myExcel = new Excel.ApplicationClass();
                    if(myExcel == null)
                    {
                        error = "Excel程序无法启动！" ;
                        return false ;
                    }
                    myExcel.Application.Workbooks.Add(true);
                    myExcel.Visible = false;
                }

                // The buffer holds at most 200 fields. A longer line throws an index error, which
                // is caught and returned through error.
                object[,] values = new object[1,200] ;

                string[] arr = s.Split('\t') ;
                for(int i = 0;i<arr.Length ;i++)
                {
                    values[0, i] = arr[i];
                }

                myExcel.get_Range(myExcel.Cells[1, 1],
                                            myExcel.Cells[1, arr.Length]).Font.Name = "宋体";
                myExcel.get_Range(myExcel.Cells[1, 1],
                                            myExcel.Cells[1, arr.Length]).Font.Bold = true;
                myExcel.get_Range(myExcel.Cells[1, 1],
                                            myExcel.Cells[1, arr.Length]).Borders.LineStyle = 1;

                // The end of the range is an address built from arr.Length by
                // CommonFunction.ToString, followed by row 1.
                Excel.Range range = myExcel.get_Range("A1", Valreno.Client.Sys.Common.CommonFunction.ToString(arr.Length) + "1");
                range.Value2 = values;
                range.EntireColumn.AutoFit();
                // The text format covers the same columns down to the sheet's last row.
                range = myExcel.get_Range("A1", Valreno.Client.Sys.Common.CommonFunction.ToString(arr.Length) +  myExcel.Rows.Count.ToString());
                range.NumberFormatLocal = "@"; //设置单元格格式为文本形式 
                myExcel.ActiveWorkbook.SaveAs(Get_FileName(filename) , Excel.XlFileFormat.xlWorkbookNormal, null,
                                                null, false, false,
                                                Excel.XlSaveAsAccessMode.xlNoChange,
                                                null, null, null,
                                                null);

                return true ;
            }
            catch (Exception ex)
            {
                error = ex.ToString() ;
                return false;
            }
            finally
            {
                // The finally block quits Excel even on success and drops it, so the next call
                // starts a new instance.
                myExcel.Quit();
                myExcel = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// Formats and saves the sheet that InitData has been filling, under the next Get_FileName
        /// name, and leaves Excel open. Errors go into error instead of a message box. It needs at
        /// least one prior InitData call, because rownow-1 must be the last written row; on a fresh
        /// sheet rownow-1 is 0.
        /// </summary>
        public void SaveToExcel(ref string error)
        {
            error = "";
            try
            {
                Excel.Range range = myExcel.get_Range(myExcel.Cells[1, 1],
                                  myExcel.Cells[1, Columns.Count]);
                range.Font.Bold = 1;
                range = myExcel.get_Range(myExcel.Cells[1, 1],
                                       myExcel.Cells[rownow - 1, Columns.Count]);
                Excel.Border border = range.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
                border.Weight = 2;
                border = range.Borders[Excel.XlBordersIndex.xlInsideVertical];
                border.Weight = 2;
                border = range.Borders[Excel.XlBordersIndex.xlEdgeTop];
                border.Weight = 2;
                border = range.Borders[Excel.XlBordersIndex.xlEdgeLeft];
                border.Weight = 2;
                border = range.Borders[Excel.XlBordersIndex.xlEdgeRight];
                border.Weight = 2;
                border = range.Borders[Excel.XlBordersIndex.xlEdgeBottom];
                border.Weight = 2;
                range.Font.Name = "楷体";
                range.Font.Size = 10;
                range.EntireColumn.AutoFit();

                // Recomputed only to match InitData; the save does not depend on it.
                ifhaveNum = false; 
                for (int i = 0; i < Columns.Count; i++)
                {
                    range = myExcel.get_Range(myExcel.Cells[2, i + 1],
                                         myExcel.Cells[rownow - 1, i + 1]);
                    if (Columns[i].DataType == typeof(DateTime))
                        range.NumberFormatLocal = "yyyy-m-d"; //设置单元格格式为时间形式 
                    else if (Columns[i].DataType == typeof(string))
                        range.NumberFormatLocal = "@"; //设置单元格格式为文本形式 
                                                                if (!ifhaveNum)
                        // 用数字格式导出 
                        if (Columns[i].DataType.ToString().ToLower().Contains("double") ||
                               Columns[i].DataType.ToString().ToLower().Contains("decimal") ||
                               Columns[i].DataType.ToString().ToLower().Contains("float") ||
                            Columns[i].DataType.ToString().ToLower().Contains("int")
                               )
                            ifhaveNum = true;

                    if (IsLocked)
                    {
                        if (Columns[i].IsReadOnly)
                        {
                            range = myExcel.get_Range(myExcel.Cells[2, i + 1],
                                              myExcel.Cells[rownow - 1, i + 1]);
                            range.Interior.ColorIndex = 15;//阴影 
                        }
                    }
                    myExcel.Cells[1, i + 1] = Columns[i].Caption;
                }

                // Protection comes after all formatting, since a protected sheet rejects changes
                // to its locked cells.
                if(IsLocked)
                    (myExcel.ActiveWorkbook.ActiveSheet as Excel.Worksheet).Protect("123", Missing.Value, Missing.Value, Missing.Value, Missing.Value) ; //设置为保护状态 
                myExcel.ActiveWorkbook.SaveAs( Get_FileName(FileName), Excel.XlFileFormat.xlWorkbookNormal, null,
                                                null, false, false,
                                                Excel.XlSaveAsAccessMode.xlNoChange,
                                                null, null, null,
                                                null);
            }
            catch (Exception ex)
            {
                error = "导出出错！\n错误信息：" + ex.Message;
                return;
            }
        }

        /// <summary>
        /// Closes the active workbook, quits Excel and drops the reference. Every failure is
        /// swallowed, so if Close throws, Quit is skipped and myExcel keeps its value.
        /// </summary>
        public void Dispose()
        {
            try
            {
                //关闭工作簿
                myExcel.ActiveWorkbook.Close(Missing.Value, Missing.Value, Missing.Value);
                //关闭Excel进程
                myExcel.Quit();
                myExcel = null;
                GC.Collect();//强行销毁

            }
            catch { }
        }

        /// <summary>
        /// Finds the caption for a field name, ignoring case. A name with no match is returned
        /// unchanged.
        /// </summary>
        private string GetNameByColName(string colname)
        {
            foreach (SunwaysDataCol col in Columns)
            {
                if (col.DataFiledName.ToUpper() == colname.ToUpper())
                {
                    return col.Caption;
                }
            }
            return colname;
        }

        //制表记录数据源
        public List<SunwaysDataCol> Columns = CommonVaribale.AssetDataCols;

        /// <summary>
        /// Row limit per file, counting the header row; saveAndSaveOther decides the split from it.
        /// </summary>
        public int MaxRowCount = 3000;//最大导出记录数，超过就另行生成文件
        /// <summary>
        /// Next sheet row to write. A value of 1 means the sheet is fresh and has no header yet.
        /// </summary>
        public int rownow = 1;//当前记录行号

        //导出到Excel的对象
        private Excel.Application myExcel = null;
        public string FileName = "";
        /// <summary>
        /// Suffix for the next saved file; 0 means no suffix.
        /// </summary>
        public int ExportAll_FileIndex = 0;
        /// <summary>
        /// When true, read-only columns are locked and shaded, and the sheet is protected at save.
        /// </summary>
        public bool IsLocked = true;
        /// <summary>
        /// Chooses between text mode and per-column numeric mode for the current batch.
        /// </summary>
        private bool ifhaveNum = false;

        /// <summary>
        /// Holds the last conversion message built by InitData.
        /// </summary>
        private string error = "";
    }
}
