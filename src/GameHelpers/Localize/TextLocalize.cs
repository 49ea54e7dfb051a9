using UnityEngine;
using UnityEngine.UI;

namespace GameHelpers.Localize
{
    public class TextLocalize : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            Text text = gameObject.GetComponent<Text>();
            // The text set in the editor is the localization key; a missing translation leaves the
            // key on screen.
            if (text)
                text.text = Localizer.Instance.GetString(text.text);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
