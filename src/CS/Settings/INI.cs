/*
 * Keeps game settings as section-to-key-to-text maps that are read from and written to a plain INI
 * file, with typed getters and setters that convert values to and from text. A single shared
 * instance is loaded lazily from settings.ini in the streaming assets folder. If loading throws
 * for any reason, a fresh instance is filled from PlayerPrefs, with each missing key taken from
 * Constants.DefaultSettings instead, and it is written back at once. Comments live in a separate
 * map and are never read from the file; they are written above their sections or keys on save.
 * DeInitGlobal saves and drops the shared instance, so the next access loads the file again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Text;

namespace CS.Settings
{
    /// <summary>
    /// Parser and writer for the game's .INI configuration file, which can be edited prior to runtime
    /// </summary>
    public class INI
    {
        /// <summary>
        /// Shared instance behind GlobalConfig. The getter loads it on the first read, so any
        /// access may touch the disk or trigger a rebuild from PlayerPrefs, and only this class can
        /// replace it.
        /// </summary>
        private static INI globalConfig;
        public static INI GlobalConfig
        {
            get { if (globalConfig == null) InitGlobal(); return globalConfig; }
            private set { globalConfig = value; }
        }

        /// <summary>
        /// Target of Save(). It is set only by the loading constructor or by the rebuild path in
        /// InitGlobal, so an instance made with INI() has no path until then.
        /// </summary>
        private string iniFilePath;

        private static void InitGlobal()
        {
            // Creating the folder first keeps the later save on the rebuild path from failing; a
            // failed save would only be logged.
            if (!Directory.Exists(Application.streamingAssetsPath))
                Directory.CreateDirectory(Application.streamingAssetsPath);

            InitGlobal(Application.streamingAssetsPath + "/settings.ini");
        }

        /// <summary>
        /// Any exception from loading leads to the rebuild below instead of reaching the caller: a
        /// missing file, a line with no '=', or a key repeated within a section. The rebuilt
        /// instance holds only the keys listed here, so keys that existed only in the broken file
        /// are lost when it is overwritten.
        /// </summary>
        public static void InitGlobal(string path)
        {
            try
            {
                GlobalConfig = new INI(path);
            }
            catch (Exception exception)
            {
                Debug.LogError("Exception occurred during INI load.\nMessage: " + exception.Message + ".\nStack trace: " + exception.StackTrace);
                Debug.LogError("Creating new INI from PlayerPrefs values!");
                GlobalConfig = new INI();
                GlobalConfig.iniFilePath = path;

                // Each entry maps a PlayerPrefs key to the INI section, the INI key and the value
                // read from PlayerPrefs right now. That value is used only when PlayerPrefs
                // actually has the key.
                Dictionary<string, Tuple<string, string, object>> qualityIntSettingMap = new Dictionary<string, Tuple<string, string, object>>()
                {
                    {"UnitySelectMonitor", new Tuple<string, string, object>("video", "selectMonitor", PlayerPrefs.GetInt("UnitySelectMonitor"))},
                    {"targetfps", new Tuple<string, string, object>("video", "targetFPS", PlayerPrefs.GetInt("targetfps"))},
                    {"Quality_TypePreset", new Tuple<string, string, object>("video", "qualityPreset", PlayerPrefs.GetInt("Quality_TypePreset"))},
                };

                Dictionary<string, Tuple<string, string, object>> qualityBoolSettingMap = new Dictionary<string, Tuple<string, string, object>>()
                {
                    {"invertXAxis", new Tuple<string, string, object>("mouse", "invertXAxis", Convert.ToBoolean(PlayerPrefs.GetInt("invertXAxis")))},
                    {"invertYAxis", new Tuple<string, string, object>("mouse", "invertYAxis", Convert.ToBoolean(PlayerPrefs.GetInt("invertYAxis")))},
                    {"contextOn", new Tuple<string, string, object>("general", "context", Convert.ToBoolean(PlayerPrefs.GetInt("contextOn", 1)))},
                    {"vibration", new Tuple<string, string, object>("pad", "vibration", Convert.ToBoolean(PlayerPrefs.GetInt("vibration", 1)))},
                    {"hintorialOn", new Tuple<string, string, object>("general", "hintTutorial", Convert.ToBoolean(PlayerPrefs.GetInt("hintorialOn", 1)))},
                };

                Dictionary<string, Tuple<string, string, object>> qualityFloatSettingMap = new Dictionary<string, Tuple<string, string, object>>()
                {
                    {"mouseSens", new Tuple<string, string, object>("mouse", "sensitivity", PlayerPrefs.GetFloat("mouseSens"))},
                    {"textSpeed", new Tuple<string, string, object>("general", "sensitivity", PlayerPrefs.GetFloat("textSpeed"))},
                    {"FOVValue", new Tuple<string, string, object>("video", "fov", PlayerPrefs.GetFloat("FOVValue"))},
                    {"musicVol", new Tuple<string, string, object>("audio", "music", PlayerPrefs.GetFloat("musicVol"))},
                    {"soundsVol", new Tuple<string, string, object>("audio", "sounds", PlayerPrefs.GetFloat("soundsVol"))},
                    {"ambientVol", new Tuple<string, string, object>("audio", "ambient", PlayerPrefs.GetFloat("ambientVol"))},
                    {"cameraSmooth", new Tuple<string, string, object>("video", "cameraSmooth", PlayerPrefs.GetFloat("cameraSmooth"))},
                };

                Dictionary<string, Tuple<string, string, object>> qualityStringSettingMap = new Dictionary<string, Tuple<string, string, object>>()
                {
                    {"OwnMusicPath", new Tuple<string, string, object>("other", "ownMusicPath", PlayerPrefs.GetString("OwnMusicPath"))},
                };

                // Every QualityType member adds one entry keyed by its enum name, so adding a
                // member adds a setting. Fullscreen becomes a bool and Resolution a string under
                // video, VerticalSynchronization adds nothing, and every other member becomes an
                // int under video_custom.
                foreach (QualityType quality in (QualityType[])Enum.GetValues(typeof(QualityType)))
                {
                    if (quality == QualityType.Fullscreen) // If device was FullScreen check
                    {
                        qualityBoolSettingMap.Add(quality.ToString(), new Tuple<string, string, object>("video", quality.ToString(), Convert.ToBoolean(PlayerPrefs.GetInt(quality.ToString()))));
                    }
                    else if (quality == QualityType.Resolution)
                    {
                        qualityStringSettingMap.Add(quality.ToString(), new Tuple<string, string, object>("video", quality.ToString(), PlayerPrefs.GetString(quality.ToString())));
                    }
                    else if (quality == QualityType.VerticalSynchronization)
                    {
                        // skipped
                    }
                    else // Default custom check
                    {
                        qualityIntSettingMap.Add(quality.ToString(), new Tuple<string, string, object>("video_custom", quality.ToString(), PlayerPrefs.GetInt(quality.ToString())));
                    }
                }

                foreach (KeyValuePair<string, Tuple<string, string, object>> floatSetting in qualityFloatSettingMap)
                {
                    // Keys never saved in PlayerPrefs take their value from
                    // Constants.DefaultSettings, so the rebuilt file holds a full set of keys even
                    // on a first run. If the defaults lack a key too, an empty value is written.
                    if (PlayerPrefs.HasKey(floatSetting.Key))
                    {
                        if (floatSetting.Key == "cameraSmooth")
                        {
                            // To comply with recommended and correct values for cameraSmooth config file would need value from 4 to 14
                            float cameraSmooth = ((float)floatSetting.Value.Item3 - 14f);
                            // Worked values: a stored 19 gives 19 - 14 = 5, then 1 - 5 / 10 = 0.5;
                            // a stored 14 gives 1, and a stored 24 gives 0.
                            cameraSmooth = 1f - (cameraSmooth / 10f);
                            GlobalConfig.SetFloat(floatSetting.Value.Item1, floatSetting.Value.Item2, cameraSmooth);
                        }
                        else
                        {
                            GlobalConfig.SetFloat(floatSetting.Value.Item1, floatSetting.Value.Item2, (float)floatSetting.Value.Item3);
                        }
                    }
                    else
                    {
                        GlobalConfig.CopyFrom(Constants.DefaultSettings, floatSetting.Value.Item1, floatSetting.Value.Item2);
                    }
                }

                foreach (KeyValuePair<string, Tuple<string, string, object>> intSetting in qualityIntSettingMap)
                {
                    if (PlayerPrefs.HasKey(intSetting.Key))
                    {
                        if (intSetting.Key == "VerticalSynchronization")
                        {
                            GlobalConfig.SetInt(intSetting.Value.Item1, intSetting.Value.Item2, PlayerPrefs.GetInt("vsync"));
                        }
                        else
                        {
                            GlobalConfig.SetInt(intSetting.Value.Item1, intSetting.Value.Item2, (int)intSetting.Value.Item3);
                        }
                    }
                    else
                    {
                        GlobalConfig.CopyFrom(Constants.DefaultSettings, intSetting.Value.Item1, intSetting.Value.Item2);
                    }
                }

                foreach (KeyValuePair<string, Tuple<string, string, object>> boolSetting in qualityBoolSettingMap)
                {
                    if (PlayerPrefs.HasKey(boolSetting.Key))
                    {
                        GlobalConfig.SetBool(boolSetting.Value.Item1, boolSetting.Value.Item2, (bool)boolSetting.Value.Item3);
                    }
                    else
                    {
                        GlobalConfig.CopyFrom(Constants.DefaultSettings, boolSetting.Value.Item1, boolSetting.Value.Item2);
                    }
                }

                foreach (KeyValuePair<string, Tuple<string, string, object>> stringSetting in qualityStringSettingMap)
                {
                    if (PlayerPrefs.HasKey(stringSetting.Key))
                    {
                        GlobalConfig.Set(stringSetting.Value.Item1, stringSetting.Value.Item2, (string)stringSetting.Value.Item3);
                    }
                    else
                    {
                        GlobalConfig.CopyFrom(Constants.DefaultSettings, stringSetting.Value.Item1, stringSetting.Value.Item2);
                    }
                }

                // Writes the rebuilt data straight away, together with the help comments, so the
                // next start finds a readable file.
                globalConfig.Save(true);
            }
        }

        public static void DeInitGlobal()
        {
            // Reading GlobalConfig goes through the lazy getter. If nothing is loaded yet, this
            // check first loads or rebuilds the file, then saves it and clears it.
            if (GlobalConfig != null)
            {
                GlobalConfig.Save(true);
                GlobalConfig = null;
            }
        }

        //// Data is a nested dictionary of values
        //// Stores string key pairs in a dictionary, which is inside another dictionary
        //// The "outside" dictionary points to the "inside" dictionary with a variable name, similar to a section heading

        //[section]                           <- OUTSIDE DICTIONARY "data"
        //variable_name1 = value              <- INSIDE DICTIONARY "Dictionary<string, string>"
        //variable_name2 = value              <- INSIDE DICTIONARY "Dictionary<string, string>"

        Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Maps section to key to comment text. An empty key holds the comment for the section
        /// itself.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> comments = new Dictionary<string, Dictionary<string, string>>();


        #region Controls Class
        /// <summary>
        /// Empty instance with no file path; Save() on it cannot write until a path is set.
        /// </summary>
        public INI()
        {
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing file and lets parse errors through.
        /// InitGlobal relies on both to choose its rebuild path.
        /// </summary>
        public INI(string path)
        {
            if (File.Exists(path))
            {
                iniFilePath = path;
                try
                {
                    LoadFromString(File.ReadAllText(path));
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                throw new FileNotFoundException("Unable to locate " + path);
            }
        }

        #region Load

        /// <summary>
        /// Load a ini config from string.
        /// </summary>
        /// <param name="dataString">Data string in ini format.</param>
        /// <example>foo=bar</example>
        public void LoadFromString(string dataString)
        {
            // Reads the text line by line. Each line is trimmed, and empty lines and lines
            // starting with '#' are skipped. A '[name]' line switches the current section. Any
            // other line is split at the first '=' only, so a value may itself contain '='. Keys
            // that come before any header go to the section ROOT.
            string previous = null;
            string sectionName = null;
            string[] keypair;

            StreamReader read = new StreamReader(
                new MemoryStream(Encoding.UTF8.GetBytes(dataString)));
            string readLine;

            while ((readLine = read.ReadLine()) != null)
            {
                previous = readLine;
                previous = previous.Trim();
                if (previous.Length > 0 && previous.First() != '#')
                {
                    // 1st condition = section name, [blah]
                    // 2nd condition = keypair, foo=bar
                    if (previous.First() == '[' && previous.Last() == ']')
                    {
                        // For example, the line '[video]' gives the section name 'video'.
                        sectionName = previous.Substring(1, previous.Length - 2);
                    }
                    else
                    {
                        // Key and value are trimmed, so 'fov = 60' gives the key 'fov' and the
                        // value '60'. A line without '=' gives a single element, and then
                        // keypair[1] throws.
                        keypair = previous.Split(new[] { '=' }, 2);
                        if (sectionName == null)
                            sectionName = "ROOT";
                        // A section is created only on its first key, so a header with no keys
                        // leaves no section.
                        if (!data.ContainsKey(sectionName))
                            data.Add(sectionName, new Dictionary<string, string>());
                        // Add throws on a key repeated within a section. Loading into an instance
                        // that already holds data merges into it under the same rule.
                        data[sectionName].Add(keypair[0].Trim(), keypair[1].Trim());
                    }
                }
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Adds comment for specific section
        /// </summary>
        /// <param name="section">Section item should be added to</param>
        /// <param name="key">Item for which notice should be added</param>
        /// <param name="comment">Comment string (no # before and after)</param>
        public void AddComment(string section, string key, string comment)
        {
            // A comment attaches only to an existing key, or, with an empty key, to the section
            // itself, which Save writes above the header. Calling again replaces the text.
            if (HasKey(section, key) || key == string.Empty)
            {
                if (!comments.ContainsKey(section))
                {
                    comments.Add(section, new Dictionary<string, string>());
                }
                if(comments[section].ContainsKey(key))
                {
                    comments[section][key] = comment;
                }
                else
                {
                    comments[section].Add(key, comment);
                }
            }
        }

        /// <summary>
        /// Removes comment for specific section
        /// </summary>
        /// <param name="section">Section item should be removed from</param>
        /// <param name="key">Item for which notice should be removed</param>
        public void RemoveComment(string section, string key)
        {
            // Does nothing once the key is gone from the data, so remove a comment before deleting
            // its key. A comment section left empty is dropped.
            if (HasKey(section, key) && comments.ContainsKey(section))
            {
                if (comments[section].ContainsKey(key))
                    comments[section].Remove(key);

                if (comments[section].Count == 0)
                    comments.Remove(section);
            }
        }

        /// <summary>
        /// Check if key exists in specified section
        /// </summary>
        /// <param name="section">Section to check for key</param>
        /// <param name="key">Key to find</param>
        /// <returns>true if found, false if not</returns>
        public bool HasKey(string section, string key)
        {
            return data.ContainsKey(section) && data[section].ContainsKey(key);
        }

        /// <summary>
        /// Returns value of key within a section
        /// </summary>
        /// <param name="section">Section within ini</param>
        /// <param name="key">Key to return</param>
        /// <param name="defaultValue">Default value returned if key missing</param>
        /// <returns>Value contained within section</returns>
        public string Get(string section, string key, string defaultValue = "")
        {
            if (HasKey(section, key))
                return data[section][key];
            else
                return defaultValue;
        }

        /// <summary>
        /// Returns value of key within a section as boolean
        /// </summary>
        /// <param name="sectionName">Section within ini</param>
        /// <param name="settingName">Key to return</param>
        /// <param name="defaultValue">Default value returned if key missing</param>
        /// <returns>Value contained within section parsed to boolean</returns>
        public bool GetBool(string sectionName, string settingName, bool defaultValue = false)
        {
            // Only the exact lowercase text 'true' reads as true; 'True' or '1' give false. A
            // missing key falls back through the text of defaultValue.
            return Get(sectionName, settingName, defaultValue == true ? "true" : "false") == "true";
        }

        /// <summary>
        /// Returns value of key within a section as int
        /// </summary>
        /// <param name="sectionName">Section within ini</param>
        /// <param name="settingName">Key to return</param>
        /// <param name="defaultValue">Default value returned if key missing</param>
        /// <returns>Value contained within section parsed to int</returns>
        public int GetInt(string sectionName, string settingName, int defaultValue = 0)
        {
            // A missing key parses the default's own text back. A stored value that does not parse
            // also returns defaultValue; for example, 'abc' with a default of 60 gives 60.
            int value = defaultValue;
            try
            {
                value = int.Parse(Get(sectionName, settingName, defaultValue.ToString()));
            }
            catch (Exception) { }
            return value;
        }

        /// <summary>
        /// Returns value of key within a section as float
        /// </summary>
        /// <param name="sectionName">Section within ini</param>
        /// <param name="settingName">Key to return</param>
        /// <param name="defaultValue">Default value returned if key missing</param>
        /// <returns>Value contained within section parsed to float</returns>
        public float GetFloat(string sectionName, string settingName, float defaultValue = 0f)
        {
            float value = defaultValue;
            try
            {
                // float.Parse here and ToString in SetFloat both use the invariant culture, so the
                // file holds dot decimals whatever the system's locale.
                value = float.Parse(Get(sectionName, settingName, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return value;
        }

        public void SetBool(string section, string key, bool value)
        {
            // Every setter follows the same pattern: overwrite an existing key in place, otherwise
            // add it and create its section if needed. Values are always stored as text.
            if (HasKey(section, key))
                data[section][key] = value == true ? "true" : "false";
            else
                Add(section, key, value == true ? "true" : "false");
        }

        public void SetInt(string section, string key, int value)
        {
            if (HasKey(section, key))
                data[section][key] = value.ToString();
            else
                Add(section, key, value.ToString());
        }

        public void SetFloat(string section, string key, float value)
        {
            if (HasKey(section, key))
                data[section][key] = value.ToString(CultureInfo.InvariantCulture);
            else
                Add(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Set(string section, string key, string value)
        {
            if (HasKey(section, key))
                data[section][key] = value;
            else
                Add(section, key, value);
        }

        public void CopyFrom(INI from, string section, string key)
        {
            // When both instances hold the key, the value is copied. When only this one holds it,
            // Add leaves it unchanged. When this one lacks it, the source value is added, or an
            // empty string if the source lacks it too.
            if (HasKey(section, key) && from.HasKey(section, key))
                data[section][key] = from.Get(section, key);
            else
                Add(section, key, from.Get(section, key));
        }

        /// <summary>
        /// Adds key and value to specified section
        /// </summary>
        /// <param name="section">Section to add data to</param>
        /// <param name="key">Key to be added</param>
        /// <param name="value">Value of key</param>
        public void Add(string section, string key, string value)
        {
            // Add never overwrites: an existing key keeps its old value. That is why the setters
            // assign directly when HasKey is true.
            if (!data.ContainsKey(section))
                data.Add(section, new Dictionary<string, string>());
            if (!data[section].ContainsKey(key))
                data[section].Add(key, value);
        }

        /// <summary>
        /// Delete value by section and key provided.
        /// </summary>
        /// <param name="section">ie. header1</param>
        /// <param name="key">ie. keyInHeader1</param>
        public void Delete(string section, string key)
        {
            if (data.ContainsKey(section) && data[section].ContainsKey(key))
            {
                data[section].Remove(key);
                // An emptied section is removed so Save does not write a bare header. Its comments
                // stay in the comments map.
                if (data[section].Count == 0) data.Remove(section);
            }
        }
        #endregion

        #region  Save

        /// <summary>
        /// Saves ini file to disk
        /// </summary>
        /// <param name="newFilePath">Path to save ini file to</param>
        public void Save(string newFilePath)
        {
            // LoadFromString skips this leading '#' line like any other comment. Comment text is
            // never read back, so it must be added again before each save to appear in the file.
            var content = "#Manual edit at own risk!" + Environment.NewLine;
            foreach (KeyValuePair<string, Dictionary<string, string>> section in data)
            {
                if (comments.ContainsKey(section.Key) && comments[section.Key].ContainsKey(string.Empty))
                {
                    content += string.Format("#{0}{1}", comments[section.Key][string.Empty], Environment.NewLine);
                }
                content += "[" + section.Key + "]" + Environment.NewLine;
                foreach (KeyValuePair<string, string> keypair in section.Value)
                {
                    if (comments.ContainsKey(section.Key) && comments[section.Key].ContainsKey(keypair.Key))
                    {
                        content += string.Format("#{0}{1}", comments[section.Key][keypair.Key], Environment.NewLine);
                    }
                    // Keys and values are written without escaping, so a value that contains a
                    // line break would be split into lines that no longer load as that key.
                    content += string.Format("{0}={1}{2}", keypair.Key, keypair.Value, Environment.NewLine);
                }
                content += Environment.NewLine;
            }

            try
            {
                // Any write error, including a missing path, is logged and not rethrown.
                using StreamWriter saveStream = new StreamWriter(newFilePath);
                saveStream.Write(content);
                saveStream.Close();
            }
            catch(Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        /// <summary>
        /// Saves file to initial file path or adds global comments to ini if it's global ini
        /// </summary>
        /// <param name="globalComments">Comment should be added to global INI or not</param>
        public void Save(bool globalComments = false)
        {
            // With globalComments, the help text is added to GlobalConfig before writing; comments
            // added earlier stay.
            if (globalComments)
                AddGlobalComments();
            Save(iniFilePath); 
        }

        /// <summary>
        /// Adds default game comments to global INI
        /// </summary>
        void AddGlobalComments()
        {
            // AddComment attaches only to keys already present, so each key-level help line
            // appears only when the data holds that key. The section-level lines for audio and
            // video_custom appear whenever those sections exist.
            GlobalConfig.AddComment("video", "targetFPS", string.Format("{0} for default FPS rate, available range: {1}-{2}", 60, 20, 144));
            GlobalConfig.AddComment("video", "cameraSmooth", string.Format("{0} for default smooth, available range: {0}-{1}", 14f, 24f, 14f));
            GlobalConfig.AddComment("video", "fov", string.Format("{0} for default fov, available range: {1}-{2}", Constants.fovDefaultValue, Constants.MinFov, Constants.MaxFov));
            GlobalConfig.AddComment("video", "selectMonitor", "0 for default (main monitor)");
            // The listed values are taken from the QualityPresetType enum, so they follow any
            // change to it.
            GlobalConfig.AddComment("video", "qualityPreset", string.Format("{0} for custom preset, available values: {1}", (int)QualityPresetType.Custom, string.Join(", ", ((QualityPresetType[])Enum.GetValues(typeof(QualityPresetType))).Select(v => ((int)v).ToString()).ToArray())));
            GlobalConfig.AddComment("audio", string.Empty, "1 for default, volume values from 0-1");
            GlobalConfig.AddComment("video_custom", string.Empty, "Works only when 'qualityPreset = 4'!");
        }

        #endregion

        #endregion

    }
}
