/*
 * The project's typed DataSet in its plainest working form: only the rpt_StandaardValues table,
 * whose logo column Reports.SetLogo fills with the bytes of the image it binds.
 */
using System.Data;

namespace APKReport
{
    public class DataSetAPK : DataSet
    {
        public class rpt_StandaardValuesDataTable : DataTable
        {
            public rpt_StandaardValuesDataTable() : base("rpt_StandaardValues")
            {
                Columns.Add("logo", typeof(byte[]));
            }
        }
    }
}
