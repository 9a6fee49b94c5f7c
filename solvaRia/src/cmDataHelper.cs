/*
 * Moves sensor readings between cmDataSet objects and CSV files. mergeToCSV writes a two-line
 * header when the file is new: set names first, then unit strings. It then appends one row for
 * each distinct timestamp at or after a cutoff. The append helpers add a single row for a given
 * time. importCSV reads such a file back: it finds the header lines just above the first dated
 * row, builds one cmDataSet per named column group, parses each cell into a scaled integer and
 * wraps each set in a dummySensor. Every row starts with a timestamp in the format MM/dd/yy
 * H:mm:ss.fff.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace solvaRia

{
    public class cmDataHelper
    {
        /// <summary>
        /// Returns the number of data rows written. An existing file is assumed to carry its
        /// headers already, so only rows are appended to it.
        /// </summary>
        public static int mergeToCSV(List<cmDataSet> data, string fileName, ref DateTime lastRecorded, bool single = false )
        {
            bool headers = true;
            if (File.Exists(fileName))
            {
                headers = false;
            }

            StreamWriter SW;
            
            if(headers)
            {
                // The header line starts with an empty cell above the timestamp column. Each set's
                // name is followed by one extra comma per additional type, so it spans its
                // columns: a set with three types writes "Name [Model],,," above three unit cells.
                SW = new StreamWriter(fileName, false);
                string headline = ",";
                string unitline = ",";

                foreach (cmDataSet S in data)
                {
                    if (S.lowBattery)
                    {
                        headline += S.Name + " [" + S.Parent.Model + " - LOW BATTERY],";
                    } else
                    {
                        headline += S.Name + " [" + S.Parent.Model + "],";
                    }
                    for (int i = 0; i < S.Types.Count() - 1; i++)
                        headline += ",";
                    foreach (cmDataType T in S.Types)
                    {
                        unitline += T.String + ",";
                    }
                    // With single set, only the first set gets header columns.
                    if (single) break;
                }
                SW.WriteLine(headline);
                SW.WriteLine(unitline);
                SW.Close();

            }
            // Reopened in append mode so the rows follow either the headers just written or the
            // file's existing content.
            SW = new StreamWriter(fileName, true);
            List<DateTime> Times = new List<DateTime>();
            foreach (cmDataSet D in data)
            {

                D.Time.ConvertAll(delegate (DateTime t) { return t.Truncate(TimeSpan.FromSeconds(1.0)); });
                Times.AddRange(D.Time);
            }
            // Timestamps from all sets are pooled, so a row is written for any time at which at
            // least one set has a reading.
            Times = Times.Distinct().ToList(); //Get Distinct time entries.
            Times.Sort();
            int ind = Times.BinarySearch(lastRecorded);
            // A match, at index zero too, is kept; without one, every time before the insertion
            // point is removed.
            if (ind >= 0)
            {
                Times.RemoveRange(0, ind);
            } else
            {
                Times.RemoveRange(0, ~ind);
            }
            int count = 0;
            foreach (DateTime time in Times)
            {
                // Rows start with the same timestamp format that importCSV parses.
                string line = time.ToString("MM/dd/yy H:mm:ss.fff") + ",";
                foreach (cmDataSet D in data)
                {
                    // When single is set, a set adds cells to a row only if it has a reading at
                    // exactly that time; otherwise every set adds its cells to every row.
                    if (!single || D.Time.Contains(time))
                    {

                        line += D.getLogLine(time);
                    }
                    
                }
                SW.WriteLine(line);
                count++;
            }
            SW.Flush();
            SW.Close();
            return count;
        }

        /// <summary>
        /// Appends one row for logTime with only this sensor's cells. No header is written, and
        /// File.AppendAllText creates the file if it is missing.
        /// </summary>
        public static void appendCSVFileWithSensor(string fileName, cmSensor sensor, ref DateTime logTime)
        {
            string line = logTime.ToString("MM/dd/yy H:mm:ss.fff") + ",";
            line += sensor.Data.getLogLine(logTime);
            File.AppendAllText(fileName, line + Environment.NewLine);

        }

        /// <summary>
        /// Works like appendCSVFileWithSensor, but puts the cells of all sensors on a single row,
        /// in list order.
        /// </summary>
        public static void appendCSVFileWithSensors(string fileName, List<cmSensor> sensors, ref DateTime logTime)
        {
            string line = logTime.ToString("MM/dd/yy H:mm:ss.fff") + ",";
            foreach (cmSensor sensor in sensors)
            {
                line += sensor.Data.getLogLine(logTime);
            }
            File.AppendAllText(fileName, line + Environment.NewLine);
        }

        /// <summary>
        /// Maps a unit header cell to a dType. The index of the first entry of
        /// cmDataType.typeStringsShort found in the lowercased text is cast to dType, so array
        /// order decides when several entries match. Text that matches none of them falls back to
        /// RH, then V1, and finally CO2.
        /// </summary>
        private static dType parseType(string head)
        {
            head = head.ToLower();
            int count = 0;
            foreach(string str in cmDataType.typeStringsShort)
            {
                if (head.Contains(str)) return (dType)count;
                count++;
            }
            if (head.Contains("rh")) return dType.RH;
            if (head.Contains("voltage1")) return dType.V1;
            if (head.Contains("v1")) return dType.V1;
            return dType.CO2;
        }

        /// <summary>
        /// Returns null if the file cannot be read, and an empty list if no two header lines come
        /// before a dated row.
        /// </summary>
        public static List<cmSensor> importCSV(string fileName)
        {
            List<cmSensor> Sensors = new List<cmSensor>();
            List<cmDataSet> sets = new List<cmDataSet>();
            List<string> lines = new List<string>();

            try
            {
                lines = File.ReadAllLines(fileName).ToList();
            }
            catch
            {
                return null;
            }
            
            int sInd = 0;
            foreach (string line in lines)
            {
                // Skips lines until the first one whose leading cell parses as a date in the format
                // the rows are written in; that index is where data rows start.
                int tInd = line.IndexOf(',');
                if (tInd > -1)
                {                    
                    string dateVal = line.Remove(tInd);
                    try
                    {
                        DateTime.ParseExact(dateVal, "MM/dd/yy H:mm:ss.fff", CultureInfo.CurrentCulture);
                        break;
                    } catch { }                      

                }
                sInd++;
            }
            //Couldnt find dates, return empty data.
            if (sInd < 2 || sInd >= lines.Count()) return Sensors;
            // The header lines sit directly above the first data row: names two lines up, units
            // one line up.
            string nameLine = lines[sInd - 2];
            string typeLine = lines[sInd-1];
            string[] nameStrings = nameLine.Split(',');
            string[] typeStrings = typeLine.Split(',');

           
            // A non-empty name cell opens a new set, and the unnamed columns after it join that
            // set, which matches the spanning headers that mergeToCSV writes. setOfColumn and
            // types record, for each column, the set and type its cells go into.
            cmDataSet curSD = new cmDataSet("");
            int columnCount = nameStrings.Count();
            int[] setOfColumn = new int[columnCount];
            dType[] types = new dType[columnCount];
            for (int i = 1; i < columnCount; i++) //First should be date blank。
            {
                string cn = nameStrings[i].Trim();
                string ct = typeStrings[i].Trim();
                if (cn != "")
                {
                    curSD = new cmDataSet(cn);
                    sets.Add(curSD);
                }
                if (ct != "")
                {
                    dType tt = parseType(ct);
                    curSD.AddType(new cmDataType(tt, 1));
                    types[i] = tt;
                }
                setOfColumn[i] = sets.Count() - 1;

            }
            for (int l = sInd; l < lines.Count(); l++ )
            {
                string[] vals = lines[l].Split(',');
                // The timestamp is parsed outside any try, so a malformed date in a later row
                // stops the import with an exception.
                DateTime linetime = DateTime.ParseExact(vals[0], "MM/dd/yy H:mm:ss.fff", CultureInfo.CurrentCulture);
                for (int i = 1; i < columnCount; i++) //First should be date blank。
                {
                    try
                    {
                        if (vals != null && vals.Length >= i && vals[i] != null)
                        {
                            vals[i] = vals[i].Trim().Replace("\"", "");
                            if (vals[i] != "") //Not empty cell
                            {
                                int intValue;
                                // Decimal types are stored as hundredths truncated to int, so
                                // "21.37" becomes 2137. Other types keep only the integer part, so
                                // "415.9" becomes 415.
                                if (cmDataType.isDec(types[i]))
                                {
                                    intValue = (int)(double.Parse(vals[i]) * 100);
                                } else
                                {
                                    intValue = (int)(double.Parse(vals[i]));
                                }
                                
                                // A cell that fails to parse is skipped, and the rest of the row
                                // is still read.
                                sets[setOfColumn[i]].Push(types[i], intValue, linetime);
                            }
                        }
               
                    }
                    catch (Exception e)
                    {
                        //Fail to add to dataset, whatever.
                    }
                }
            }
            foreach (cmDataSet s in sets)
            {
                // Each imported set is returned wrapped in a dummySensor.
                Sensors.Add(new dummySensor(s));
                
            }



            return Sensors;
        }
    }
}
