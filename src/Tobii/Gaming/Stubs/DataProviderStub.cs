/*
 * Provides an IDataProvider that supplies no live data: GetDataPointsSince always yields an empty
 * list, GetFrameConsistentDataPoint returns Last, and Start and Stop do nothing. Subclasses set
 * Last to their type's invalid value.
 */
using System.Collections.Generic;
using Tobii.Gaming.Internal;

namespace Tobii.Gaming.Stubs
{
	internal class DataProviderStub<T> : IDataProvider<T> where T : ITimestamped
	{
#pragma warning disable 414
		public T Last { get; protected set; }
#pragma warning restore 414

		public IEnumerable<T> GetDataPointsSince(ITimestamped dataPoint)
		{
			// A fresh empty list each call, whatever dataPoint is given.
			return new List<T>();
		}

		public T GetFrameConsistentDataPoint()
		{
			return Last;
		}

		public void Start(int subscriberId) { }
		public void Stop(int subscriberId) { }
	}
}
