// Stand-in for TextMesh Pro (namespace TMPro) of the Unity engine, so that the game's scripts run
// without Unity: the values that the scripts set, nothing drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
