namespace TordeRio.Dix.Buffer
{
    using System;

    /// <summary>
    /// ByteBuffer.
    /// 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ByteBuffer
    {
        /// <summary>
        /// Maximum allowed MaxBufferLength.
        /// </summary>
        public int MaxBufferLength = 65536; // 2^16

        /// <summary>
        /// Bucket length to allocate in one step when reallocation is needed.
        /// </summary>
        public int BufferBucketLength = 1024 * 4;  // 4KB

        /// <summary>
        /// Buffer with data.
        /// </summary>
        protected byte[] DataBuffer;

        /// <summary>
        /// Current offset in data buffer.
        /// </summary>
        protected int DataBufferOffset;

        /// <summary>
        /// Set to true if a memory allocation exceeded the MaxBufferLength limitation.
        /// </summary>
        private bool memoryAllocationOverflowError;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ByteBuffer()
        {
            this.ClearBuffer();
        }

        /// <summary>
        /// Clear the buffer contents.
        /// </summary>
        public void ClearBuffer()
        {
            // Clearing allocates a fresh buffer of one bucket, so earlier growth is discarded.
            this.DataBuffer = new byte[this.BufferBucketLength];
            this.DataBufferOffset = 0;
            this.memoryAllocationOverflowError = false;
        }

        /// <summary>
        /// Resets the buffer, without having clear (free'ing) allocated memory.
        /// 
        /// This method is suitable when memory is reused for a new task.
        /// </summary>
        public void ResetBuffer()
        {
            // Keeps the current array, and any growth it had, for reuse.
            this.DataBufferOffset = 0;
            this.memoryAllocationOverflowError = false;
        }

        /// <summary>
        /// Set memory allocation overflow error flag.
        /// </summary>
        private void SetMemoryAllocationOverflowError()
        {
            this.memoryAllocationOverflowError = true;
        }

        /// <summary>
        /// Returns state of memory allocation overflow.
        /// </summary>
        /// <returns>Type bool if memory allocation overflow occured.</returns>
        public bool GetMemoryAllocationOverflowError()
        {
            return this.memoryAllocationOverflowError;
        }

        /// <summary>
        /// Clears memory allocation overflow error.
        /// </summary>
        public void ClearMemoryAllocationOverflowError()
        {
            this.memoryAllocationOverflowError = false;
        }

        /// <summary>
        /// Add ushort data to buffer. Make buffer dynamically larger if it does not fit completely. 
        /// </summary>
        /// <param name="data">Array which contains data to be added to byte buffer.</param>
        /// <returns>Returns bool value. True if success, false if buffer could not be allocated larger.</returns>
        public bool AddWords(params ushort[] data)
        {
            // Null or empty input counts as success and changes nothing.
            if (data == null || data.Length == 0)
                return true;

            var b = this.CheckBufferSize(data.Length * sizeof(ushort));
            if (b)
            {
                // BlockCopy copies in the machine's byte order, which is little-endian on x86/x64.
                Buffer.BlockCopy(data, 0, this.DataBuffer, this.DataBufferOffset, data.Length * sizeof(ushort));
                this.DataBufferOffset += data.Length * sizeof(ushort);
            }

            return b;
        }

        /// <summary>
        /// Add uint data to buffer. Make buffer dynamically larger if it does not fit completely. 
        /// </summary>
        /// <param name="data">Array which contains data to be added to byte buffer.</param>
        /// <returns>Returns bool value. True if success, false if buffer could not be allocated larger.</returns>
        public bool AddUInt32s(params UInt32[] data)
        {
            if (data == null || data.Length == 0)
                return true;

            int len = data.Length * 4;

            var b = this.CheckBufferSize(len);
            if (b)
            {
                Buffer.BlockCopy(data, 0, this.DataBuffer, this.DataBufferOffset, len);
                this.DataBufferOffset += len;
            }

            return b;
        }

        /// <summary>
        /// Add one byte to buffer. Make buffer dynamically larger if data does not fit into it.
        /// </summary>
        /// <param name="data">Byte value to be added to byte buffer.</param>
        /// <returns>Returns bool value. True if success, false if buffer could not be allocated larger.</returns>
        public bool AddByte(byte data)
        {
            var b = this.CheckBufferSize(1);
            if (b)
                this.DataBuffer[this.DataBufferOffset++] = data;
            return b;
        }

        /// <summary>
        /// Add bytes to buffer. Make buffer dynamically larger if data does not fit into it.
        /// </summary>
        /// <param name="data">Array which contains data to be added to byte buffer.</param>
        /// <returns>Returns bool value. True if success, false if buffer could not be allocated larger.</returns>
        public bool AddBytes(params byte[] data)
        {
            // Unlike the overloads above, a null array throws here instead of returning true.
            if (data.Length == 0)
                return true;

            var b = this.CheckBufferSize(data.Length);
            if (b)
            {
                Buffer.BlockCopy(data, 0, this.DataBuffer, this.DataBufferOffset, data.Length);
                this.DataBufferOffset += data.Length;
            }

            return b;
        }


        /// <summary>
        /// Copies the first len bytes of data. len must not exceed data.Length, or BlockCopy
        /// throws.
        /// </summary>
        public bool AddBytes(byte[] data, int len)
        {
            if (len == 0)
                return true;

            var b = this.CheckBufferSize(len);
            if (b)
            {
                Buffer.BlockCopy(data, 0, this.DataBuffer, this.DataBufferOffset, len);
                this.DataBufferOffset += len;
            }

            return b;
        }

        /// <summary>
        /// Remove bytes from head position. Rearrange already saved data.
        /// </summary>
        /// <param name="count">Number of bytes to be removed from head position.</param>
        public void RemoveBytesAtFront(int count)
        {
            var newLen = this.DataBufferOffset - count;
            // Removing as many bytes as are stored, or more, just empties the buffer.
            if (newLen <= 0)
            {   // clear all bytes
                this.DataBufferOffset = 0;
                return;
            }
            // move data to front
            var src = count;
            var dest = 0;
            // BlockCopy handles overlapping source and destination within the same array, so
            // shifting data forward in place is valid.
            Buffer.BlockCopy(this.DataBuffer, src, this.DataBuffer, dest, newLen);
            this.DataBufferOffset = newLen;
        }

        /// <summary>
        /// Re-allocate buffer memory if needed for additional bytes to be added.
        /// </summary>
        public bool CheckBufferSize(int neededAdditonalBytes)
        {
            // The overflow flag is sticky: every later add fails until the flag is cleared or the
            // buffer is reset.
            if (this.memoryAllocationOverflowError)
                return false;

            int freeSpace = this.GetBufferFreeSpace();
            if (freeSpace >= neededAdditonalBytes)
                return true;

            // One spare bucket is always added on top of what is needed. Example: offset 4000 plus
            // 200 needed plus 4096 gives 8296, which rounds up to 3 buckets, or 12288 bytes.
            int newLen = this.DataBufferOffset + neededAdditonalBytes + this.BufferBucketLength;
            // Because of that spare bucket, growth is refused while the total data is still about
            // one bucket short of MaxBufferLength.
            if (newLen > this.MaxBufferLength)
            {   // memory cannot be allocated any more
                this.SetMemoryAllocationOverflowError();
                return false;
            }

            // allocate new buffer in bucket length steps
            int blocks = newLen / this.BufferBucketLength;
            if (newLen % this.BufferBucketLength > 0)
                ++blocks;

            var buf = new byte[blocks * this.BufferBucketLength];
            Buffer.BlockCopy(this.DataBuffer, 0, buf, 0, this.DataBufferOffset);
            this.DataBuffer = buf;

            return true;
        }

        /// <summary>
        /// Get size of free space in buffer.
        /// </summary>
        public int GetBufferFreeSpace()
        {
            return this.DataBuffer.Length - this.DataBufferOffset;
        }

        /// <summary>
        /// Get the number of bytes already written to buffer.
        /// </summary>
        public int Count { get { return this.DataBufferOffset; } }

        /// <summary>
        /// Get or set values of byte buffer.
        /// </summary>
        /// <param name="index">Index of buffer element to be accessed.</param>
        /// <returns>Byte value at buffer position index.</returns>
        public byte this[int index]
        {
            // Indexes the raw array, so positions at or past Count but inside the allocation
            // return stale or zero bytes without an error.
            get { return this.DataBuffer[index]; }
            set { this.DataBuffer[index] = value; }
        }

        /// <summary>
        /// Get byte buffer and its valid length.
        /// </summary>
        /// <param name="len">Integer where to write the valid length of byte buffer.</param>
        /// <returns>Returns array with byte data.</returns>
        public byte[] GetBuffer(out int len)
        {
            len = this.DataBufferOffset; 
            // Callers must handle null when the buffer is empty.
            if (len == 0)
                return null;

            // Returns the internal array itself, not a copy; only the first len bytes are valid,
            // and later adds may replace the array.
            return this.DataBuffer;
        }
    }
}
