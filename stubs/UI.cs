// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image, Slider and InputField as
// plain components holding what the game reads and writes.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
}

public class Image : MonoBehaviour
{
    public Color color = Color.white;
}

public class Slider : MonoBehaviour
{
    public float value;
}

public class InputField : MonoBehaviour
{
    public string text = "";
}
