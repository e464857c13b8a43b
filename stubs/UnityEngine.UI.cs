// Stand-in for the Unity engine's UI (UnityEngine.UI): it is not Unity.
// Only the members the scripts call, and a few the host needs (marked "host").
namespace UnityEngine.UI;

public class Button : Behaviour
{
    public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
    public class ButtonClickedEvent
    {
        System.Action calls;
        public void AddListener(System.Action call)
        {
            calls += call;
        }
        // host: a click
        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

public class Image : Behaviour
{
    public Color color = Color.white;
}

public class Text : Behaviour
{
    public string text;
}

public class GridLayoutGroup : Behaviour
{
    public Vector2 cellSize;
    public int constraintCount;
}
