/*
 * Tests the SDockMMB main form's web features without a real browser engine. The static
 * constructor emits an engine type at run time, and each of its interface methods forwards to
 * Engine, which notes navigation requests per engine object in Asked. AskedOf finds a tab's engine
 * through WebBrowserBase's private webHost field and returns what that engine was asked. Call and
 * Get reach private members by reflection, other helpers feed keys, clicks and window messages,
 * and the tests raise page-load events themselves. The constructor runs before any test of the
 * class, so its resolve hook and environment variable are in place before any browser is created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Norterex.Controls;
using SDockMMB;
using Xunit;

// Web jobs of SDockMMB. Mono's WebBrowser has no engine here (Mono.NullBrowser drops every call and
// raises no event). Through Mono's engine hook (MONO_BROWSER_ENGINE=webkit loads "Mono.WebKit.WebBrowser"
// from "mono-webkit") each browser gets an engine that loads nothing either but notes what it is asked
// (Go url, Back, Forward, Stop, Reload, Home); the events a page load raises are raised by the tests.
[Collection("WinForms")]
public class SDockMMBWebTests
{
    /// <summary>
    /// Lets reflection find a member whatever its visibility and whether it is static or instance.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// The field's type is the host interface that the emitted engine implements.
    /// </summary>
    static readonly FieldInfo WebHost = typeof(WebBrowserBase).GetField("webHost", Any);
    /// <summary>
    /// Keyed by engine object and static, so it is shared by every test in the class; entries are
    /// never removed, so an engine's list grows for as long as it lives.
    /// </summary>
    static readonly Dictionary<object, List<string>> Asked = new Dictionary<object, List<string>>();

    /// <summary>
    /// The order matters: the type is emitted and created first, and only then are the resolve hook
    /// and the environment variable set, so the first browser made afterwards gets this in-memory
    /// assembly.
    /// </summary>
    static SDockMMBWebTests()
    {
        // The navigation interface is the type of the host's Navigation property; Engine answers
        // that getter with the engine itself.
        Type host = WebHost.FieldType, nav = host.GetProperty("Navigation").PropertyType;
        AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("mono-webkit"), AssemblyBuilderAccess.Run);
        TypeBuilder tb = ab.DefineDynamicModule("m").DefineType("Mono.WebKit.WebBrowser", TypeAttributes.Public, typeof(object), new[] { host, nav });
        tb.DefineDefaultConstructor(MethodAttributes.Public);
        // Each method becomes a private explicit implementation named "Interface.Method", so
        // methods of the same name on the two interfaces do not clash; DefineMethodOverride binds
        // it to the interface method.
        foreach (MethodInfo m in host.GetMethods().Concat(nav.GetMethods()))
        {
            Type[] ps = m.GetParameters().Select(p => p.ParameterType).ToArray();
            MethodBuilder mb = tb.DefineMethod(m.DeclaringType.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual
                | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot, m.ReturnType, ps);
            ILGenerator il = mb.GetILGenerator();
            // The emitted body amounts to Engine(this, name, typeof(return type), new object[] {
            // arguments }).
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, m.Name);
            // Ldtoken followed by GetTypeFromHandle is the IL form of typeof, which gives Engine
            // the return type so it can build a default answer.
            il.Emit(OpCodes.Ldtoken, m.ReturnType);
            il.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle"));
            il.Emit(OpCodes.Ldc_I4, ps.Length);
            il.Emit(OpCodes.Newarr, typeof(object));
            for (int i = 0; i < ps.Length; i++)
            {
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                // Argument 0 is the instance, so parameter i sits at argument i + 1; value types
                // are boxed to fit the object array.
                il.Emit(OpCodes.Ldarg, i + 1);
                if (ps[i].IsValueType) il.Emit(OpCodes.Box, ps[i]);
                il.Emit(OpCodes.Stelem_Ref);
            }
            il.Emit(OpCodes.Call, typeof(SDockMMBWebTests).GetMethod("Engine", Any));
            // For void methods Engine's null is popped; otherwise it is converted with unbox.any,
            // which acts as a cast for reference types, so a null answer passes through.
            il.Emit(m.ReturnType == typeof(void) ? OpCodes.Pop : OpCodes.Unbox_Any, m.ReturnType == typeof(void) ? typeof(object) : m.ReturnType);
            il.Emit(OpCodes.Ret);
            tb.DefineMethodOverride(mb, m);
        }
        // CreateType must run before the assembly can be handed to the resolver.
        Assembly engine = tb.CreateType().Assembly;
        // Only the exact name "mono-webkit" gets the dynamic assembly; null leaves every other
        // request to normal resolution.
        AppDomain.CurrentDomain.AssemblyResolve += delegate(object s, ResolveEventArgs e) { return e.Name == "mono-webkit" ? engine : null; };
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
    }

    // Answers as Mono.NullBrowser does (loaded, no document, no history) and notes navigations.
    public static object Engine(object self, string name, Type ret, object[] args)
    {
        // Returning the engine itself sends navigation calls back to the same object, so they are
        // noted under the key that webHost holds.
        if (name == "get_Navigation") return self;
        // Answering true to both makes the browser treat the engine as loaded and ready.
        if (name == "Load" || name == "get_Initialized") return true;
        if (new[] { "Go", "Back", "Forward", "Stop", "Reload", "Home" }.Contains(name))
        {
            if (!Asked.ContainsKey(self)) Asked[self] = new List<string>();
            Asked[self].Add(name == "Go" ? args[0].ToString() : name);
        }
        // Any other call gets a default answer: a zeroed value such as false or 0 for value types,
        // and null for reference types and void.
        return ret.IsValueType && ret != typeof(void) ? Activator.CreateInstance(ret) : null;
    }

    static string[] AskedOf(SDockTabPage tp)
    {
        // A tab's first child is its browser control, and its webHost value is the object that
        // Engine received as self.
        object e = WebHost.GetValue(tp.FirstChild);
        // Returns a copy, so later navigations do not change an array that was already taken; an
        // engine that was never asked anything gives an empty array.
        return Asked.ContainsKey(e) ? Asked[e].ToArray() : new string[0];
    }

    static object Call(object o, string name, params object[] args)
    {
        // The runtime types of the arguments pick the overload by exact match, so every argument
        // must be non-null.
        return o.GetType().GetMethod(name, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
    }

    static T Get<T>(object o, string name)
    {
        FieldInfo f = o.GetType().GetField(name, Any);
        // A field of that name is tried first, then a property, both on the runtime type.
        return (T)(f != null ? f.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o, null));
    }

    static SDockTabPage LastPage(SDockMMBMainForm form)
    {
        // New pages are appended to the main pane, so the last tab is the newest.
        return SDockMMBTests.Find<SDockBay>(form).MainPane.Last();
    }

    static void Enter(ToolStripComboBox combo, string text)
    {
        combo.Text = text;
        // The text is set first; the tests rely on a Return key-down on the inner ComboBox to act
        // on that text.
        Call(combo.ComboBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
    }

    // A right click on the page's tab (WM_CONTEXTMENU) opens its context menu, whose item is clicked.
    static void ClickContextItem(SDockTabPage tp, string text)
    {
        Control tab = tp.Button;
        // Reading Handle creates the tab's window if it has none; the message goes straight to
        // WndProc.
        typeof(Control).GetMethod("WndProc", Any).Invoke(tab, new object[] { Message.Create(tab.Handle, 0x7B, tab.Handle, new IntPtr(-1)) });
        // Single throws unless exactly one menu item has that text.
        tp.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        // Closes the menu so it does not stay open into later steps.
        tp.ContextMenuStrip.Close();
    }

    /// <summary>
    /// For each of the five engines, picking it must leave only that item checked, and a search for
    /// "mono &amp; X" must send that engine's query prefix plus the encoded text, e.g. "mono &amp;
    /// Google" becomes "mono+%26+Google".
    /// </summary>
    [Fact]
    public void SearchComboSearchesWithTheChosenEngineOfTheFive()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            ToolStripComboBox combo = Get<ToolStripComboBox>(form, "mTSComboSrch");
            ToolStripSplitButton srch = Get<ToolStripSplitButton>(form, "mTSBtnSrch");
            string[] engines = { "Google", "MSN", "Yahoo", "OCN", "Nifty" };
            string[] urls = { "http://www.google.co.jp/search?q=", "http://search.msn.co.jp/results.aspx?q=",
                "http://search.yahoo.co.jp/search?p=", "http://search.ocn.ne.jp/search?q=", "http://search.nifty.com/websearch/search?q=" };
            for (int i = 0; i < 5; i++)
            {
                ToolStripMenuItem item = srch.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == engines[i]);
                item.PerformClick();
                Assert.Equal(new[] { engines[i] }, srch.DropDownItems.OfType<ToolStripMenuItem>().Where(m => m.Checked).Select(m => m.Text).ToArray());
                Enter(combo, "mono & " + engines[i]);
                SDockTabPage tp = LastPage(form);
                // Web page tabs are marked by a keyword that starts with "Web".
                Assert.StartsWith("Web", tp.Keyword);
                Assert.Equal(new[] { urls[i] + "mono+%26+" + engines[i] }, AskedOf(tp));
            }
            srch.HideDropDown();
            // The five earlier searches left five distinct entries; entering one of them again
            // moves it to the top without adding a duplicate, so the count stays 5.
            Enter(combo, "mono & Google");
            Assert.Equal("mono & Google", combo.Items[0]);
            Assert.Equal(5, combo.Items.Count);

            // A right click on an engine searches with that engine only.
            Call(srch.DropDownItems.OfType<ToolStripMenuItem>().First(), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            // The first item is the Google engine, and the combo still holds "mono & Google", so
            // exactly that URL is asked.
            Assert.Equal(new[] { urls[0] + "mono+%26+Google" }, AskedOf(LastPage(form)));
            form.Close();
        }
    }

    static SDockTabPage OpenWebPage(SDockMMBMainForm form)
    {
        // The search button opens a new tab at the engine's home page; selecting the tab and
        // focusing its browser make it the form's last focused content, which the toolbar acts on.
        Get<ToolStripSplitButton>(form, "mTSBtnSrch").PerformButtonClick();
        SDockTabPage tp = LastPage(form);
        SDockMMBTests.Find<SDockBay>(form).MainPane.SelectTab(tp);
        tp.FirstChild.Focus();
        return tp;
    }

    [Fact]
    public void BackForwardStopAndRefreshGoToTheFocusedPage()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            // b is opened second, so it holds the focus.
            SDockTabPage a = OpenWebPage(form), b = OpenWebPage(form);
            Assert.Same(b.FirstChild, Get<Control>(form, "_contentLastFocused"));
            foreach (string name in new[] { "mTSBtnBack", "mTSBtnForward", "mTSBtnStop" })
                Get<ToolStripButton>(form, name).PerformClick();
            Get<ToolStripSplitButton>(form, "mTSBtnRefresh").PerformButtonClick();
            // b has its initial Go to the home page and then one entry per button, in click order;
            // a is untouched.
            Assert.Equal(new[] { "http://www.google.co.jp/", "Back", "Forward", "Stop", "Reload" }, AskedOf(b));
            Assert.Equal(new[] { "http://www.google.co.jp/" }, AskedOf(a));
            // Refresh-all reloads every page: a ends with Reload and b gains a sixth entry.
            Get<ToolStripMenuItem>(form, "mTSDrdMenuRefreshAll").PerformClick();
            Assert.Equal("Reload", AskedOf(a).Last());
            Assert.Equal(6, AskedOf(b).Length);
            // The page's history (none here) sets Back and Forward when it changes.
            Call(b.FirstChild, "OnCanGoBackChanged", EventArgs.Empty);
            // Engine answers every bool property, such as whether history can go back, with false,
            // so Back turns off.
            Assert.False(Get<ToolStripButton>(form, "mTSBtnBack").Enabled);
            form.Close();
        }
    }

    [Fact]
    public void ScriptAndActiveXSwitchesReachTheFocusedPageOrAllPages()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockTabPage a = OpenWebPage(form), b = OpenWebPage(form);
            ExtendedWebBrowser wa = (ExtendedWebBrowser)a.FirstChild, wb = (ExtendedWebBrowser)b.FirstChild;
            ToolStripSplitButton script = Get<ToolStripSplitButton>(form, "mTSBtnScript"), activeX = Get<ToolStripSplitButton>(form, "mTSBtnActiveX");
            // The button switches script off for the focused page only and reloads that page.
            script.PerformButtonClick();
            Assert.Equal("NoScript", script.Text);
            Assert.False(wb.AllowScript);
            Assert.True(wa.AllowScript);
            Assert.Equal("Reload", AskedOf(b).Last());
            activeX.PerformButtonClick();
            Assert.False(wb.AllowActiveX);
            Assert.True(wa.AllowActiveX);

            // The All items turn each switch back on for both pages, and a reload reaches a as
            // well.
            Get<ToolStripMenuItem>(form, "mTSMenuActiveXAll").PerformClick();
            Assert.True(wa.AllowActiveX && wb.AllowActiveX);
            Get<ToolStripMenuItem>(form, "mTSMenuScriptAll").PerformClick();
            Assert.True(wa.AllowScript && wb.AllowScript);
            Assert.Equal("Reload", AskedOf(a).Last());

            // After the button is clicked again, a page opened afterwards starts with script off.
            script.PerformButtonClick();
            Assert.False(((ExtendedWebBrowser)OpenWebPage(form).FirstChild).AllowScript);
            form.Close();
        }
    }

    // Holds or lets go of Ctrl in Mono's X11 keyboard state, which Control.ModifierKeys reads.
    static void HoldCtrl(bool down)
    {
        // XplatUIX11 is Mono's X11 backend; its static Keyboard object holds the key state table
        // that is changed here.
        object kb = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", Any).GetValue(null);
        ((byte[])kb.GetType().GetField("key_state_table", Any).GetValue(kb))[17] = (byte)(down ? 0x80 : 0);
    }

    [Fact]
    public void CtrlClickOnALinkOpensItInANewTab()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockTabPage tp = OpenWebPage(form);
            int pages = SDockMMBTests.Find<SDockBay>(form).MainPane.Count();
            // Port 9 URLs are only noted by the engine, never fetched.
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri("http://127.0.0.1:9/link"), "");
            HoldCtrl(true);
            // The finally releases Ctrl even if the handler throws, since the key state is static
            // and later tests would see Ctrl held.
            try { Call(tp.FirstChild, "OnNavigating", e); }
            finally { HoldCtrl(false); }
            // With Ctrl held the current page cancels the navigation and a new tab is asked to go
            // to the link.
            Assert.True(e.Cancel);
            Assert.Equal(pages + 1, SDockMMBTests.Find<SDockBay>(form).MainPane.Count());
            Assert.Equal(new[] { "http://127.0.0.1:9/link" }, AskedOf(LastPage(form)));

            // A plain click follows the link in the same page.
            e = new WebBrowserNavigatingEventArgs(new Uri("http://127.0.0.1:9/other"), "");
            Call(tp.FirstChild, "OnNavigating", e);
            // Without Ctrl the navigation goes on in the same page and the tab count stays one
            // more than at the start.
            Assert.False(e.Cancel);
            Assert.Equal(pages + 1, SDockMMBTests.Find<SDockBay>(form).MainPane.Count());
            form.Close();
        }
    }

    [Fact]
    public void FinishedPageShowsItsSiteFaviconInTheTab()
    {
        // A local server on a random port from 20000 to 39999 (the upper bound of Next is
        // exclusive) serves a 16x16 icon at /favicon.ico and 404 for every other path.
        HttpListener server = new HttpListener();
        int port = new Random().Next(20000, 40000);
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        ThreadPool.QueueUserWorkItem(delegate
        {
            MemoryStream ico = new MemoryStream();
            using (Icon icon = new Icon(SystemIcons.Application, 16, 16)) icon.Save(ico);
            // The loop ends when GetContext throws once the finally has closed the server.
            while (true)
                try
                {
                    HttpListenerContext c = server.GetContext();
                    if (c.Request.Url.AbsolutePath != "/favicon.ico") c.Response.StatusCode = 404;
                    else if (c.Request.HttpMethod == "GET") c.Response.OutputStream.Write(ico.ToArray(), 0, (int)ico.Length);
                    c.Response.Close();
                }
                catch (Exception) { return; }
        });
        try
        {
            using (SDockMMBMainForm form = SDockMMBTests.Start())
            {
                SDockTabPage tp = OpenWebPage(form);
                // A completed load of a page on that server makes the form fetch the site's icon;
                // the loop pumps messages for up to 10 seconds while the icon arrives.
                Call(tp.FirstChild, "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri("http://127.0.0.1:" + port + "/page")));
                DateTime end = DateTime.Now.AddSeconds(10);
                while (tp.Icon == null && DateTime.Now < end) Application.DoEvents();
                Assert.NotNull(tp.Icon);

                // A finished local page records its file.
                string file = Path.Combine(Path.GetTempPath(), "page.html");
                Call(tp.FirstChild, "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri(file)));
                // A file URI yields a keyword of "Web" followed by the local path.
                Assert.Equal("Web" + file, tp.Keyword);
                form.Close();
            }
        }
        finally { server.Close(); }
    }

    [Fact]
    public void FavouritesPaneOpensOnTheLeftAndItsLinksOpenWebPages()
    {
        // A unique name in the temp folder keeps runs from colliding.
        string link = Path.Combine(Path.GetTempPath(), "mmb" + Guid.NewGuid().ToString("N") + ".url");
        // Internet shortcut format: the URL line holds the address the pane opens.
        File.WriteAllText(link, "[InternetShortcut]\r\nURL=http://127.0.0.1:9/fav\r\n");
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            SDockTabPage web = OpenWebPage(form);
            // The context item adds the page to favourites and opens the Favorites pane; its right
            // edge at or left of the main pane shows it is docked on the left.
            ClickContextItem(web, "お気に入りに追加");
            SDockTabPage fav = SDockMMBTests.Find<SDockBay>(form).Panes.SelectMany(p => p).Single(p => p.Keyword == "Favorites");
            Assert.True(fav.Pane.Right <= SDockMMBTests.Find<SDockBay>(form).MainPane.Left);
            Control fs = fav.FirstChild;
            // The pane is bound to the page's browser, and its first menu item is enabled.
            Assert.Same(web.FirstChild, Get<object>(fs, "Browser"));
            Assert.True(Get<MenuStrip>(fs, "MenuStrip").Items[0].Enabled);

            Get<ToolStripButton>(form, "mTSBtnFavorites").PerformClick();
            // Clicking the toolbar button while the pane is open does not open a second Favorites
            // pane.
            Assert.Single(SDockMMBTests.Find<SDockBay>(form).Panes.SelectMany(p => p), p => p.Keyword == "Favorites");

            // A link of the Favorites folder, as the pane lists it (Mono has no Favorites folder).
            TreeNode node = new TreeNode("fav", 2, 2);
            // The node's Tag is the .url file; a double-click opens a new web page that goes to
            // the URL read from it.
            node.Tag = new FileInfo(link);
            TreeView tree = Get<TreeView>(fs, "TreeView");
            tree.Nodes.Add(node);
            Call(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            Assert.Equal(new[] { "http://127.0.0.1:9/fav" }, AskedOf(LastPage(form)));
            form.Close();
        }
    }

    [Fact]
    public void SearchButtonOpensTheEngineHomeAndHomeTheBrowserHome()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            Get<ToolStripSplitButton>(form, "mTSBtnSrch").PerformButtonClick();
            // The search button opens a tab at the search engine's home page.
            Assert.Equal(new[] { "http://www.google.co.jp/" }, AskedOf(LastPage(form)));
            Get<ToolStripButton>(form, "mTSBtnHome").PerformClick();
            // The Home button opens a second tab and asks its engine for Home instead of a URL.
            Assert.Equal(new[] { "Home" }, AskedOf(LastPage(form)));
            Assert.Equal(2, SDockMMBTests.Find<SDockBay>(form).MainPane.Count(p => p.Keyword.StartsWith("Web")));
            form.Close();
        }
    }

    [Fact]
    public void AWebPageOnMonosOwnBrowserClosesWithThePane()
    {
        string engine = Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE");
        // Without the variable Mono uses its own browser that drops every call; the finally
        // restores the value so later tests keep the emitted engine.
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", null);
        try
        {
            using (SDockMMBMainForm form = SDockMMBTests.Start())
            {
                Enter(Get<ToolStripComboBox>(form, "mTSComboAddress"), "http://127.0.0.1:9/a");
                SDockPane pane = SDockMMBTests.Find<SDockBay>(form).MainPane;
                SDockTabPage tp = LastPage(form);
                pane.SelectTab(tp);
                // Closing the pane that holds the page must remove the tab and leave the form
                // open.
                SDockMMBTests.ClickClose(pane);
                Assert.DoesNotContain(tp, pane);
                Assert.True(form.Visible);
                form.Close();
            }
        }
        finally { Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", engine); }
    }

    [Fact]
    public void AddressComboNavigatesAndKeepsItsHistory()
    {
        using (SDockMMBMainForm form = SDockMMBTests.Start())
        {
            ToolStripComboBox combo = Get<ToolStripComboBox>(form, "mTSComboAddress");
            // Each address entered opens a new tab that goes to it.
            Enter(combo, "http://127.0.0.1:9/a");
            SDockTabPage a = LastPage(form);
            Assert.Equal(new[] { "http://127.0.0.1:9/a" }, AskedOf(a));
            Enter(combo, "http://127.0.0.1:9/b");
            Assert.Equal(new[] { "http://127.0.0.1:9/b" }, AskedOf(LastPage(form)));

            // The load of the first page completes: its address goes to the top of the list once,
            // and the tab takes the address as its name.
            Call(a.FirstChild, "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri("http://127.0.0.1:9/a")));
            Assert.Equal(new object[] { "http://127.0.0.1:9/a", "http://127.0.0.1:9/b" }, combo.Items.Cast<object>().ToArray());
            Assert.Equal("http://127.0.0.1:9/a", a.Text);
            // The keyword holds "Web" and the address, then the segment "///t/3/" and the address
            // again, as the form builds it.
            Assert.Equal("Webhttp://127.0.0.1:9/a///t/3/http://127.0.0.1:9/a", a.Keyword);
            form.Close();
        }
    }
}
