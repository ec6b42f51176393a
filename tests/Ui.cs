/*
 * Helpers that let xUnit tests drive WinForms windows one test at a time, since parallel runs are
 * off for the assembly. Ui.Run executes a test body on a background STA thread and rethrows any
 * exception it raised on the calling thread. Inside that body, Get, Click and Link reach private
 * controls by reflection, and WaitFor pumps messages until a condition holds. Xls, ReadSheet and
 * Text write and read .xls files in fresh temp folders. Dialogs checks Application.OpenForms on a
 * Forms timer, which ticks only while its thread pumps messages, for example in WaitFor or a modal
 * loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Valreno.Client.Sys.Common;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Valreno.Assets.Client.Tools.Tests
{
    /// <summary>Runs a window test on its own STA thread, and reaches the windows' controls and files.</summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
            });
            // Background, so a thread stuck in a dialog does not keep the test process alive after
            // the timeout.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // After 90 seconds the test fails while the thread keeps running.
            if (!thread.Join(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("a window test did not finish: a dialog stayed open");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            // GetField with these flags does not return private fields declared in base classes,
            // so the loop climbs the hierarchy. If no class declares the field, type becomes null
            // and the next GetField throws NullReferenceException.
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        public static void Link(object owner, string link)
        {
            LinkLabel label = Get<LinkLabel>(owner, link);
            // Calls the protected OnLinkClicked with the first link, raising LinkClicked as a
            // click would. The label needs at least one link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
        }

        /// <summary>Pumps messages until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("the window never got ready");
                // DoEvents lets the window, and any Dialogs timer on this thread, handle messages
                // between checks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Writes an .xls in a new folder: one object[] a row from row 1, null for an empty cell.</summary>
        public static string Xls(string name, params object[][] rows)
        {
            string path = Path.Combine(NewFolder(), name);
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Only a double becomes a numeric cell. An int 2 is written as the text "2",
                    // and a null leaves no cell. rows[0] lands on sheet row 1, so { "Id", 2.0 }
                    // gives A1 = "Id" and B1 = 2.
                    if (rows[r][c] is double)
                        row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null)
                        row.CreateCell(c).SetCellValue(rows[r][c].ToString());
                }
            }
            using (FileStream stream = File.Create(path))
                book.Write(stream);
            return path;
        }

        public static ISheet ReadSheet(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return new HSSFWorkbook(stream).GetSheetAt(0);
        }

        public static string Text(ISheet sheet, int row, int column)
        {
            // Row and column are 1-based: Text(sheet, 1, 2) reads GetRow(0).GetCell(1), which is
            // B1. A missing row or cell yields null.
            ICell cell = sheet.GetRow(row - 1) == null ? null : sheet.GetRow(row - 1).GetCell(column - 1);
            return cell == null ? null : cell.ToString();
        }

        public static string NewFolder()
        {
            // The "N" GUID format gives a new folder name on each call. Nothing here deletes the
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "tools-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// Answers the dialogs that open while it lives: each message box is recorded and closed with the
    /// result reply gives for its text (OK without a reply); any other new window but a WaitingForm is
    /// handed to onForm until onForm returns true. onForm runs outside the timer's tick, since a timer
    /// does not tick again while its own tick waits on a dialog.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Holds forms already handled and forms open at construction, so each form is handled at
        /// most once.
        /// </summary>
        private readonly HashSet<Form> m_done = new HashSet<Form>();
        private readonly Func<string, DialogResult> m_reply;
        private readonly Func<Form, bool> m_onForm;

        public readonly List<string> Messages = new List<string>();

        public Dialogs(Func<string, DialogResult> reply = null, Func<Form, bool> onForm = null)
        {
            m_reply = reply;
            m_onForm = onForm;
            foreach (Form form in Application.OpenForms)
                m_done.Add(form);
            m_timer.Interval = 50;
            m_timer.Tick += Tick;
            m_timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Invisible forms are skipped without being marked, so they are looked at again
                // once they are shown.
                if (m_done.Contains(form) || !form.Visible || form is WaitingForm)
                    continue;
                m_done.Add(form);
                // A form counts as a message box only if its type has a non-public instance field
                // named msgbox_text.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    string message = (string)text.GetValue(form);
                    Messages.Add(message);
                    // Setting DialogResult closes a modal form.
                    form.DialogResult = m_reply == null ? DialogResult.OK : m_reply(message);
                }
                else if (m_onForm == null)
                    m_done.Remove(form);
                else
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        // A false return unmarks the form, and it is offered again on the next
                        // tick.
                        if (!m_onForm(form))
                            m_done.Remove(form);
                    }));
            }
        }

        public void Dispose()
        {
            // Stops polling but closes none of the forms.
            m_timer.Dispose();
        }
    }
}
