using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ELLATRO.Globalization
{
    /// <summary>
    /// Message texts and control captions of the current language, read from
    /// Globalization/&lt;language&gt;.xml beside this assembly.
    /// </summary>
    public static class Language
    {
        private static readonly Dictionary<string, string> Messages = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> Captions = new Dictionary<string, string>();

        static Language()
        {
            SetCurrentLanguage("English");
        }

        /// <summary>
        /// "zh-CN" loads Chinese; any other name ("English", "en-US") loads English.
        /// </summary>
        public static void SetCurrentLanguage(string name)
        {
            // CodeBase, not Location: a shadow-copied assembly's Location is the copy's folder.
            string assemblyPath = new Uri(typeof(Language).Assembly.CodeBase).LocalPath;
            string folder = Path.Combine(Path.GetDirectoryName(assemblyPath), "Globalization");
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(folder, (name == "zh-CN" ? "zh-CN" : "English") + ".xml"));
            Messages.Clear();
            Captions.Clear();
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Message"))
            {
                Messages[element.GetAttribute("key")] = element.InnerText;
            }
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Control"))
            {
                Captions[element.GetAttribute("name")] = element.InnerText;
            }
        }

        /// <summary>
        /// The text of the key, or the key itself when the language has none.
        /// </summary>
        public static string GetMessage(string key)
        {
            string text;
            return Messages.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// Sets the caption of the control, of its children and of its tool-strip items, each
        /// whose Name has an entry.
        /// </summary>
        public static void SetLanguage(Control control)
        {
            string text;
            if (Captions.TryGetValue(control.Name, out text))
            {
                control.Text = text;
            }
            foreach (Control child in control.Controls)
            {
                SetLanguage(child);
            }
            ToolStrip toolStrip = control as ToolStrip;
            if (toolStrip != null)
            {
                SetLanguage(toolStrip.Items);
            }
        }

        private static void SetLanguage(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                string text;
                if (Captions.TryGetValue(item.Name, out text))
                {
                    item.Text = text;
                }
                ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
                if (dropDownItem != null)
                {
                    SetLanguage(dropDownItem.DropDownItems);
                }
            }
        }
    }
}
