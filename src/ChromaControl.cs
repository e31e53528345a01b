/*
 * Drives Razer Chroma lighting through the Colore library behind a static API whose calls all
 * start with the Using gate, except the Colore-colour CreateEffect and the lookup helpers. The
 * gate opens only after a ChromaControl with InitOnStart runs Start, which sets the shared flag,
 * initializes the SDK and copies the inspector colours into static Colore colours. Static calls
 * reach the scene component through GetInstance, which also hosts the fade coroutines. Those
 * coroutines set a key or every device to a colour, then fade it back to the base theme frame by
 * frame.
 */
using Corale.Colore;
using Corale.Colore.Core;
using Corale.Colore.Razer.Keyboard;
using Corale.Colore.Razer.Mouse;
using Corale.Colore.Razer.Mousepad;
using Corale.Colore.Razer.Headset;
using Corale.Colore.Razer.Keyboard.Effects;
using System.Collections;
using UnityEngine;
using Color = UnityEngine.Color;

public class ChromaControl : MonoBehaviour
{

    /// <summary>
    /// DoTest passes the member name through ToString, so these names must match the lowercase
    /// target strings in the dispatcher.
    /// </summary>
    public enum ChromaTestTarget
    {
	    all,
	    keyboard,
	    mouse,
	    headset,
	    mousepad
     }

    /// <summary>
    /// DoTest passes the member name as the effect string, but the device helpers match only blink,
    /// breathe and static, so for a single device the other members change nothing.
    /// </summary>
    public enum ChromaTestType
    {
        all,
        reactive,
        breathe,
        blink,
        starlight
    }

    public enum ChromaDuration
    {
        None,
        Short,
        Meidium,
        Long,
    }

    #region Props
    public Color testColor;
    public Color testColorTwo;
    public ChromaDuration TestDuration;
    public ChromaTestTarget testTarget;
    public ChromaTestType testType;
    public Direction ChromaTestDirection = Direction.LeftToRight;
    public Key testKey = Key.A;
    /// <summary>
    /// Seconds the key fade lasts; it is used as a divisor in the per-frame step.
    /// </summary>
    public float testKeySpeed = 1;
    public float testKeySustain = 0;

    //unity colors
    public Color Color_BaseTheme;
    /// <summary>
    /// Colours set in the inspector; Initialize copies their r, g and b into the static Colore
    /// colours below, which keep their default value until then.
    /// </summary>
    public Color Color_BaseColorA;
    public Color Color_BaseColorB;
    static Corale.Colore.Core.Color BaseTheme;
    static Corale.Colore.Core.Color BaseColorA;
    static Corale.Colore.Core.Color BaseColorB;

    public bool InitOnStart;
    /// <summary>
    /// Static; Start sets it when InitOnStart is on, and Using clears it when a check fails.
    /// </summary>
    static bool UsingChroma;
    #endregion

    #region Helper Functions
    public static GameObject chromaEffectControl = null;
    /// <summary>
    /// Returns false until Start sets UsingChroma. A non-Windows platform or a missing SDK clears
    /// the flag, so later calls fail fast until Start sets it again. A null Chroma instance returns
    /// false but leaves the flag set, so later calls retry.
    /// </summary>
    public static bool Using()
    {
        if (!UsingChroma)
            return false;

        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            Debug.Log("Chroma is being disabled - non-Windows env detected");
            UsingChroma = false;
            return false;
        }

        if (!Corale.Colore.Core.Chroma.SdkAvailable)
        {
            Debug.Log("SDK Unavailable");
            UsingChroma = false;
            return false;
        }

        if (null == Corale.Colore.Core.Chroma.Instance)
            return false;

