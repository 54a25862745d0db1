using UnityEngine;

namespace StageControl
{
  public class screenFader : MonoBehaviour
  {
    private bool _fadeIn = true;
    private bool _fadeOut = false;
    private UITexture texture;
    public float fadeSpeed;
    public string sceneNameAfterFadeOut;

    void Start()
    {
      fadeSpeed = 2f;
      texture = GetComponent<UITexture>();
    }

    // Update is called once per frame
    void Update()
    {
      if (_fadeIn)
        FadeInScreen();
      if (_fadeOut)
        FadeOutScreen();
    }

    private void FadeInScreen()
    {
      // Lerp clamps its t to 1, so t is built from the frame time to keep the fade gradual.
      texture.color = Color.Lerp(texture.color, Color.clear, fadeSpeed * Time.deltaTime);
      // Below 5% alpha the overlay is set fully clear and turned off so it stops drawing.
      if (texture.color.a <= 0.05f)
      {
        texture.color = Color.clear;
        texture.enabled = false;
        _fadeIn = false;
      }
    }
    private void FadeOutScreen()
    {
      texture.color = Color.Lerp(texture.color, Color.black, fadeSpeed * Time.deltaTime);

      // The scene loads once alpha reaches 0.95; loading continues each frame until the scene
      // changes.
      if (texture.color.a >= 0.95f)
      {
        Application.LoadLevel(sceneNameAfterFadeOut);
      }
    }

    /// <summary>
    /// The texture is turned back on here because the fade-in turns it off when it ends.
    /// </summary>
    public void FadeToScene(string sceneName)
    {
      texture.enabled = true;
      sceneNameAfterFadeOut = sceneName;
      _fadeOut = true;
    }

  }
}
