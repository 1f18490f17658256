// Stand-in for the TextMesh Pro text library: only what src/ calls, written from its callers.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Base of TextMesh Pro text components: holds the string shown.
    /// </summary>
    public abstract class TMP_Text : MonoBehaviour
    {
        [SerializeField] protected string m_text = string.Empty;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    /// <summary>
    /// TextMesh Pro text drawn on a UI canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
