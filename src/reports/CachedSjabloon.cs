/*
 * Crystal Reports cache hook for sjabloon, built like CachedDynamicReport. It is cacheable, shares
 * no database logon, uses the library's default timeout and creates a fresh sjabloon on every
 * CreateReport call. The setters ignore assigned values, so every instance behaves the same.
 */
using System;
using CrystalDecisions;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using System.ComponentModel;
using APKReport.reports;
using System.Drawing;

namespace APKReport.reports
{
   [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class Cachedsjabloon : Component, ICachedReport
    {
        public Cachedsjabloon()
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

        /// <summary>
        /// The value is taken from CachedReportConstants.DEFAULT_TIMEOUT on every read, and any
        /// assigned timeout is discarded.
        /// </summary>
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

        /// <summary>
        /// Creates a new report on each call and copies this component's Site onto it.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            sjabloon rpt = new sjabloon();
            rpt.Site = this.Site;
            
            return rpt;
        }
        
        /// <summary>
        /// Returns null for every request, which leaves the choice of cache key to the library
        /// defaults.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            String key = null;
            // The default cache key is based upon the following rules:
            // 1.     If the report uses the Pass-On-Every-Page approach, the key is the rpt file name plus any report parameters and any database logon credentials that have changed.
            // 2.     If the report is s database-stored report managed by a ReportAppServer, the default key is the rpt file name plus any report parameters and any database logon credentials that have   changed.
            // 3.     For all other cases, the default is that no caching is performed.
            return key;
        }
    }
}
