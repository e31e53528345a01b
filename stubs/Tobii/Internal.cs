// Stand-in for the Tobii Unity SDK's internal data provider interfaces.
namespace Tobii.Gaming.Internal
{
	public interface ITimestamped
	{
	}

	public interface IDataProvider<T> where T : ITimestamped
	{
		T GetFrameConsistentDataPoint();
	}
}
