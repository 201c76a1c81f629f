/*
 * STAND-IN for the Crystal Reports .NET engine (CrystalDecisions.*), which no registry serves and
 * which cannot run here. It has only the members that APKReport calls. A report template is the
 * stand-in's own XML (see src/reports/*.rpt): tables, formula fields and sections holding objects
 * (field, text, blob, line) with a position and the source they show, "@Formula" or "Table.Column".
 * There is no printer on this machine: PrintToPrinter appends plain text, one block a copy, to
 * spool/<PrinterName>.txt under the application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>Items by position or by name; names are compared without regard to case.</summary>
    public class NamedCollection<T> : KeyedCollection<string, T>
    {
        private readonly Func<T, string> name;

        internal NamedCollection(Func<T, string> name) : base(StringComparer.OrdinalIgnoreCase)
        {
            this.name = name;
        }

        protected override string GetKeyForItem(T item)
        {
            return name(item);
        }
    }

    public class ReportDocument : Component
    {
        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public Database Database { get; } = new Database();
        public Dictionary<string, ReportDocument> Subreports { get; } = new Dictionary<string, ReportDocument>();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        internal void Load(Stream template)
        {
            XElement root = XDocument.Load(template).Root;
            foreach (XElement t in root.Elements("table"))
                Database.Tables.Add(new Table { Name = (string)t.Attribute("name") });
            foreach (XElement f in root.Elements("formula"))
                DataDefinition.FormulaFields.Add(new FormulaFieldDefinition { Name = (string)f.Attribute("name"), Text = "" });
            foreach (XElement s in root.Elements("section"))
            {
                var section = new Section { Name = (string)s.Attribute("name"), Kind = (string)s.Attribute("kind"), Height = (int)s.Attribute("height") };
                ReportDefinition.Sections.Add(section);
                foreach (XElement o in s.Elements())
                {
                    ReportObject obj = o.Name == "field" ? new FieldObject()
                        : o.Name == "blob" ? new BlobFieldObject()
                        : o.Name == "line" ? new LineObject()
                        : (ReportObject)new TextObject();
                    obj.Name = (string)o.Attribute("name");
                    obj.Source = (string)o.Attribute("source");
                    obj.Section = section;
                    obj.Left = (int?)o.Attribute("left") ?? 0;
                    obj.Top = (int?)o.Attribute("top") ?? 0;
                    obj.Width = (int?)o.Attribute("width") ?? 0;
                    obj.Height = (int?)o.Attribute("height") ?? 0;
                    ReportDefinition.ReportObjects.Add(obj);
                }
            }
        }

        /// <summary>Binds the report's first table, the one its details show.</summary>
        public void SetDataSource(DataTable dataSet)
        {
            Database.Tables[0].SetDataSource(dataSet);
        }

        /// <summary>
        /// A copy is the paper orientation, the page header's values in order of Top then Left,
        /// then one tab-separated line of the details' values, in order of Left, for each data row.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            var copy = new StringBuilder().AppendLine(PrintOptions.PaperOrientation.ToString());
            foreach (ReportObject o in ObjectsIn("PageHeader").OrderBy(o => o.Top).ThenBy(o => o.Left))
            {
                string value = ValueOf(o, null);
                if (!string.IsNullOrEmpty(value)) copy.AppendLine(value);
            }
            DataTable data = Database.Tables[0].Data;
            if (data != null)
            {
                List<ReportObject> details = ObjectsIn("Details").OrderBy(o => o.Left).ToList();
                foreach (DataRow row in data.Rows)
                    copy.AppendLine(string.Join("\t", details.Select(o => ValueOf(o, row)).Where(v => v != null)));
            }
            copy.AppendLine("\f");

            string spool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "spool");
            Directory.CreateDirectory(spool);
            for (int i = 0; i < nCopies; i++)
                File.AppendAllText(Path.Combine(spool, PrintOptions.PrinterName + ".txt"), copy.ToString());
        }

        private IEnumerable<ReportObject> ObjectsIn(string kind)
        {
            return ReportDefinition.ReportObjects.Where(o => o.Section.Kind == kind);
        }

        /// <summary>
        /// A formula's text without its quotes, a column's value in the given row (or the first
        /// row of a table other than the row's), a blob as its byte count; null when nothing shows.
        /// </summary>
        private string ValueOf(ReportObject o, DataRow detailRow)
        {
            if (o.Source == null)
                return null;
            if (o.Source.StartsWith("@"))
                return DataDefinition.FormulaFields[o.Source.Substring(1)].Text.Trim('"');

            string[] parts = o.Source.Split('.');
            DataTable data = Database.Tables[parts[0]].Data;
            if (data == null || !data.Columns.Contains(parts[1]))
                return null;
            DataRow row = detailRow != null && detailRow.Table == data ? detailRow : data.Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null)
                return null;
            object value = row[parts[1]];
            return value is byte[] bytes ? bytes.Length.ToString() : Convert.ToString(value);
        }
    }

    /// <summary>A typed report whose template is the embedded resource FullResourceName.</summary>
    public class ReportClass : ReportDocument
    {
        public ReportClass()
        {
            using (Stream template = GetType().Assembly.GetManifestResourceStream(FullResourceName))
            {
                if (template == null)
                    throw new InvalidOperationException("Report template resource not found: " + FullResourceName);
                Load(template);
            }
        }

        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }
    }

    public class ReportDefinition
    {
        public NamedCollection<Section> Sections { get; } = new NamedCollection<Section>(s => s.Name);
        public NamedCollection<ReportObject> ReportObjects { get; } = new NamedCollection<ReportObject>(o => o.Name);
    }

    public class Section
    {
        public string Name { get; internal set; }
        internal string Kind;
        public int Height { get; set; }
    }

    public class ReportObject
    {
        public string Name { get; internal set; }
        internal string Source;
        internal Section Section;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class FieldObject : ReportObject { }

    public class TextObject : ReportObject { }

    public class BlobFieldObject : ReportObject { }

    public class LineObject : ReportObject
    {
        public Color LineColor { get; set; }
    }

    public class DataDefinition
    {
        public NamedCollection<FormulaFieldDefinition> FormulaFields { get; } = new NamedCollection<FormulaFieldDefinition>(f => f.Name);
    }

    public class FormulaFieldDefinition
    {
        internal string Name;
        public string FormulaName { get { return "{@" + Name + "}"; } }
        public string Text { get; set; }
    }

    public class Database
    {
        public NamedCollection<Table> Tables { get; } = new NamedCollection<Table>(t => t.Name);
    }

    public class Table
    {
        public string Name { get; internal set; }
        internal DataTable Data;

        public void SetDataSource(DataTable dataTable)
        {
            Data = dataTable;
        }
    }

    public class PrintOptions
    {
        public PaperOrientation PaperOrientation { get; set; }
        public string PrinterName { get; set; }
    }
}

namespace CrystalDecisions.Shared
{
    public enum PaperOrientation
    {
        Portrait,
        Landscape
    }

    public class ExportOptions { }

    public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
    using CrystalDecisions.CrystalReports.Engine;

    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(20);
    }
}
