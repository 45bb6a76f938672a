/*
 * Keeps the application's settings as a dictionary of strings behind a single lazily created
 * instance. Loading layers three sources, each overriding the one before: hard-coded defaults, the
 * application Settings, then an XML file of v elements with key and value attributes under the
 * local application data folder. Every write through the indexer rewrites that whole file, and the
 * typed properties and Get/Save helpers all go through the indexer, converting to and from
 * strings.
 */
using DeckedWpf.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace DeckedWpf
{
    class MyConfig
    {
        private static MyConfig GlobalConfig = null;
        public static MyConfig Instance
        {
            get
            {
                // The first access builds the instance and loads it; later accesses reuse it.
                if (GlobalConfig == null)
                {
                    GlobalConfig = new MyConfig();
                    GlobalConfig.LoadDefaults();
                }

                return GlobalConfig;
            }
        }

        public void LoadDefaults()
        {
            // These are set before the try so they survive if reading Settings throws; values read
            // before a failing line are kept too.
            mValues["PriceSource"] = "cardshark";
            mValues["CardCam_Threshold"] = Convert.ToString(15);
            mValues["FirstTimeHelp"] = Convert.ToString(false);

            try
            {
                // Settings values are stored directly, not through the indexer, so nothing is
                // saved here and a null can enter the dictionary; Save skips such entries.
                mValues["LoadedDeck"] = Settings.Default.LoadedDeck;
                mValues["LoadedColl"] = Settings.Default.LoadedColl;
                mValues["PriceSource"] = Settings.Default.PriceSource;
                mValues["Register_Name"] = Settings.Default.Register_Name;
                mValues["Register_Key"] = Settings.Default.Register_Key;
                mValues["CardCam_Threshold"] = Convert.ToString(Settings.Default.CardCam_Threshold);
                mValues["Register_CC_Name"] = Settings.Default.Register_CC_Name;
                mValues["Register_CC_Key"] = Settings.Default.Register_CC_Key;
                mValues["MainWindowPlacement"] = Settings.Default.MainWindowPlacement;
                mValues["FirstTimeHelp"] = Convert.ToString(Settings.Default.FirstTimeHelp);
            }
            catch
            {
            }
            // Also import our custom xml file (overriding defaults)
            try
            {
                // instantiate a stream (with read-only access) over our XML file
                using (XmlReader reader = XmlReader.Create(XmlFilePath))
                {
                    // MoveToContent stops on the root element and Read steps to its first child,
                    // so the loop sees only the entries.
                    reader.MoveToContent();
                    // loop through the items ("<v>" elements)
                    reader.Read();
                    // ReadFrom already advances past each v element, so Read is called only in the
                    // else branch; calling it after ReadFrom as well would skip the next sibling.
                    while (!reader.EOF)
                    {
                        // make sure we're on an element and only an element
                        // we want to ignore whitespace and xml declarations
                        if (reader.IsStartElement() && reader.Name == "v")
                        {
                            // convert the current item into an XElement
                            // (this moves the reader past the element)
                            XElement item = XNode.ReadFrom(reader) as XElement;

                            if (item != null)
                            {
                                // now we have our item, we can easily read the attributes
                                string k = item.Attribute("key").Value;
                                // An entry missing either attribute throws here, ending the whole
                                // read in the catch below with the entries already read kept; a
                                // missing file on first run also ends there, leaving the defaults.
                                string v = item.Attribute("value").Value;
                                mValues[k] = v;
                            }
                        }
                        else
                            reader.Read();
                    }
                }
            }
            catch (Exception ex) { Console.Out.WriteLine("Error reading " + XmlFilePath + ":" + ex); } // Forget failure - we'll just run with the defaults
        }

        /// <summary>
        /// Missing keys read as null and assigning null removes the key; each assignment saves the
        /// file at once, so errors from Save surface to whoever set the value.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (mValues.ContainsKey(key))
                    return mValues[key];
                return null;
            }
            set
            {
                if (value == null)
                    mValues.Remove(key);
                else
                    mValues[key] = value;
                Save();
            }
        }

        public void SaveBoolSetting(string prop, bool v)
        {
            this[prop] = v.ToString();
        }
        /// <summary>
        /// A missing or unparseable value yields def; for example "yes" is not a boolean to
        /// Convert.ToBoolean, so def comes back.
        /// </summary>
        public bool GetBoolSetting(string prop, bool def)
        {
            string val = this[prop];
            if (val == null) return def;
            try
            {
                return Convert.ToBoolean(val);
            }
            catch
            {
                return def;
            }
        }
        public int GetIntSetting(string prop, int def)
        {
            string val = this[prop];
            if (val == null) return def;
            try
            {
                return Convert.ToInt32(val);
            }
            catch
            {
                return def;
            }
        }
        public void SaveIntSetting(string prop, int v)
        {
            this[prop] = v.ToString();
        }
        public double GetDoubleSetting(string prop, double def)
        {
            string val = this[prop];
            if (val == null) return def;
            try
            {
                return Convert.ToDouble(val);
            }
            catch
            {
                return def;
            }
        }
        public void SaveDoubleSetting(string prop, double v)
        {
            this[prop] = v.ToString();
        }

        // Load last saved
        public string LoadedDeck
        {
            get
            {
                return this["LoadedDeck"];
            }
            set
            {
                // Assigning null removes the key, so it is left out of the next save.
                this["LoadedDeck"] = value;
            }
        }
        // Load last saved
        public string LoadedColl
        {
            get
            {
                return this["LoadedColl"];
            }
            set
            {
                this["LoadedColl"] = value;
            }
        }
        // preference for card cam detection match threshold
        public int CardCam_Threshold
        {
            get
            {
                // Unlike GetIntSetting this has no fallback: a missing key converts from null to
                // 0, and non-numeric text throws FormatException.
                return Convert.ToInt32(this["CardCam_Threshold"]);
            }
            set
            {
                this["CardCam_Threshold"] = value.ToString();
            }
        }
        public int CardCam_ThreadValue
        {
            get
            {
                // Defaults to 1 when absent or unparseable.
                return GetIntSetting("CardCam_ThreadValue", 1);
            }
            set
            {
                this["CardCam_ThreadValue"] = value.ToString();
            }
        }
        // preference for card cam camera
        public string CardCam_Cam
        {
            get
            {
                return this["CardCam_Cam"];
            }
            set
            {
                this["CardCam_Cam"] = value;
            }
        }
        // preference for last-priced source
        public string PriceSource
        {
            get
            {
                return this["PriceSource"];
            }
            set
            {
                this["PriceSource"] = value;
            }
        }

        // preference for last main window placement
        public string MainWindowPlacement
        {
            get
            {
                return this["MainWindowPlacement"];
            }
            set
            {
                this["MainWindowPlacement"] = value;
            }
        }

        /// <summary>
        /// preference for cardcam repeat-scan delay (seconds)
        /// </summary>
        public double CardCam_DupeDelay
        {
            get
            {
                // Defaults to 5 when absent or unparseable.
                return GetDoubleSetting("CardCam_DupeDelay", 5);
            }
            set
            {
                SaveDoubleSetting("CardCam_DupeDelay", value);
            }
        }


        // preference for having seen first-time instructions
        public bool FirstTimeHelp
        {
            get
            {
                // A missing key reads as false, since Convert.ToBoolean of a null string is false;
                // non-boolean text throws.
                return Convert.ToBoolean(this["FirstTimeHelp"]);
            }
            set
            {
                this["FirstTimeHelp"] = value.ToString();
            }
        }

        Dictionary<string, string> mValues = new Dictionary<string, string>();
        public string XmlFilePath
        {
            get
            {
                // Each access creates the folder if needed, so Save and the loader can open the
                // file without a separate check.
                string dir = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixmedor");
                Directory.CreateDirectory(dir); // Does nothing if it already exists
                return Path.Combine(dir, "ixmedor.xml");
            }
        }
        public void Save()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // XmlWriter.Create replaces any existing file, so a completed save holds exactly the
            // current dictionary.
            using (XmlWriter writer = XmlWriter.Create(XmlFilePath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("config");
                foreach (string k in mValues.Keys)
                {
                    string v = mValues[k];
                    // Null values can only come from LoadDefaults, which writes Settings values
                    // straight into the dictionary; they are skipped.
                    if (v != null)
                    {
                        writer.WriteStartElement("v");
                        writer.WriteAttributeString("key", k);
                        writer.WriteAttributeString("value", v);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
