/*
 * Declares managed counterparts of FMOD low-level audio types. The delegates give callback
 * signatures that pass native handles and buffers as IntPtr. The enums carry explicit numbers that
 * must match the native library. The plain structs hold 3D attributes, complex numbers and DSP
 * parameter descriptions. Nothing here runs on its own; these types fix the signatures, numbering
 * and memory layout used by code that calls into FMOD.
 */
using System;


namespace FMOD
{
	/// <summary>
	/// Like the other delegates here, it passes native objects and data as IntPtr and reports its
	/// outcome through the returned RESULT.
	/// </summary>
	public delegate RESULT ASYNCREADINFO_DONE_CALLBACK(IntPtr info, RESULT result);

	/// <summary>
	/// C# structs default to sequential layout, so these four vectors lie in memory in declaration
	/// order; reordering the fields changes what native code reads.
	/// </summary>
	public struct ATTRIBUTES_3D
	{
		public VECTOR position;
		public VECTOR velocity;
		public VECTOR forward;
		public VECTOR up;
	}

	public delegate float CB_3D_ROLLOFFCALLBACK(IntPtr channelraw, float distance);

	/// <summary>
	/// MAX equals the number of real callback types (four) and serves as a count sentinel rather
	/// than a callback kind.
	/// </summary>
	public enum CHANNELCONTROL_CALLBACK_TYPE
	{
		END = 0,
		VIRTUALVOICE = 1,
		SYNCPOINT = 2,
		OCCLUSION = 3,
		MAX = 4,
	}

	public enum CHANNELCONTROL_TYPE
	{
		CHANNEL = 0,
		CHANNELGROUP = 1,
	}

	public enum CHANNELORDER
	{
		DEFAULT = 0,
		WAVEFORMAT = 1,
		PROTOOLS = 2,
		ALLMONO = 3,
		ALLSTEREO = 4,
		ALSA = 5,
		MAX = 6,
	}

	public delegate RESULT CHANNEL_CALLBACK(IntPtr channelraw, CHANNELCONTROL_TYPE controltype, CHANNELCONTROL_CALLBACK_TYPE type, IntPtr commanddata1, IntPtr commanddata2);

	public struct COMPLEX
	{
		public float real;
		public float imag;
	}

	public delegate RESULT DEBUG_CALLBACK(DEBUG_FLAGS flags, string file, int line, string func, string message);

	public enum DEBUG_MODE
	{
		TTY = 0,
		FILE = 1,
		CALLBACK = 2,
	}

	/// <summary>
	/// Flag bits combine with bitwise OR: a driver that is both connected and the default reports
	/// 3, so test single states with a mask, not equality.
	/// </summary>
	[Flags]
	public enum DRIVER_STATE : uint
	{
		CONNECTED = 1,
		DEFAULT = 2,
	}

	public enum DSPCONNECTION_TYPE
	{
		STANDARD = 0,
		SIDECHAIN = 1,
		SEND = 2,
		SEND_SIDECHAIN = 3,
		MAX = 4,
	}

	public enum DSP_CHANNELMIX_OUTPUT
	{
		DEFAULT = 0,
		ALLMONO = 1,
		ALLSTEREO = 2,
		ALLQUAD = 3,
		ALL5POINT1 = 4,
		ALL7POINT1 = 5,
		ALLLFE = 6,
	}

	/// <summary>
	/// Each DSP_ effect enum numbers that effect's parameters from 0 in declaration order; the
	/// explicit values keep those numbers fixed even if members are reordered.
	/// </summary>
	public enum DSP_CHORUS
	{
		MIX = 0,
		RATE = 1,
		DEPTH = 2,
	}

	public enum DSP_COMPRESSOR
	{
		THRESHOLD = 0,
		RATIO = 1,
		ATTACK = 2,
		RELEASE = 3,
		GAINMAKEUP = 4,
		USESIDECHAIN = 5,
		LINKED = 6,
	}

	public enum DSP_CONVOLUTION_REVERB
	{
		IR = 0,
		WET = 1,
		DRY = 2,
	}

	/// <summary>
	/// DSP_STATE is passed by ref, so the callee works on the caller's variable rather than a copy.
	/// </summary>
	public delegate RESULT DSP_CREATECALLBACK(ref DSP_STATE dsp_state);

	public delegate RESULT DSP_DFT_FFTREAL(ref DSP_STATE dsp_state, int size, IntPtr signal, IntPtr dft, IntPtr window, int signalhop);

	public delegate RESULT DSP_DFT_IFFTREAL(ref DSP_STATE dsp_state, int size, IntPtr dft, IntPtr signal, IntPtr window, int signalhop);

	public enum DSP_DISTORTION
	{
		LEVEL = 0,
	}

	public enum DSP_ECHO
	{
		DELAY = 0,
		FEEDBACK = 1,
		DRYLEVEL = 2,
		WETLEVEL = 3,
	}

	public enum DSP_ENVELOPEFOLLOWER
	{
		ATTACK = 0,
		RELEASE = 1,
		ENVELOPE = 2,
		USESIDECHAIN = 3,
	}

	public enum DSP_FFT
	{
		WINDOWSIZE = 0,
		WINDOWTYPE = 1,
		SPECTRUMDATA = 2,
		DOMINANT_FREQ = 3,
	}

	public enum DSP_FFT_WINDOW
	{
		RECT = 0,
		TRIANGLE = 1,
		HAMMING = 2,
		HANNING = 3,
		BLACKMAN = 4,
		BLACKMANHARRIS = 5,
	}

