// Stand-in for TextMeshPro, not the real thing: a text component that keeps its string and fills
// SetText's {0}, {1} with the numbers given, as TextMeshPro does. Nothing is drawn.
using System.Globalization;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;

        public void SetText(string sourceText, bool syncTextInputBox)
        {
            text = sourceText;
        }

        public void SetText(string format, params float[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                format = format.Replace("{" + i + "}", args[i].ToString(CultureInfo.InvariantCulture));
            }
            text = format;
        }
    }
}
