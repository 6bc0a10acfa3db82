// Stand-in for the Unity engine: the UI slider, TextMeshPro's text and the UnityEngine.Events
// namespace the scripts name.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float min;
        private float max = 1f;
        private float current;

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, min, max);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    internal class Placeholder
    {
    }
}