	public enum DSP_FLANGE
	{
		MIX = 0,
		DEPTH = 1,
		RATE = 2,
	}

	/// <summary>
	/// Getter callbacks return the value they read through the ref argument; the data variant also
	/// writes a length alongside the data pointer.
	/// </summary>
	public delegate RESULT DSP_GETPARAM_BOOL_CALLBACK(ref DSP_STATE dsp_state, int index, ref bool value, IntPtr valuestr);

	public delegate RESULT DSP_GETPARAM_DATA_CALLBACK(ref DSP_STATE dsp_state, int index, ref IntPtr data, ref uint length, IntPtr valuestr);

	public delegate RESULT DSP_GETPARAM_FLOAT_CALLBACK(ref DSP_STATE dsp_state, int index, ref float value, IntPtr valuestr);

	public delegate RESULT DSP_GETPARAM_INT_CALLBACK(ref DSP_STATE dsp_state, int index, ref int value, IntPtr valuestr);

	public enum DSP_HIGHPASS
	{
		CUTOFF = 0,
		RESONANCE = 1,
	}

	public enum DSP_HIGHPASS_SIMPLE
	{
		CUTOFF = 0,
	}

	public enum DSP_ITECHO
	{
		WETDRYMIX = 0,
		FEEDBACK = 1,
		LEFTDELAY = 2,
		RIGHTDELAY = 3,
		PANDELAY = 4,
	}

	public enum DSP_ITLOWPASS
	{
		CUTOFF = 0,
		RESONANCE = 1,
	}

	public enum DSP_LIMITER
	{
		RELEASETIME = 0,
		CEILING = 1,
		MAXIMIZERGAIN = 2,
		MODE = 3,
	}

	public enum DSP_LOWPASS
	{
		CUTOFF = 0,
		RESONANCE = 1,
	}

	public enum DSP_LOWPASS_SIMPLE
	{
		CUTOFF = 0,
	}

	public enum DSP_NORMALIZE
	{
		FADETIME = 0,
		THRESHHOLD = 1,
		MAXAMP = 2,
	}

	public enum DSP_OSCILLATOR
	{
		TYPE = 0,
		RATE = 1,
	}

	public enum DSP_PAN_3D_EXTENT_MODE_TYPE
	{
		AUTO = 0,
		USER = 1,
		OFF = 2,
	}

	/// <summary>
	/// The computed gain comes back through the out parameter, which must be assigned before the
	/// callback returns.
	/// </summary>
	public delegate RESULT DSP_PAN_3D_GET_ROLLOFF_GAIN(ref DSP_STATE dsp_state, DSP_PAN_3D_ROLLOFF_TYPE rolloff, float distance, float mindistance, float maxdistance, out float gain);

	public enum DSP_PAN_3D_ROLLOFF_TYPE
	{
		LINEARSQUARED = 0,
		LINEAR = 1,
		INVERSE = 2,
		INVERSETAPERED = 3,
		CUSTOM = 4,
	}

	public enum DSP_PAN_MODE_TYPE
	{
		MONO = 0,
		STEREO = 1,
		SURROUND = 2,
	}

	public delegate RESULT DSP_PAN_SUM_MONO_MATRIX(ref DSP_STATE dsp_state, int sourceSpeakerMode, float lowFrequencyGain, float overallGain, IntPtr matrix);

	public delegate RESULT DSP_PAN_SUM_MONO_TO_SURROUND_MATRIX(ref DSP_STATE dsp_state, int targetSpeakerMode, float direction, float extent, float lowFrequencyGain, float overallGain, int matrixHop, IntPtr matrix);

	public delegate RESULT DSP_PAN_SUM_STEREO_MATRIX(ref DSP_STATE dsp_state, int sourceSpeakerMode, float pan, float lowFrequencyGain, float overallGain, int matrixHop, IntPtr matrix);

	public enum DSP_PAN_SURROUND_FLAGS
	{
		DEFAULT = 0,
		ROTATION_NOT_BIASED = 1,
	}

	public enum DSP_PAN_SURROUND_FROM_STEREO_MODE_TYPE
	{
		DISTRIBUTED = 0,
		DISCRETE = 1,
	}

	public enum DSP_PARAMEQ
	{
		CENTER = 0,
		BANDWIDTH = 1,
		GAIN = 2,
	}

	/// <summary>
	/// Sequential layout places relative before absolute; each holds the full set of four vectors.
	/// </summary>
	public struct DSP_PARAMETER_3DATTRIBUTES
	{
		public ATTRIBUTES_3D relative;
		public ATTRIBUTES_3D absolute;
	}

	/// <summary>
	/// By default the marshaller treats a bool field as a 4-byte integer, so the native size of
	/// this struct differs from that of a one-byte flag.
	/// </summary>
	public struct DSP_PARAMETER_DESC_BOOL
	{
		public bool defaultval;
		public IntPtr valuenames;
	}

	public struct DSP_PARAMETER_DESC_DATA
	{
		public int datatype;
	}

	public struct DSP_PARAMETER_DESC_FLOAT
	{
		public float min;
		public float max;
		public float defaultval;
		public DSP_PARAMETER_FLOAT_MAPPING mapping;
	}

	public struct DSP_PARAMETER_DESC_INT
	{
		public int min;
		public int max;
		public int defaultval;
		public bool goestoinf;
		public IntPtr valuenames;
	}
}
