/*
 * Adds rate times frame time to a UV offset each LateUpdate and writes it to one material's
 * texture; the offset keeps growing even while the renderer is disabled.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour {

    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
		
    Vector2 uvOffset = Vector2.zero;
    public int materialIndex;
		
    void LateUpdate() 
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
