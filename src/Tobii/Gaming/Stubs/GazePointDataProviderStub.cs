/*
 * Stub gaze provider whose only data point is GazePoint.Invalid, whose NaN viewport makes IsValid
 * false.
 */
namespace Tobii.Gaming.Stubs
{
	internal class GazePointDataProviderStub : DataProviderStub<GazePoint>
	{
		public GazePointDataProviderStub()
		{
			Last = GazePoint.Invalid;
		}
	}
}
