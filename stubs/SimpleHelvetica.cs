// Replacement for the SimpleHelvetica 3D-text asset, which no registry serves. It is compiled with
// the game's scripts: each visible character is one child with a MeshRenderer, in place of its
// glyph mesh.
using System.Linq;
using UnityEngine;

public class SimpleHelvetica : MonoBehaviour
{
    [HideInInspector]
    public string Text = "";

    /// <summary>
    /// Makes the children match Text, one for each visible character in order. Glyphs for an
    /// unchanged start of the text stay, with their materials.
    /// </summary>
    public void GenerateText()
    {
        string glyphs = string.Concat(Text.Where(c => !char.IsWhiteSpace(c)));
        int kept = 0;
        while (kept < transform.childCount && kept < glyphs.Length && transform.GetChild(kept).gameObject.name == glyphs[kept].ToString())
        {
            kept++;
        }
        while (transform.childCount > kept)
        {
            Destroy(transform.GetChild(transform.childCount - 1).gameObject);
        }
        foreach (char c in glyphs.Substring(kept))
        {
            var glyph = new GameObject(c.ToString(), typeof(MeshRenderer));
            glyph.transform.SetParent(transform);
        }
    }
}
