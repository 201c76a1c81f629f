/*
 * Runs Reports.CreateDynamicReport against the report templates and checks what it produces:
 * renamed columns, object positions, formula texts, orientation, Melding, the log line, or the
 * text appended to spool/<printer>.txt. Each test first gets a licence INI in the application's
 * base directory. Dispose removes the INI, the logo and the spool directory so the next test
 * starts from the same files. Because every test shares that directory, the assembly attribute
 * runs them one at a time. The last two tests cover the wait dialog and the cache hooks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using APKReport;
using APKReport.reports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MacRegister;
using Xunit;

// Reports reads logo.png and MacRegister.ini from, and prints into, the one base directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace APKReport.Tests
{
    public class ReportsTests : IDisposable
    {
        private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        public ReportsTests()
        {
            // The four LICENSE entries come back in formula LicentieHouder joined by " | " in the
            // order NAME, ADDRESS, CITY, INIT.
            File.WriteAllText(Path.Combine(Base, "MacRegister.ini"),
                "[LICENSE]\nNAME=Garage Jansen\nADDRESS=Dorpsstraat 1\nCITY=Utrecht\nINIT=GJ\n");
        }

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so tests that never write logo.png
            // still clean up. Log.txt is kept and keeps growing across tests.
            foreach (string file in new[] { "MacRegister.ini", "logo.png" })
                File.Delete(Path.Combine(Base, file));
            if (Directory.Exists(Path.Combine(Base, "spool")))
                Directory.Delete(Path.Combine(Base, "spool"), true);
        }

        /// <summary>
        /// Builds a table whose columns are named "Kolom 0", "Kolom 1", ... and whose cells read
        /// "r{row}c{column}", e.g. Table(2, 2) has a second row of r1c0 and r1c1.
        /// </summary>
        private static DataTable Table(int columns, int rows)
        {
            var dt = new DataTable();
            for (int c = 0; c < columns; c++)
                dt.Columns.Add("Kolom " + c);
            for (int r = 0; r < rows; r++)
                dt.Rows.Add(Enumerable.Range(0, columns).Select(c => (object)("r" + r + "c" + c)).ToArray());
            return dt;
        }

        /// <summary>
        /// Throws if nothing was ever printed to that printer, because the spool file then does not
        /// exist.
        /// </summary>
        private static string[] Spool(string printer)
        {
            return File.ReadAllLines(Path.Combine(Base, "spool", printer + ".txt"));
        }

        [Fact]
        public void CreateDynamicReport_PlacesAndRenamesTheColumnsWithAWidth()
        {
            var dt = Table(3, 2);
            var reports = new Reports { Titelrapport = "Klanten" };

            // The width "0" leaves the middle column out of the layout, so it keeps its name and
            // gets no slot.
            reports.CreateDynamicReport(dt, new[] { "2000", "0", "3000" });

            Assert.NotNull(reports.Report);
            Assert.Equal("", reports.Melding);
            // Columns that get a slot are renamed in place on the caller's table, numbered by slot
            // and not by column index.
            Assert.Equal(new[] { "DataColumn1", "Kolom 1", "DataColumn2" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            var objects = reports.Report.ReportDefinition.ReportObjects;
            // Slot 1 starts at 100 and is 2000 - 5 = 1995 wide. Slot 2 starts at 100 + 1995 =
            // 2095, and its heading Titelcol2 starts at the same place.
            Assert.Equal(100, objects["DataColumn1"].Left);
            Assert.Equal(1995, objects["DataColumn1"].Width);
            Assert.Equal(2095, objects["DataColumn2"].Left);
            Assert.Equal(2995, objects["DataColumn2"].Width);
            Assert.Equal(2095, objects["Titelcol2"].Left);
            Assert.Equal("\"Kolom 0\"", reports.Report.DataDefinition.FormulaFields["Titelcol1"].Text);
            Assert.Equal("\"Kolom 2\"", reports.Report.DataDefinition.FormulaFields["Titelcol2"].Text);
            Assert.Equal("\"Klanten\"", reports.Report.DataDefinition.FormulaFields["Titel"].Text);
            Assert.Equal("\"Garage Jansen | Dorpsstraat 1 | Utrecht | GJ\"", reports.Report.DataDefinition.FormulaFields["LicentieHouder"].Text);
        }

        [Fact]
        public void CreateDynamicReport_PrintsTheCopiesToTheNamedPrinter()
        {
            // Output to a named printer with two copies, both appended to spool/Balie.txt.
            var reports = new Reports { Titelrapport = "Klanten", SoortOutput = 1, Printernaam = "Balie", AantalPrintjes = 2 };

            reports.CreateDynamicReport(Table(2, 2), new[] { "2000", "3000" });

            string[] printed = Spool("Balie");
            Assert.Equal("", reports.Melding);
            // Each copy ends with a form-feed line and repeats the title, so two copies give two
            // of each.
            Assert.Equal(2, printed.Count(line => line == "\f"));
            Assert.Equal(2, printed.Count(line => line == "Klanten"));
            Assert.Contains("Garage Jansen | Dorpsstraat 1 | Utrecht | GJ", printed);
            // A detail line joins a row's values with tabs in the order of their slots' Left.
            Assert.Contains("r0c0\tr0c1", printed);
            Assert.Contains("r1c0\tr1c1", printed);
        }

        [Fact]
        public void CreateDynamicReport_WithoutAnyPrinter_SaysSoInMelding()
        {
            var reports = new Reports { SoortOutput = 1, Printernaam = "" };

            reports.CreateDynamicReport(Table(1, 1), new[] { "2000" });

            Assert.Equal(MacRegisterLanguage.GetText("REPORT_NO_PRINTER"), reports.Melding);
            // An empty printer name stops the run before printing, so no spool directory appears.
            Assert.False(Directory.Exists(Path.Combine(Base, "spool")));
        }

        [Fact]
        public void CreateDynamicReport_OnAnEmptyTable_GivesNoReportAndLogsAWarning()
        {
            var reports = new Reports { SoortOutput = 1, Printernaam = "Balie" };

            reports.CreateDynamicReport(Table(2, 0), new[] { "2000", "3000" });

            Assert.Null(reports.Report);
            Assert.Equal(MacRegisterLanguage.GetText("REPORT_NO_DATA"), reports.Melding);
            // Log.txt is never cleared, so only its last line, the one this run appended, is
            // checked.
            Assert.EndsWith(reports.Melding, File.ReadAllLines(Path.Combine(Base, "Log.txt")).Last());
        }

        [Fact]
        public void CreateDynamicReport_ChoosesTheOrientationFromTheSummedWidths()
        {
            var portrait = new Reports();
            // The widths sum to 12500 and stay Portrait. One more twip, 12501, turns the page to
            // Landscape.
            portrait.CreateDynamicReport(Table(2, 1), new[] { "6000", "6500" });
            var landscape = new Reports();
            landscape.CreateDynamicReport(Table(2, 1), new[] { "6000", "6501" });

            Assert.Equal(PaperOrientation.Portrait, portrait.Report.PrintOptions.PaperOrientation);
            Assert.Equal(PaperOrientation.Landscape, landscape.Report.PrintOptions.PaperOrientation);
        }

        [Fact]
        public void CreateDynamicReport_FillsOnlyThirteenSlots()
        {
            var dt = Table(14, 1);

            // The table has fourteen columns, all with a nonzero width, yet only the first
            // thirteen get a slot.
            new Reports().CreateDynamicReport(dt, Enumerable.Repeat("900", 14).ToArray());

            Assert.Equal("DataColumn13", dt.Columns[12].ColumnName);
            Assert.Equal("Kolom 13", dt.Columns[13].ColumnName);
        }

        [Fact]
        public void CreateDynamicReport_TurnsDoubleQuotesInTheTitleIntoSingleQuotes()
        {
            var reports = new Reports { Titelrapport = "Het \"beste\" rapport" };

            reports.CreateDynamicReport(Table(1, 1), new[] { "2000" });

            Assert.Equal("\"Het 'beste' rapport\"", reports.Report.DataDefinition.FormulaFields["Titel"].Text);
        }

        [Fact]
        public void CreateDynamicReport_WithALogo_GrowsTheHeaderAndPrintsTheLogo()
        {
            byte[] logo = new byte[1234];
            File.WriteAllBytes(Path.Combine(Base, "logo.png"), logo);
            // The title's position as the template stores it, before CreateDynamicReport moves it
            // down.
            int titleTop = new DynamicReport().ReportDefinition.ReportObjects["Titelcol1"].Top;
            var plain = new Reports { SoortOutput = 1, Printernaam = "Zonder" };
            plain.CreateDynamicReport(Table(1, 1), new[] { "2000" });
            var withLogo = new Reports { printLogo = true, SoortOutput = 1, Printernaam = "Met" };

            withLogo.CreateDynamicReport(Table(1, 1), new[] { "2000" });

            // Printing the logo adds 1000 to the page-header height. It also moves the headings
            // down by 1600 instead of 120.
            Assert.Equal(1400, plain.Report.ReportDefinition.Sections["Section2"].Height);
            Assert.Equal(2400, withLogo.Report.ReportDefinition.Sections["Section2"].Height);
            Assert.Equal(titleTop + 120, plain.Report.ReportDefinition.ReportObjects["Titelcol1"].Top);
            Assert.Equal(titleTop + 1600, withLogo.Report.ReportDefinition.ReportObjects["Titelcol1"].Top);
            // The blob prints as its byte count: 1234 for the written logo. Without printLogo the
            // report prints the size of pixel.png instead.
            Assert.Contains("1234", Spool("Met"));
            Assert.Contains(new FileInfo(Path.Combine(Base, "pixel.png")).Length.ToString(), Spool("Zonder"));
        }

        [Fact]
        public void StatusDialog_ShowsTheWaitTextAndTheImage()
        {
            using (var dialog = new frmStatus())
            {
                dialog.Show();

                Assert.Equal(MacRegisterLanguage.GetText("WAIT_PRINTING"), dialog.lblInfo.Text);
                // The dialog must hold exactly one PictureBox, and it must have an image.
                Assert.NotNull(dialog.Controls.OfType<PictureBox>().Single().Image);
            }
        }

        [Fact]
        public void CacheHooks_CreateANewSitedReportEachCall()
        {
            var container = new System.ComponentModel.Container();
            var dynamicHook = new CachedDynamicReport();
            var sjabloonHook = new Cachedsjabloon();
            container.Add(dynamicHook);
            container.Add(sjabloonHook);

            // Each call builds a new report, and that report shares the hook's Site from the
            // container.
            ReportDocument first = dynamicHook.CreateReport();
            Assert.IsType<DynamicReport>(first);
            Assert.NotSame(first, dynamicHook.CreateReport());
            Assert.Same(dynamicHook.Site, first.Site);
            Assert.IsType<sjabloon>(sjabloonHook.CreateReport());
            Assert.Same(sjabloonHook.Site, sjabloonHook.CreateReport().Site);

            // The typed template exposes its five sections by name through properties.
            var template = new sjabloon();
            Assert.Equal(new[] { "Section1", "Section2", "Section3", "Section4", "Section5" },
                new[] { template.Section1, template.Section2, template.Section3, template.Section4, template.Section5 }.Select(s => s.Name));
        }
    }
}
