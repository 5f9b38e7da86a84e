using System;

namespace FFmpeg
{
	public unsafe partial class AVRational
	{
		/// <summary>
		/// A rational of its own, num over den, in a native block the wrapper frees.
		/// </summary>
		public AVRational(int num, int den)
			: base(null, null)
		{
			bool bVALID = false;
			try
			{
				this.AllocPointer(this._StructureSize);
				this.num = num;
				this.den = den;
				bVALID = true;
			}
			finally
			{
				if (!bVALID)
					this.Dispose(true);
			}
		}

		public int den
		{
			get
			{
				AVRationalUnmanaged* ptr = (AVRationalUnmanaged*)m_pPointer;

				if (null == ptr)
					throw new NullReferenceException();

				return ptr->den;
			}
			set
			{
				AVRationalUnmanaged* ptr = (AVRationalUnmanaged*)m_pPointer;

				if (null == ptr)
					throw new NullReferenceException();

				ptr->den = value;
			}
		}

		public double ToDouble()
		{
			return num / (double)den;
		}

		/// <summary>
		/// The value truncated towards zero.
		/// </summary>
		public long ToLong()
		{
			return (long)ToDouble();
		}

		/// <summary>
		/// Equal when both are null or cmp_q finds the values equal.
		/// </summary>
		public static bool operator ==(AVRational a, AVRational b)
		{
			if ((object)a == null || (object)b == null)
				return (object)a == (object)b;

			return cmp_q(a, b) == 0;
		}

		/// <summary>
		/// av_cmp_q is inline in FFmpeg's headers and not exported: 0 when a equals b, 1 when a is
		/// greater, -1 when it is less, int.MinValue when either is 0/0. x/0 counts as an infinity
		/// of the sign of x.
		/// </summary>
		private static int av_cmp_q(AVRationalUnmanaged a, AVRationalUnmanaged b)
		{
			if ((a.num == 0 && a.den == 0) || (b.num == 0 && b.den == 0))
				return int.MinValue;

			if (a.den == 0 && b.den == 0)
				return Math.Sign(a.num).CompareTo(Math.Sign(b.num));

			long diff = (long)a.num * b.den - (long)b.num * a.den;
			if (a.den < 0) diff = -diff;
			if (b.den < 0) diff = -diff;
			return Math.Sign(diff);
		}
	}
}
