using System;

namespace GasLab
{
    /// <summary>
    /// One line of the products resource: "key,series,model,i2cCapable", where series is the
    /// cmbSeries index and model the cmbMod index. A line without these four fields, such as the
    /// empty piece after a trailing newline, gives an empty key and index -1, which selects nothing.
    /// </summary>
    public class productKey
    {
        public string key = "";
        public int series = -1;
        public int model = -1;
        public bool i2cCapable;

        public productKey(string line)
        {
            string[] tokens = line.Replace("\r", "").Split(',');
            if (tokens.Length < 4)
            {
                return;
            }
            key = tokens[0];
            series = Int32.Parse(tokens[1]);
            model = Int32.Parse(tokens[2]);
            i2cCapable = Boolean.Parse(tokens[3]);
        }
    }
}
