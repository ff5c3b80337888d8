/*
 * Hosts a dock bay whose tab layouts are kept as named perspectives, and serves add-ins as their
 * host. When showPerspective switches layouts, it first saves the current layout as SOAP text in
 * Cache.Profile under the previous name. It then rebuilds the named layout from the views of the
 * PerspectiveForm held in Tag. Add-ins register functions, data items, toolbars and fixed controls
 * through the IHost members. templateAnalyzer feeds the registered items and functions to
 * NVelocity and raises ConsoleWrite with the result. Tag must hold the PerspectiveForm before any
 * member that reads it is called, since those members use the cast result without a null check.
 */
namespace Plantilla.Perspectives
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Addin.Events;
    using Addin.Interfaces;
    using Norterex.Controls;
    using NVelocity;
    using NVelocity.App;
    using NVelocity.Context;
    using NVelocity.Exception;
    using Plantilla.Common;

    public class Perspective : UserControl, IHost
    {
        private IContainer components;
        public SDockBay sDockBay;
        /// <summary>
        /// Name of the layout now shown; null means there is nothing to save before the next
        /// switch.
        /// </summary>
        private string _perspectiveName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sDockBay = new SDockBay();
            this.sDockBay.SuspendLayout();
            this.SuspendLayout();
            //
            // sDockBay
            //
            this.sDockBay.BackColor = SystemColors.Control;
            this.sDockBay.Dock = DockStyle.Fill;
            this.sDockBay.Location = new System.Drawing.Point(0, 0);
            this.sDockBay.MainPane.AlwaysHoverAutoShow = true;
            this.sDockBay.MainPane.BackColor = SystemColors.Control;
            this.sDockBay.MainPane.Location = new System.Drawing.Point(0, 0);
            this.sDockBay.MainPane.Name = "MainPane";
            this.sDockBay.MainPane.Size = new System.Drawing.Size(150, 150);
            this.sDockBay.MainPane.TabFirstVisibleIndex = 0;
            this.sDockBay.MainPane.TabIndex = 0;
            this.sDockBay.Name = "sDockBay";
            this.sDockBay.Size = new System.Drawing.Size(150, 150);
            this.sDockBay.TabIndex = 0;
            this.sDockBay.Text = "sDockBay1";
            this.sDockBay.BeforeCloseTabPage += new BeforeCloseTabPageEventHandler(this.sDockBay_BeforeCloseTabPage);
            //
            // Perspective
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.sDockBay);
            this.Name = "Perspective";
            this.sDockBay.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public Perspective()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        public void initialize()
        {
            // Clearing the name makes the next showPerspective skip saving, so the stored layout
            // of the previous perspective is left unchanged.
            this._perspectiveName = null;
        }

        public void showPerspective(string name)
        {
            sDockBay.BeginUpdate();

            if (_perspectiveName != null)
            {
                // Saving under the old name comes before loading, so changes to the outgoing
                // layout survive; showing the same name again saves it and then reloads it.
                savePerspective(_perspectiveName);
            }

            string s = Cache.Profile.getPerspectiveConfig(name);
            // A null or empty stored config takes the else branch, which removes every tab page
            // and leaves an empty bay.
            if (!string.IsNullOrEmpty(s))
            {
                using (MemoryStream mem = new MemoryStream(Encoding.UTF8.GetBytes(s.ToCharArray())))
                {
                    mem.Seek(0, SeekOrigin.Begin);
                    using (SDockBayConfig cfg = SDockBayConfig.ReadFromSoap(mem))
                    {
                        int NPane = cfg.AllPanes.Count;
                        double wratio = 0.90 / Math.Max(1, NPane);
                        for (int paneindex = 0; paneindex < cfg.AllPanes.Count; paneindex++)
                        {
                            SDockPaneConfig paneinfo = cfg.AllPanes[paneindex];
                            int NPage = paneinfo.PageList.Count;
                            double vratio = wratio / Math.Max(1, NPage);
                            for (int pageindex = 0; pageindex < paneinfo.PageList.Count; pageindex++)
                            {
                                SDockTabPageInfo pageinfo = paneinfo.PageList[pageindex];

                                // Each saved page is rebuilt from its Keyword, which createView
                                // set to the view name; an instance is attached only when that
                                // keyword still matches a view registered on the form.
                                SDockTabPage page = createView(pageinfo.Keyword);
                                if (page != null)
                                {
                                    pageinfo.SetInstance(page);
                                }
                            }
                        }
                        sDockBay.LoadFrom(cfg, false);
                    }
                }
            }
            else
            {
                // The panes and each pane's controls are copied to arrays before tabs are removed,
                // so removing tabs does not modify the collection being enumerated.
                SDockPane[] panes = new SDockPane[sDockBay.Panes.Count];
                sDockBay.Panes.CopyTo(panes, 0);
                foreach (SDockPane p in panes)
                {
                    Control[] controls = new Control[p.Controls.Count];
                    p.Controls.CopyTo(controls, 0);
                    foreach (Control c in controls)
                    {
                        if (c is SDockTabPage)
                        {
                            sDockBay.Panes[p.Name].Remove(c as SDockTabPage);
                        }
                    }
                }
            }
            // The name is set only after loading, so the next switch saves this layout under it.
            this._perspectiveName = name;

            sDockBay.EndUpdate();
        }

        /// <summary>
        /// Takes a snapshot of the bay's current layout, writes it as SOAP into memory, and stores
        /// the text in the profile; showPerspective reads it back as UTF-8 bytes.
        /// </summary>
        public void savePerspective(string name)
        {
            using(SDockBayConfig cfg = new SDockBayConfig(this.sDockBay))
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    cfg.WriteToSoap(mem);
                    // Writing leaves the position at the end, so without rewinding ReadToEnd would
                    // return an empty string.
                    mem.Seek(0, SeekOrigin.Begin);
                    using (StreamReader sr = new StreamReader(mem))
                    {
                        Cache.Profile.setPerspectiveConfig(name, sr.ReadToEnd());
                    }
                }
            }
        }

        /// <summary>
        /// A view is added only once: if any pane already has a tab with this key, nothing changes;
        /// otherwise the new tab goes into MainPane.
        /// </summary>
        public void addView(string viewName)
        {
            foreach (SDockPane p in sDockBay.Panes)
            {
                if (p != null)
                {
                    if (p.ContainsKey(viewName))
                    {
                        return;
                    }
                }
            }

            sDockBay.MainPane.Controls.Add(createView(viewName));
        }

        /// <summary>
        /// Returns null for a name that is not in form.Views. Otherwise it wraps the view control
        /// in a new tab whose Name, Text and Keyword are all the view's ViewName; the keyword is
        /// what a saved layout records and passes back here.
        /// </summary>
        private SDockTabPage createView(string viewName)
        {
            PerspectiveForm form = this.Tag as PerspectiveForm;
            if (!form.Views.ContainsKey(viewName)) return null;
            IView v1 = form.Views[viewName];

            SDockTabPage page = new SDockTabPage();
            page.Name = v1.ViewName;
            page.Text = v1.ViewName;
            page.Keyword = v1.ViewName;
            page.Controls.Add(v1 as Control);

            return page;
        }

        /// <summary>
        /// The tab is disposed after closing, and disposing a control also disposes its children,
        /// so the hosted views are detached first and can be placed in a new tab by createView
        /// later.
        /// </summary>
        private void sDockBay_BeforeCloseTabPage(object sender, BeforeCloseTabPageEventArgs e)
        {
            foreach (SDockTabPage p in e.Tab)
            {
                p.Controls.Clear();
            }
            e.Cancel = false;
            e.DoDispose = true;
        }

        /// <summary>
        /// For each data item, puts its rows into the context as "&lt;item&gt;List" and rewrites
        /// column references to positional names in DispCol order. For example, item "emp" with
        /// DispCol Name, Age turns "${emp.Name}" into "${emp.column0}" and "${emp.Age}" into
        /// "${emp.column1}". Only the braced form is rewritten.
        /// </summary>
        public bool templateAnalyzer(string name, string template)
        {
            Velocity.Init();
            VelocityContext context = new VelocityContext();
            foreach (string itemName in Cache.Item.Keys)
            {
                DBAccessor db = new DBAccessor();
                db.initialize(Cache.Item[itemName]);
                context.Put(itemName + "List", db.Rows);

                int i = 0;
                foreach (string str in db.DispCol)
                {
                    template = template.Replace("${" + itemName + "." + str + "}", "${" + itemName + ".column" + (i++) + "}");
                }
            }
            // Each function is exposed under its FncName so the template can call its methods.
            foreach (IFunction f in Cache.Function)
            {
                context.Put(f.FncName, f);
            }
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    Velocity.Evaluate(context, sw, name, template);
                    // The evaluated text reaches callers only through ConsoleWrite, with the
                    // template name as the first argument.
                    this._ConsoleWrite(this, new ConsoleWriteEventArg(name, sw.GetStringBuilder().ToString()));
                }
                // Returns true on success; the four caught exception types show a warning dialog
                // and return false, and any other exception propagates.
                return true;
            }
            catch (MethodInvocationException e)
            {
                MessageBox.Show("テンプレートの解析時にエラーが発生しました。 \n\n" + e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (ResourceNotFoundException)
            {
                MessageBox.Show("テンプレートファイルが見つかりませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (ParseErrorException e2)
            {
                MessageBox.Show("テンプレートの解析時にエラーが発生しました。 \nアイテム名や変数名が正しいか確認して下さい。\n\n" + e2.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (NullReferenceException e3)
            {
                MessageBox.Show("テンプレートの解析時にエラーが発生しました。 \n\n" + e3.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        //テンプレートの解析時に呼ばれる
        private ConsoleWriteEventHandler _ConsoleWrite;
        /// <summary>
        /// The Synchronized accessors lock on this instance, so concurrent subscribe and
        /// unsubscribe calls do not lose handlers.
        /// </summary>
        public event ConsoleWriteEventHandler ConsoleWrite
        {
          [MethodImpl(MethodImplOptions.Synchronized)]
          add { this._ConsoleWrite += value; }
          [MethodImpl(MethodImplOptions.Synchronized)]
          remove { this._ConsoleWrite -= value; }
        }

        //Itemが変更された時に呼ばれる
        private ItemChangeEventHandler _ItemChange;
        public event ItemChangeEventHandler ItemChange
        {
          [MethodImpl(MethodImplOptions.Synchronized)]
          add { this._ItemChange += value; }
          [MethodImpl(MethodImplOptions.Synchronized)]
          remove { this._ItemChange -= value; }
        }


        public void addFunction(Addin.Interfaces.IFunction function)
        {
            Cache.Function.Add(function);
        }

        /// <summary>
        /// Replacing an existing name raises ItemChange twice: first with a null source for the
        /// removal, then with the new source; a new name raises it once.
        /// </summary>
        public void addItem(string name, Addin.Interfaces.IDBSource Idb)
        {
            if (Cache.Item.ContainsKey(name))
            {
                Cache.Item.Remove(name);
                if (_ItemChange != null) _ItemChange(this, new ItemChangeEventArg(name, null));
            }
            Cache.Item.Add(name, Idb);
            if (_ItemChange != null) _ItemChange(this, new ItemChangeEventArg(name, Idb));
        }

        public void addToolStrip(ToolStrip ts)
        {
            PerspectiveForm form = this.Tag as PerspectiveForm;
            // The strip is placed at a fixed point inside the form's top tool strip panel.
            ts.Location = new Point(260, 30);
            form.tsContainer.TopToolStripPanel.Controls.Add(ts);
        }

        public List<IItem> IItemViews
        {
            get
            {
                PerspectiveForm form = this.Tag as PerspectiveForm;
                return form.ItemViews;
            }
        }

        //固定表示
        public void addControl(Control col)
        {
            //dockpaneにすでにviewがあれば戻す
            foreach (SDockPane p in sDockBay.Panes)
            {
                // The same duplicate check as addView, keyed on the control's Name, so a control
                // already shown in any pane is not added again.
                if (p != null)
                {
                    if (p.ContainsKey(col.Name))
                    {
                        return;
                    }
                }
            }
            //addview
            SDockTabPage page = new SDockTabPage();
            page.Name = col.Name;
            page.Text = col.Name;
            page.Keyword = col.Name;
            page.Controls.Add(col);
            // Unlike addView, any control is placed directly in MainPane without a lookup in the
            // form's Views.
            sDockBay.MainPane.Controls.Add(page);
        }
    }
}
