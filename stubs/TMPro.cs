// Stand-in for TextMeshPro (TMPro): a text label with its font, and the font asset.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public TMP_FontAsset font;
        public void SetText(string text) => this.text = text;
    }
}
