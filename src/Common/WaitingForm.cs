/*
 * Shows a small fixed dialog with a centred message, runs a piece of work on the UI thread once
 * the dialog is shown, then ends the dialog. OnShown paints the label first, runs the work and
 * stores any exception it throws. After the modal loop returns, the hiding ShowDialog rethrows
 * that exception with its original stack trace. Because the work runs on the UI thread, the window
 * gets no messages until the work returns.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Valreno.Client.Sys.Common
{
    /// <summary>
    /// 等待窗体：显示提示文字，窗体显示后在界面线程上执行工作，工作返回后关闭
    /// </summary>
    public class WaitingForm : Form
    {
        /// <summary>
        /// 要执行的工作
        /// </summary>
        public delegate void WorkDelegate();

        private WorkDelegate m_work;
        private Label label_Tip;
        private ExceptionDispatchInfo m_error;

        public WaitingForm(WorkDelegate work)
        {
            m_work = work;
            label_Tip = new Label();
            label_Tip.Dock = DockStyle.Fill;
            label_Tip.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label_Tip);
            ClientSize = new Size(360, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = CommonMessage.MessageBoxTitle_Message;
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string TipText
        {
            get { return label_Tip.Text; }
            set { label_Tip.Text = value; }
        }

        /// <summary>
        /// 显示窗体并执行工作；工作抛出的异常在窗体关闭后交给调用者
        /// </summary>
        public new DialogResult ShowDialog()
        {
            DialogResult result = base.ShowDialog();
            if (m_error != null)
                m_error.Throw();
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Refresh paints the tip text now, because the work below blocks the message loop.
            Refresh();
            try
            {
                m_work();
            }
            catch (Exception ex)
            {
                m_error = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                // Ends the modal loop; Close() from here left the form open under Mono after a nested message box
                DialogResult = DialogResult.OK;
            }
        }
    }
}
