/*
 * Builds an .xlsx workbook with the Open XML SDK. The file is either a copy of a template opened
 * for editing, or a new workbook with one empty sheet named "Data". The names of the sheets
 * present at that point are kept as template sheets. CopySheet clones one of them under a new name
 * and returns an ExcelSheet that writes its cells. CopySheet finds templates by name, so
 * RemoveTemplateSheets must come after all copies. Save writes every worksheet and the workbook,
 * and Dispose closes the package.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>An .xlsx workbook made from a template; sheets are copied from the template's sheets, which are removed before saving.</summary>
    internal sealed class ExcelDocument : IDisposable
    {
        /// <summary>
        /// Excel's column limit, columns A to XFD.
        /// </summary>
        public const int MaxColumnCount = 16384;
        private readonly SpreadsheetDocument _document;
        private readonly List<string> _templateSheets;

        public ExcelDocument(string fileName, string templateFile)
        {
            if (File.Exists(templateFile))
            {
                // An existing file with this name is overwritten; the template file itself is only
                // read.
                File.Copy(templateFile, fileName, true);
                _document = SpreadsheetDocument.Open(fileName, true);
            }
            else
            {
                _document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook);
                WorkbookPart workbook = _document.AddWorkbookPart();
                workbook.Workbook = new Workbook(new Sheets());
                WorksheetPart data = workbook.AddNewPart<WorksheetPart>();
                data.Worksheet = new Worksheet(new SheetData());
                workbook.Workbook.Sheets.Append(new Sheet { Id = workbook.GetIdOfPart(data), SheetId = 1, Name = "Data" });
            }
            // In a new workbook the "Data" sheet is also taken as a template, so
            // RemoveTemplateSheets deletes it too.
            _templateSheets = Sheets.Select(s => s.Name.Value).ToList();
        }

        private WorkbookPart Workbook => _document.WorkbookPart;

        private IEnumerable<Sheet> Sheets => Workbook.Workbook.Sheets.Elements<Sheet>();

        public ExcelSheet CopySheet(string name, string templateSheet)
        {
            // First throws InvalidOperationException when no sheet has the template name.
            var source = (WorksheetPart)Workbook.GetPartById(Sheets.First(s => s.Name == templateSheet).Id);
            WorksheetPart copy = Workbook.AddNewPart<WorksheetPart>();
            // A deep clone, so cells written to the copy leave the template sheet unchanged.
            copy.Worksheet = (Worksheet)source.Worksheet.CloneNode(true);
            // One above the highest sheet id keeps ids unique: sheets with ids 1 and 2 give 3.
            uint id = Sheets.Max(s => s.SheetId.Value) + 1;
            Workbook.Workbook.Sheets.Append(new Sheet { Id = Workbook.GetIdOfPart(copy), SheetId = id, Name = name });
            return new ExcelSheet(copy.Worksheet);
        }

        public void RemoveTemplateSheets()
        {
            // ToList takes a snapshot, because the loop removes elements from the collection it
            // would otherwise be enumerating.
            foreach (Sheet sheet in Sheets.Where(s => _templateSheets.Contains(s.Name.Value)).ToList())
            {
                Workbook.DeletePart(sheet.Id);
                sheet.Remove();
            }
        }

        public void Save()
        {
            // Each worksheet part is saved first, then the workbook part with its sheet list.
            foreach (WorksheetPart part in Workbook.WorksheetParts) part.Worksheet.Save();
            Workbook.Workbook.Save();
        }

        public void Dispose() => _document.Dispose();
    }

    /// <summary>Cells of one worksheet, addressed by row (from 1) and column letter or index (from 0 for A).</summary>
    internal sealed class ExcelSheet
    {
        private readonly SheetData _data;

        public ExcelSheet(Worksheet worksheet)
        {
            // Only the first SheetData child is used for cell access.
            _data = worksheet.GetFirstChild<SheetData>();
        }

        /// <summary>
        /// Looks up without creating, so a missing row, cell or style gives null.
        /// </summary>
        public uint? GetCellFormat(uint row, string column) => GetCell(row, column, false)?.StyleIndex?.Value;

        public void SetCellValue(uint row, int column, object value, CellValues type, uint? styleIndex) =>
            SetCellValue(row, ColumnName(column), value, type, styleIndex);

        public void SetCellValue(uint row, string column, object value, CellValues type, uint? styleIndex)
        {
            Cell cell = GetCell(row, column, true);
            // The invariant culture writes numbers with a '.' decimal point. A null value clears
            // both the value and its type.
            cell.CellValue = value == null ? null : new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            cell.DataType = value == null ? null : new EnumValue<CellValues>(type);
            // A null style index removes any style the cell had.
            cell.StyleIndex = styleIndex.HasValue ? new UInt32Value(styleIndex.Value) : null;
        }

        /// <summary>
        /// Takes an index from 0: 0 gives A, 25 gives Z, and 27 gives ColumnName(0) + 'B' = "AB".
        /// </summary>
        private static string ColumnName(int index) => index < 26 ? ((char)('A' + index)).ToString() : ColumnName(index / 26 - 1) + (char)('A' + index % 26);

        private static int ColumnIndex(string reference)
        {
            int index = 0;
            // Reads the leading upper-case letters as a count from 1: "AB12" gives 1*26 + 2 = 28.
            // It is only compared with itself, so the base does not matter.
            foreach (char c in reference.TakeWhile(char.IsLetter)) index = index * 26 + c - 'A' + 1;
            return index;
        }

        private Cell GetCell(uint rowIndex, string column, bool create)
        {
            Row row = _data.Elements<Row>().FirstOrDefault(r => r.RowIndex == rowIndex);
            if (row == null)
            {
                if (!create) return null;
                row = new Row { RowIndex = rowIndex };
                // Rows stay ordered by RowIndex. A new row goes before the first higher one, and
                // is appended when there is none.
                _data.InsertBefore(row, _data.Elements<Row>().FirstOrDefault(r => r.RowIndex > rowIndex));
            }
            // A reference such as "B7": the column letters followed by the row number.
            string reference = column + rowIndex;
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference == reference);
            if (cell == null && create)
            {
                cell = new Cell { CellReference = reference };
                // Cells in a row stay ordered by column, with the same insert-before rule as rows.
                row.InsertBefore(cell, row.Elements<Cell>().FirstOrDefault(c => ColumnIndex(c.CellReference) > ColumnIndex(reference)));
            }
            return cell;
        }
    }
}
