namespace SydeDex
{
	/// <summary>
	/// One bag or gathering node on the ground.
	/// </summary>
	public class NewBoc
	{
		/// <summary>
		/// 0 when the slot holds no bag.
		/// </summary>
		public int BocID;
		/// <summary>
		/// The kind: 1-10 ore, 101-126 herbs, 5000 a plain bag, 807 and 808 special bags.
		/// </summary>
		public int BocType;
		/// <summary>
		/// X on the map.
		/// </summary>
		public float PosX;
		/// <summary>
		/// Y on the map.
		/// </summary>
		public float PosY;
		/// <summary>
		/// True once the bag has been looted.
		/// </summary>
		public bool Picked;
		/// <summary>
		/// True when the bag was too far to reach.
		/// </summary>
		public bool IsQuaXa;
		/// <summary>
		/// When IsQuaXa was set (GlobalTimer ms).
		/// </summary>
		public long QuaXaStamp;
		/// <summary>
		/// When the bag was last seen (GlobalTimer ms).
		/// </summary>
		public long LastTimeSeen;
	}
}
