// Stand-in for TextMeshPro (not the real package): a text Graphic holding its text and font settings,
// with TMP's alignment values (horizontal flags | vertical flags, e.g. 0x202 Center).
using System;
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object { }

    [Flags]
    public enum FontStyles { Bold = 0x1, Italic = 0x2 }

    public enum TextOverflowModes { Overflow = 0 }

    public enum TextAlignmentOptions { TopLeft = 0x101, TopRight = 0x104, Left = 0x201, Center = 0x202 }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        [SerializeField] string m_text = string.Empty;
        public float fontSize = 36f;
        public TMP_FontAsset font;
        public Material fontMaterial;
        public float characterSpacing;
        public float paragraphSpacing;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode;
        public FontStyles fontStyle;

        public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }

        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
