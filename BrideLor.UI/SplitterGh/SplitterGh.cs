/*
 * A splitter that remembers its Expanded state in an XML file named after where it sits. When its
 * parent changes, it builds a dotted name from its own Name and each ancestor's Name (or type
 * name) up to the first Form, shortens that name to fit the path limit, and loads any saved state.
 * Moving the splitter or expanding it writes the state back. It also subscribes to each ancestor's
 * ParentChanged, so reparenting anywhere in the chain rebuilds the name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace BrideLor.UI.SplitterGh
{
    public partial class SplitterGh : DevComponents.DotNetBar.ExpandableSplitter
    {
        /// <summary>
        /// Ancestors whose ParentChanged is routed to this splitter; the next parent change
        /// unsubscribes them.
        /// </summary>
        private List<Control> _parents = new List<Control>();
        /// <summary>
        /// Dotted ancestor name used as the file name; it stays empty until a Form ancestor is
        /// found, and save does nothing while it is empty.
        /// </summary>
        string _pathForSerialization;

        public SplitterGh()
        {
            InitializeComponent();

        }

        public SplitterGh(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        private void SplitterGh_ExpandedChanged(object sender, DevComponents.DotNetBar.ExpandedChangeEventArgs e)
        {
            save();
        }

        private void SplitterGh_SplitterMoved(object sender, SplitterEventArgs e)
        {
            save();
        }

        private void SplitterGh_ParentChanged(object sender, EventArgs e)
        {
            foreach (Control c in _parents)
            {
                c.ParentChanged -= new EventHandler(SplitterGh_ParentChanged);
            }

            string name = this.Name;
            // Prefixes each ancestor's name. Example: splitter "split1" in an unnamed Panel on
            // form "MainForm" gives "MainForm.Panel.split1".
            for (Control ctl = Parent; ctl != null; ctl = ctl.Parent)
            {
                _parents.Add(ctl);
                ctl.ParentChanged += new EventHandler(SplitterGh_ParentChanged);
                if (string.IsNullOrEmpty(ctl.Name))
                {
                    name = ctl.GetType().Name + "." + name;
                }
                else
                {
                    name = ctl.Name + "." + name;
                }

                // The walk stops at the first Form or subclass; without one, the previous path is
                // kept.
                if (ctl.GetType().IsSubclassOf(typeof(Form)) || ctl.GetType() == typeof(Form))
                {
                    //a causa del limitato numero di caratteri disponibili per la path di serializzazione,
                    //si cerca di accorciarla eliminando le parole in minuscolo
                    _pathForSerialization = name;
                    // Caps the name at 260 (the Windows path limit) less the config directory and
                    // 10 more; the file path adds 19 to it ("\Configuration\" and ".xml").
                    int maxPathLength = 260 - (Utils.ApplicationConfigDirectory.Length + 10);
                    int i = 0;
                    // Each pass shortens one segment, left to right, to its first character plus
                    // its upper-case letters and digits, until the name fits or the segments run
                    // out. Example: "MainForm" becomes "MF" and "splitContainer2" becomes "sC2".
                    while (_pathForSerialization.Length > maxPathLength)
                    {
                        string[] childNamesSplittedByDot = _pathForSerialization.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

                        if (i >= childNamesSplittedByDot.Length)
                            break;
                        string childName = childNamesSplittedByDot[i];
                        string toBeChanged = childName[0] + "";
                        for (int k = 1; k < childName.Length; k++)
                        {
                            if (char.IsUpper(childName[k]) || char.IsNumber(childName[k]))
                                toBeChanged += childName[k];
                        }
                        childNamesSplittedByDot[i] = toBeChanged;

                        _pathForSerialization = "";
                        for (int k = 0; k < childNamesSplittedByDot.Length; k++)
                        {
                            _pathForSerialization += childNamesSplittedByDot[k];
                            _pathForSerialization += k < childNamesSplittedByDot.Length - 1 ? "." : "";
                        }
                        i++;
                    }

                    break;
                }
            }
            setup();
        }

        /// <summary>
        /// Without a saved file, Expanded keeps its current value. DTD processing is prohibited and
        /// no resolver is set, so the reader loads no external content. A deserialization error
        /// propagates, and only Expanded is applied.
        /// </summary>
        void setup()
        {
            if (!System.IO.File.Exists(this.FileName))
                return;

            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SplitterGhConfig));
            System.IO.StreamReader streamReader = new System.IO.StreamReader(this.FileName);
            System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
            readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            SplitterGhConfig splitterGhConfig;
            try
            {
                splitterGhConfig = (SplitterGhConfig)xmlSerializer.Deserialize(System.Xml.XmlReader.Create(streamReader, readerSettings));
            }
            finally
            {
                // Closed even when the file does not deserialize.
                streamReader.Close();
            }
            this.Expanded = splitterGhConfig.Expanded;
        }

        /// <summary>
        /// Overwrites the whole file on each move or expansion change.
        /// </summary>
        void save()
        {
            if (string.IsNullOrEmpty(_pathForSerialization))
                return;

            SplitterGhConfig splitterGhConfig = new SplitterGhConfig();
            splitterGhConfig.Expanded = this.Expanded;
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SplitterGhConfig));
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(FileName);
            xmlSerializer.Serialize(streamWriter, splitterGhConfig);
            streamWriter.Close();

        }

        #region public properties
        /// <summary>
        /// Creates the Configuration folder under the application config directory on each read if
        /// it is missing. Example: path "MF.Panel.split1" gives a file named "MF.Panel.split1.xml"
        /// in that folder.
        /// </summary>
        public string FileName
        {
            get
            {
                if (!System.IO.Directory.Exists(Utils.ApplicationConfigDirectory + System.IO.Path.DirectorySeparatorChar + "Configuration"))
                {
                    System.IO.Directory.CreateDirectory(Utils.ApplicationConfigDirectory + System.IO.Path.DirectorySeparatorChar + "Configuration");
                }
                return Utils.ApplicationConfigDirectory + System.IO.Path.DirectorySeparatorChar + "Configuration" + System.IO.Path.DirectorySeparatorChar + _pathForSerialization + ".xml";
            }
        }
        #endregion
    }
}
