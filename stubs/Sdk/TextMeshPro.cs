// Stand-in for TextMesh Pro (a text renderer): a UI graphic that holds its text.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text { get; set; }
	}
}
