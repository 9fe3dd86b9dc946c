/*
 * An exception for failures while decoding BER-encoded data, carrying the offset where decoding
 * failed. The offset stays zero unless one of the position-taking constructors sets it. It is
 * appended to the message text and travels through serialization under the key "Position".
 */
namespace TordeRio.Dix.Cryptography.DsaSignature
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class BerDecodeException : Exception, ISerializable
    {
        private int m_position;

        public int Position
        {
            get
            {
                return this.m_position;
            }
        }

        public override String Message
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(base.Message);
                // For example, a base message "Bad length" with position 12 yields "Bad length
                // (Position 12)" followed by a newline.
                sb.AppendFormat(" (Position {0}){1}", m_position, Environment.NewLine);
                return sb.ToString();
            }
        }

        public BerDecodeException()
            : base()
        {
        }

        public BerDecodeException(string message)
            : base(message)
        {
        }

        public BerDecodeException(string message, Exception ex)
            : base(message, ex)
        {
        }

        public BerDecodeException(string message, int position)
            : base(message)
        {
            this.m_position = position;
        }

        public BerDecodeException(string message, int position, Exception ex)
            : base(message, ex)
        {
            this.m_position = position;
        }

        private BerDecodeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads the same "Position" key that GetObjectData writes; if the names differ,
            // deserialization throws.
            m_position = info.GetInt32("Position");
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Position", this.m_position);
        }
    }
}
