/*
 * Crystal Reports cache hook for DynamicReport. It reports itself as cacheable, with the library's
 * default timeout and without shared database logon, and CreateReport returns a new DynamicReport
 * on each call. Every property setter discards its value, so a designer or caller cannot change
 * these settings.
 */
using System;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using System.ComponentModel;
using APKReport.reports;
using System.Drawing;

namespace APKReport.reports
{
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedDynamicReport : Component, ICachedReport
    {
        public CachedDynamicReport()
        {
        }

        /// <summary>
        /// virtual, so a subclass can change the caching by overriding this getter, since assigning
        /// through the setter does nothing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }

            set
            { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }

        public virtual ReportDocument CreateReport()
        {
            DynamicReport rpt = new DynamicReport();
            // The new report takes this component's Site, which is null when the component is not
            // sited in a container.
            rpt.Site = this.Site;

            return rpt;
        }

        /// <summary>
        /// Returns null for every request, so no custom key is supplied and the library's default
        /// key rules apply.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            // The default cache key is based upon the following rules:
            // 1.     If the report uses the Pass-On-Every-Page approach, the key is the rpt file name plus any report parameters and any database logon credentials that have changed.
            // 2.     If the report is s database-stored report managed by a ReportAppServer, the default key is the rpt file name plus any report parameters and any database logon credentials that have   changed.
            // 3.     For all other cases, the default is that no caching is performed.
            return key;
        }
    }
}
