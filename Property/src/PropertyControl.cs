/*
 * Copies property values between a WinForms control tree and a PropertySetting by reflection. Each
 * setting name picks a target, either the control itself by its Name or a field or child control
 * found by Find. Each key inside a setting names a property on that target. load writes the stored
 * values into those properties, and save reads the current values into a new PropertySetting of
 * the same shape.
 */
using System.Windows.Forms;
using System;
using System.Reflection;
using Property.Collections;

namespace Property
{
    // 必要な人
    // xml.cs
    // PropertySettingCollection.cs
    // PropertySetting.cs
    public class PropertyControl
    {
        public static void load(Control ctl, PropertySetting setting)
        {
            // 自分情報
            load(ctl, setting[ctl.Name]);

            object val;
            foreach (string key in setting.Keys)
            {
                val = Find(ctl, key);
                if (val != null)
                {
                    load(val, setting[key]);
                }
            }
        }

        private static void load(object obj, PropertySettingCollection psc)
        {
            if (psc == null)
            {
                return;
            }

            foreach (string key in psc.Keys)
            {
                Type type = obj.GetType();
                type.GetProperty(key).SetValue(obj, psc[key], null);
            }
        }

        private static object Find(Control ctl, string ctlName)
        {
            Type type = ctl.GetType();
            // DeclaredOnly limits the search to fields declared by the control's own class, so
            // fields of a base class are not found. The Controls lookup then checks only direct
            // children by name and returns null when none matches.
            FieldInfo field = type.GetField(ctlName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                return field.GetValue(ctl);
            }
            return ctl.Controls[ctlName];
        }

        public static PropertySetting save(Control ctl, PropertySetting setting)
        {
            PropertySetting ps = new PropertySetting();

            // 自分情報
            if (setting[ctl.Name] != null)
            {
                ps.Add(ctl.Name, save(ctl, setting[ctl.Name]));
            }

            object val;
            foreach (string key in setting.Keys)
            {
                val = Find(ctl, key);
                if (val != null)
                {
                    ps.Add(key, save(val, setting[key]));
                }
            }

            return ps;
        }

        public static PropertySettingCollection save(object obj, PropertySettingCollection psc)
        {
            PropertySettingCollection pscs = new PropertySettingCollection();
            foreach (string key in psc.Keys)
            {
                Type type = obj.GetType();
                pscs.Add(key, type.GetProperty(key).GetValue(obj, null));
            }

            // Clearing empties the caller's collection, so the template passed in holds no keys
            // afterwards; setting psc to null changes only the local parameter.
            psc.Clear();
            psc = null;

            return pscs;
        }
    }
}
