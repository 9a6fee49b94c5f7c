using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace solvaRia
{
    /// <summary>
    /// Typed DataSet behind SensorData: one table whose rows give the scaling, units, name and
    /// measure of a SensorType. Rows are added as { SensorType, Scaling, Units, Name, Measure }.
    /// </summary>
    public class SensorParameters : DataSet
    {
        public SensorDataDataTable SensorData;

        public SensorParameters()
        {
            SensorData = new SensorDataDataTable();
            Tables.Add(SensorData);
        }

        public class SensorDataDataTable : DataTable, IEnumerable<SensorDataRow>
        {
            public SensorDataDataTable() : base("SensorData")
            {
                // Column order must match the { SensorType, Scaling, Units, Name, Measure } order
                // rows are added in; reordering puts values in the wrong columns.
                Columns.Add("SensorType", typeof(SensorType));
                Columns.Add("Scaling", typeof(double));
                Columns.Add("Units", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Measure", typeof(string));
            }

            /// <summary>
            /// Every row this table creates must be a SensorDataRow, because GetEnumerator casts
            /// each row to that type and would throw otherwise.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SensorDataRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(SensorDataRow);
            }

            public new IEnumerator<SensorDataRow> GetEnumerator()
            {
                return Rows.Cast<SensorDataRow>().GetEnumerator();
            }

            /// <summary>
            /// Non-generic enumeration reuses the typed enumerator, so both yield the same rows.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        public class SensorDataRow : DataRow
        {
            internal SensorDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// These casts are direct, so a DBNull cell throws InvalidCastException instead of
            /// yielding a default.
            /// </summary>
            public SensorType SensorType { get { return (SensorType)this["SensorType"]; } }
            public double Scaling { get { return (double)this["Scaling"]; } }
            public string Units { get { return (string)this["Units"]; } }
            public string Name { get { return (string)this["Name"]; } }
            public string Measure { get { return (string)this["Measure"]; } }
        }
    }
}
