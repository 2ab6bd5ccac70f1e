/*
 * Runs in edit mode too and forwards Draw and EditorDraw to the PolygonFill on the same object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawInEdit : MonoBehaviour
{
    void Start()
    {

    }

    public void Draw()
    {
        GetComponent<PolygonFill>().Draw();
    }

    public void EditorDraw()
    {
        GetComponent<PolygonFill>().EditorDraw();
    }
}
