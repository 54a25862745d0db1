using UnityEngine;

namespace SpriteFactory
{
	/// <summary>
	/// <c>SpriteCamera</c> GUI helper holding a reference to the sprite camera.
	/// </summary>
	[AddComponentMenu("")]
	[RequireComponent (typeof (SpriteCamera))]
	[ExecuteInEditMode]
	public class SpriteCameraGUIHelper : MonoBehaviour
	{
#region Private Data
		
		// Reference to sprite camera.
		private SpriteCamera spriteCamera;

#endregion

#region MonoBehaviour Methods
		
		/// <summary>
		/// This also runs in the editor. RequireComponent keeps a SpriteCamera on the object, so
		/// this lookup has a component to find.
		/// </summary>
		void Awake ()
		{
			spriteCamera = this.GetComponent<SpriteCamera> ();
		}

#endregion
	}
}
