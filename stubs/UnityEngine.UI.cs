// A plain stand-in of the Unity engine's UI module, written for this project so that its scripts build
// and run without Unity. It does no rendering and no physics simulation.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public SpriteState spriteState;
    }
}

namespace UnityEngine
{
    // CanvasGroup lives in namespace UnityEngine, as in Unity: scripts use it with only "using UnityEngine;".
    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
        float alphaValue = 1f;

        public float alpha
        {
            get { return alphaValue; }
            set { alphaValue = Mathf.Clamp01(value); }
        }
    }
}
