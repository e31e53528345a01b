using UnityEngine;

namespace Tobii.Gaming.Extended
{
	/// <summary>   Encapsulates information about a GameObject and what the player is currently looking at. </summary>
	public struct FocusedObject
	{
		private GameObject _gameObject;

		/// <summary>   Constructor. </summary>
		///
		/// <param name="gameObject">   The GameObject. </param>

		public FocusedObject(GameObject gameObject)
		{
			_gameObject = gameObject;
		}

		/// <summary>   Gets an FocusedObject instance referencing a null GameObject. </summary>
		///
		/// <value> An invalid FocusedObject instance. </value>

		public static FocusedObject Invalid
		{
			get { return new FocusedObject(null); }
		}

		/// <summary>   Gets a value indicating whether this FocusedObject holds a valid GameObject reference. </summary>
		///
		/// <value> True if a GameObject is referenced, false if not. </value>

		public bool IsValid
		{
			// Unity's overloaded null comparison applies, so a destroyed GameObject also counts as
			// invalid.
			get { return null != GameObject; }
		}

		/// <summary>   Gets the unique dictionary key for this GameObject. </summary>
		///
		/// <value> The key of this object. </value>

		public int Key
		{
			// Dereferences the GameObject, so call this only when IsValid holds.
			get { return GameObject.GetInstanceID(); }
		}

		/// <summary>   Returns the player's current gaze focus. </summary>
		///
		/// <value> The GameObject currently focused on. May return null. </value>

		public GameObject GameObject
		{
			get
			{
				return _gameObject;
			}
			private set
			{
				_gameObject = value;
			}
		}


		/// <summary>
		/// Two invalid instances compare equal. Valid ones match by instance ID, and a valid and an
		/// invalid instance never match.
		/// </summary>
		public bool Equals(FocusedObject that)
		{
			if (IsValid && that.IsValid && GameObject.GetInstanceID() == that.GameObject.GetInstanceID())
			{
				return true;
			}
			else if (!IsValid && !that.IsValid)
			{
				return true;
			}

			return false;
		}
	}
}
