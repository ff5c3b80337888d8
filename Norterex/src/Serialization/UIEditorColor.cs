/*
 * A property-grid editor that edits Color values in a drop-down ColorEditorEx and paints a swatch
 * of the current color beside the value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Norterex.Controls;

namespace Norterex.Serialization
{
    /// <summary>
    /// 色のプロパティをColorEditorExのドロップダウンで編集するUITypeEditor
    /// </summary>
    public class UIEditorColor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null)
            {
                // Without the editor service no drop-down can be shown, so the value is returned
                // unchanged.
                return value;
            }
            using (ColorEditorEx editor = new ColorEditorEx())
            {
                if (value is Color)
                {
                    editor.Color = (Color)value;
                }
                editor.SetEditorService(svc, context);
                // DropDownControl blocks until the drop-down closes. The editor's color is
                // returned whether or not it changed, so a value that is not a Color is replaced
                // by the editor's starting color.
                svc.DropDownControl(editor);
                return editor.Color;
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // A value that is not a Color leaves the swatch area unpainted.
            if (e.Value is Color)
            {
                using (SolidBrush b = new SolidBrush((Color)e.Value))
                {
                    e.Graphics.FillRectangle(b, e.Bounds);
                }
            }
        }
    }
}
