/*
 * Wraps a native pan-scan record with a readable and writable id and a position view indexed by
 * two coordinates. Each read of position creates a new view that holds only its parent, and the
 * view's indexer forwards reads and writes to the parent's GetPosition and SetPosition.
 */
namespace FFmpeg
{
	#region AVPanScan
	public unsafe partial class AVPanScan : AVBase
	{
		#region Internal Constructors
		internal AVPanScan(void* _pointer, AVBase _parent) : base(_pointer, _parent) { }
		#endregion

		#region AVPanScan Public Properties
		public override int _StructureSize { get { return 24; } }
		public int id { get { return av_ptr->id; } set { av_ptr->id = value; } }
		public AVPosition position { get { return new AVPosition(this); } }
		#endregion

		#region AVPosition
		public class AVPosition
		{
			#region Properties
			private AVPanScan m_Parent;
			#endregion

			#region AVPosition
			internal AVPosition(AVPanScan _parent) { m_Parent = _parent; }
			#endregion

			#region AVPosition Public Properties
			public short this[int x, int y] { get { return m_Parent.GetPosition(x, y); } set { m_Parent.SetPosition(x, y, value); } }
			#endregion
		}
		#endregion
	}
	#endregion
}
