/*
 * Holds time-series readings for one sensor as parallel lists: Time has one entry per timestamp,
 * and each cmDataType's Values and Valid lists are kept at the same length and index. Push adds a
 * row for a new timestamp, fills that row with invalid placeholders for all types, then passes the
 * value to the pushed type's SetVal. Drop and flushData remove rows from all lists together.
 * getData and getZedTimes return only the valid entries of one type, so their arrays line up for
 * plotting with ZedGraph. getLogLine renders the cells for one timestamp for the CSV writers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace solvaRia
{
    public class cmDataSet
    {
        public List<cmDataType> Types = new List<cmDataType>();
        public List<DateTime> Time = new List<DateTime>();
        public string Name;
        /// <summary>
        /// These start at the opposite extremes so that the first pushed time replaces both.
        /// </summary>
        public DateTime maxTime = DateTime.MinValue;
        public DateTime minTime = DateTime.MaxValue;
        public bool loggingActive;
        public bool lowBattery;


        public cmSensor Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Row cap: Push drops the oldest rows while Time holds more than this many. A value of 0
        /// turns the cap off. With the default of 65534, the 65535th row evicts the oldest one.
        /// </summary>
        public int size = 0xFFFE;

        public cmDataSet(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Clears all rows but keeps the types; maxTime, minTime and lowBattery keep their current
        /// values.
        /// </summary>
        public void flushData()
        {
            Time = new List<DateTime>();
            foreach (cmDataType T in Types)
            {
                T.Values.Clear();
                T.Valid.Clear();
            }
        }

        /// <summary>
        /// Removes one row, the oldest by default, from Time and from every type's lists so the
        /// indexes stay aligned.
        /// </summary>
        public void Drop(int ind = 0)
        {
            Time.RemoveAt(ind);
            foreach (cmDataType CMD in Types)
            {
                CMD.Values.RemoveAt(ind);
                CMD.Valid.RemoveAt(ind);
            }
        }

        public void AddType(cmDataType type)
        {
            type.parent = this;
            Types.Add(type);
        }

        /// <summary>
        /// Pushes to the first type with that dType. A value for a type this set lacks is dropped
        /// without notice.
        /// </summary>
        public void Push(dType type, int val, DateTime time, byte status = 0)
        {
            cmDataType CMD = Type(type);
            if (CMD == null) return;
            Push(CMD, val, time, status, false);
        }


        /// <summary>
        /// The value is scaled by the type's Mult and truncated to int before it is stored and
        /// compared with Max and Min.
        /// </summary>
        public void Push(cmDataType D, int val, DateTime time, byte status = 0, bool logging = false)
        {
            val = (int)(val * D.Mult);
            // No reading of this type has been counted yet, so Max and Min start from this one.
            bool first = D.Count == 0;
            // A reading with the same time as the last row fills that row, so several types pushed
            // for one timestamp share it. Any other time, even one that repeats an earlier row,
            // adds a new row.
            if (Time.Count() == 0 || Time[Time.Count() - 1] != time)
            {
                Time.Add(time);
                if (DateTime.Compare(time, maxTime) > 0) maxTime = time;
                if (DateTime.Compare(time, minTime) < 0) minTime = time;

                foreach (cmDataType d in Types)
                {
                    // The placeholder -65535 with Valid false marks a cell that has no reading at
                    // this time.
                    d.Valid.Add(false);
                    d.Values.Add(-65535);
                }

                D.SetVal(val, time, status);

            }
            else
            {
                D.SetVal(val, time, status);
            }
            if (first)
                D.Max = D.Min = val; //Initialize Max and Min to the first value read.
            if (val > D.Max)
                D.Max = val;
            if (val < D.Min)
                D.Min = val;
            // Status 96 or 112 sets lowBattery, and nothing in this class clears it again.
            if (status == 96 || status == 112) lowBattery = true;
            D.SensorStatus = status;
            if (D.nodeView != null)
                D.updateNode();
            while (size != 0 && Time.Count() > size)
            {
                Drop();
            }
        }

        /// <summary>
        /// Returns the ind-th type (counting from 0) whose Type equals the given dType, or null if
        /// there are not that many.
        /// </summary>
        public cmDataType Type(dType type, int ind = 0)
        {
            int count = 0;
            foreach (cmDataType CMD in Types)
            {
                if (CMD.Type == type)
                {
                    if (count == ind)
                    {
                        return CMD;
                    }
                    count++;
                }
            }
            return null;
        }

        /// <summary>
        /// Converts the times of the rows where this type is valid into ZedGraph XDate values, in
        /// the same order that getData returns the values.
        /// </summary>
        public double[] getZedTimes(cmDataType cmType)
        {
            List<double> ret = new List<double>();

            for (int i = 0; i < Time.Count; i++)
            {
                if (cmType.Valid[i])
                {
                    ret.Add(new XDate(Time[i]));
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Values are stored as integers. Dec types are divided by 100; otherwise a form containing
        /// '%' divides by 10000. For TEMP, a form containing 'f' converts Celsius to Fahrenheit, so
        /// 2137 gives 21.37 and then 70.466. The default "pc" selects neither option.
        /// </summary>
        public double[] getData(cmDataType cmType, string form = "pc")
        {
            List<double> ret = new List<double>();
            double dec = 1;
            bool fahrenheit = false;
            if (cmType.Type == dType.TEMP && form.Contains('f')) fahrenheit = true;
            if (cmType.Dec)
            {
                dec = 0.01;
            }
            else if (form.Contains('%'))
            {
                dec = 0.0001;
            }

            for (int i = 0; i < cmType.Values.Count; i++)
            {
                if (cmType.Valid[i])
                {
                    double x = cmType.Values[i] * dec;
                    if (fahrenheit) x = x * 1.8 + 32;
                    ret.Add(x);
                }

            }
            return ret.ToArray();

        }

        public double[] getZedTimes(dType type, int ind = 0)
        {
            cmDataType cmType = Type(type, ind);
            return getZedTimes(cmType);

        }

        private void setZData(cmDataType type, int val, string form = "pc", int ind = 0)
        {

        }


        /// <summary>
        /// Scales values the same way as the cmDataType overload, except that PRESS, V1 and V2 are
        /// always returned unscaled. The type is looked up with Type, so ind picks among several
        /// types that share one dType.
        /// </summary>
        public double[] getData(dType type, string form = "pc", int ind = 0)
        {
            List<double> ret = new List<double>();
            cmDataType cmType = Type(type, ind);
            double dec = 1;
            bool fahrenheit = false;
            if (type == dType.TEMP && form.Contains('f')) fahrenheit = true;
            double scale = 100; // Divide by 100 to get actual.
            if (cmType.Dec)
            {
                dec = 1 / scale;
            }
            else if (form.Contains('%'))
            {
                dec = 1 / (scale * scale); //1/((100*100))
            }
            if (type == dType.PRESS || type == dType.V1 || type == dType.V2) dec = 1;

            for (int i = 0; i < cmType.Values.Count; i++)
            {
                if (cmType.Valid[i])
                {
                    double x = cmType.Values[i] * dec;
                    if (fahrenheit) x = x * 1.8 + 32;
                    ret.Add(x);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// The index is -1 when the time is not in this set; each type's getLogString receives it
        /// as it is, and the cells are joined in type order.
        /// </summary>
        public string getLogLine(DateTime time)
        {
            string ret = "";
            int i = Time.IndexOf(time);
            foreach (cmDataType D in Types)
            {
                ret += D.getLogString(i);
            }
            return ret;
        }

        public DateTime getMinTime()
        {
            return minTime;
        }

        public DateTime getMaxTime()
        {
            return maxTime;
        }

        public void Merge(cmDataSet data)
        {
        
        }

    }

    /// <summary>
    /// A single reading of one type at one time, kept apart from the list storage in cmDataSet.
    /// </summary>
    public class cmDataPoint
    {
        public int Value;
        public DateTime Time;
        public dType Type;

        public cmDataPoint(dType type, DateTime time, int val)
        {
            Value = val;
            Time = time;
            Type = type;
        }
    }

}
