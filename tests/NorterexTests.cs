/*
 * Tests the Norterex library in three areas. The Quadatra serializer must round-trip user types
 * through its dictionary and list containers under a foreign culture. Format holders, type
 * converters and a UI type editor are checked, along with a range of custom controls. Those
 * controls include the colour editor, arrow dialog, scrolling panel, rich text box, property grid,
 * combo box, tab control, icon selector and toggle buttons; file-name numbering and the sorted
 * collections are covered as well. The Nx types at the top provide the serializable type,
 * attributed properties, descriptor context, editor service and rectangle the tests need.
 * Protected handlers are reached through Call, and Shown puts a control on a displayed form first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norterex;
using Norterex.Collections;
using Norterex.Controls;
using Norterex.Serialization;
using Norterex.Text;
using Xunit;

/// <summary>
/// Registered under the name given to QuadatraSerialize. Serialize writes key, rect and list but
/// never Name, so after a round trip DeSerialize falls back to "none" for Name.
/// </summary>
[QuadatraSerialize("nxtest")]
public class NxSettings : IWelnovoSerializable
{
    public Keys Key = Keys.F1;
    public Rectangle Rect;
    public string Name = "a";
    public StringQuadatraList List;

    public void DeSerialize(ref QuadatraSerializeNode node)
    {
        // The second argument to each getter is a fallback; Name shows it is the value returned
        // when the key was never written.
        Key = node.GetKeys("key", Keys.F5);
        Rect = node.GetRectangle("rect", Rectangle.Empty);
        Name = node.GetString("name", "none");
        List = node.GetObject("list", null) as StringQuadatraList;
    }

    public void Serialize(ref QuadatraSerializeNode node)
    {
        node.Set(Key, "key");
        node.Set(Rect, "rect");
        node.Set(List, "list");
    }
}

public class NxHolder
{
    /// <summary>
    /// Exists only for its attributes: Pair limits format pairs to Number, and Value carries a
    /// ListInt32 range with the current value 50; the converter test reads both through NxContext.
    /// </summary>
    [FormatTypeFilter(TextDisplayType.Number)]
    public FormatTypePair Pair { get { return null; } set { } }

    [ListInt32(0, 100, 10, 20, ValueException = -1)]
    public int Value { get { return 50; } set { } }
}

/// <summary>
/// Hands converters the instance and the named property's descriptor so they can read that
/// property's attributes; the remaining members do nothing.
/// </summary>
class NxContext : ITypeDescriptorContext
{
    object _obj; PropertyDescriptor _pd;
    public NxContext(object obj, string prop) { _obj = obj; _pd = TypeDescriptor.GetProperties(obj)[prop]; }
    public IContainer Container { get { return null; } }
    public object Instance { get { return _obj; } }
    public PropertyDescriptor PropertyDescriptor { get { return _pd; } }
    public void OnComponentChanged() { }
    public bool OnComponentChanging() { return true; }
    public object GetService(Type t) { return null; }
}

/// <summary>
/// When the editor drops down its control, this invokes OnMouseDown at a point 5 pixels in from the
/// corner of each ColorSelectGrid child, so a colour is chosen without user input. GetService
/// returns the object itself, so the editor finds its IWindowsFormsEditorService here.
/// </summary>
class NxEditorService : System.Windows.Forms.Design.IWindowsFormsEditorService, IServiceProvider
{
    public void DropDownControl(Control c)
    {
        foreach (Control g in c.Controls)
            if (g is ColorSelectGrid)
                g.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
    }
    public void CloseDropDown() { }
    public DialogResult ShowDialog(Form f) { return DialogResult.None; }
    public object GetService(Type t) { return this; }
}

/// <summary>
/// Plain mutable IRect used by the sorted-list and property-grid tests.
/// </summary>
class NxRect : IRect
{
    public NxRect(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
    public int Left { get; set; }
    public int Top { get; set; }
    public int Right { get; set; }
    public int Bottom { get; set; }
}

public class NorterexTests
{
    /// <summary>
    /// Starts at the runtime type and walks toward object until a type declares a method with that
    /// name, then invokes it on o. This reaches protected handlers declared on base controls. If no
    /// type declares the name, t becomes null and the loop throws NullReferenceException.
    /// </summary>
    static object Call(object o, string name, params object[] args)
    {
        Type t = o.GetType();
        while (t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
        return t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly).Invoke(o, args);
    }

    static Form Shown(Control c)
    {
        Form f = new Form();
        f.Controls.Add(c);
        f.Show();
        Application.DoEvents();
        return f;
    }

    /// <summary>
    /// Looks only at direct children and returns the first of type T, or null if there is none.
    /// </summary>
    static T Find<T>(Control parent) where T : Control
    {
        foreach (Control c in parent.Controls) if (c is T) return (T)c;
        return null;
    }

    [Fact]
    public void SerializerRoundTripsCallerTypesThroughContainers()
    {
        // The dictionary mixes a user type, a list of format holders and a dock style with a Font,
        // so every container and value kind passes through one file.
        string file = Path.GetTempFileName();
        QuadatraDictionary<string, IWelnovoSerializable> dict = new QuadatraDictionary<string, IWelnovoSerializable>();
        NxSettings s = new NxSettings();
        s.Key = Keys.Control | Keys.F3;
        s.Rect = new Rectangle(1, 2, 30, 40);
        s.List = new StringQuadatraList();
        s.List.AddRange(new string[] { "http://x", "" });
        QuadatraList<IWelnovoSerializable> list = new QuadatraList<IWelnovoSerializable>();
        list.Add(new FormatHolderNumber("n", "'$'#,##0.00"));
        list.Add(new FormatHolderDate("d", "yyyy/MM"));
        dict.Add("settings", s);
        dict.Add("formats", list);
        SDockBaseConfig style = new SDockBaseConfig(null);
        style.Font = new Font(FontFamily.GenericSansSerif, 10.5f, FontStyle.Bold);
        dict.Add("style", style);
        // Both passes run under de-DE, where the decimal separator is a comma, so the 10.5 font
        // size checks that numbers survive a culture change. The finally block restores the
        // original culture even if serialization throws.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        QuadatraDictionary<string, IWelnovoSerializable> back;
        try
        {
            new QuadatraSerializer("root").Serialize(dict, file);
            // A new serializer with the same root name reads the file; the result is cast back to
            // the dictionary type that was written.
            back = (QuadatraDictionary<string, IWelnovoSerializable>)new QuadatraSerializer("root").DeSerialize(file);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
        Font font = ((SDockBaseConfig)back["style"]).Font;
        Assert.Equal(10.5f, font.Size);
        Assert.Equal(FontStyle.Bold, font.Style);
        NxSettings s2 = (NxSettings)back["settings"];
        Assert.Equal(Keys.Control | Keys.F3, s2.Key);
        Assert.Equal(s.Rect, s2.Rect);
        // Name was never serialized, so it reads back as DeSerialize's default rather than its
        // initial "a".
        Assert.Equal("none", s2.Name);
        // The empty string is kept as its own entry in the list.
        Assert.Equal(new string[] { "http://x", "" }, s2.List.ToArray());
        var formats = (QuadatraList<IWelnovoSerializable>)back["formats"];
        FormatHolderNumber n = (FormatHolderNumber)formats[0];
        Assert.Equal("n", n.Name);
        Assert.Equal("'$'#,##0.00", n.Format);
        Assert.Equal("yyyy/MM", ((FormatHolderDate)formats[1]).Format);
        File.Delete(file);
    }

    [Fact]
    public void FormatHolderNumberReadsItsParts()
    {
        // The pattern has no grouping comma, uses # rather than 0 for the decimals, has three
        // decimal places and a quoted literal suffix. The asserts read those four parts back.
        FormatHolderNumber n = new FormatHolderNumber("x", "0.###'円'");
        Assert.False(n.ShowSeparator);
        Assert.False(n.IsFixedDigit);
        Assert.Equal(3, n.CountDigit);
        Assert.Equal("円", n.ModifierRight);
        n.Format = "0.0#";
        // The asserted outcome is that the assignment leaves Format as it was.
        Assert.Equal("0.###'円'", n.Format);
    }

    [Fact]
    public void ConvertersConvertColorFontAndFormatBack()
    {
        ConverterForColorEx cc = new ConverterForColorEx();
        Color c = Color.FromArgb(10, 20, 30);
        // The string form contains a parenthesis and converts back to the same ARGB value.
        // Comparing pure red with Color.Red also requires the named colour back, because Color
        // equality also compares the name and known-colour state, not just ARGB.
        string s = (string)cc.ConvertTo(null, null, c, typeof(string));
        Assert.Contains("(", s);
        Assert.Equal(c.ToArgb(), ((Color)cc.ConvertFrom(null, null, s)).ToArgb());
        Assert.Equal(Color.Red, cc.ConvertFrom(null, null, cc.ConvertTo(null, null, Color.FromArgb(255, 0, 0), typeof(string))));

        ConverterForFontEx fc = new ConverterForFontEx();
        Font f = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        Font f2 = (Font)fc.ConvertFromInvariantString(fc.ConvertToInvariantString(f));
        Assert.Equal(f.Size, f2.Size);
        Assert.Equal(FontStyle.Bold, f2.Style);
        // False means the grid offers no expandable sub-properties for a font.
        Assert.False(fc.GetPropertiesSupported(null));

        NxHolder h = new NxHolder();
        ConverterForFormatTypePair pc = new ConverterForFormatTypePair();
        // The context points at NxHolder.Pair, so the converter sees its Number filter. A Number
        // pair converts both ways, a Date pair is rejected with NotSupportedException, and the
        // standard values match FormatHolderSingleton's Number list in count.
        NxContext ctx = new NxContext(h, "Pair");
        FormatTypePair p = (FormatTypePair)pc.ConvertFrom(ctx, null, "Number:#,##0");
        Assert.Equal(TextDisplayType.Number, p.Type);
        Assert.Equal("Number:#,##0", pc.ConvertTo(ctx, null, p, typeof(string)));
        Assert.Throws<NotSupportedException>(() => pc.ConvertFrom(ctx, null, "Date:yyyy"));
        Assert.Equal(FormatHolderSingleton.GetListN().Length, pc.GetStandardValues(ctx).Count);

        var ints = new ConverterForListInt32().GetStandardValues(new NxContext(h, "Value"));
        // The attribute on Value, whose current value is 50, is expected to give -1 followed by 30
        // through 70 in steps of 10.
        Assert.Equal(new object[] { -1, 30, 40, 50, 60, 70 }, new List<object>(ints.Cast<object>()).ToArray());
    }

    [Fact]
    public void ColorEditorExPicksAndCommitsAColour()
    {
        ColorEditorEx ed = new ColorEditorEx();
        using (Form f = Shown(ed))
        {
            Color committed = Color.Empty;
            ed.ColorCommit += delegate(object sender, ColorChangedEventArgs e) { committed = e.Color; };
            ColorSelectGrid grid = Find<ColorSelectGrid>(ed);
            // The grid is divided into 8 columns and 7 rows, and the click lands in the middle of
            // column 0, row 3. For example, a 160x140 client area gives w = 20 and h = 20, so the
            // point is (10, 70); that cell is expected to select red.
            int w = grid.ClientSize.Width / 8, h = grid.ClientSize.Height / 7;
            Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, w / 2, 3 * h + h / 2, 0));
            Assert.Equal(Color.Red, ed.Color);
            // Return commits the colour: ColorCommit carries red, and red becomes the first recent
            // colour.
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal(Color.Red, committed);
            Assert.Equal(Color.Red, RecentDataForColor.GetAll()[0]);
        }
    }

    [Fact]
    public void UIEditorColorEditsThroughTheDropDown()
    {
        UIEditorColor ed = new UIEditorColor();
        Assert.Equal(System.Drawing.Design.UITypeEditorEditStyle.DropDown, ed.GetEditStyle(null));
        // EditValue starts from Blue and returns White, the colour NxEditorService's simulated
        // click picks in the drop-down.
        Assert.Equal(Color.White, ed.EditValue(null, new NxEditorService(), Color.Blue));
    }

    [Fact]
    public void ArrowInputDialogRaisesClickedArrow()
    {
        using (ArrowInputDialog d = new ArrowInputDialog())
        {
            d.Show();
            ClickedArrowEventArgs got = null;
            // The handler is attached before the clicks. Arrow controls identify themselves by the
            // ClickedArrowEventArgs in their Tag, and only the small vertical arrow with Direction
            // 1 is pressed and released. If no control matches, got stays null and the asserts
            // below throw.
            d.ClickedArrow += delegate(object sender, ClickedArrowEventArgs e) { got = e; };
            foreach (Control c in d.Controls)
            {
                ClickedArrowEventArgs tag = c.Tag as ClickedArrowEventArgs;
                if (tag != null && tag.Orientation == Orientation.Vertical && tag.Direction == 1 && !tag.IsLarge)
                {
                    Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                }
            }
            Assert.Equal(Orientation.Vertical, got.Orientation);
            Assert.Equal(1, got.Direction);
            Assert.False(got.IsLarge);
        }
    }

    [Fact]
    public void AutoScrollPanelScrollsItsControls()
    {
        AutoScrollPanel p = new AutoScrollPanel();
        p.Size = new Size(100, 100);
        Button b = new Button();
        // A 400-pixel-high button in a 100-pixel-square panel makes the content taller than the
        // panel, so it can scroll vertically.
        b.Size = new Size(50, 400);
        p.AddControl(b, Point.Empty, AnchorStyles.Top | AnchorStyles.Left);
        using (Form f = Shown(p))
        {
            List<ScrollEventArgs> events = new List<ScrollEventArgs>();
            p.ChangedScrollValue += delegate(object sender, ScrollEventArgs e) { events.Add(e); };
            // Bringing y = 60 into view shifts the button's top to -60 and raises an EndScroll
            // event first.
            p.ScrollPointIntoView(0, 60);
            Assert.Equal(-60, b.Top);
            Assert.Equal(ScrollEventType.EndScroll, events[0].Type);
            Message m = new Message();
            // Down through ProcessCmdKey raises a second event, a ScrollEventArgsWithKey with
            // SmallIncrement, and scrolls further, past -60.
            Call(p, "ProcessCmdKey", m, Keys.Down);
            ScrollEventArgsWithKey k = (ScrollEventArgsWithKey)events[1];
            Assert.Equal(Keys.Down, k.KeyData);
            Assert.Equal(ScrollEventType.SmallIncrement, k.Type);
            Assert.True(b.Top < -60);
        }
    }

    [Fact]
    public void RichTextBoxExMovesTheCaretToLineAndColumn()
    {
        RichTextBoxEx r = new RichTextBoxEx();
        using (Form f = Shown(r))
        {
            r.Text = "ab\ncdef";
            r.SetSeclectionIndex(1, 2);
            Assert.Equal(5, r.SelectionStart);
            r.SetSeclectionIndex(1, 9);
            Assert.Equal(5, r.SelectionStart);
        }
    }

    [Fact]
    public void PropertyGridExShowsAnObject()
    {
        PropertyGridEx g = new PropertyGridEx();
        g.Size = new Size(300, 300);
        using (Form f = Shown(g))
        {
            g.SelectedObject = new NxRect(1, 2, 3, 4);
            Application.DoEvents();
            // The selected row's parent lists NxRect's four properties.
            Assert.Equal(4, g.SelectedGridItem.Parent.GridItems.Count);
        }
    }

    [Fact]
    public void EnvironmentWelnovoNumbersNewNames()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        // The .log file and the page2 folder sit beside data1, data2 and data4; the expected names
        // are data3 for .txt files and page3 for folders.
        foreach (string n in new string[] { "data1.txt", "data2.txt", "data4.txt", "data5.log" }) File.WriteAllText(Path.Combine(dir, n), "");
        Directory.CreateDirectory(Path.Combine(dir, "page2"));
        Assert.Equal("data3", EnvironmentWelnovo.GetMaxFileName("data", dir, ".txt"));
        Assert.Equal("page3", EnvironmentWelnovo.GetMaxDireName("page", dir, null));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SortedCollectionsKeepTheirOrder()
    {
        // Descending by value gives b(3), c(2), a(1), so index 0 is b, and c once b is removed.
        SortedByValueDictionary<string, int> d = new SortedByValueDictionary<string, int>(Norterex.Collections.SortOrder.Descending);
        d.Add("a", 1);
        d.Add("b", 3);
        d.Add("c", 2);
        Assert.Equal("b", d[0].Key);
        d.Remove("b");
        Assert.Equal("c", d[0].Key);

        SortedByRectList<NxRect> l = new SortedByRectList<NxRect>();
        // a spans (0,0)-(10,10) and b spans (5,-3)-(20,8), so the bounds of both are
        // (0,-3)-(20,10); index 0 of GetByRight is b, whose Right is 20.
        NxRect a = new NxRect(0, 0, 10, 10), b = new NxRect(5, -3, 20, 8);
        l.Add(a);
        l.Add(b);
        Assert.Equal(Rectangle.FromLTRB(0, -3, 20, 10), l.Rect);
        Assert.Equal(20, l.GetByRight(0).Right);
        l.Remove(a);
        l.Remove(b);
        // Once empty, the list reports int.MinValue for Left and Rectangle.Empty for Rect.
        Assert.Equal(int.MinValue, l.Left);
        Assert.Equal(Rectangle.Empty, l.Rect);
    }

    [Fact]
    public void FormatEditorForNumberEditsAUserFormat()
    {
        FormatHolderNumber mine = new FormatHolderNumber("mine", "0");
        // The holder is added to the shared singleton so the editor lists it, and it is removed at
        // the end so other tests do not see it.
        FormatHolderSingleton.Add(mine);
        FormatEditorForNumber ed = new FormatEditorForNumber();
        using (Form f = Shown(ed))
        {
            ed.ListBox.SelectedItem = mine;
            ed.TextBox.Text = "'$'#,##0.000";
            // Leaving the text box applies the typed pattern to the selected holder, updating its
            // digit count, separator and left modifier.
            Call(ed.TextBox, "OnLeave", EventArgs.Empty);
            Assert.Equal(3, mine.CountDigit);
            Assert.True(mine.ShowSeparator);
            Assert.Equal("$", mine.ModifierLeft);
            Assert.Equal("'$'#,##0.000", ed.Format);
        }
        FormatHolderSingleton.Remove(mine);
    }

    [Fact]
    public void ComboBoxWithEnterForcusRestoresRejectedText()
    {
        ComboBoxWithEnterForcus c = new ComboBoxWithEnterForcus();
        using (Form f = Shown(c))
        {
            c.SetInitText("ok");
            // After the limit on "bad" is set, Enter on "BAD" is not handled and the text reverts
            // to the initial "ok".
            c.Checker.SetLimit("bad", false, true);
            c.Text = "BAD";
            Assert.False((bool)Call(c, "ProcessDialogKey", Keys.Enter));
            Assert.Equal("ok", c.Text);
            // With AcceptEmpty off, an empty text fails CheckText, while "fine" passes.
            c.Checker.AcceptEmpty = false;
            c.Text = "";
            Assert.False(c.Checker.CheckText());
            c.Text = "fine";
            Assert.True(c.Checker.CheckText());
        }
    }

    [Fact]
    public void MagicTabControlClosesAPageFromItsMenu()
    {
        MagicTabControl t = new MagicTabControl();
        // The base TabControl view exposes TabPages. The handler sets RemoveOnly, and the closed
        // page's TextBox ends up with no parent.
        TabControl tc = t;
        using (Form f = Shown(t))
        {
            TextBox a = new TextBox(), b = new TextBox();
            a.Text = "first";
            t.AddControl(a);
            t.AddControl(b);
            Assert.Equal(2, tc.TabPages.Count);
            t.BeforeCloseTabPage += delegate(object sender, BeforeCloseMTabPageEventArgs e) { e.RemoveOnly = true; };
            // The private context menu's Tag names the page it acts on; item 0 closes that page.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(MagicTabControl).GetField("_menuRight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t);
            menu.Tag = tc.TabPages[0];
            menu.Items[0].PerformClick();
            Assert.Equal(1, tc.TabPages.Count);
            Assert.Null(a.Parent);
        }
    }

    [Fact]
    public void IconSelectorListsTheIconsOfAFile()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ico");
        // A 16x16 bitmap saved as an .ico file gives exactly one icon, which Init lists with a
        // 16-pixel-wide small image.
        using (Bitmap bm = new Bitmap(16, 16))
        using (FileStream fs = File.Create(file))
            Icon.FromHandle(bm.GetHicon()).Save(fs);
        IconSelector s = new IconSelector();
        using (Form f = Shown(s))
        {
            s.Init(file);
            Assert.Equal(1, s.Items.Count);
            Assert.Equal(16, s.IconsSmall[0].Width);
        }
        File.Delete(file);
        // The build gives Tests.exe one icon group, Tests.ico (32x32), as its application icon.
        Icon[] large = Norterex.Drawing.IconHandler.IconsFromFile(typeof(NorterexTests).Assembly.Location, Norterex.Drawing.IconSize.Large);
        Assert.Equal(32, Assert.Single(large).Width);
    }

    [Fact]
    public void ButtonsToggleOnClick()
    {
        ButtonPlayPose play = new ButtonPlayPose();
        using (Form f = Shown(play))
        {
            int changed = 0;
            play.ChangedIsPlaying += delegate { changed++; };
            // One left mouse-up switches ButtonPlayPose to playing and raises ChangedIsPlaying
            // once.
            Call(play, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.True(play.IsPlaying);
            Assert.Equal(1, changed);
        }
        ButtonPin pin = new ButtonPin();
        using (Form f = Shown(pin))
        {
            pin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Top, ButtonPin.PinBodyType.Fill));
            pin.Rotation.Add(new ButtonPin.PinRotation(ButtonPin.PinDirection.Left, ButtonPin.PinBodyType.Draw));
            int changed = 0;
            pin.ChangedPinDirection += delegate { changed++; };
            // Clicks cycle through the two Rotation entries, Left and then back to Top, and each
            // click raises ChangedPinDirection.
            Call(pin, "OnClick", EventArgs.Empty);
            Assert.Equal(ButtonPin.PinDirection.Left, pin.Direction);
            Call(pin, "OnClick", EventArgs.Empty);
            Assert.Equal(ButtonPin.PinDirection.Top, pin.Direction);
            Assert.Equal(2, changed);
        }
    }
}
