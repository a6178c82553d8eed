// Stand-in for TextFx (text animation on a text renderer): text holders whose animation calls
// change nothing.
using UnityEngine.UI;
using TMPro;

namespace TextFx
{
	public class TextFxUGUI : Text
	{
	}

	public class TextFxTextMeshProUGUI : TextMeshProUGUI
	{
		public TextFxAnimationManager AnimationManager { get; } = new TextFxAnimationManager();
	}

	public class TextFxAnimationManager
	{
		public void ResetAnimation()
		{
		}

		public void PlayAnimation(int animation, int start)
		{
		}
	}
}
