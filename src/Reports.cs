/*
 * Turns a DataTable into a DynamicReport and prints it. CreateDynamicReport chooses the
 * orientation from the summed column widths, sizes the header for an optional logo, and places up
 * to 13 title and data field pairs from left to right. It then renames the table's columns to the
 * DataColumnN names, binds the table and calls PrintenRapport. PrintenRapport fills the logo and
 * the title and licence-holder formulas on the same _rpt, publishes it through Report and prints
 * it only for OutputType.Printer. Failures inside its try blocks end up as text in Melding instead
 * of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using CrystalDecisions.ReportSource;

using MacRegister;
using MacRegister.Helper;
using BRALANORLogging;

namespace APKReport
{
    /// <summary>
    /// Holds one report job. Callers set public fields such as Titelrapport, SoortOutput,
    /// Printernaam, AantalPrintjes and printLogo, call CreateDynamicReport, and then read Melding
    /// and Report. The helpers share only _rpt, so each of them works on the report that was last
    /// created.
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Only Printer has an effect here. PrintenRapport compares SoortOutput with its integer
        /// value 1, so with the field's default of 0 the report is bound but not printed.
        /// </summary>
        public enum OutputType
        {
            Printer = 1,
            VoorBeeldOpScherm = 2,
            PDF = 3,
            MSWORD = 4,
            EXCEL = 5
        }
        frmStatus fStatus;
        public bool toDocumentBeheer = false;
        public string docBeheerDocumentLocatie;
        public string Titelrapport = "";
        public string Titel2rapport = "";
        private ReportDocument _rpt = null;
        public ReportDocument Report = null;
        public string PrinterLade = "";
        public int AantalPrintjes = 1;
        public int SoortOutput = 0;
        public string OpslaanAls = "";
        /// <summary>
        /// Receives the no-printer or no-data text, or the message of a caught exception. Nothing
        /// in this class clears it between runs.
        /// </summary>
        public string Melding = "";
        public bool KopieNota = false;
        public string Printernaam;
        public string Welkebv;
        public bool printLogo = false;

        private string DocumentPad;
        private string bestandsnaam = "default";

        public Reports()
        {
            ResetMembers();
        }

        private void ResetMembers()
        {
            DocumentPad = AppDomain.CurrentDomain.BaseDirectory;
        }

        private void ShowStatusForm(string value)
        {
            if (this.toDocumentBeheer)
                return;

            fStatus = new frmStatus();
            if (this.toDocumentBeheer)
            {
                fStatus.lblInfo.Text = "Document archiveren...";
            }
            fStatus.Show();
            fStatus.Refresh();
        }

        /// <summary>
        /// Returns the same calendar day at 23:59:59 when Max is true, otherwise at 00:00:00. The
        /// input's own time of day is dropped.
        /// </summary>
        private DateTime SetMaxMinVanDatum(DateTime value, Boolean Max)
        {
            DateTime dtMax = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59);
            DateTime dtMin = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
            if (Max)
                return dtMax;
            else
                return dtMin;
        }

        private void SetFormulaValue(String paramName, String paramValue)
        {
            SetFormulaValue(paramName, paramValue, this._rpt);
        }

        private void SetFormulaValue(String paramName, String paramValue, ReportDocument r)
        {
            paramValue = paramValue.Replace('"', '\'');
            for (int i = 0; i < r.DataDefinition.FormulaFields.Count; i++)
            {
                if (r.DataDefinition.FormulaFields[i].FormulaName == "{@" + paramName + "}")
                {
                    r.DataDefinition.FormulaFields[i].Text = "\"" + paramValue + "\"";
                }
            }
        }

        /// <summary>
        /// Works like SetFormulaValue, but on the rptHeader.rpt subreport and without the quote
        /// replacement, so the value must not contain a double quote.
        /// </summary>
        void SetRptHeaderValue(String paramName, String paramValue)
        {
            for (int i = 0; i < _rpt.Subreports["rptHeader.rpt"].DataDefinition.FormulaFields.Count; i++)
            {
                if (_rpt.Subreports["rptHeader.rpt"].DataDefinition.FormulaFields[i].FormulaName == "{@" + paramName + "}")
                {
                    _rpt.Subreports["rptHeader.rpt"].DataDefinition.FormulaFields[i].Text = "\"" + paramValue + "\"";
                }
            }
        }

        private void SetReportHeader()
        {
            SetFormulaValue("Titel", this.Titelrapport);
        }

        private void SetLicentieHouderOpRapport()
        {
            MacRegisterIni GlobaleInstellingenIni = new MacRegisterIni();

            // Joins the LICENSE NAME, ADDRESS, CITY and INIT entries with " | ", e.g. A, B, C and
            // D give A | B | C | D.
            string sLicentiehouder = String.Format("{0} | {1} | {2} | {3}", GlobaleInstellingenIni.GetValue(IniGroups.LICENSE.GetStringValue(), IniEntries.NAME.GetStringValue()), GlobaleInstellingenIni.GetValue(IniGroups.LICENSE.GetStringValue(), IniEntries.ADDRESS.GetStringValue()), GlobaleInstellingenIni.GetValue(IniGroups.LICENSE.GetStringValue(), IniEntries.CITY.GetStringValue()), GlobaleInstellingenIni.GetValue(IniGroups.LICENSE.GetStringValue(), IniEntries.INIT.GetStringValue()));

            SetFormulaValue("LicentieHouder", sLicentiehouder);
        }

        /// <summary>
        /// Returns the default printer name from a new PrinterSettings. Any exception becomes an
        /// empty string, which PrintenRapport treats as no printer.
        /// </summary>
        string default_Printer()
        {
            string sname = null;
            try
            {
                PrinterSettings pk = new PrinterSettings();
                sname = pk.PrinterName;
            }
            catch
            {
                sname = "";
            }
            return sname;
        }

        PaperSize set_PapierFormaat(string printernaam, string papierformaat)
        {
            System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
            ps.PrinterName = printernaam;
            foreach (PaperSize pkSize in ps.PaperSizes)
            {
                if (pkSize.PaperName == papierformaat)
                {
                    return pkSize;
                }
            }
            return null;
        }

        private void SetLogo()
        {
            // Skips the logo step when the report has exactly one database table; the code below
            // binds the rpt_StandaardValues table.
            if (_rpt.Database.Tables.Count == 1)
                return;

            try
            {
                System.Data.DataTable dt;
                int LBytes = 0;
                dt = new DataSetAPK.rpt_StandaardValuesDataTable();
                DataRow MyRow;
                MyRow = dt.NewRow();
                FileStream fs = null;
                BinaryReader br;

                // logo.png from DocumentPad is used only when it exists and printLogo is set;
                // every other case loads pixel.png. If pixel.png is missing, the FileStream throws
                // and the outer catch logs the error without notifying.
                if (File.Exists(Path.Combine(this.DocumentPad, "logo.png")))
                {
                    if (this.printLogo)
                    {
                        fs = new FileStream(Path.Combine(this.DocumentPad, "logo.png"), FileMode.Open);
                        LBytes = Convert.ToInt32(fs.Length);
                        br = new System.IO.BinaryReader(fs);
                    }
                    else
                    {
                        fs = new FileStream(Path.Combine(this.DocumentPad, "pixel.png"), FileMode.Open);
                        LBytes = Convert.ToInt32(fs.Length);
                        br = new System.IO.BinaryReader(fs);
                    }
                }
                else
                {
                    fs = new FileStream(Path.Combine(this.DocumentPad, "pixel.png"), FileMode.Open);
                    LBytes = Convert.ToInt32(fs.Length);
                    br = new System.IO.BinaryReader(fs);
                }

                byte[] Data = br.ReadBytes(LBytes);
                MyRow["logo"] = Data;

                dt.Rows.Add(MyRow);
                br.Close();
                if (fs != null) fs.Close();

                _rpt.Database.Tables["rpt_StandaardValues"].SetDataSource(dt);
                try
                {
                    double MyOffset;
                    MyOffset = 0;
                    // In landscape the logo object is moved to Left 0. A failure here, such as no
                    // object named logo, is swallowed so it does not stop the print.
                    if (_rpt.PrintOptions.PaperOrientation == CrystalDecisions.Shared.PaperOrientation.Landscape)
                    {
                        _rpt.ReportDefinition.ReportObjects["logo"].Left = (int)MyOffset;
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                Log.HandleError(ex, Log.PolicyType.NoNotify, "Set logo");
            }
        }

        /// <summary>
        /// Runs after the data is bound. With rows it fills logo, titles and licence holder, then
        /// prints only for OutputType.Printer. With zero rows it clears Report and shows a no-data
        /// warning. Exceptions go into Melding, and the status dialog is closed at the end.
        /// </summary>
        private void PrintenRapport(long aantalrecords)
        {
            try
            {
                if (aantalrecords > 0)
                {
                    SetLogo();
                    SetFormulaValue("Titel", Titelrapport);
                    SetFormulaValue("Titel2", this.Titel2rapport);
                    SetLicentieHouderOpRapport();

                    this.Report = _rpt;

                    if (this.SoortOutput == (int)OutputType.Printer)
                    {
                        // A null or empty Printernaam falls back to the default printer, and the
                        // resolved name is kept in the field for later runs.
                        if (Printernaam == null)
                        {
                            Printernaam = default_Printer();
                        }
                        else if (Printernaam.Length == 0)
                        {
                            Printernaam = default_Printer();
                        }

                        if (Printernaam.Length > 0)
                        {
                            _rpt.PrintOptions.PrinterName = Printernaam;
                        }
                        else
                        {
                            Melding = MacRegisterLanguage.GetText("REPORT_NO_PRINTER");
                            // Returning here skips the dialog close below, so the dialog stays
                            // open until its own timer closes it.
                            return;
                        }

                        // Prints AantalPrintjes copies, not collated; a start and end page of 0
                        // prints every page.
                        _rpt.PrintToPrinter(AantalPrintjes, false, 0, 0);
                    }
                }
                else
                {
                    Report = null;
                    this.toDocumentBeheer = false;

                    Melding = MacRegisterLanguage.GetText("REPORT_NO_DATA");
                    Log.ShowWarning(Melding);
                }
            }
            catch (Exception ex)
            {
                Melding = ex.Message;
            }

            if (fStatus != null) fStatus.Close();
        }

        /// <summary>
        /// Replaces each of / ? &lt; &gt; \ : * | " and comma with two underscores, e.g. a/b:c
        /// becomes a__b__c.
        /// </summary>
        String StripIllegalCharacters(String p)
        {

            p = p.Replace("/", "__");
            p = p.Replace("?", "__");
            p = p.Replace("<", "__");
            p = p.Replace(">", "__");
            p = p.Replace("\\", "__");
            p = p.Replace(":", "__");
            p = p.Replace("*", "__");
            p = p.Replace("|", "__");
            p = p.Replace("\"", "__");
            p = p.Replace(",", "__");

            return p;
        }

        /// <summary>
        /// Reads the whole file as bytes. An empty or missing name falls back to pixel.png in
        /// DocumentPad. On any error it logs with notification and returns null.
        /// </summary>
        byte[] GetImageData(String filename)
        {
            try
            {
                if (!File.Exists(filename) || filename == "")
                {
                    filename = Path.Combine(this.DocumentPad, "pixel.png");
                }
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);
                byte[] b = r.ReadBytes(System.Convert.ToInt32(r.BaseStream.Length));
                fs.Close();
                return b;
            }
            catch (Exception ee)
            {
                Log.HandleError(ee, Log.PolicyType.Notify);
            }
            return null;
        }

        private FieldObject ConvertCrystalFieldObject(String sTextObjectName)
        {
            return (FieldObject)_rpt.ReportDefinition.ReportObjects[sTextObjectName];
        }

        private TextObject ConvertCrystalTextObject(String sTextObjectName)
        {
            //Cast to the text object.
            return (TextObject)_rpt.ReportDefinition.ReportObjects[sTextObjectName];
        }

        /// <summary>
        /// Returns true when the widths, parsed as 16-bit integers, add up to more than 12500. For
        /// example, 5000, 4000 and 4000 total 13000 and give landscape, while a total of exactly
        /// 12500 stays portrait. A non-numeric entry throws.
        /// </summary>
        private Boolean CheckForLanscape(String[] colwidths)
        {
            int dcol_total = 0;
            for (int i = 0; i < colwidths.Length; i++)
            {
                dcol_total += System.Convert.ToInt16(colwidths[i]);
            }

            if (dcol_total > 12500)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Colwidths needs a string entry for every column the loop reaches, with "0" for a column
        /// to leave out. The caller's DataTable is renamed in place, and errors raised before the
        /// final try reach the caller.
        /// </summary>
        public void CreateDynamicReport(System.Data.DataTable dt, String[] Colwidths)
        {
            int aantal = 1;

            ResetMembers();
            // An empty name becomes Result, and a longer name is cut to 200 characters.
            if (bestandsnaam.Length == 0)
                this.bestandsnaam = "Result";
            if (this.bestandsnaam.Length > 200) this.bestandsnaam = this.bestandsnaam.Substring(0, 200);

            ShowStatusForm(this.bestandsnaam);

            _rpt = new reports.DynamicReport();

            if (this.CheckForLanscape(Colwidths))
            { _rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Landscape; }
            else
            { _rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Portrait; }

            CrystalDecisions.CrystalReports.Engine.BlobFieldObject myImageObject;

            // Locate the blob object and cast the reference.
            myImageObject =
                (BlobFieldObject)_rpt.ReportDefinition.ReportObjects["Logo"];
            myImageObject.Top = 120;
            var lineObject1 = (LineObject)_rpt.ReportDefinition.ReportObjects["Line1"];
            // khoogte is how far each title field is pushed down: 120 without a logo and 1600 with
            // one.
            int khoogte = 120;

            // Without a logo the header section is 1400 high. With a logo it grows to 2400, the
            // image becomes 1440 by 1440 and Line1 turns transparent.
            if (printLogo == false)
            {
                _rpt.ReportDefinition.Sections["Section2"].Height = 1400;
            }
            else
            {
                khoogte = 1600;
                myImageObject.Height = 1440;
                myImageObject.Width = 1440;
                _rpt.ReportDefinition.Sections["Section2"].Height = 2400;
                lineObject1.LineColor = Color.Transparent;
            }

            // koll is the running left edge, and each field's width is the given width minus 5.
            // For example, widths 2000 and 3000 give fields at 100 and 2095 that are 1995 and 2995
            // wide.
            int koll = 100;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // A column with width "0" keeps its original name and takes no slot, so only
                // placed columns advance aantal.
                if (Colwidths[i] != "0")
                {
                    var myDatacol = (FieldObject)_rpt.ReportDefinition.ReportObjects["DataColumn" + aantal.ToString()];
                    var mytitelcol = (FieldObject)_rpt.ReportDefinition.ReportObjects["Titelcol" + aantal.ToString()];

                    mytitelcol.Top = mytitelcol.Top + khoogte;
                    myDatacol.Left = koll;
                    mytitelcol.Left = myDatacol.Left;
                    myDatacol.Width = (System.Convert.ToInt16(Colwidths[i]) - 5);
                    mytitelcol.Width = myDatacol.Width;
                    koll += myDatacol.Width;
                    // The original column name becomes the title formula, and the column is
                    // renamed to match the DataColumnN field that SetDataSource binds it to.
                    SetFormulaValue("Titelcol" + aantal.ToString(), dt.Columns[i].ColumnName);
                    dt.Columns[i].ColumnName = "DataColumn" + aantal.ToString();
                    aantal += 1;
                    // Slots run from 1 to 13. After the thirteenth placed column the loop stops,
                    // and any later columns are neither renamed nor placed.
                    if (aantal > 13) break;
                }
            }

            // Formatting through {0} turns a null title into an empty string, which
            // SetFormulaValue needs because it calls Replace on the value.
            this.Titelrapport = string.Format("{0}", this.Titelrapport);

            try
            {
                _rpt.SetDataSource(dt);
                PrintenRapport(dt.Rows.Count);
            }
            catch (Exception ex)
            {
                Melding = ex.Message;
            }
        }
    }
}
