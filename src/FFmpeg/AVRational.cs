using System;

namespace FFmpeg
{
	public unsafe partial class AVRational : AVBase
	{
		internal AVRational(void* _pointer, AVBase _parent) 
			: base(_pointer, _parent)
		{
		}

		public int num
		{
			get 
			{
				AVRationalUnmanaged* ptr = (AVRationalUnmanaged*)m_pPointer;

				if (null == ptr)
					throw new NullReferenceException();

				return ptr->num;
			}
			set
			{
				AVRationalUnmanaged* ptr = (AVRationalUnmanaged*)m_pPointer;

				if (null == ptr)
					throw new NullReferenceException();

				ptr->num = value;
			}
		}

		public override int GetHashCode()
		{
			// The hash comes from ToLong, so values that convert to the same long hash alike.
			return this.ToLong().GetHashCode();
		}

		public override int _StructureSize { get { return 8; } }


        public static explicit operator double(AVRational a)
        {
            return a.ToDouble();
        }

        public static explicit operator long(AVRational a)
        {
            return a.ToLong();
        }

        public static explicit operator AVRationalUnmanaged*(AVRational a)
        {
            return (AVRationalUnmanaged*)a.m_pPointer;
        }

        public static bool operator !=(AVRational a, AVRational b)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(a == b);
        }

        public static AVRational AVTimeBaseQ
        {
			// Builds a new 1/1000000 instance on each access, one microsecond per unit, so callers
			// never share or change one instance.
			get { return new AVRational(1, 1000000); }
        }

        public static int cmp_q(AVRational a, AVRational b)
        {
            // The checks use object casts so that these null tests do not call the overloaded
            // operators. If both are null the result is 0. If exactly one is null the result is
            // int.MinValue, whichever side is null. Otherwise the two native structures are copied
            // and compared by av_cmp_q.
            if ((object)a != null)
            {
                if ((object)b == null)
                    return int.MinValue;

                return av_cmp_q(*(AVRationalUnmanaged*)a.m_pPointer, *(AVRationalUnmanaged*)b.m_pPointer);
            }

            if ((object)b == null)
                return 0;

            return int.MinValue;
        }
    }
}
