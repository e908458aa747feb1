// Stand-in for Unity's UnityEngine.UI, so that the game's scripts run without Unity: the values that
// the scripts set, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        public float value;
    }
}
