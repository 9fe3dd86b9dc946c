/*
 * Shows trace output in a single window. The static ShowViewer methods create one shared form,
 * which registers itself with DixTraceListener on Load and, on Closed, unregisters and clears the
 * shared reference. Lines arrive through ILogFileListener.WriteLine, which only enqueues them
 * under a lock on the form, and a Windows Forms timer on the UI thread drains the queue into the
 * text box. The queue is capped, so the oldest lines are dropped while display is paused or
 * falling behind. Once closing starts, both the writer and the timer skip their work.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Log
{

    /// <summary>
    /// Display log messages in Windowsform.
    /// Used by DixTrace.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class LogViewerForm : System.Windows.Forms.Form, ILogFileListener
    {
        private string applicationName = "";
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the single viewer. It is null until the viewer is first shown or fetched, and null
        /// again after the form closes, so the next ShowViewer creates a new one.
        /// </summary>
        private static LogViewerForm m_pThis = null;
        private Queue<string> MessageFifo = new Queue<string>();
        /// <summary>
        /// Caps the queue: the 16385th pending line pushes out the oldest, keeping 16384.
        /// </summary>
        private int MaxLineCount = 16384;
        private System.Windows.Forms.TabPage pageLogFile;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TextBox tbLog;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnShowLogFile;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox chkStop;
        private System.Windows.Forms.Label lblQueueStatus;

        private static ArrayList m_pMessageArray;

        /// <summary>
        /// Protected, so instances come only from ShowViewer or GetViewer. The designer's
        /// placeholder text is cleared here.
        /// </summary>
        protected LogViewerForm(string applicationName)
        {
           
            this.applicationName = applicationName;
            InitializeComponent();
            if (applicationName.Length > 0)
            {
                Text = "Log of " + applicationName;
            }
            tbLog.Text = "";
            lblQueueStatus.Text = "";
        }

        /// <summary>
        /// Set by both Closing and Dispose, so WriteLine and the timer stop touching the queue and
        /// controls during shutdown.
        /// </summary>
        private bool IsClosing = false;
        protected override void Dispose(bool disposing)
        {
            IsClosing = true;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// tbLog.MaxLength of 32768 sets the clear threshold in AppendTextBoxInfo. timer1 starts
        /// enabled with the default 100 ms interval, so draining begins as soon as the form exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pageLogFile = new System.Windows.Forms.TabPage();
            this.lblQueueStatus = new System.Windows.Forms.Label();
            this.chkStop = new System.Windows.Forms.CheckBox();
            this.btnShowLogFile = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pageLogFile.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageLogFile
            // 
            this.pageLogFile.Controls.Add(this.lblQueueStatus);
            this.pageLogFile.Controls.Add(this.chkStop);
            this.pageLogFile.Controls.Add(this.btnShowLogFile);
            this.pageLogFile.Controls.Add(this.btnClear);
            this.pageLogFile.Controls.Add(this.tbLog);
            this.pageLogFile.Location = new System.Drawing.Point(4, 22);
            this.pageLogFile.Name = "pageLogFile";
            this.pageLogFile.Size = new System.Drawing.Size(886, 742);
            this.pageLogFile.TabIndex = 3;
            this.pageLogFile.Text = "Log";
            // 
            // lblQueueStatus
            // 
            this.lblQueueStatus.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblQueueStatus.AutoSize = true;
            this.lblQueueStatus.Location = new System.Drawing.Point(863, 7);
            this.lblQueueStatus.Name = "lblQueueStatus";
            this.lblQueueStatus.Size = new System.Drawing.Size(13, 13);
            this.lblQueueStatus.TabIndex = 4;
            this.lblQueueStatus.Text = "o";
            // 
            // chkStop
            // 
            this.chkStop.AutoSize = true;
            this.chkStop.Location = new System.Drawing.Point(9, 7);
            this.chkStop.Name = "chkStop";
            this.chkStop.Size = new System.Drawing.Size(48, 17);
            this.chkStop.TabIndex = 3;
            this.chkStop.Text = "Stop";
            this.chkStop.UseVisualStyleBackColor = true;
            // 
            // btnShowLogFile
            // 
            this.btnShowLogFile.Location = new System.Drawing.Point(157, 3);
            this.btnShowLogFile.Name = "btnShowLogFile";
            this.btnShowLogFile.Size = new System.Drawing.Size(86, 23);
            this.btnShowLogFile.TabIndex = 2;
            this.btnShowLogFile.Text = "Show Log File";
            this.btnShowLogFile.Click += new System.EventHandler(this.btnShowLogFile_Click_1);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(65, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(86, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click_1);
            // 
            // tbLog
            // 
            this.tbLog.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tbLog.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLog.Location = new System.Drawing.Point(4, 30);
            this.tbLog.MaxLength = 32768;
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbLog.Size = new System.Drawing.Size(876, 706);
            this.tbLog.TabIndex = 0;
            this.tbLog.Text = "Miiiiiiiiio\r\n123456789";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.pageLogFile);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(894, 768);
            this.tabControl1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick_1);
            // 
            // LogViewerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(894, 768);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "LogViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Test / Debug";
            this.Load += new System.EventHandler(this.LogViewerForm_Load);
            this.Closed += new System.EventHandler(this.LogViewerForm_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LogViewerForm_Closing);
            this.pageLogFile.ResumeLayout(false);
            this.pageLogFile.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private static void CreateArray()
        {
            if (m_pMessageArray == null)
            {
                m_pMessageArray = new ArrayList();
            }

        }

        /// <summary>
        /// Show viewer.
        /// </summary>
        public static void ShowViewer()
        {
            sShowDebugWindow("");
        }

        /// <summary>
        /// Show viewer.
        /// </summary>
        public static void ShowViewer(string applicationName)
        {
            sShowDebugWindow(applicationName);
        }

        /// <summary>
        /// Position viewer on screen at X, Y with Width and Height.
        /// </summary>
        public static void ShowViewer(string applicationName, int x, int y, int w, int h)
        {
            sShowDebugWindow(applicationName, x, y, w, h);
        }

        /// <summary>
        /// Return viewer object.
        /// </summary>
        public static LogViewerForm GetViewer()
        {
            // Creates the form without showing it, so Load does not run and the form is not
            // registered as a listener. A later ShowViewer call then finds it non-null and does
            // not show it either.
            if (m_pThis == null)
            {
                m_pThis = new LogViewerForm("");
            }
            return m_pThis;
        }

        /// <summary>
        /// An existing viewer is only moved and resized, and it keeps the title from its first
        /// creation.
        /// </summary>
        private static void sShowDebugWindow(string applicationName, int x, int y, int w, int h)
        {
            if (m_pThis == null)
            {
                m_pThis = new LogViewerForm(applicationName);
                m_pThis.Location = new System.Drawing.Point(x,y);
                m_pThis.Size = new System.Drawing.Size(w,h);
                m_pThis.Show();
            }
            else
            {
                m_pThis.Location = new System.Drawing.Point(x, y);
                m_pThis.Size = new System.Drawing.Size(w, h);
            }
        }

        /// <summary>
        /// Create viewer object and show it on screen.
        /// </summary>
        /// <param name="applicationName"></param>
        public static void sShowDebugWindow(string applicationName)
        {
            // Does nothing when a viewer already exists, so a different applicationName is
            // ignored.
            if (m_pThis == null)
            {
                m_pThis = new LogViewerForm(applicationName);
                m_pThis.Show();
            }
        }

        private void LogViewerForm_Closed(object sender, System.EventArgs e)
        {
            // Unregisters before clearing m_pThis, so the listener stops sending lines to a form
            // that is gone.
            DixTraceListener.RemoveLogFileListener(this);
            m_pThis = null;
        }

        private void LogViewerForm_Load(object sender, System.EventArgs e)
        {
            CreateArray();
            DixTraceListener.AddLogFileListener(this);
        }
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            m_pMessageArray = null;
        }

        private void btnDeleteLogFile_Click(object sender, System.EventArgs e)
        {
            DixTraceListener.DeleteFile();
        }

        private void btnStartLog_Click(object sender, System.EventArgs e)
        {
            DixTraceListener.Start();
        }

        private void btnStopLog_Click(object sender, System.EventArgs e)
        {
            DixTraceListener.Stop();
        }

        private void btnClear_Click_1(object sender, System.EventArgs e)
        {
            tbLog.Clear();
        }

        private void AppendTextBoxInfo(string msg)
        {
            // Clears the whole box once it comes within 100 characters of MaxLength (at 32668
            // characters), so earlier output is discarded rather than trimmed. Lines are appended
            // as given, with no line break added.
            if (tbLog.TextLength >= tbLog.MaxLength - 100) tbLog.Clear();
            tbLog.AppendText(msg);
        }

        void ILogFileListener.WriteLine(string line)
        {
            if (IsClosing)
            {
                return;
            }
            // Takes the same lock that timer1_Tick_1 holds while draining.
            lock (this)
            {
                MessageFifo.Enqueue(line);
                if (MessageFifo.Count > MaxLineCount)
                {
                    MessageFifo.Dequeue();
                }
            }
        }

        private void LogViewerForm_Closing(object sender, CancelEventArgs e)
        {
            IsClosing = true;
        }

        private void btnShowLogFile_Click_1(object sender, EventArgs e)
        {
            if (DixTraceListener.ShowLogFile() == false)
            {
                MessageBox.Show("Log file not found!");
            }
        }

        private void timer1_Tick_1(object sender, EventArgs e)
        {
            if (IsClosing)
            {
                return;
            }
            lock (this)
            {
                // indicate for queued data
                if (MessageFifo.Count > 0)
                {
                    // "o" marks pending lines and stays visible while Stop is checked.
                    lblQueueStatus.Text = "o";
                }
                // While paused, lines keep queueing up to MaxLineCount and appear once Stop is
                // cleared.
                if (chkStop.Checked)
                {
                    // stop showing text in the gui
                    return;
                }
                // Drains every queued line in one tick while holding the lock, so writers wait
                // until the box is updated.
                while (MessageFifo.Count > 0)
                {
                    AppendTextBoxInfo(MessageFifo.Dequeue());
                }
                if (MessageFifo.Count == 0)
                {
                    lblQueueStatus.Text = "";
                }
            }

        }
    }
}
