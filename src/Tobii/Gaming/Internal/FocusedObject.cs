/*
 * Wraps a GameObject reference for gaze-focus lookups: IsValid tests for null, Key uses the
 * instance ID, and Equals counts two invalid instances as equal and two valid ones as equal when
 * their instance IDs match.
 */
using UnityEngine;

namespace Tobii.Gaming.Internal
{
	public struct FocusedObject
	{
		private GameObject _gameObject;

		public FocusedObject(GameObject gameObject)
		{
			_gameObject = gameObject;
		}

		public static FocusedObject Invalid
		{
			get { return new FocusedObject(null); }
		}

		public bool IsValid
		{
			// Uses Unity's overloaded comparison, so a destroyed GameObject also counts as
			// invalid.
			get { return null != GameObject; }
		}

		public int Key
		{
			// Call only when IsValid; with a null reference this throws NullReferenceException.
			get { return GameObject.GetInstanceID(); }
		}

		public GameObject GameObject
		{
			get { return _gameObject; }
			private set { _gameObject = value; }
		}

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
