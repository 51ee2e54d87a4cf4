// Stand-in for 2D Toolkit: sprites keep their colour and sprite name, text meshes their text;
// buttons and UI items are plain components whose click handlers the host calls.
using UnityEngine;

public class tk2dSprite : Behaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public string spriteName;
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : Behaviour
{
    public string text;
}

public class tk2dUIItem : Behaviour { }

public class tk2dButton : Behaviour { }
