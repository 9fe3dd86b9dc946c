/*
 * Measures elapsed time with the Windows high-resolution performance counter. Time stamps are raw
 * counter units, which are divided by the counter frequency to give seconds. The constructor
 * starts timing and keeps that first start as a fixed reference, so SecondsDurationSinceNew keeps
 * growing across later Start and Stop calls. TraceEachSecond and TraceEachNSecond collect the min,
 * max and mean of the current duration and emit one Trace line per interval. CheckPeriode restarts
 * the timer so it can drive a fixed-period loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PerformanceTimer {
        private long Frequency;
        private bool m_TraceToList;

        private long m_TimeAtNew;
        private long m_TimeAtStart;
        private long m_TimeAtStop;
        private bool m_Started;

        /// <summary>
        /// These sentinel values make the first sample replace both min and max. They are reset to
        /// the same values after each emitted line.
        /// </summary>
        private double min = Int32.MaxValue;
        private double max = Int32.MinValue;
        public ArrayList TraceList = new ArrayList();
        private double MeanTime = 0.0f;
        public string LogEvent = "PerformanceTimer";
        long MeanTimeCount = 0;
        int LastTraceListSecond = 0;
        public int TraceToListTimeInSeconds = 1;
        private double mean = 0.0f;
        private int meancount = 0;
        int LastTicks = Environment.TickCount;

        [DllImport("kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        [DllImport("kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        /// <summary>
        /// Throws Win32Exception when the performance counter is not available. Start must run
        /// before m_TimeAtNew is copied from the start time.
        /// </summary>
        public PerformanceTimer() {
            // Indicate that we have not yet begun our timing.
            m_TimeAtStart = 0;
            m_TimeAtStop = 0;

            // Ask if the performance counter is available
            if (!QueryPerformanceFrequency(out Frequency))
                throw new Win32Exception();

            // Start timing
            this.Start();
            m_TimeAtNew = m_TimeAtStart;
        }

        public bool TraceToList {
            get { return m_TraceToList; }
            set { m_TraceToList = value; }
        }

        public long TimeAtNew => m_TimeAtNew;

        public long TimeAtStart => m_TimeAtStart;

        public long TimeAtStop => m_TimeAtStop;

        public bool Started => m_Started;

        /// <summary>
        /// While running, this measures from the start to now. After Stop, the span between start
        /// and stop stays fixed until Start is called again.
        /// </summary>
        public double SecondsDuration {
            get {
                if (m_Started) {
                    long currentTime;
                    QueryPerformanceCounter(out currentTime);
                    return ((double)(currentTime - TimeAtStart)) / Frequency;
                }
                else
                    return ((double)(TimeAtStop - TimeAtStart)) / Frequency;
            }
        }

        public double SecondsDurationSinceNew {
            get {
                long currentTime;
                QueryPerformanceCounter(out currentTime);
                return ((double)(currentTime - TimeAtNew)) / Frequency;
            }
        }

        public double MilliSecondsDurationSinceNew => SecondsDurationSinceNew * 1000.0d;

        public double MilliSecondsDuration => SecondsDuration * 1000.0d;

        public double MinutesDuration => SecondsDuration / 60.0d;

        public void Start() {
            this.Start(0);
        }

        /// <summary>
        /// The offset is in counter units and is added to the start time. A negative offset moves
        /// the start back, so the measured duration begins partly elapsed.
        /// </summary>
        public void Start(long offset) {
            m_Started = true;
            QueryPerformanceCounter(out m_TimeAtStart);
            m_TimeAtStart += offset;
        }

        public void Stop() {
            QueryPerformanceCounter(out m_TimeAtStop);
            m_Started = false;
        }

        /// <summary>
        /// In list mode, lines are buffered and flushed once the whole seconds since construction
        /// exceed the last flush second plus TraceToListTimeInSeconds. With a value of 1, flushes
        /// happen at 2, 4, 6 seconds and so on. Each flush also writes the mean SecondsDuration of
        /// the Trace calls since the previous flush.
        /// </summary>
        public void Trace(string comment) {
            MeanTime += SecondsDuration;
            MeanTimeCount++;
            string str = string.Format("{0}, Time:{1}, Min:{2}, Max:{3}, Mean:{4} [sec]", comment, SecondsDuration.ToString("F6"), min.ToString("F6"), max.ToString("F6"), Mean.ToString("F6"));
            if (m_TraceToList) {
                TraceList.Add(str);
                int secondsSinceNew = (int)(MilliSecondsDurationSinceNew / 1000);
                if (secondsSinceNew > LastTraceListSecond + TraceToListTimeInSeconds) {
                    if (MeanTimeCount > 0) {
                        System.Diagnostics.Trace.WriteLine("MeanTime: " + (MeanTime / MeanTimeCount).ToString("F3"), LogEvent);
                    }
                    MeanTime = 0.0;
                    MeanTimeCount = 0;
                    LastTraceListSecond = secondsSinceNew;
                    foreach (string line in TraceList)
                        System.Diagnostics.Trace.WriteLine(line, LogEvent);
                    TraceList.Clear();
                }
            }
            else {
                System.Diagnostics.Trace.WriteLine(str, LogEvent);
            }
        }
        /// <summary>
        /// Returns the raw sum when no sample was taken, and that sum is 0 after a reset.
        /// </summary>
        private double Mean {
            get {
                if (meancount == 0)
                    return mean;
                return mean / (double)meancount;
            }
        }

        public void TraceEachSecond(string comment) {
            double diff = SecondsDuration;
            mean += diff;
            meancount++;
            if (diff > max)
                max = diff;
            if (diff < min)
                min = diff;
            int ticks = Environment.TickCount;
            if (ticks - LastTicks >= 1000) {
                LastTicks = ticks;
                this.Trace(comment);
                min = Int32.MaxValue;
                max = Int32.MinValue;
                mean = 0;
                meancount = 0;
            }
        }

        public void TraceEachNSecond(int n, string comment) {
            double diff = SecondsDuration;
            mean += diff;
            meancount++;
            if (diff > max)
                max = diff;
            if (diff < min)
                min = diff;
            int ticks = Environment.TickCount;
            if (ticks - LastTicks >= 1000 * n) {
                LastTicks = ticks;
                this.Trace(comment);
                min = Int32.MaxValue;
                max = Int32.MinValue;
                mean = 0;
                meancount = 0;
            }
        }

        /// <summary>
        /// With a frequency of 10,000,000 units per second, 30 ms gives 300,000 units, and a
        /// negative ms value gives a negative count.
        /// </summary>
        public long GetTimerUnitsFromMs(double ms) {
            return (long)((ms / 1000.0d) * Frequency);
        }

        public int TicksPeriode;

        /// <summary>
        /// Returns true once MilliSecondsDuration reaches TicksPeriode, which is in milliseconds,
        /// and restarts with the overshoot removed so the periods do not drift. With TicksPeriode
        /// 100 and 130 ms elapsed, r is -30 and the new start lies 30 ms in the past, so the next
        /// true comes 70 ms later. An overshoot of more than one period, such as 250 ms elapsed,
        /// sets r to 0 and starts fresh.
        /// </summary>
        public bool CheckPeriode() {
            double diff = MilliSecondsDuration;
            if (diff < TicksPeriode)
                return false;
            double r = TicksPeriode - diff;

            if (r > TicksPeriode || r < -TicksPeriode)
                r = 0;
            this.Start(this.GetTimerUnitsFromMs(r));
            return true;
        }

    }

}
