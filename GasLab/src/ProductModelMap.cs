/*
 * Builds one product model record from a comma-separated line: model names, group, product id,
 * numeric keys, an I2C flag, three links and an optional description. The Has helpers report
 * whether a text field holds a non-empty value.
 */
using System;

namespace GasLab {
    public class ProductModelMap {
        public string Model;
        public string AltModel;
        public string Group;
        public string ProductId;
        public int SeriesKey;
        public int ModelKey;
        public bool I2CCapable;
        public string SensorURI;
        public string DatasheetURI;
        public string ManualURI;
        public string Description;

        /// <summary>
        /// At least ten fields are required, or indexing throws. Fields 4 and 5 must parse as
        /// integers and field 6 as true or false, ignoring case. For example, in
        /// "A,,G,P,1,2,true,,,," AltModel is empty, so HasAltModel returns false.
        /// </summary>
        public ProductModelMap(string line) {
            string[] tokens = line.Split(',');

            Model = tokens[0];
            AltModel = tokens[1];
            Group = tokens[2];
            ProductId = tokens[3];
            SeriesKey = Int32.Parse(tokens[4]);
            ModelKey = Int32.Parse(tokens[5]);
            I2CCapable = Boolean.Parse(tokens[6]);
            SensorURI = tokens[7];
            DatasheetURI = tokens[8];
            ManualURI = tokens[9];

            // Description is last token
            if (tokens.Length > 10) {
                // A description containing commas is split, and only its first piece is kept here.
                Description = tokens[10];
            }
        }

        public bool HasAltModel() { return HasItem(AltModel); }
        public bool HasSensorURI() { return HasItem(SensorURI); }
        public bool HasDatasheetURI() { return HasItem(DatasheetURI); }
        public bool HasManualURI() { return HasItem(ManualURI); }
        public bool HasDescription() { return HasItem(Description); }

        protected bool HasItem(string elem) {
            if (elem != null && elem != "") {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Returns true for any value.
        /// </summary>
        protected bool HasItem(int elem) { return true; }       // assumes don't call w/-1 values
    }
}
