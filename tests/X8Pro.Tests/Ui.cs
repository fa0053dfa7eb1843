namespace X8Pro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal static class Ui
    {
        /// <summary>
        /// Settings are written through a throw-away Form1, so the next form built reads them.
        /// </summary>
        public static void Setting(string stringname, string stringvalue)
        {
            using (Form1 form = new Form1())
            {
                form.SaveAppSetting(stringname, stringvalue);
            }
        }

        // A new Form1, shown so that its Load runs (loading stringlastfile, else the defaults), as Program.Main starts it.
        public static Form1 Start(string stringlastfile = "")
        {
            Setting("LastFile", stringlastfile);
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Form form, string stringname) where T : Control
        {
            // Searches nested containers as well. No match throws at index 0 instead of returning
            // null.
            return (T)form.Controls.Find(stringname, true)[0];
        }

        public static ToolStripMenuItem Menu(Form form, string stringmenu, string stringitem)
        {
            // Only top-level menus and their direct items are searched. Texts must match exactly,
            // mnemonic ampersand included.
            foreach (ToolStripMenuItem item in form.MainMenuStrip.Items)
            {
                if (item.Text == stringmenu)
                {
                    foreach (ToolStripItem subitem in item.DropDownItems)
                    {
                        if (subitem.Text == stringitem)
                        {
                            return (ToolStripMenuItem)subitem;
                        }
                    }
                }
            }
            throw new ArgumentException(stringmenu + " > " + stringitem);
        }

        // Runs the action; every modal box it opens is looked at, answered and closed. Returns their captions.
        public static List<string> Answer(Action action, DialogResult answer, Action<Form> look = null)
        {
            List<string> captions = new List<string>();
            List<Form> boxes = new List<Form>();
            // This is the Windows Forms timer. A modal box's own message loop keeps pumping its
            // ticks while action is blocked inside ShowDialog.
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        // Each box is handled once, and the captions come out in the order the
                        // boxes opened.
                        if (box.Modal && !boxes.Contains(box))
                        {
                            boxes.Add(box);
                            captions.Add(box.Text);
                            if (look != null)
                            {
                                // look runs before the answer, while the box and its controls are
                                // still open.
                                look(box);
                            }
                            box.DialogResult = answer;
                            // Setting DialogResult closes the box and changes OpenForms, so
                            // enumeration stops here. At most one box is handled per 50 ms tick.
                            break;
                        }
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return captions;
        }
    }
}
