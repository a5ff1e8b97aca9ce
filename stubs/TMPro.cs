// A plain stand-in for TextMesh Pro's UI text, not the package.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Component
{
    public string text;
}
