using System.Diagnostics;

namespace TordeRio.Dix.Tools.Buffer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class implements a ring (or circular) buffer.
    /// 
    /// It supports thread serialization and sequence numbering. 
    /// The difference to RingBufferBase is a time stamp.
    /// </summary>
    /// <typeparam name="T">Generic type of the buffer value.</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RingBuffer<T>
    {
        /// <summary>
        /// Underlying base buffer containing the values.
        /// </summary>
        protected RingBufferBase<T> Buffer;

        /// <summary>
        /// Sequence number.
        /// </summary>
        private uint nextTimeStamp;

        /// <summary>
        /// Time stamp delta.
        /// </summary>
        public int TimeStampDistanceInMilliseconds = 10;

        /// <summary>
        ///  Constructor.
        /// </summary>
        public RingBuffer()
        {
            // A thousand slots at the default 10 ms spacing cover ten seconds of values.
            this.SetLength(1000);
        }

        /// <summary>
        /// Set buffer length from seconds.
        /// </summary>
        /// <param name="secs">Seconds to be stored in the buffer.</param>
        public void SetLengthFromSeconds(int secs)
        {
            // Integer arithmetic: 60 seconds at 10 ms gives 60 * 1000 / 10 = 6000 slots. The
            // product overflows int once secs exceeds about 2.1 million, and a spacing of zero
            // throws.
            this.SetLength(secs * 1000 / this.TimeStampDistanceInMilliseconds);
        }

        /// <summary>
        /// Set length of the circular buffer.
        /// </summary>
        /// <param name="length">Length in units of <typeparamref name="T" />.</param>
        public void SetLength(int length)
        {
            // A new base buffer is created empty, but the sequence counter is kept, so time stamps
            // continue across a resize.
            this.Buffer = new RingBufferBase<T>(length);
        }

        /// <summary>
        /// Returns next to-be-added time stamp -1.
        /// </summary>
        /// <returns>Last allocated time stamp.</returns>
        public uint GetTimeStamp()
        {
            lock (this)
            {
                // Before the first Add this returns 0, the same value as after exactly one Add, so
                // callers cannot tell those two states apart.
                return (nextTimeStamp == 0 ? 0 : nextTimeStamp - 1);
            }
        }

        /// <summary>
        /// Add a new value to the buffer.
        /// </summary>
        /// <param name="val">Value of type T to be added.</param>
        /// <param name="timeStamp">Value of type int for time stamp information.</param>
        public void Add(T val, ref uint timeStamp)
        {
            lock (this)
            {
                this.Buffer.Add(val);
                // The caller receives the stamp of the value just stored; stamps start at 0 and
                // rise by one per Add.
                timeStamp = this.nextTimeStamp;
                ++this.nextTimeStamp;
            }
        }

        /// <summary>
        /// Return a time series history of values.
        /// </summary>
        /// <param name="tsFrom">Start time stamp.</param>
        /// <param name="tsTo">End time stamp.</param>
        /// <returns>List of value of type <typeparamref name="T" />.</returns>
        public List<T> GetValues(int tsFrom, int tsTo)
        {
            lock (this)
            {
                var list = new List<T>();
                if (tsFrom > tsTo)
                    return list;

                int buffCount = this.Buffer.Count;
                if (buffCount < 1)
                    return list;

                // Oldest stamp still held. Example: after 1500 adds into 1000 slots, stamps 500
                // through 1499 remain.
                int maxTsHistoryBackwards = unchecked((int)this.nextTimeStamp - buffCount);
                int maxTsHistoryForwards = unchecked((int)this.nextTimeStamp) - 1;
                if (tsFrom > maxTsHistoryForwards)
                    return list;  // requested future time series

                if (tsTo > maxTsHistoryForwards)
                    tsTo = maxTsHistoryForwards;

                if (tsFrom > maxTsHistoryForwards)
                    tsFrom = maxTsHistoryForwards;

                if (tsFrom < maxTsHistoryBackwards)
                    tsFrom = maxTsHistoryBackwards;

                // Reached only when the requested window falls wholly before the oldest value that
                // is still held.
                if (tsTo < tsFrom)
                    return list;  // what was there is gone!

                int maxIx = buffCount - 1;
                // Converts stamps to logical indexes, where 0 is the oldest value. In the
                // 1500/1000 example delta is 1499 - 999 = 500, so stamp 500 maps to index 0.
                int delta = maxTsHistoryForwards - maxIx;

                tsTo -= delta;
                tsFrom -= delta;

                for (int i = tsFrom; i <= tsTo; ++i)
                {
                    // After clamping this should never trigger; it guards the indexer against
                    // running out of range.
                    if (i < 0 || i > maxIx)
                        break;

                    list.Add(this.Buffer[i]);
                }

                return list;
            }
        }

        /// <summary>
        /// Indexer for a buffer value.
        /// </summary>
        /// <param name="ix">Value buffer index.</param>
        /// <returns>Value of type <typeparamref name="T"/>.</returns>
        public T this[int ix]
        {
            get
            {
                // The index here is a logical position (0 = oldest), not a time stamp.
                lock (this)
                {
                    return this.Buffer[ix];
                }
            }
        }

        /// <summary>
        /// Clear contents of this value buffer.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                this.Buffer.Clear();
                // Only Clear resets stamps; SetLength keeps counting.
                this.nextTimeStamp = 0;
            }
        }

        /// <summary>
        /// Trace the contents of the underlying base buffer.
        /// </summary>
        public void TraceValues()
        {
            lock (this)
            {
                this.Buffer.TraceValues();
            }
        }
    }

    /// <summary>
    /// This class implements a ring (or circular) buffer.
    /// </summary>
    /// <typeparam name="T">Generic type of the buffer value.</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RingBufferBase<T>
    {
        /// <summary>
        /// Protected list containing the values.
        /// </summary>
        protected List<T> Buffer;

        /// <summary>
        /// Private count of values in the buffer.
        /// </summary>
        private int count;

        /// <summary>
        /// Length of the buffer.
        /// </summary>
        private int len;

        /// <summary>
        /// Last index in the buffer to add next value.
        /// </summary>
        private int IxWrite;

        /// <summary>
        /// Number of values currently in the buffer.
        /// </summary>
        public int Count { get { return this.count; } }

        /// <summary>
        /// Length of the buffer.
        /// </summary>
        public int BufferLength { get { return this.len; } }

        /// <summary>
        /// Constructor a buffer of given length.
        /// </summary>
        /// <param name="len">Length of buffer.</param>
        public RingBufferBase(int len)
        {
            this.SetLength(len);
        }

        /// <summary>
        /// Reset the size of the of the buffer.
        /// 
        /// This method creates a new, empty buffer allocation.
        /// </summary>
        /// <param name="len">Length of buffer.</param>
        public void SetLength(int len)
        {
            this.len = len;
            // The list only reserves capacity; it grows through Add until it reaches len, then
            // slots are overwritten in place.
            this.Buffer = new List<T>(len);
            this.Clear();
        }

        /// <summary>
        /// Clear the contents of this buffer.
        /// </summary>
        public void Clear()
        {
            this.count = 0;
            this.IxWrite = 0;
            this.Buffer.Clear();
        }

        /// <summary>
        /// Add a value to the buffer.
        /// </summary>
        /// <param name="val">Value to be added.</param>
        public void Add(T val)
        {
            // A zero-length buffer silently drops every value.
            if (this.len == 0)
                return;

            if (this.Buffer.Count < this.BufferLength)
            {
                this.Buffer.Add(val);
                ++this.IxWrite;
            }
            else
                this.Buffer[this.IxWrite++] = val;

            // IxWrite wraps to 0, so once the buffer is full it always points at the oldest entry.
            if (this.IxWrite >= this.BufferLength)
                this.IxWrite = 0;

            if (this.count < this.BufferLength)
                ++this.count;
        }

        /// <summary>
        /// Indexer for a buffer value.
        /// </summary>
        /// <param name="ix">Value buffer index.</param>
        /// <returns>Value of type <typeparamref name="T"/>.</returns>
        public T this[int ix]
        {
            get
            {
                // Until the buffer is full, list order already matches insertion order.
                if (this.count < this.BufferLength)
                    return this.Buffer[ix];

                // Once full, the oldest value sits at IxWrite, so logical index ix is offset from
                // there and wrapped. Example: len 4, IxWrite 1, ix 3 gives 4, which wraps to slot
                // 0.
                int slot = this.IxWrite + ix;
                if (slot >= this.count)
                    slot -= this.count;
                return this.Buffer[slot];
            }
        }

        /// <summary>
        /// Trace the contents of this buffer.
        /// </summary>
        public void TraceValues()
        {
            Trace.WriteLine("IxWrite: " + this.IxWrite);
            for (int i = 0; i < this.count; ++i)
                Trace.WriteLine(i + ". " + this[i]);
        }
    }
}
