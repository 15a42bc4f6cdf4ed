// Stand-in for UnityEngine.UI: Text, Image, RawImage and InputField hold what is shown (nothing is
// drawn); a focused InputField takes the letters, digits and spaces typed, Backspace erasing.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Material m_Material;

        public Color color = Color.white;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material("Default UI Material")); }
            set { m_Material = value; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class InputField : MonoBehaviour
    {
        string m_Text = "";

        /// <summary>Null reads as "", as in Unity.</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public bool isFocused { get; private set; }

        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }

        /// <summary>
        /// Takes only A to Z, 0 to 9, Space and Backspace, one character per key press, where
        /// Unity's field takes every typed character, including punctuation and shifted digits.
        /// </summary>
        void Update()
        {
            if (!isFocused)
            {
                return;
            }
            bool shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
            for (KeyCode k = KeyCode.A; k <= KeyCode.Z; k++)
            {
                if (Input.GetKeyDown(k))
                {
                    text += shift ? k.ToString() : k.ToString().ToLowerInvariant();
                }
            }
            for (KeyCode k = KeyCode.Alpha0; k <= KeyCode.Alpha9; k++)
            {
                if (Input.GetKeyDown(k))
                {
                    text += (char)('0' + (k - KeyCode.Alpha0));
                }
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                text += " ";
            }
            if (Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0)
            {
                text = text.Substring(0, text.Length - 1);
            }
        }
    }
}
