/*
 * Example caller: reads a semicolon-separated text file whose first line holds the column names,
 * and has APKReport build a report of it and, when a printer is named, print it.
 * Usage: PrintTable.exe FILE WIDTHS TITLE [PRINTER [COPIES]]   (WIDTHS: comma-separated, 0 skips)
 */
using System;
using System.Data;
using System.IO;
using APKReport;

class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("Usage: PrintTable.exe FILE WIDTHS TITLE [PRINTER [COPIES]]");
            return 2;
        }

        string[] lines = File.ReadAllLines(args[0]);
        var table = new DataTable();
        foreach (string name in lines[0].Split(';'))
            table.Columns.Add(name);
        for (int i = 1; i < lines.Length; i++)
            if (lines[i].Length > 0)
                table.Rows.Add(lines[i].Split(';'));

        var reports = new Reports { Titelrapport = args[2] };
        if (args.Length > 3)
        {
            reports.SoortOutput = (int)Reports.OutputType.Printer;
            reports.Printernaam = args[3];
            reports.AantalPrintjes = args.Length > 4 ? int.Parse(args[4]) : 1;
        }
        reports.CreateDynamicReport(table, args[1].Split(','));

        Console.WriteLine("Melding: " + reports.Melding);
        if (reports.Report != null)
            Console.WriteLine("Orientation: " + reports.Report.PrintOptions.PaperOrientation);
        return 0;
    }
}
