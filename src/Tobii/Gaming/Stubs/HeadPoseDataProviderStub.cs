/*
 * Stub head-pose provider whose only data point is HeadPose.Invalid, whose NaN position makes
 * IsValid false.
 */
namespace Tobii.Gaming.Stubs
{
	internal class HeadPoseDataProviderStub : DataProviderStub<HeadPose>
	{
		public HeadPoseDataProviderStub()
		{
			Last = HeadPose.Invalid;
		}
	}
}
