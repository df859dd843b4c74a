// Stand-in for TextMeshPro (not the real package): a text Graphic holding its text and font settings,
// with TMP's alignment values (horizontal flags | vertical flags, e.g. 0x202 Center).
using System;
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object { }

    [Flags]
    public enum FontStyles { Normal = 0x0, Bold = 0x1, Italic = 0x2, Underline = 0x4, LowerCase = 0x8, UpperCase = 0x10, SmallCaps = 0x20, Strikethrough = 0x40, Superscript = 0x80, Subscript = 0x100, Highlight = 0x200 }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    public enum TextAlignmentOptions
    {
        TopLeft = 0x101, Top = 0x102, TopRight = 0x104, TopJustified = 0x108, TopFlush = 0x110, TopGeoAligned = 0x120,
        Left = 0x201, Center = 0x202, Right = 0x204, Justified = 0x208, Flush = 0x210, CenterGeoAligned = 0x220,
        BottomLeft = 0x401, Bottom = 0x402, BottomRight = 0x404, BottomJustified = 0x408, BottomFlush = 0x410, BottomGeoAligned = 0x420,
        BaselineLeft = 0x801, Baseline = 0x802, BaselineRight = 0x804, BaselineJustified = 0x808, BaselineFlush = 0x810, BaselineGeoAligned = 0x820,
        MidlineLeft = 0x1001, Midline = 0x1002, MidlineRight = 0x1004, MidlineJustified = 0x1008, MidlineFlush = 0x1010, MidlineGeoAligned = 0x1020,
        CaplineLeft = 0x2001, Capline = 0x2002, CaplineRight = 0x2004, CaplineJustified = 0x2008, CaplineFlush = 0x2010, CaplineGeoAligned = 0x2020,
        Converted = 0xFFFF
    }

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
