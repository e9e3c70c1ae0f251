// Stand-in for TextMesh Pro (TMPro): a text and an input field whose changes fire onValueChanged.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        string value = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
