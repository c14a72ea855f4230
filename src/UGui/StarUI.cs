/*
 * Shows the first inStar images and hides the rest; e.g. 2 with five images shows two, and 0 hides
 * all.
 */
namespace UGui {
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.UI;

	public class StarUI : MonoBehaviour {

		public List<Image> ImageStars;

		public void SetStar(int inStar)
		{
			if (ImageStars == null || ImageStars.Count == 0)
				return;

			for (int i = 0; i < ImageStars.Count; i += 1)
			{
				UIHelper.SetActive(ImageStars[i], i < inStar);
			}

		}
	}
}
