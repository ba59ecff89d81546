/*
 * Equality comparer for RsInstruction: two non-null instructions are equal when they are the same
 * object or share a UniqueId, and null never equals anything.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
	internal class CompareRsInstruction : IEqualityComparer<RsInstruction>
	{
		public bool Equals(RsInstruction x, RsInstruction y)
		{
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
			if (ReferenceEquals(x, y)) return true;
			return x.UniqueId == y.UniqueId;
		}
		public int GetHashCode(RsInstruction obj)
		{
			object id = obj.UniqueId;
			return id == null ? 0 : id.GetHashCode();
		}
	}
}
