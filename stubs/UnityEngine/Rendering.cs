// Stand-in for Unity (UnityEngine): cameras, materials, lights, particles and the rest of the
// rendering side. Nothing is drawn; the values the scripts set are kept and readable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>
		/// This returns any active, enabled camera in creation order, whereas Unity's Camera.main
		/// returns the first enabled camera tagged MainCamera; this stub has no tags.
		/// </summary>
		public static Camera main
		{
			get { return EngineLoop.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.isActiveAndEnabled); }
		}

		// A perspective view from the camera's position along +z, with the screen's aspect.
		float Height(float depth) { return 2f * depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The camera's eulerAngles play no part here, unlike Unity.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var d = position - transform.position;
			float h = Height(d.z);
			return new Vector3(0.5f + d.x / (h * Aspect), 0.5f + d.y / h, d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = Height(position.z);
			return transform.position + new Vector3((position.x / Screen.width - 0.5f) * h * Aspect, (position.y / Screen.height - 0.5f) * h, position.z);
		}
	}

	public class Shader : Object
	{
		internal static readonly HashSet<string> keywords = new HashSet<string>();
		/// <summary>
		/// This is a settable field that starts true, unlike Unity's read-only isSupported, which
		/// reports whether the shader runs on the graphics hardware.
		/// </summary>
		public bool isSupported = true;
		public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { keywords.Remove(keyword); }
		public static bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
		}

		T Get<T>(string name) { object v; return properties.TryGetValue(name, out v) ? (T)v : default(T); }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
		public Vector4 GetVector(string name) { return Get<Vector4>(name); }
	}

	public class Renderer : Component
	{
		bool instanced;
		public Material sharedMaterial;
		public string sortingLayerName = "Default";

		/// <summary>The renderer's own copy of its material, made on first read.</summary>
		public Material material
		{
			get
			{
				if (!instanced || !sharedMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					instanced = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>A view onto its particle system: writes go through.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.enableEmission; } set { system.enableEmission = value; } }
		}
	}

	/// <summary>Plays no clips: triggers and played states are kept, so an animation event is a host's call.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public string playing;
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Play(string stateName) { playing = stateName; }
	}

	public class RenderTexture : Object { }

	public static class Graphics
	{
		/// <summary>
		/// Blit copies nothing in this stub, whereas Unity's Blit draws source into dest through
		/// the material.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}

	public enum TextAnchor { UpperLeft = 0 }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		DontUnloadUnusedAsset = 32,
		HideAndDontSave = 61,
	}

	public class ScriptableObject : Object { }

	public abstract class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public sealed class SerializeField : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}
}
