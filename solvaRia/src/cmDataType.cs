/*
 * Keeps one sensor channel's readings as integers, stored in hundredths for decimal types, in
 * Values and Valid lists indexed like the parent data set's Time list. SetVal writes only the
 * newest slot, and only when its time matches the parent's timestamp at that index; it flags
 * sentinel readings and spikes as invalid and counts the valid ones. setNode builds four child
 * tree nodes, and updateNode refreshes them on the UI thread and then calls updateGraph. getData,
 * getTimes and getZedTimes skip the same invalid slots, so their arrays pair up when Values and
 * Time are the same length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using ZedGraph;


namespace solvaRia
{
    public class cmDataType
    {
        /// <summary>
        /// Indexed by (int)Type in the constructor, so the order must follow the numeric values of
        /// dType.
        /// </summary>
        public static string[] typeStrings =
            { "CO2", "CH4", "Oxygen", "Temperature", "Humidity", "CO", "Dew Point", "Wet Bubble", "Pressure",
                "Voltage1","Voltage2", "ppO2", "TC-Temperature","TC-Humidity","TC-Pressure","1.0um","2.5um","10um","ALL"};


        public static string[] typeStringsShort =
            { "co2", "ch4", "ox", "temp", "hum", "co", "dew", "wet", "press", "v1", "v2", "ppo2","tc-temp","tc-hum","tc-press","1.0um","2.5um","10um"};

        /// <summary>
        /// Also indexed by (int)Type, so it must keep the same order as typeStrings.
        /// </summary>
        public static Color[] typeColors =
            { Color.Black, Color.Purple, Color.Blue, Color.Red, Color.Green, Color.HotPink, Color.AliceBlue, Color.Cyan, 
                Color.Magenta, Color.Purple, Color.Green, Color.Gold, Color.Firebrick, Color.ForestGreen, Color.Green, Color.Gold, Color.Red,
                Color.Fuchsia, Color.Purple};


        /// <summary>
        /// Value is the latest reading in stored units; for a decimal type 2345 stands for 23.45.
        /// </summary>
        public int Value, Max, Min, Mean, Count;
        public bool Dec;
        public dType Type; 
        public TreeNode nodeView;
        public double Mult;
        public byte SensorStatus;
        public string String;
        public int SensorNum;
        public int TypeNum;
        public List<int> Values = new List<int>();
        public List<bool> Valid = new List<bool>();
        public cmDataSet parent;
        public Color graphColor;
        public delegate void UpdateGraph();
        public UpdateGraph updateGraph;

        public void setNode(TreeNode newNode)
        {
            nodeView = newNode;

            // Added in this order because updateNode writes the children by index 0 to 3.
            TreeNode readingsNode = new TreeNode("Readings: ???");   
            TreeNode valueNode = new TreeNode("Value: ???");  
            TreeNode maxNode = new TreeNode("Max: ???");
            TreeNode minNode = new TreeNode("Min: ???");
            newNode.Nodes.AddRange(new TreeNode[] { readingsNode, valueNode, maxNode, minNode });
        }

        public int getCount()
        {
            return Count;
        }

        public void updateNode()
        {

            TreeView treeView = nodeView.TreeView;
            // Off the UI thread the same method is queued on the tree's thread and this call
            // returns; a node not yet in a tree has a null TreeView and is updated directly.
            if (treeView != null && treeView.InvokeRequired)
            {
                treeView.BeginInvoke(new MethodInvoker(updateNode));
                return;
            }
            nodeView.Nodes[0].Text = "Readings: " + getCount().ToString();
            nodeView.Nodes[1].Text = "Value: " + getString(Value);
            nodeView.Nodes[2].Text = "Max: " + getString(Max);
            nodeView.Nodes[3].Text = "Min: " + getString(Min);
            updateGraph?.Invoke();
        }

        /// <summary>
        /// For a decimal type 2345 gives "23.45"; otherwise the integer is printed unchanged.
        /// </summary>
        public string getString(int val)
        {
            if (!Dec)
                return val.ToString();
            else
                return ((double)val / 100).ToString();
        }

        public static bool isDec(dType type)
        {
            // These types are stored in hundredths and are divided by 100 for display, logging and
            // plotting.
            if (type == dType.TEMP || type == dType.RH || type == dType.WET || type == dType.DEW || type == dType.PPO2 || type == dType.TC_TEMP)
                return true;
            else
                return false;
        }



        public cmDataType(dType type, double mult = 1)
        {
            Type = type;
            Dec = isDec(Type);
            Mult = mult;
            Value = 0;
            Max = 0;
            String = typeStrings[(int)Type];
            graphColor = typeColors[(int)Type];
        }

        /// <summary>
        /// Emits one CSV field, a quoted value and a comma, or a bare comma for a negative index or
        /// an invalid slot so that columns stay aligned.
        /// </summary>
        public string getLogString(int timInd)
        {
            if (timInd >= 0)
            {
                if (Valid[timInd])
                {
                    return "\"" + (Dec ? ((double)Values[timInd]) / 100 : Values[timInd]) + "\",";
                }
            }
            return ",";
        }

        public double getVal()
        {
            if (Dec)
                return Value * 0.01;
            else
                return Value;
        }


        /// <summary>
        /// Values must already hold a slot, since an empty list gives index -1; when the time does
        /// not match, nothing changes and true is returned.
        /// </summary>
        public bool SetVal(int val, DateTime time, byte status)
        {
            bool ret = true;
            int ind = Values.Count - 1;
            if (time == parent.Time[ind])
            {
                Values[ind] = val;
                Valid[ind] = true;
                Value = val;
                // A reading at or below -65535 is a sentinel, so it is kept in the slot but marked
                // invalid.
                if (val <= -65535)
                {
                    Valid[ind] = false;
                    ret = false;
                }
                // A spike, over four times or under half of the previous slot's reading, is marked
                // invalid. Only a valid, positive previous reading is compared: an empty slot, a
                // spike, a zero or a negative reading gives no such ratio.
                if (ind > 0 && Valid[ind - 1] && Values[ind - 1] > 0 && (val > Values[ind - 1] * 4 || val < Values[ind - 1] / 2))
                {
                    // For example, after a reading of 1000, a value of 4001 or of 499 lands here.
                    Valid[ind] = false;
                    ret = false;
                }
                else if (Valid[ind])
                    Count++;
                // Applied after validation, so Value and Count are based on the received reading,
                // while the slot itself stores -70.
                if (status == 0x60 || status == 0x70)
                    Values[ind] = -70;

            }
            return ret;
        }


        public double[] getZedTimes()
        {



            // Each valid timestamp is converted to an OLE Automation date, which is the number
            // ZedGraph plots on a date axis.
            List<double> times = new List<double>();
            for (int i = 0; i < parent.Time.Count; i++)
            {
                if (Valid[i])
                {
                    times.Add(new XDate(parent.Time[i].ToOADate()));
                }
            }
            return times.ToArray();
        }
        /// <summary>
        /// 'f' in form converts temperature, so 2500 becomes 25.00 and then 77; '%' scales
        /// non-decimal types by 0.0001.
        /// </summary>
        public double[] getData(string form)
        {
            List<double> data = new List<double>();
            double mult = 1;
            bool fahrenheit = false;
            if (Type == dType.TEMP && form.Contains('f'))
                fahrenheit = true;
            if (Dec)
                mult = 0.01;
            else if (form.Contains('%'))
                mult = 0.0001;
            // Pressure and voltages are always plotted unscaled, even when the form asks for '%'.
            if (Type == dType.PRESS || Type == dType.V1 || Type == dType.V2)
                mult = 1;

            for (int i = 0; i < Values.Count; i++)
            {
                if (Valid[i])
                {

                    double val = Values[i] * mult;
                    if (fahrenheit)
                        val = val * 1.8 + 32;
                    data.Add(val);
                }
            }
            return data.ToArray();
        }

        public DateTime[] getTimes()
        {
            List<DateTime> times = new List<DateTime>();
            for (int i = 0; i < parent.Time.Count; i++)
                if (Valid[i])
                    times.Add(parent.Time[i]);
            return times.ToArray();

        }
        /// <summary>
        /// Averages only readings above the sentinel; -70 markers are included, and an empty set
        /// throws inside Average, so 0 is returned.
        /// </summary>
        public int GetMean()
        {
            try
            {
                return (int)Values.Where(i => i > -65535).Average();
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike GetMean, an empty filtered set is not caught here, so Min throws.
        /// </summary>
        public int GetMin()
        {
            return Values.Where(i => i > -65535).Min();
        }


    }

}
