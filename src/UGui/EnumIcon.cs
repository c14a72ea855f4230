namespace UGui
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// An image showing one of its sprites, chosen by index (UIHelper.SetEnum).
    /// </summary>
    public class EnumIcon : MonoBehaviour
    {
        public Image MyImage;
        public List<Sprite> Icons = new List<Sprite>();

        public void SetEnum(int inIndex, bool inNativeSize)
        {
            MyImage.sprite = Icons[inIndex];
            if (inNativeSize)
                MyImage.SetNativeSize();
        }
    }

    /// <summary>
    /// A graphic coloured with one of its colours, chosen by index; White and Red are the indices of the usual list.
    /// </summary>
    public class EnumColor : MonoBehaviour
    {
        public const int White = 0;
        public const int Red = 1;

        public Graphic MyGraphic;
        public List<Color> Colors = new List<Color> { Color.white, Color.red };

        public void SetColor(int inIndex, bool inKeepAlpha = true)
        {
            Color color = Colors[inIndex];
            if (inKeepAlpha)
                color.a = MyGraphic.color.a;
            MyGraphic.color = color;
        }
    }

    /// <summary>
    /// A text showing one of its texts (localize keys), chosen by index.
    /// </summary>
    public class EnumText : MonoBehaviour
    {
        public Text MyText;
        public List<string> Texts = new List<string>();

        public void SetText(int inIndex, bool inLocalize)
        {
            MyText.text = inLocalize ? LocalizeManager.Instance.GetMessage(Texts[inIndex]) : Texts[inIndex];
        }
    }

    /// <summary>
    /// A text that can be forced to its warning colour, as a price the player can't pay.
    /// </summary>
    public class TextColor : MonoBehaviour
    {
        public Text MyText;
        public Color NormalColor = Color.white;
        public Color ForceColor = Color.red;

        public void SetForceColor(bool inForce)
        {
            MyText.color = inForce ? ForceColor : NormalColor;
        }
    }
}
