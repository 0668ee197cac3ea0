/*
 * Reads lab results from the first worksheet of an Excel file whose path is passed in, turning
 * every non-empty result cell into a string record of barcode, test name and value. Decode opens
 * the file with NPOI, takes test names from sheet row index 2 and sample rows from index 5 on, and
 * collects per-row log lines that are written out in the finally block even when parsing throws.
 * IsComplete decides whether a file is ready for decoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Utils;
using Decode;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.XSSF.UserModel;
namespace VD_XLS
{
    public class Decoder : AbstractDecoder
    {
        public override List<string> Decode(string data)
        {
            List<string> outresults = new List<string>();
            HashSet<string> parsecount = new HashSet<string>();
            
            ISheet sheet = null;
            IWorkbook workbook = null;
            //数据解析日志
            List<string> infos = new List<string>();
            try
            {
                #region NPOI解析EXCEL
                using (FileStream fs = new FileStream(data, FileMode.Open, FileAccess.Read))
                {
                    // The ".xlsx" check must come first, because an ".xlsx" path also contains
                    // ".xls" and would otherwise be opened with the older HSSF reader.
                    if (data.IndexOf(".xlsx") > 0) // 2007版本  
                        workbook = new XSSFWorkbook(fs);
                    else if (data.IndexOf(".xls") > 0) // 2003版本  
                        workbook = new HSSFWorkbook(fs);
                }
                sheet = workbook.GetSheetAt(0);

                if (sheet != null)
                {
                    #region 获取项目名称
                    // Row indexes are zero-based, so index 2 is the third row of the sheet.
                    IRow projectrow = sheet.GetRow(2);
                    int Rows = sheet.LastRowNum + 1;
                    // The last column of the test-name row (row 2) limits how many columns are
                    // read in every sample row.
                    int cells = projectrow.LastCellNum;
                    // Rows before index 5 are header rows, so the reported count is the number of
                    // rows from index 5 through LastRowNum.
                    msgs.Add("共扫描到[" + (Rows-5).ToString() + "]行数据;");

                    #endregion

                    #region ---*** 获取样本
                    for (int r = 5; r < Rows; r++)
                    {
                        IRow row = sheet.GetRow(r);
                        // Column 2 holds the barcode or sample number; a missing row or cell is
                        // treated as an empty barcode.
                        string barCode = row==null||row.GetCell(2)==null?"":row.GetCell(2).ToString();
                       
                         // Counts the results taken from this row alone, for the per-barcode log
                         // line.
                         int alreadyAdd = 0;
                        if (string.IsNullOrEmpty(barCode) || string.IsNullOrWhiteSpace(barCode))
                        {
                            infos.Add("文件第["+r.ToString()+"]行没有条码号或样本号，无法采集结果！");
                        }
                        else
                        {
                           // Adds a leading zero, so a barcode read as "12345" becomes "012345";
                           // one already starting with "0" is left unchanged.
                           if (!barCode.StartsWith("0"))
                                        {
                                            barCode = "0" + barCode;
                                        }
                            // Result columns begin at index 6.
                            for (int c = 6; c < cells; c++)
                            {
                                string val = row.GetCell(c)==null?"":row.GetCell(c).ToString();
                                string projectName = projectrow.GetCell(c) == null ? "" : projectrow.GetCell(c).ToString();
                                if (string.IsNullOrEmpty(val) || string.IsNullOrWhiteSpace(val))
                                {
                                    infos.Add("文件第["+r.ToString()+"]行,"+projectName+"没有结果！");
                                }
                                else
                                {
                                     // parsecount is a set, so a barcode that appears on several
                                     // rows counts once in the summary, while all of its results
                                     // are still added.
                                     parsecount.Add(barCode);
                                    // For barcode "012345", test "ALT" and value "35", the record
                                    // is "@@-012345@@ALT@@35".
                                    outresults.Add("@@-"+barCode + "@@"+projectName+"@@" + val);
                                    alreadyAdd++;
                                }
                            }
                            infos.Add("条码[" + barCode + "]解析到:" + alreadyAdd.ToString()+"条结果！");
                        }                        
                    }
                    #endregion 
                }
                #endregion
            }
            catch (Exception ex)
            {
                isSuccess = false;
                FileUtil.RecordError("解析数据异常：" + ex.Message);
            }finally{
                // The finally block writes the row log and the summary even after an exception,
                // with whatever results were collected before it.
                FileUtil.RecordResolveInfo(infos);
                msgs.Add("共成功解析["+parsecount.Count.ToString()+"]个条码,["+ outresults.Count.ToString()+"]结果！");
            }
            return outresults;
        }
        public override bool IsComplete(string data)
        {
          
            // FTP files count as ready at once; otherwise the method returns the negation of
            // FileUtil.CheckFileHasRead for the path.
            if (DecodeMethod == CommunicateWay.FTP)
            {
                return true;
            }
            else
            {
                return !FileUtil.CheckFileHasRead(data);
            }
        }




    }
}
