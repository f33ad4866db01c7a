// Stand-in for the EasyFontTextMesh plug-in (a text renderer): it holds the text; there is no mesh to build.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text { get; set; } = "";

	public void RefreshMeshEditor()
	{
	}
}
