// Stand-in for the parts of FMOD's C# wrapper that src/FMOD/fmod.cs uses and does not hold.
using System;

namespace FMOD
{
	public enum RESULT
	{
		OK = 0,
	}

	[Flags]
	public enum DEBUG_FLAGS : uint
	{
		NONE = 0,
	}

	public struct VECTOR
	{
		public float x;
		public float y;
		public float z;
	}

	public struct DSP_STATE
	{
	}

	public struct DSP_PARAMETER_FLOAT_MAPPING
	{
	}
}
