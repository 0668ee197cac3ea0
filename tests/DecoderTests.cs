/*
 * Builds small workbooks with NPOI in both file formats, writes each to a uniquely named temp file
 * and checks what Decoder returns and reports. The other tests cover a missing file and how
 * IsComplete depends on DecodeMethod.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Utils;
using Xunit;
namespace VD_XLS.Tests
{
    public class DecoderTests
    {
        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".xls")]
        public void DecodeReadsEachResultOfTheFirstSheet(string extension)
        {
            IWorkbook workbook = extension == ".xlsx" ? new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("results");
            // Rows 0 to 7 exist so that GetRow never returns null; row 8 stays absent on purpose.
            for (int r = 0; r < 8; r++)
            {
                sheet.CreateRow(r);
            }
            // Column 0 of the test-name row is blank, and row 8 is missing before the last sample.
            string[] headers = { "No", "Date", "Barcode", "Name", "Sex", "Age", "ALT", "AST", "TP" };
            for (int c = 1; c < headers.Length; c++)
            {
                sheet.GetRow(2).CreateCell(c).SetCellValue(headers[c]);
            }
            IRow row = sheet.GetRow(5);
            // The expected records show the numeric barcode 12345 as 012345, while the text
            // barcodes keep their digits.
            row.CreateCell(2).SetCellValue(12345);
            // By the header row, column 6 is ALT, 7 is AST and 8 is TP; both the number 23 and the
            // text "65.4" become results.
            row.CreateCell(6).SetCellValue(23);
            row.CreateCell(8).SetCellValue("65.4");
            row = sheet.GetRow(6);
            row.CreateCell(2).SetCellValue("0777");
            // An empty ALT cell gives no record, so this barcode yields only AST 18.
            row.CreateCell(6);
            row.CreateCell(7).SetCellValue("18");
            // This ALT value has no barcode, and no record is expected for it.
            sheet.GetRow(7).CreateCell(6).SetCellValue(40);
            row = sheet.CreateRow(9);
            row.CreateCell(2).SetCellValue("0888");
            row.CreateCell(7).SetCellValue("31");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + extension);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }

            Decoder decoder = new Decoder();
            List<string> records = decoder.Decode(path);
            // Deleted before the asserts, so a failed assert leaves no temp file behind.
            File.Delete(path);

            Assert.Equal(new List<string> { "@@-012345@@ALT@@23", "@@-012345@@TP@@65.4", "@@-0777@@AST@@18", "@@-0888@@AST@@31" }, records);
            // Three barcodes and four results match the four expected records.
            Assert.Equal(new List<string> { "共扫描到[5]行数据;", "共成功解析[3]个条码,[4]结果！" }, decoder.msgs);
            Assert.True(decoder.isSuccess);
        }

        [Fact]
        public void DecodeOfAMissingFileFails()
        {
            Decoder decoder = new Decoder();
            // The GUID path is never created.
            List<string> records = decoder.Decode(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xlsx"));

            Assert.Empty(records);
            Assert.False(decoder.isSuccess);
            Assert.Equal("共成功解析[0]个条码,[0]结果！", decoder.msgs[decoder.msgs.Count - 1]);
        }

        [Fact]
        public void IsCompleteAlwaysForFtpButOnlyOnceForAFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xlsx");
            Decoder decoder = new Decoder();
            decoder.DecodeMethod = CommunicateWay.FTP;
            Assert.True(decoder.IsComplete(path));
            Assert.True(decoder.IsComplete(path));

            decoder.DecodeMethod = CommunicateWay.File;
            // This first File-mode call is still true, so the two FTP calls did not mark the path
            // as read.
            Assert.True(decoder.IsComplete(path));
            Assert.False(decoder.IsComplete(path));
        }
    }
}
