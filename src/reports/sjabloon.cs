/*
 * Typed Crystal Reports document for the sjabloon.rpt template, which it locates through the
 * embedded resource name APKReport.reports.sjabloon.rpt. It has the same shape as DynamicReport:
 * fixed resource names, a fixed NewGenerator flag and five positional section accessors.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using System.ComponentModel;

namespace APKReport.reports
{
    /// <summary>
    ///        ReportClass designer-generated class for sjabloon.rpt.
    ///        <p>To subscribe to events, first declare the event handler in
    ///        partial class scoped to this report document.  
    ///        Then in scope of the method InitializeReport() include the following 
    ///        statement:  this.Load += new ReportDocument.ReportLoadEventHandler(MyEventHandler);
    ///        </p>
    /// </summary>

    public class sjabloon : ReportClass
    {
		// This is a ReportClass designer-generate class.

	    #region ReportClass part

		public sjabloon()
		{
		}

		/// <summary>
		/// Returns the bare file name; the setter drops any assigned value, like the other two
		/// overridden setters.
		/// </summary>
		public override string ResourceName 
		{ 
			get 
			{
				return "sjabloon.rpt";
			} 
			set 
			{
				// Do nothing
			}
		}

        /// <summary>
        /// Always true; setting it has no effect.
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
        /// Must stay equal to the namespace-qualified name of the embedded resource, because that
        /// is where the template is read from.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "APKReport.reports.sjabloon.rpt";
            }
            set
            {
                // do nothing
            }
        }


        /// <summary>
        /// Section1 to Section5 map to positions 0 to 4 of ReportDefinition.Sections in template
        /// order, whatever the sections are called there.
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
