// Stand-in for the outside framework's globalization: the attributes that mark localizable
// strings, and the helpers that apply them to controls. There is one language here, the text in
// the code.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace WelmeVio.Globalization {
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedSettingAttribute : Attribute {
    }

    /// <summary>
    /// What a translation must keep: a number of format arguments, or the given markers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedSettingVerificationAttribute : Attribute {
        public LocalizedSettingVerificationAttribute(int argumentCount) {
        }

        public LocalizedSettingVerificationAttribute(params string[] markers) {
        }
    }

    /// <summary>
    /// The setting's value goes to the control's own property (one name), or to the property of
    /// the named child (two names).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TargetedLocalizedSettingAttribute : Attribute {
        public TargetedLocalizedSettingAttribute(params string[] target) {
            Target = target;
        }

        public string[] Target { get; private set; }
    }

    /// <summary>
    /// Marks a designer text that is not localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IgnoreTargetedLocalizedSettingAttribute : Attribute {
        public IgnoreTargetedLocalizedSettingAttribute(params string[] target) {
        }
    }

    public static class LocalizedSettings {
        /// <summary>
        /// Applies the targeted settings declared on type to control and its children.
        /// </summary>
        public static void LocalizeControl(Control control, Type type) {
            foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                var setting = (TargetedLocalizedSettingAttribute)Attribute.GetCustomAttribute(field, typeof(TargetedLocalizedSettingAttribute));
                if(setting == null) {
                    continue;
                }

                object target = control;
                if(setting.Target.Length > 1) {
                    Control[] found = control.Controls.Find(setting.Target[0], true);
                    if(found.Length == 0) {
                        continue;
                    }
                    target = found[0];
                }

                string property = setting.Target[setting.Target.Length - 1];
                target.GetType().GetProperty(property).SetValue(target, field.GetValue(null), null);
            }
        }

        /// <summary>
        /// Shows text without its [U] and [/U] markers and makes what stood between them the link.
        /// </summary>
        public static void SetupLinkArea(LinkLabel linkLabel, string text) {
            int start = text.IndexOf("[U]");
            int end = text.IndexOf("[/U]");

            linkLabel.Text = text.Replace("[U]", "").Replace("[/U]", "");
            linkLabel.LinkArea = (start >= 0 && end > start) ? new LinkArea(start, end - start - 3) : new LinkArea(0, 0);
        }
    }
}
