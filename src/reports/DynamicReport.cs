/*
 * Typed Crystal Reports document whose template is the embedded resource named by
 * FullResourceName. Reports.CreateDynamicReport creates one per run and edits its Logo, Line1,
 * Titelcol1 to Titelcol13 and DataColumn1 to DataColumn13 objects and the height of Section2.
 */
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using System.ComponentModel;

namespace APKReport.reports
{
    /// <summary>
    ///        ReportClass designer-generated class for DynamicReport.rpt.
    ///        <p>To subscribe to events, first declare the event handler in
    ///        partial class scoped to this report document.  
    ///        Then in scope of the method InitializeReport() include the following 
    ///        statement:  this.Load += new ReportDocument.ReportLoadEventHandler(MyEventHandler);
    ///        </p>
    /// </summary>
	
    public class DynamicReport : ReportClass
    {
        // This is a ReportClass designer-generate class.

        #region ReportClass part

        public DynamicReport()
        {
        }

        /// <summary>
        /// Returns a fixed name; the setter ignores any assigned value, as do the setters of
        /// NewGenerator and FullResourceName.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "DynamicReport.rpt";
            }
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Always true; assigning a value has no effect.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// Namespace-qualified name of the embedded template; it has to match the .rpt resource
        /// built into this assembly.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "APKReport.reports.DynamicReport.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Section1 to Section5 return the sections at positions 0 to 4, in template order.
        /// CreateDynamicReport reaches Section2 by name instead of through this accessor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                return ReportDefinition.Sections[0];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                return ReportDefinition.Sections[1];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }
        #endregion
    }
}
