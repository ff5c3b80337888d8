/*
 * Round-trips the Property library's storage helpers and checks what comes back. It writes an XML
 * config file and reads it again, and it serializes an array to text and back. It saves an Item
 * subclass to XML and loads it again, including keys missing from the saved text. It copies a
 * setting's values onto form controls with PropertyControl and reads them back. NewProfile builds
 * the same typed defaults for both the saving and the loading profile. File tests write to fresh
 * temp paths from TempFile, so runs do not see each other's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Property;
using Property.Collections;
using Property.Sirialize;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// String.Replace acts on every dot. So "conf.xml" becomes "conf" plus 32 hex digits plus
        /// ".xml" in the temp folder, and a name with two dots would get the same GUID inserted
        /// twice.
        /// </summary>
        static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), name.Replace(".", Guid.NewGuid().ToString("N") + "."));
        }

        [Fact]
        public void XmlAccesserWritesAFileAndReadsItBack()
        {
            string path = TempFile("conf.xml");
            xml.XmlAccesser w = new xml.XmlAccesser(path);
            w.setConfig("view", "width", "300");
            // Writing the same key again must replace the value rather than add a second node: the
            // reread returns "320", and getNodeList lists width only once.
            w.setConfig("view", "width", "320");
            w.setConfig("view", "name", "");
            // The writer is closed before a second accesser opens the same path, so the reread
            // sees what was written.
            w.close();
            xml.XmlAccesser r = new xml.XmlAccesser(path);
            Assert.Equal("320", r.getConfig("view", "width"));
            // A key that was never written reads back as an empty string, not as null or an
            // exception.
            Assert.Equal("", r.getConfig("view", "missing"));
            Assert.Equal(new List<string> { "width", "name" }, r.getNodeList("view"));
        }

        [Fact]
        public void SerializerRoundTripsAnArray()
        {
            string text = xml.Serializer.Serialize(new string[] { "a", "b" }, new Type[] { typeof(string) });
            // Deserialize gets only the text, yet its result casts straight to string[], so the
            // serialized text has to carry the array's type.
            Assert.Equal(new string[] { "a", "b" }, (string[])xml.Serializer.Deserialize(text));
        }

        /// <summary>
        /// Exposes Item's protected getKey and setKey through a string indexer so the tests can
        /// read and set keys by name.
        /// </summary>
        class Profile : Item
        {
            protected override string getName() { return "profile"; }
            public object this[string key] { get { return getKey(key); } set { setKey(key, value); } }
        }

        /// <summary>
        /// Gives one key of each kind the tests round-trip: a string, an int, a list, a dictionary
        /// and a nested PropertySetting whose "form" collection holds Width 0. Each loaded value
        /// needs a default of the right type to land in.
        /// </summary>
        static Profile NewProfile()
        {
            Profile p = new Profile();
            p["title"] = "none";
            p["count"] = 0;
            p["names"] = new List<string>();
            p["map"] = new Dictionary<string, string>();
            PropertySettingCollection psc = new PropertySettingCollection();
            psc.Add("Width", 0);
            PropertySetting ps = new PropertySetting();
            ps.Add("form", psc);
            p["layout"] = ps;
            return p;
        }

        [Fact]
        public void ItemSavesAProfileAndLoadsItBack()
        {
            string path = TempFile("profile.xml");
            Profile p = NewProfile();
            p["title"] = "テンプレート";
            p["count"] = 7;
            p["names"] = new List<string> { "x", "y" };
            p["map"] = new Dictionary<string, string> { { "k", "v" } };
            ((PropertySetting)p["layout"])["form"].PropertySettings["Width"] = 640;
            p.save(path);

            Profile q = NewProfile();
            // Loading into a fresh default profile rather than the saved one shows that the values
            // come from the file.
            q.load(path);
            Assert.Equal("テンプレート", q["title"]);
            // The count comes back as the boxed int 7, not the text "7", so loading restores value
            // types.
            Assert.Equal(7, q["count"]);
            Assert.Equal(new List<string> { "x", "y" }, q["names"]);
            Assert.Equal("v", ((Dictionary<string, string>)q["map"])["k"]);
            Assert.Equal(640, ((PropertySetting)q["layout"])["form"]["Width"]);
        }

        [Fact]
        public void ItemLoadOfAMissingFileKeepsTheDefaults()
        {
            Profile q = NewProfile();
            // A path that does not exist and an empty XML string both leave every default in place
            // without throwing.
            q.load(TempFile("none.xml"));
            q.loadXml("");
            Assert.Equal("none", q["title"]);

            // Text saved before a key was added keeps that key's default.
            Profile p = NewProfile();
            p["count"] = 7;
            p["names"] = new List<string> { "x" };
            ((PropertySetting)p["layout"])["form"].PropertySettings["Width"] = 640;
            // The pattern removes the count and names elements and the Width entry. Width appears
            // escaped (&lt;Width&gt;) because the nested setting is stored as escaped text inside
            // its parent element.
            q.loadXml(System.Text.RegularExpressions.Regex.Replace(p.saveXml(), "<count>7</count>|<names>[^<]*</names>|&lt;Width&gt;640&lt;/Width&gt;", ""));
            // Each removed key keeps its NewProfile default: count 0, an empty list and Width 0.
            Assert.Equal(0, q["count"]);
            Assert.Empty((List<string>)q["names"]);
            Assert.Equal(0, ((PropertySetting)q["layout"])["form"]["Width"]);
        }

        class SettingsForm : Form
        {
            public Button button1 = new Button();
            public SettingsForm() { Name = "main"; Controls.Add(button1); }
        }

        [Fact]
        public void PropertyControlLoadsAndSavesAForm()
        {
            using (SettingsForm f = new SettingsForm())
            {
                PropertySetting setting = new PropertySetting();
                PropertySettingCollection own = new PropertySettingCollection();
                own.Add("Text", "Plantilla");
                setting.Add("main", own);
                PropertySettingCollection btn = new PropertySettingCollection();
                btn.Add("Text", "OK");
                setting.Add("button1", btn);
                // The asserts show the key "main" reaching the form itself and "button1" reaching
                // the button, with each listed property assigned.
                PropertyControl.load(f, setting);
                Assert.Equal("Plantilla", f.Text);
                Assert.Equal("OK", f.button1.Text);

                f.button1.Text = "Cancel";
                // save reads the current values back into the setting's keys: the changed button
                // text is picked up, and the form's unchanged text stays.
                PropertySetting saved = PropertyControl.save(f, setting);
                Assert.Equal("Cancel", saved["button1"]["Text"]);
                Assert.Equal("Plantilla", saved["main"]["Text"]);
            }
        }
    }
}
