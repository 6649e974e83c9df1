// Stand-in for uGUI's Dropdown: its options and selected index, with no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        int selected;

        public int value
        {
            get { return selected; }
            // Unity clamps the value to the options and ignores it when there are none; this stub
            // stores any value.
            set
            {
                if (value != selected)
                {
                    selected = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> optionTexts)
        {
            foreach (string text in optionTexts)
            {
                options.Add(new OptionData(text));
            }
        }
    }
}
