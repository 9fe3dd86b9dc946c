/*
 * Tests the static trace-to-file logger by driving it through Trace.WriteLine or a listener
 * instance, then reading back the day's log file or the lines a registered log-file listener
 * received. The constructor and Dispose bracket every test. Before it, the listener is stopped and
 * pointed at a fresh temporary folder with the prefix LogTest; after it, the listener is stopped
 * again and the folder deleted. Several tests change Trace.Listeners, the static log-file listener
 * list or a private field, and restore them in finally blocks, because that state outlives the
 * test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.Interfaces.Log;
using TordeRio.Dix.Log;
using Xunit;

// The trace listener, its folder, prefix and listener list are process-wide (static), and Program.Run
// starts the listener too: the test classes must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelveRix.Tests
{
    public class LogTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder. The trailing separator matters
        /// because expected names are built by plain concatenation, as in dir +
        /// "LogTest2024.03.07.log".
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "LogTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public LogTests()
        {
            // The listener is stopped before its folder and prefix change, so the new settings
            // apply to a fresh start.
            DixTraceListener.Stop();
            DixTraceListener.LogDirectory = dir;
            DixTraceListener.LogFilePrefix = "LogTest";
        }

        public void Dispose()
        {
            DixTraceListener.Stop();
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Records each line exactly as handed on, including the time stamp, bracketed context and
        /// CRLF that the listener adds.
        /// </summary>
        private class Sink : ILogFileListener
        {
            public readonly List<string> Lines = new List<string>();

            public void WriteLine(string line)
            {
                Lines.Add(line);
            }
        }

        [Fact]
        public void RunWritesTraceToPrefixedDailyFileInLoggingFolder()
        {
            // The -loggingfolder argument sends the log into dir under the prefix TelveRix rather
            // than the constructor's LogTest. The test expects exit code 0 when
            // -testtelverixreturncode=0 is passed.
            Assert.Equal(0, Program.Run(new[] { "-loggingfolder=" + dir, "-testtelverixreturncode=0" }));
            // Stopped so the file is closed and complete before it is read.
            DixTraceListener.Stop();

            // The file name is the prefix, the local date as yyyy.MM.dd, then .log.
            string file = Path.Combine(dir, "TelveRix" + DateTime.Now.ToString("yyyy.MM.dd") + ".log");
            string[] lines = File.ReadAllLines(file);
            // The first line of a new file is a Creationdate header. The started line ends with
            // the arguments joined by single spaces.
            Assert.Contains("Creationdate: ", lines[0]);
            Assert.Contains(lines, l => l.Contains("TelveRix: TelveRix ") && l.EndsWith("started: -loggingfolder=" + dir + " -testtelverixreturncode=0"));
        }

        [Fact]
        public void LogFileIsNamedByDayAndRollsOverAtDayChange()
        {
            // A time at 23:59 still maps to its own day's file, under the folder and prefix set in
            // the constructor.
            Assert.Equal(dir + "LogTest2024.03.07.log", DixTraceListener.GetLogFileName(new DateTime(2024, 3, 7, 23, 59, 0)));

            string today = DixTraceListener.GetLogFileName(DateTime.Now);
            using (DixTraceListener listener = new DixTraceListener("test"))
            {
                listener.WriteLine("first");
                // The first write opens today's file, which becomes the current one.
                Assert.Equal(today, DixTraceListener.CurrentLogFile);
                // The open writer keeps the removed file; only a new writer creates it again.
                File.Delete(today);
                // CurrentTime is a private instance field. Setting it to yesterday makes the next
                // write see a day change, so a new writer is opened on today's path instead of
                // writing into the deleted file.
                typeof(DixTraceListener).GetField("CurrentTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, DateTime.Now.AddDays(-1));
                listener.WriteLine("second");
                listener.Close();
            }

            // The recreated file holds two lines, a header dated today and 'second'. 'first' went
            // to the deleted file and is gone.
            string[] lines = File.ReadAllLines(today);
            Assert.Equal(2, lines.Length);
            Assert.Contains("Creationdate: " + DateTime.Now.ToString("yyyy.MM.dd"), lines[0]);
            Assert.EndsWith("] second", lines[1]);
        }

        [Fact]
        public void LinesFanOutToRegisteredListenersOnly()
        {
            Sink sink = new Sink();
            using (DixTraceListener listener = new DixTraceListener("test"))
            {
                // The listener list is static, so the sink is removed in finally; otherwise it
                // would keep receiving lines in later tests.
                DixTraceListener.AddLogFileListener(sink);
                try
                {
                    // This first write opens the file, so the sink gets the Creationdate header
                    // before the line itself.
                    listener.WriteLine("to sink");
                }
                finally
                {
                    DixTraceListener.RemoveLogFileListener(sink);
                }
                // Written after removal, this line must not reach the sink.
                listener.WriteLine("not to sink");
                listener.Close();
            }

            Assert.Equal(2, sink.Lines.Count);
            // The header also carries a time stamp and bracketed context, so only the text after
            // '] ' is checked.
            Assert.StartsWith("Creationdate: ", sink.Lines[0].Substring(sink.Lines[0].IndexOf("] ") + 2));
            // The format is hh:mm:ss:fff, the context in brackets, the message, then CRLF.
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d\d\d \[[^]]+\] to sink\r\n$", sink.Lines[1]);
            // Once the last listener is removed, the list is expected to be null, not empty.
            Assert.Null(DixTraceListener.LogFileListeners);
        }

        /// <summary>
        /// Counts the lines traced; past 20 it throws, which ends a loop through Trace.
        /// </summary>
        private class TraceCounter : TraceListener
        {
            /// <summary>
            /// Reset by the test before each step it measures.
            /// </summary>
            public int Lines;

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                if (++Lines > 20)
                {
                    throw new InvalidOperationException("traced in a loop");
                }
            }
        }

        /// <summary>
        /// Throws on every line, to check how the listener copes with a failing log-file listener.
        /// </summary>
        private class FailingSink : ILogFileListener
        {
            public void WriteLine(string line)
            {
                throw new InvalidOperationException("sink fails");
            }
        }

        [Fact]
        public void AFailingListenerOrLogFolderIsNotTracedInALoop()
        {
            TraceCounter counter = new TraceCounter();
            FailingSink sink = new FailingSink();
            // Inserted first so it sees every trace line, including any report the file listener
            // traces about its own failure.
            Trace.Listeners.Insert(0, counter);
            try
            {
                DixTraceListener.Start();
                // Writing once before the sink is added opens the file, so the header never
                // reaches the failing sink.
                Trace.WriteLine("opens the file");
                DixTraceListener.AddLogFileListener(sink);
                counter.Lines = 0;
                // If the exception report were passed back to the sink, it would throw again and
                // soon exceed the counter's limit of 20.
                Trace.WriteLine("to a failing sink");
                // the line, then the sink's exception once
                Assert.Equal(2, counter.Lines);

                // a log folder that can't be created: the listener stops
                DixTraceListener.Stop();
                DixTraceListener.LogDirectory = "/sys/LogTests/";
                DixTraceListener.Start();
                counter.Lines = 0;
                Trace.WriteLine("to no folder");
                // Only the line itself is counted; nothing further is traced about the folder that
                // cannot be created.
                Assert.Equal(1, counter.Lines);
            }
            finally
            {
                // Both shared lists are restored whatever happened, since they outlive the test.
                DixTraceListener.RemoveLogFileListener(sink);
                Trace.Listeners.Remove(counter);
            }
        }

        [Fact]
        public void LoggingResumesWhenIOExceptionsAreCleared()
        {
            // The folder must exist for the FileStream below to create the log file.
            Directory.CreateDirectory(dir);
            string file = DixTraceListener.GetLogFileName(DateTime.Now);
            DixTraceListener.Start();
            // FileShare.None keeps the listener from opening the file while this stream is held,
            // so that write fails with an IO error.
            using (new FileStream(file, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                Trace.WriteLine("while the file is locked");
            }
            // The next line is expected in the file only because the recorded IO errors are
            // cleared here.
            DixTraceListener.ClearIOExceptions();
            Trace.WriteLine("after clearing");
            DixTraceListener.Stop();

            // The file holds just this line: neither the locked write nor a Creationdate header is
            // expected.
            Assert.EndsWith("] after clearing", Assert.Single(File.ReadAllLines(file)));
        }

        [Fact]
        public void DixLogTagsContextAndEventTypeAndDumpsHex()
        {
            Sink sink = new Sink();
            DixTraceListener.Start();
            DixTraceListener.AddLogFileListener(sink);
            try
            {
                DixLog log = new DixLog();
                // The arguments are formatted and the event type is prefixed, giving 'Warning-disk
                // full'.
                log.WriteLine(DixLogEventType.Warning, "disk {0}", "full");
                // Dump returns the heading, then rows of an eight-digit hex offset, 16 hex columns
                // of three characters each, and the characters with '.' for unprintable ones.
                // Three bytes fill 9 of the 48 columns, hence 39 spaces of padding.
                string dump = log.Dump("bytes of {0}", new byte[] { 0x41, 0x00, 0x7E }, "x");
                Assert.Equal("bytes of x\r\n00000000  41 00 7E " + new string(' ', 39) + " A.~\r\n", dump);
            }
            finally
            {
                DixTraceListener.RemoveLogFileListener(sink);
            }

            // A fresh DixLog gives the same Context, so it builds the expected prefix.
            string context = new DixLog().Context;
            // The last two lines are checked because the header and earlier lines come first.
            Assert.EndsWith("] " + context + ": Warning-disk full\r\n", sink.Lines[sink.Lines.Count - 2]);
            Assert.EndsWith("] " + context + ": bytes of x\r\n00000000  41 00 7E " + new string(' ', 39) + " A.~\r\n", sink.Lines[sink.Lines.Count - 1]);
        }

        [Fact]
        public void ViewerShowsLinesTracedAfterItOpened()
        {
            DixTraceListener.Start();
            // The name passed becomes the caption 'Log of LogTests' and is also the category
            // traced below.
            LogViewerForm.ShowViewer("LogTests");
            LogViewerForm viewer = LogViewerForm.GetViewer();
            try
            {
                TextBox log = (TextBox)viewer.Controls.Find("tbLog", true)[0];
                Trace.WriteLine("seen in the viewer", "LogTests");
                // The text need not change at once, so Windows messages are pumped up to 50 times,
                // 50 ms apart, about 2.5 s in all.
                for (int i = 0; i < 50 && !log.Text.Contains("seen in the viewer"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Contains("LogTests: seen in the viewer", log.Text);
                Assert.Equal("Log of LogTests", viewer.Text);
            }
            finally
            {
                viewer.Close();
            }
            // Closing the viewer is expected to remove its log-file listener, leaving the list
            // null.
            Assert.Null(DixTraceListener.LogFileListeners);
        }
    }
}