        return UsingChroma;
    }

    public static bool IsChromaInitialized()
    {
        if (!Using())
            return false;

        if (null == Corale.Colore.Core.Chroma.Instance)
            return false;

        return Corale.Colore.Core.Chroma.Instance.Initialized;
    }

    /// <summary>
    /// Checks initialization first so that calling this on an SDK that is not initialized does
    /// nothing.
    /// </summary>
    public static void UninitializeChromaPlease()
    {
        if (!Using())
            return;

        if (IsChromaInitialized() == true)
        {
            Debug.Log("Uninit Chroma");
            Corale.Colore.Core.Chroma.Instance.Uninitialize();
        }
    }

    /// <summary>
    /// Initializes only when the SDK is not already initialized, so repeated calls are harmless.
    /// </summary>
    public static void InitializeChromaPlease()
    {
        if (!Using())
            return;

        if (IsChromaInitialized() == false)
        {
            Corale.Colore.Core.Chroma.Instance.Initialize();
        }
    }

    public static void SetChromaEffectControl(GameObject g)
    {
        chromaEffectControl = g;
    }
    #endregion

    #region MonoBehaviour Functions
    void Start()
    {
        // The flag must be set first, since InitializeChromaPlease and Initialize both return
        // early while Using is false.
        if (InitOnStart)
        {
            UsingChroma = true;
            InitializeChromaPlease();
            Initialize();
        }
    }

    /// <summary>
    /// Reads the inspector colours through GetInstance, so it needs a ChromaControl in the scene;
    /// alpha is dropped in the conversion.
    /// </summary>
    public static void Initialize()
    {
        if (!Using())
            return;

        BaseTheme = new Corale.Colore.Core.Color(GetInstance().Color_BaseTheme.r,
                                                 GetInstance().Color_BaseTheme.g,
                                                 GetInstance().Color_BaseTheme.b);

        BaseColorA = new Corale.Colore.Core.Color(GetInstance().Color_BaseColorA.r,
                                                  GetInstance().Color_BaseColorA.g,
                                                  GetInstance().Color_BaseColorA.b);

        BaseColorB = new Corale.Colore.Core.Color(GetInstance().Color_BaseColorB.r,
                                                  GetInstance().Color_BaseColorB.g,
                                                  GetInstance().Color_BaseColorB.b);
    }

    void OnApplicationQuit()
    {
        // The keyboard is cleared before uninitializing, while the SDK is still available to
        // accept the call.
        if(Using() && IsChromaInitialized())
        {
            Chroma.Instance.Keyboard.Clear();
            Chroma.Instance.Uninitialize();
        }
    }
    #endregion

    #region Access Functions
    public static Corale.Colore.Core.Color GetBaseTheme()
    {
        return BaseTheme;
    }

    /// <summary>
    /// "colorA" and "colorB" select those colours; any other string, including null, falls through
    /// to BaseTheme.
    /// </summary>
    public static Corale.Colore.Core.Color GetBaseColore(string s)
    {
        switch (s)
        {
            case "colorA":
                return BaseColorA;
            case "colorB":
                return BaseColorB;
        }

        return BaseTheme;
    }

    /// <summary>
    /// Same choice as GetBaseColore, but returns the inspector Unity colours read live through
    /// GetInstance. It does not check Using or need Initialize to have run.
    /// </summary>
    public static Color GetBaseColor(string s)
    {
        switch (s)
        {
            case "colorA":
                return GetInstance().Color_BaseColorA;
            case "colorB":
                return GetInstance().Color_BaseColorB;
        }

        return GetInstance().Color_BaseTheme;
    }

    public static void Reset()
    {
        if (!Using())
            return;

        if (IsChromaInitialized())
            Chroma.Instance.SetAll(GetBaseTheme());
    }
    #endregion

    #region Public Functions

    //test the chroma init
    public void DoTest()
    {
        CreateEffect(testTarget.ToString(), testType.ToString(), testColor, testColorTwo, TestDuration);
    }

    public void DoTestWave()
    {
        CreateWave(ChromaTestDirection);
    }

    public void DoTestKey()
    {
        KeyColorToBlack(testKey, testColor, testKeySpeed, testKeySustain);
    }

    /// <summary>
    /// Returns true only when a fade coroutine was started. Each call starts its own coroutine with
    /// no tracking, so two calls on the same key run side by side.
    /// </summary>
    public static bool KeyColorToBlack(Key key, Color color, float time, float sustain)
    {
        if (!Using())
            return false;

        if (GetChromaKeyboard() == null)
        {
            Debug.LogError("No IKeyboard instance found for Chroma!");
            return false;
        }
        if (Keyboard.IsKeySafe(key))
        {
            var kcb = GetInstance().Start_KeyColorToBlack(key, color, time, sustain);
            GetInstance().StartCoroutine(kcb);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Despite its name, this fades to the inspector base theme. Each frame adds deltaTime/time to
    /// lerp. For example, time 0.5 at 60 fps adds about 0.033 per frame, which takes about 30
    /// frames. Color.Lerp clamps lerp to 1, so overshoot on the last frame is harmless.
    /// </summary>
    public IEnumerator Start_KeyColorToBlack(Key key, Color color, float time, float sustain)
    {
        Corale.Colore.Core.Color startColor = new Corale.Colore.Core.Color(color.r, color.g, color.b);
        float lerp = 0.0f;

        Chroma.Instance.Keyboard.SetKey(key, startColor, false);

        // Holds the start colour for sustain seconds before fading.
        if (sustain > 0)
            yield return new WaitForSeconds(sustain);

        while (lerp < 1)
        {
            lerp = lerp + (Time.deltaTime / time);
            var tempColor = Color.Lerp(color, Color_BaseTheme, lerp);
            var currentChromaColor = new Corale.Colore.Core.Color(tempColor.r, tempColor.g, tempColor.b);
            Chroma.Instance.Keyboard.SetKey(key, currentChromaColor, false);
            yield return null;
        }

        // Sets the static BaseTheme at the end so the key lands exactly on the theme. It then
        // tells the optional effect-control object that the key is released, with no error if
        // nothing handles SM_ReleaseKey.
        if (lerp >= 1)
        {
            Chroma.Instance.Keyboard.SetKey(key, BaseTheme, false);
            if (chromaEffectControl)
            {
                chromaEffectControl.SendMessage("SM_ReleaseKey", key, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Holds the running all-device fade so that a new one can stop it; only one runs at a time.
    /// </summary>
    static IEnumerator allCoroutine;
    public static void AllColorToBlack(Color color)
    {
        if (!Using())
            return;

        // Defaults to a one-second fade with no hold.
        AllColorToBlack(color, 1, 0);
    }

    public static void AllColorToBlack(Color color, float time, float sustain)
    {
        if (!Using())
            return;

        if (null != allCoroutine)
            GetInstance().StopCoroutine(allCoroutine);

        allCoroutine = GetInstance().Start_AllColorToBlack(color, time, sustain);
        GetInstance().StartCoroutine(allCoroutine);
    }

    /// <summary>
    /// Same fade as the key version, but applied to every device through SetAll.
    /// </summary>
    public IEnumerator Start_AllColorToBlack(Color color, float time, float sustain)
    {
        Corale.Colore.Core.Color startColor = new Corale.Colore.Core.Color(color.r, color.g, color.b);
        float lerp = 0.0f;

        Chroma.Instance.SetAll(startColor);

        if(sustain > 0)
            yield return new WaitForSeconds(sustain);

        while (lerp < 1)
        {
            //increment the lerp over time
            lerp = lerp + (Time.deltaTime / time);

            //calculate the temp color
            var tempColor = Color.Lerp(color, Color_BaseTheme, lerp);

            //get the current chroma color
            var currentChromaColor = new Corale.Colore.Core.Color(tempColor.r, tempColor.g, tempColor.b);

            //set all devices to the color
            Chroma.Instance.SetAll(currentChromaColor);


            //wait for the next frame
            yield return null;
        }

        if (lerp >= 1)
        {
            Chroma.Instance.SetAll(BaseTheme);
        }
    }

    /// <summary>
    /// These overloads fill in the missing parts (target "all", effect "all", the first colour
    /// reused as the second, no duration) and funnel into the two full overloads.
    /// </summary>
    public static void CreateEffect(Color color)
    {
        if (!Using())
            return;

        CreateEffect("all", "all", color, color, ChromaDuration.None);
    }

    public static void CreateEffect(Color color, Color colorTwo)
    {
        if (!Using())
            return;

        CreateEffect("all", "all", color, colorTwo, ChromaDuration.None);
    }

    public static void CreateEffect(Corale.Colore.Core.Color color)
    {
        if (!Using())
            return;

        CreateEffect("all", "all", color, color, ChromaDuration.None);
    }

    public static void CreateEffect(Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo)
    {
        if (!Using())
            return;

        CreateEffect("all", "all", color, colorTwo, ChromaDuration.None);
    }

    public static void CreateEffect(string target, string effectType, Corale.Colore.Core.Color color)
    {
        if (!Using())
            return;

        CreateEffect(target, effectType, color, color, ChromaDuration.None);
    }

    public static void CreateEffect(string target, string effectType, Color color)
    {
        if (!Using())
            return;

        CreateEffect(target, effectType, color, color, ChromaDuration.None);
    }

    public static void CreateEffect(string target, string effectType, Color color, Color colorTwo)
    {
        if (!Using())
            return;

        CreateEffect(target, effectType, color, colorTwo, ChromaDuration.None);
    }

    public static void CreateEffect(string target, string effectType, Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo)
    {
        if (!Using())
            return;

        CreateEffect(target, effectType, color, colorTwo, ChromaDuration.None);
    }

    public static void CreateEffect(string target, string effectType, Color color, Color colorTwo, ChromaDuration duration)
    {
        if (!Using())
            return;

        // Converts the Unity colours to Colore colours using only r, g and b; alpha is dropped.
        var convertedColor = new Corale.Colore.Core.Color(color.r, color.g, color.b);
        var convertedColorTwo = new Corale.Colore.Core.Color(colorTwo.r, colorTwo.g, colorTwo.b);
        CreateEffect(target, effectType, convertedColor, convertedColorTwo, duration);
    }

    public static void CreateWave(Direction direction)
    {
        if (!Using())
            return;

        Chroma.Instance.Keyboard.SetWave(direction);
    }
    #endregion

    #region Helper Functions
    /// <summary>
    /// Does not check Using itself; the other public overloads do so before calling it. Target
    /// "all" sets every device to the first colour and ignores the effect type. A target that
    /// matches no case does nothing.
    /// </summary>
    public static void CreateEffect(string target, string effectType, Corale.Colore.Core.Color convertedColor, Corale.Colore.Core.Color convertedColorTwo, ChromaDuration duration)
    {
        switch(target)
        {
            case "keyboard":
                CreateEffect_Keyboard(effectType, convertedColor, convertedColorTwo, duration);
                break;
		    case "mouse":
                CreateEffect_Mouse(effectType, convertedColor, convertedColorTwo, duration);
                break;
	        case "headset":
                CreateEffect_Headset(effectType, convertedColor, convertedColorTwo, duration);
                break;
	        case "mousepad":
                CreateEffect_Mousepad(effectType, convertedColor, convertedColorTwo, duration);
                break;
            case "all":
                Corale.Colore.Core.Chroma.Instance.SetAll(convertedColor);
                break;
        }
    }

    /// <summary>
    /// On the keyboard, blink and static both set a static colour. Breathe alternates between the
    /// two colours.
    /// </summary>
    static void CreateEffect_Keyboard(string effectType, Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo, ChromaDuration duration)
    {
        switch (effectType)
        {
            case "blink":
                Chroma.Instance.Keyboard.SetStatic(new Corale.Colore.Razer.Keyboard.Effects.Static(color));
                break;
            case "breathe":
                Chroma.Instance.Keyboard.SetBreathing(color, colorTwo);
                break;
            case "static":
                Chroma.Instance.Keyboard.SetStatic(new Corale.Colore.Razer.Keyboard.Effects.Static(color));
                break;
        }
    }

    /// <summary>
    /// Applies to every mouse LED. Only the mouse has a real blinking effect here.
    /// </summary>
    static void CreateEffect_Mouse(string effectType, Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo, ChromaDuration duration)
    {
        switch (effectType)
        {
            case "static":
                Chroma.Instance.Mouse.SetStatic(new Corale.Colore.Razer.Mouse.Effects.Static(
                    Corale.Colore.Razer.Mouse.Led.All, 
                    color));
                break;
    	    case "blink":
                Chroma.Instance.Mouse.SetBlinking(
                    color,
                    Corale.Colore.Razer.Mouse.Led.All);                
		        break;
	        case "breathe":
                Chroma.Instance.Mouse.SetBreathing(
                    color,
                    colorTwo,
                    Corale.Colore.Razer.Mouse.Led.All);
		        break;
        }
    }

    /// <summary>
    /// Headset breathing takes only the first colour, so colorTwo is not used for this device.
    /// </summary>
    static void CreateEffect_Headset(string effectType, Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo, ChromaDuration duration)
    {
        switch (effectType)
        {
            case "blink":
                Chroma.Instance.Headset.SetStatic(new Corale.Colore.Razer.Headset.Effects.Static(color));
                break;
            case "breathe":
                Chroma.Instance.Headset.SetBreathing(color);
                break;
            case "static":
                Chroma.Instance.Headset.SetStatic(new Corale.Colore.Razer.Headset.Effects.Static(color));
                break;
        }
    }

    /// <summary>
    /// Same mapping as the keyboard: blink and static set a static colour, and breathe uses both
    /// colours.
    /// </summary>
    static void CreateEffect_Mousepad(string effectType, Corale.Colore.Core.Color color, Corale.Colore.Core.Color colorTwo, ChromaDuration duration)
    {
        switch (effectType)
        {
            case "blink":
                Chroma.Instance.Mousepad.SetStatic(new Corale.Colore.Razer.Mousepad.Effects.Static(color));
                break;
            case "breathe":
                Chroma.Instance.Mousepad.SetBreathing(color, colorTwo);
                break;
            case "static":
                Chroma.Instance.Mousepad.SetStatic(new Corale.Colore.Razer.Mousepad.Effects.Static(color));
                break;
        }
    }
    
    //key helper functions
    public static uint GetMaxRows()
    {
        // Fixed value, not read from the device.
        return 30;
    }

    public static uint GetMaxColumns()
    {
        return 30;
    }

    /// <summary>
    /// Not gated by Using, so it reads Chroma.Instance directly.
    /// </summary>
    public static Corale.Colore.Core.IKeyboard GetChromaKeyboard()
    {
        return Chroma.Instance.Keyboard;
    }

    /// <summary>
    /// Caches the first ChromaControl found. Unity's null check also treats a destroyed object as
    /// null, so the search runs again after the cached one is destroyed.
    /// </summary>
    static ChromaControl _instance;
    public static ChromaControl GetInstance()
    {
        if (_instance == null)
        {
            _instance = (ChromaControl)FindObjectOfType(typeof(ChromaControl));
        }
        return _instance;
    }
    #endregion

}
