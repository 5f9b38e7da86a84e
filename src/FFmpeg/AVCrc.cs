/*
 * Wraps a CRC lookup table pointer. The table is either memory supplied by the caller and filled
 * by av_crc_init, or a built-in table returned by av_crc_get_table. The byte[] overloads copy the
 * chosen range into temporary native memory and then go through the IntPtr overloads, which call
 * av_crc with the table and a starting value. The static helpers build a table wrapper for each
 * call and dispose it afterwards.
 */
namespace FFmpeg
{
	using System;
	using System.Runtime.InteropServices;

	public unsafe class AVCRC : AVBase
	{
		#region Constructor

        /// <summary>
        /// The wrapper points at the caller's ctx memory, and av_crc_init writes the table into it.
        /// If initialization throws, bVALID stays false and the wrapper is disposed before the
        /// exception leaves the constructor.
        /// </summary>
        public AVCRC(IntPtr ctx, bool le, Int32 bits, uint poly, Int32 ctx_size)
            : base(null, null)
        {
            bool bVALID = false;

            try
            {
                UInt32* crc_table = (UInt32*)ctx.ToPointer();

                this.m_pPointer = crc_table;

                Module1.av_crc_init((UInt32*)ctx.ToPointer(), le ? 1 : 0, bits, poly, ctx_size);

                bVALID = true;
            }
            finally
            {
                if (!bVALID)
                    this.Dispose(true);
            }
        }
        public AVCRC(AVCRCId id)
            : base(null, null)
        {
            bool bVALID = false;

            try
            {
                // This path allocates nothing; the wrapper just stores the pointer to the table
                // selected by id.
                AVCRCunmanaged* ptr = (AVCRCunmanaged*)Module1.av_crc_get_table((AVCRCId_)id);

                this.m_pPointer = ptr;

                bVALID = true;
            }
            finally
            {
                if (!bVALID)
                    this.Dispose(true);
            }
        }
		#endregion

		#region Static Methods

		public static uint CRC(AVCRCId crc_id, uint crc, byte[] buffer, int index, int count)
		{
			uint value;

			// A fresh table wrapper is built for each call and disposed as soon as the checksum is
			// computed.
			using (AVCRC avcrc = new AVCRC(crc_id))
			{
				value = avcrc.CRC(crc, buffer, index, count);
			}

			return value;
		}

		public static uint CRC(AVCRCId crc_id, uint crc, IntPtr buffer, int length)
		{
			uint value;

			using(AVCRC avcrc = new AVCRC(crc_id))
			{
				value = avcrc.CRC(crc, buffer, length);
			}

			return value;
		}

		#endregion
		#region Methods

		public uint CRC(byte[] buffer, int index, int count)
		{
			// Starts from a CRC value of 0. Pass an earlier result to the overloads that take crc
			// to continue over a further block.
			return this.CRC(0, buffer, index, count);
		}
		
		public uint CRC(byte[] buffer, int count)
		{
			return this.CRC(0, buffer, 0, count);
		}

		public uint CRC(byte[] buffer)
		{
			return this.CRC(0, buffer, 0, buffer.Length);
		}

		public uint CRC(uint crc, byte[] buffer, int index, int count)
		{
			// A native copy of the range is needed because av_crc reads from a byte pointer. The
			// finally frees the copy even when the CRC call throws.
			IntPtr ptr = AVBase.AllocMemory(count);

			uint value;

			try
			{
				// Copies buffer[index] through buffer[index + count - 1]; Marshal.Copy throws if
				// that range runs past the array.
				Marshal.Copy(buffer, index, ptr, count);

				value = this.CRC(crc, ptr, count);
			}
			finally
			{
				FreeMemory(ptr);
			}

			return value;
		}

		public uint CRC(uint crc, byte[] buffer, int count)
		{
			return this.CRC(crc, buffer, 0, count);
		}

		public uint CRC(uint crc, byte[] buffer)
		{
			return this.CRC(crc, buffer, 0, buffer.Length);
		}

		public uint CRC(IntPtr buffer, int length)
		{
			return Module1.av_crc((UInt32*)this.m_pPointer, 0, (byte*)buffer.ToPointer(), (ulong)length);
		}

		public uint CRC(uint crc, IntPtr buffer, int length)
		{
			// Feeding an earlier result in as crc continues the checksum across blocks that are
			// passed one after another.
			return Module1.av_crc((UInt32*)this.m_pPointer, crc, (byte*)buffer.ToPointer(), (ulong)length);
		}


		#endregion
	}
}
